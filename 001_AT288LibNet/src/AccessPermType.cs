namespace AT288Lib.Net
{
    /// <summary>
    /// 태그속성을 위한 열거형
    /// </summary>
    /*IGNORE*/
    public enum AccessPermType
    {
        /// <summary>
        /// Lock 해제
        /// </summary>
        Unlock = 0,

        /// <summary>
        /// Lock
        /// </summary>
        Lock,
        /// <summary>
        /// PermaLock
        /// </summary>
        PermaLock,
        /// <summary>
        /// NoChange
        /// </summary>
        NoChange,
        /// <summary>
        /// 킬
        /// </summary>
        Kill,

    }
}
