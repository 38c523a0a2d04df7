namespace AT288Lib.Net
{
    /// <summary>
    /// 마스킹 값의 태그 포함/미포함에 대한 방식을 정의하기 위한 열거형
    /// </summary>
    public enum SelectionActionType
    {
        /// <summary>
        /// 예외
        /// </summary>
        Error = -1,

        /// <summary>
        /// 마스킹의 값을 포함한 태그를 우선으로 진행
        /// </summary>
        Matching = 0,

        /// <summary>
        /// 마스킹의 값을 포함하지 않은 태그를 우선으로 진행
        /// </summary>
        NonMatching
    }
}
