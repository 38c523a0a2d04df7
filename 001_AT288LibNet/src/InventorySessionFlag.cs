namespace AT288Lib.Net
{
    /// <summary>
    /// EPC CLASS1, GEN2, ISO18000-63, ISO18000-6C사양 참조
    /// </summary>
    /// <remarks>Session - 재시작 Action 설정</remarks>
    public enum InventorySessionFlag
    {
        /// <summary>
        /// 예외
        /// </summary>
        Error = -1,

        /// <summary>
        /// 재시작 Action 설정
        /// </summary>
        S0 = 0,

        /// <summary>
        /// 재시작 Action 설정
        /// </summary>
		S1 = 1,

        /// <summary>
        /// 재시작 Action 설정
        /// </summary>
		S2 = 2,
        /// <summary>
        /// 재시작 Action 설정
        /// </summary>
		S3 = 3,

    }
}
