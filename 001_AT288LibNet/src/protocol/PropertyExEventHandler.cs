namespace AT288Lib.Net.protocol
{
    /// <summary>
    /// cCmd = 'C' => AT200100_APIImpl::Instance().Info("[property:%d][value:%s]", ucProperty, strValue);
    /// </summary>
    /// <param name="property">PropertyExType,상세한 사항은 문서 참조</param>
    /// <param name="value">AT200100_APIImpl::Instance().Info("[property:%d][value:%s]", ucProperty, strValue);</param>
    internal delegate void PropertyExEventHandler(PropertyExType property, string value);
}
