namespace AT288Lib.Net
{
    /// <summary>
    /// 연결 유형
    /// </summary>
    public enum ConnectType
    {
        /// <summary>
        /// 블루투스 연결
        /// </summary>
        Bluetooth = 0,
        /// <summary>
        /// USB 연결
        /// </summary>
        USB,
    }
}
