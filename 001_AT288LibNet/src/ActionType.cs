namespace AT288Lib.Net
{
    /// <summary>
    /// AT288Api::ActionType
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// cType.
        /// </summary>
        None = 0,    
        /// <summary>
        /// cType.
        /// </summary>
        Action = 'A',    
        /// <summary>
        /// cType.
        /// </summary>
        Response = 'C',     
        /// <summary>
        /// cType.
        /// </summary>
        ReadTag = 'T',    
        /// <summary>
        /// cType.
        /// </summary>
        SetProperty = 'x',
        /// <summary>
        /// cType.
        /// </summary>
        GetProperty = 'y',
    }
}
