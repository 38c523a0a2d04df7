namespace AT288Lib.Net.protocol
{
    /// <summary>
    /// cCmd & cType = 0x43.
    /// </summary>
    /// <param name="code">AT288Exception::ResultCode</param>
    /// <param name="msg">AT200100_APIImpl::Instance().Info("[code:0x%08x][msg:%s]", ucCode, strMsg.c_str());</param>
    internal delegate void ResponseEventHandler(int code, string msg);
}
