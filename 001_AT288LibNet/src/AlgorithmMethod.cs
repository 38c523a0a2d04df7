namespace AT288Lib.Net
{
    /// <summary>
    /// 상세한 사항은 문서 별 참조
    /// </summary>
    /// <remarks>
    /// lib.test_api.csv
    ///     Tag Q-Algorithm, 0:Fixed-Q, 1:Dynamic-Q
    ///     
    /// lib.test_api.old.csv
    ///     Tag Q-Algorithm, 0:Fixed-Q, 1:Dynamic-Q - Control alogrithm, 2:Dynamic-Q - Adjustment alogrithm, 3:Dynamic-Q - Dynamic threshold alogrithm
    ///     
    /// UHF 리더기 통신 문서 v0.08.pdf
    ///     태그 선정 알고리즘
    ///      0x00 : FixedQ
    ///      0x01 : DynamicQ
    ///      0x02 : DynamicQAdjust
    ///      0x03 : DynamicQThresh
    /// </remarks>
    public enum AlgorithmMethod
    {
        /// <summary>
        /// Fixed Q
        /// </summary>
        FixedQ = 0,

        /// <summary>
        /// Dynamic Q
        /// </summary>
        DynamicQ,
        /// <summary>
        /// Dynamic Q - Control
        /// </summary>
        DynamicQAdjust,
        /// <summary>
        /// Dynamic Q - Threshold
        /// </summary>
        DynamicQThresh,

        /// <summary>
        /// 최대 숫자
        /// </summary>
        Max
    }
}
