namespace AT288Lib.Net
{
    /// <summary>
    /// 태그속성을 위한 열거형
    /// </summary>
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

        /// <summary>
        /// Unlock의 다른 이름: GetLockMask가 이 필드를 마스크에 넣음
        /// </summary>
        Readable = Unlock,

        /// <summary>
        /// Lock의 다른 이름: GetLockMask가 이 필드를 마스크에 넣음
        /// </summary>
        Writable = Lock,

    }
}
