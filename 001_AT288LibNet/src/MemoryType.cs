namespace AT288Lib.Net
{
    /// <summary>
    /// READ/WRITE/LOCK/KILL 메모리유형
    /// </summary>
    public enum MemoryType
    {
        /// <summary>
        /// 예외
        /// </summary>
        Error = -1,

        /// <summary>
        /// cType.
        /// 예약
        /// </summary>
        Reserved = 0,

        /// <summary>
        /// cType.
        /// EPCc
        /// </summary>
        EPC = 1,
        
        /// <summary>
        /// cType.
        /// TID
        /// </summary>
        TID = 2,

        /// <summary>
        /// cType.
        /// User
        /// </summary>
        User = 3,

    }
}
