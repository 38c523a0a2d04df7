namespace AT288Lib.Net.protocol
{
    /// <summary>
    /// cCmd & cType = '2'
    /// </summary>
    /// <param name="property">PropertyType, 상세한 사항은 문서 참조</param>
    /// <param name="value">value</param>
    internal delegate void PropertyEventHandler(PropertyType property, string value);
}
