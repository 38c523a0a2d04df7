namespace AT288Lib.Net
{
    /// <summary>
    /// cType: 'y', 0:Get Property.
    /// </summary>
    public enum PropertyExType
    {
        /// <summary>
        /// 모든 속성
        /// </summary>
        All = '0',
        /// <summary>
        /// 파워
        /// </summary>
        Power = '1',
        /// <summary>
        /// 파워게인
        /// </summary>
        PowerGain,
        /// <summary>
        /// 태그 유형
        /// </summary>
        TagType,
        /// <summary>
        /// 연결 유형
        /// </summary>
        ConnectType,
        /// <summary>
        /// 인벤토리 모드
        /// </summary>
        InventoryMode,
        /// <summary>
        /// 인벤토리 방식
        /// </summary>
        StoredMode,
        /// <summary>
        /// 인벤토리 내용
        /// </summary>
        GetStoredData = 'a',
        /// <summary>
        /// 데이타 삭제
        /// </summary>
        DelStoredData,
        /// <summary>
        /// 시리얼 No
        /// </summary>
        ShowSeiralNo = '8',
        /// <summary>
        /// 배터리정보
        /// </summary>
        BatteryState,
        /// <summary>
        /// 일련번호
        /// </summary>
        SerialNo = 's',
        /// <summary>
        /// 국가코드
        /// </summary>
        NationalCode = 'n',
        /// <summary>
        /// 버전정보
        /// </summary>
        DeviceVersion = 'v',
    }
}
