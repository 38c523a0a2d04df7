namespace AT288Lib.Net
{
    /// <summary>
    /// 태그Q 알고리즘의 범위를 명시하기 위한 열거형
    /// </summary>
    public enum AlgorithmType
    {
        /// <summary>
        /// [0=>15]
        /// </summary>
        Start,

        /// <summary>
        /// [1=>15]
        /// </summary>
		Min,

        /// <summary>
        /// [2=>15)
        /// </summary>
		Max,
    }
}
