namespace AT288Lib.Net
{
        /// <summary>
    /// The operation list which is to read/write/lock tag.
    /// </summary>
    public enum AccessModeType
    {
        User = 0,
        /// <summary>
        /// Values count up from 0, so Operater is 1, Admin 2 and Creator 3.
        /// </summary>
        Operater,
        Admin,
        Creator
    }
}
