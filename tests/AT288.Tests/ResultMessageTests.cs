/*
 * Checks the text the library gives for result codes. Reader.GetResponseMessage,
 * ResultCodeHelper.GetString and AT288Exception.Message each have their own wording, such as
 * "Not-Supported-AT288N-MA" against "Not Supported" for the same code. A code with no name gives
 * "Unknown".
 */
using AT288Lib.Net;
using AT288Lib.Net.Exceptions;
using Xunit;

namespace AT288.Tests
{
    public class ResultMessageTests
    {
        [Fact]
        public void ResponseMessagesNameKnownCodesAndFlagUnknownOnes()
        {
            Assert.Equal("Success", Reader.GetResponseMessage((int)ResultCode.Success));
            Assert.Equal("Memory Locked", Reader.GetResponseMessage((int)ResultCode.MemoryLocked));
            Assert.Equal("Not-Supported-AT288N-MA", Reader.GetResponseMessage((int)ResultCode.NotSupported));
            Assert.Equal("Unknown", Reader.GetResponseMessage(0x42));
        }

        [Fact]
        public void ResultCodeLabelsAndExceptionMessagesAgree()
        {
            Assert.Equal("Memory Overrun", ResultCodeHelper.GetString(ResultCode.MemoryOverrun));
            Assert.Equal("Not Supported", ResultCodeHelper.GetString(ResultCode.NotSupported));

            AT288Exception exception = new AT288Exception(ResultCode.Timeout);
            Assert.Equal(ResultCode.Timeout, exception.ResultCode);
            // The exception message is spelled "TimeOut", unlike the enum member.
            Assert.Equal("TimeOut", exception.Message);
        }
    }
}
