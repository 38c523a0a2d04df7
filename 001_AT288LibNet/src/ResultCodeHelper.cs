/*
 * Maps each listed ResultCode value to a fixed display label, returning an empty string for
 * anything else.
 */
using System;

namespace AT288Lib.Net
{
    public static class ResultCodeHelper
    {
        public static string GetString(ResultCode code)
        {
            switch (code)
            {
                case ResultCode.OtherError: return "OtherError";
                case ResultCode.Success: return "Success";
                // Labels need not match member names; Undefined becomes "Undefined Error", so a
                // label cannot be parsed back into the enum.
                case ResultCode.Undefined: return "Undefined Error";
                case ResultCode.MemoryOverrun: return "Memory Overrun";
                case ResultCode.MemoryLocked: return "Memory Locked";
                case ResultCode.InsufficientPower: return "Insufficient Power";
                case ResultCode.NonSpecificError: return "Non-Specific Error";
                case ResultCode.Timeout: return "TimeOut";
                case ResultCode.NotSupported: return "Not Supported";
                case ResultCode.AckHearteat: return "AckHearteat Error";
                
                default:
                    break;
            }
            // Reached by any value with no case above, such as an integer cast to ResultCode that
            // names no member, giving string.Empty rather than an exception.
            return string.Empty;
        }
    }
}
