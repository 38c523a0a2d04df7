namespace AT288Lib.Net
{
    /// <summary>
    /// AT288Api.GetProperty()
    /// AT288Api.SetProperty(...)
    /// 속성 문서 참조
    /// </summary>
    public enum GlobalBandType
    {
        /// <summary>
        /// 예외
        /// </summary>
        Error = -1,

        /// <summary>
        /// 대한민국
        /// </summary>
        Korea = 0,

        /// <summary>
        /// 유럽
        /// </summary>
        Euro,

        /// <summary>
        /// 미국
        /// </summary>
        USA,

        /// <summary>
        /// 중국
        /// </summary>
        China,

        /// <summary>
        /// 타이완
        /// </summary>
        Taiwan,

        /// <summary>
        /// 브라질
        /// </summary>
        Brazil,

        /// <summary>
        /// 말레이시아
        /// </summary>
        Malaysia,

        /// <summary>
        /// 아시아
        /// </summary>
        Asia,

        /// <summary>
        /// 일본 1W
        /// </summary>
        Japan_1W,

        /// <summary>
        /// 일본 250mW
        /// </summary>
        Japan_250mW,

        /// <summary>
        /// 인도
        /// </summary>
        India,

        /// <summary>
        /// 인도네시아
        /// </summary>
        Indonesia,

        /// <summary>
        /// 일본 125mW
        /// </summary>
        Japan_125mW,

        /// <summary>
        /// 이스라엘
        /// </summary>
        Israel,

        /// <summary>
        /// 호주
        /// </summary>
        Australia,

        /// <summary>
        /// 뉴질랜드
        /// </summary>
        NewZealand,

        /// <summary>
        /// 필리핀
        /// </summary>
        Philippines,

        /// <summary>
        /// 싱가폴
        /// </summary>
        Singapore,

        /// <summary>
        /// 태국
        /// </summary>
        Thailand,

        /// <summary>
        /// 우루과이
        /// </summary>
        Uruguay,

        /// <summary>
        /// 베트남
        /// </summary>
        Vietnam,

        /// <summary>
        /// 남아프리카
        /// </summary>
        SouthAfrica,

        /// <summary>
        /// 칠레 1W
        /// </summary>
        Chile_1W,

        /// <summary>
        /// 칠레 0.5W
        /// </summary>
        Chile_05W,

        /// <summary>
        /// 캐나다
        /// </summary>
        Canada,

        /// <summary>
        /// 멕시코
        /// </summary>
        Mexico,

        /// <summary>
        /// 아르헨티나
        /// </summary>
        Argentina,

        /// <summary>
        /// 모로코
        /// </summary>
        Morocco,

        /// <summary>
        /// 페루
        /// </summary>
        Peru,
    }
}
