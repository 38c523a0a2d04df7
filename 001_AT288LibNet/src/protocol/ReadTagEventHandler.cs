using System;
using AT288Lib.Net;

namespace AT288Lib.Net.protocol
{
    /// <summary>
    /// Action::Response 발생시, Callback되는 대리자
    /// call HandlerEventHandler.
    /// </summary>
    /// <param name="state">CommandType - 
    /// cCmd & cType = 't', AT200100_APIImpl::Instance().Event("[state:%d][serial no:%s][tag:%s]", state, strSerialNo, strTag);</param>
    /// <param name="serialNo">Serial No.
    /// No<=10
    /// cCmd & cType =  't', AT200100_APIImpl::Instance().Event("[state:%d][serial no:%s][tag:%s]", state, strSerialNo, strTag);</param>
    /// <param name="tag">PC+EPC
    /// cCmd & cType = 't', AT200100_APIImpl::Instance().Event("[state:%d][serial no:%s][tag:%s]", state, strSerialNo, strTag);</param>
    internal delegate void ReadTagEventHandler(CommandType state, string serialNo, string tag);
}
