namespace AT288Lib.Net
{
    /// <summary>
    /// .AT288Api.SelectTag(SelectionPCEPC pcEpc, ...)
    /// </summary>
    public enum SelectionPCEPC
    {
        /// <summary>
        /// PC+EPC
        /// </summary>
        PcEpc = 0,
        
        /// <summary>
        /// 'Serial No + PC + EPC',
        /// </summary>
        SerialPcEpc,
        /// <summary>
        /// Only EPC
        /// </summary>
        Epc,

        /// <summary>
        /// 'Serial No. + EPC',
        /// </summary>
        SerialEpc,

    }
}
