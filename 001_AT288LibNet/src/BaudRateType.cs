namespace AT288Lib.Net
{
    /// <summary>
    /// AT288Api::BaudType
    /// </summary>
    public enum BaudRateType
    {
        /// <summary>
        /// 예외
        /// </summary>
        Error = -1,

        /// <summary>
        /// cType.
        /// 0 : 115200,
        /// </summary>
       B115200 = 0,

        /// <summary>
        /// cType.
        /// 1 : 9600,
        /// </summary>
        B9600
    }
}
