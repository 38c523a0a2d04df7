namespace AT288Lib.Net
{
    /// <summary>
    /// 처리결과에 대한 상세
    /// </summary>
    public enum ResultCode : byte
    {
        /// <summary>
        /// 정의되지 않은 응답코드
        /// </summary>
        OtherError = 0x00,

        /// <summary>
        /// 성공
        /// </summary>
        Success = 0x01,

        /// <summary>
        /// 검사/읽기/쓰기/잠금/Kill 동작중 실패
        /// </summary>
        Undefined = 0x02,

        /// <summary>
        /// 잘못된 메모리의 주소로 인한 오류
        /// </summary>
		MemoryOverrun = 0x03,

        /// <summary>
        /// ACCESS Password 불일치
        /// </summary>
        MemoryLocked = 0x04,

        /// <summary>
        /// 응답 시간 초과
        /// </summary>
        Timeout = 0x05,
        
        /// <summary>
        /// 잘못된 INVENTORY 파라미터
        /// </summary>
        NotSupported = 0x06,
       
        /// <summary>
        /// 파워부족
        /// </summary>
        InsufficientPower = 0x0b,

        /// <summary>
        /// 기타
        /// </summary>
        NonSpecificError = 0x0f,

        /// <summary>
        /// 하트비트 응답
        /// </summary>
        AckHearteat = 0xff,
    }
}
