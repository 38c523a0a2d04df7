namespace AT288Lib.Net
{
    /// <summary>
    /// 태그에 사용되는 ISO 규격 0:6B, 1:6C-GEN1, 2:6C-GEN2
    /// </summary>
    public enum TagType
    {
        /// <summary>
        /// cType.
        /// AT288과 태그 통신 규격 0x00=ISO18000-6B
        /// </summary>
        ISO18000_6B = 0x00,
        /// <summary>
        /// cType.
        /// AT288과 태그 통신 규격 0x01=EPC-6C-GEN1
        /// </summary>
        ISO18000_6C_GEN1,
        /// <summary>
        /// cType.
        /// AT288과 태그 통신 규격 0x02=ISO18000-6C-GEN2
        /// </summary>
        ISO18000_6C_GEN2,
    }
}
