namespace AT288Lib.Net
{
    /// <summary>
    /// AT200 상태 정의
    /// - 모바일 -> AT200
    /// - AT200 -> 모바일
    /// </summary>
    public enum CommandType : byte
    {
        /// <summary>
        /// cType.
        /// </summary>
        Disconnected = 0x00,
        /// <summary>
        /// cType.
        /// </summary>
        Disconnecting = 0x01,
        /// <summary>
        /// cType.
        /// </summary>
        Connected = 0x02,
        /// <summary>
        /// cType.
        /// </summary>
        Connecting = 0x03,
        /// <summary>
        /// cType.
        /// </summary>
        Timeout = 0x04,
        /// <summary>
        /// cType.
        /// </summary>
        Activate = 0x05,
        /// <summary>
        /// cType.
        /// </summary>
        Inventory6CMultiple = 0x66,
        /// <summary>
        /// cType.
        /// </summary>
        Inventory6BMultiple = 0x62,
        /// <summary>
        /// cType.
        /// </summary>
        Inventory6CSingle = 0x65,
        /// <summary>
        /// cType.
        /// </summary>
        Inventory6BSingle = 0x61,
        /// <summary>
        /// cType.
        /// </summary>
        InventoryMemory = 0x69,
        /// <summary>
        /// cType.
        /// </summary>
        InventorySelect = 0x64,
        /// <summary>
        /// cType.
        /// </summary>
        ReadMemory = 0x72,
        /// <summary>
        /// cType.
        /// </summary>
        ReadMemory6B = 0x63,
        /// <summary>
        /// cType.
        /// </summary>
        WriteMemory = 0x77,
        /// <summary>
        /// cType.
        /// </summary>
        LockTag = 0x6c,
        /// <summary>
        /// cType.
        /// </summary>
        KillTag = 0x6b,
        /// <summary>
        /// cType.
        /// </summary>
        GpioControl = 0x67,
        /// <summary>
        /// cType.
        /// </summary>
        FastReset = 0x71,
        /// <summary>
        /// cType.
        /// </summary>
        SoftReset = 0x73,
        /// <summary>
        /// cType.
        /// </summary>
        HardReset = 0x53,
        /// <summary>
        /// cType.
        /// </summary>
        GpioOutput = 0x47,
        /// <summary>
        /// cType.
        /// </summary>
        StopOperation = 0x33,
        /// <summary>
        /// cType.
        /// </summary>
        Busy = 0xc8,
    }
}
