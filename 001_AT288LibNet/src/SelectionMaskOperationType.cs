namespace AT288Lib.Net
{
    /// <summary>
    /// 단일 선정자 값은 태그 선정 작동 방식 14개를 지원함수, 상세한 사항은 AT288Api::TagSelection()을 참조
    /// </summary>
    public enum SelectionMaskOperationType
    {
        /// <summary>
        /// Or takes the next value, 1.
        /// </summary>
        And=0, Or,
    }
}
