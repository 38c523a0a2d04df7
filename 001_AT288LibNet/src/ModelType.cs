namespace AT288Lib.Net
{
    /// <summary>
    /// 모델 유형
    /// </summary>
    public enum ModelType
    {
        /// <summary>
        /// 예약
        /// </summary>
        None = 0,

        /// <summary>
        /// AT288
        /// </summary>
        AT288,

        /// <summary>
        /// AT288Japan
        /// </summary>
        AT288Japan,
    }
}
