namespace AT288Lib.Net.protocol
{
    /// <summary>
    /// Action 대한 Callback 델리게이트
    /// </summary>
    /// <param name="state">Action 결과 상태 AT200100 Spec v0.24정의</param>
    /// <remarks>
    /// cType
    /// 0x00 : OFF -> OK
    /// 0x01 : ON  -> Busy
    /// 0xff : Ping Pong
    /// </remarks>
    internal delegate void ActionEventHandler(CommandType state);
}
