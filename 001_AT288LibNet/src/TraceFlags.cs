using System;
using System.Linq;

namespace AT288Lib.Net
{
    /// <summary>
    /// AT288LibNet.AT288Api.*
    /// </summary>
    [Flags]
    public enum TraceFlags
    {
        /// <summary>
        /// Inherits the trace flags from the parent if there is a trace writer,
        /// and defaults to LogFlags.Default otherwise.
        /// </summary>
        Default = 0x00,
        /// <summary>
        /// 하루 동안 로깅
        /// </summary>
        FileDays = 0x01,
        /// <summary>
        /// 시간 동안 로깅
        /// </summary>
        FileHours = 0x02,
        /// <summary>
        /// 콘솔
        /// </summary>
        Console = 0x04,
    }
}
