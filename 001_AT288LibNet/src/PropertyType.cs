namespace AT288Lib.Net
{
    /// <summary>
    /// AT288과 속성의 공유를 위한 열거형입니다
    ///  Buzzer     -   부저 관리
    ///  Baudrate   -   전송속도 설정
    ///  Version    -   버전확인
    ///  
    /// * 상세한 사항은 문서 별 참조
    /// </summary>
    /// <remarks>
    /// lib.test_api.csv
    ///     AT288Command::AT288Property::AT288PropertyExtended: all,Tx Power,Power Gain,Tag Type,Connection Type,Inventory Mode,
    ///     
    /// lib.test_api.old.csv
    ///     AT288Command::AT288Property::AT288PropertyExtended: all,Tx Power,Power Gain,Tag Type,Connection Type,Inventory Mode,Enable Get & Del stored data,Receive Serial no,Battery,National Code,Dev Version,
    ///     
    /// UHF 리더기 통신 문서 v0.08.pdf
    ///     알림음 모듈
    ///     Q 파마리터의 top 값을 제한 할 수 있는 기능
    ///     DynamicQ 알고리즘을 위한 태그 Q의 최소값
    ///     Buzzer        0x00 : 끄기
    ///                   0x01 : 켜기
    /// 
    ///                   Continuous mode     0x00 : 끄기
    ///                                       0x01 : 켜기
    ///     
    ///                   Baudrate      0x00 : 115200 bps
    ///                                 0x01 : 9600 bps
    ///                    
    ///                   P, W 속성:설정값은 전체 데이터 필드 중 레벨(데이터는 0~20 범위를 가짐)
    ///     
    ///                   Reader Mode (0x78) 리더기 모드 설정시 리더기 재부팅 필요
    ///                   Self mode로 리더기 설정시 리더기는 스스로 태그를 읽고 결과를 RFID Reader 모듈로 출력
    ///                   새 모드가 반영된 데이터 전송 후 리더는 리셋됨
    /// </remarks>
    public enum PropertyType
    {
        /// <summary>
        /// prop.
        /// cType.
        /// </summary>
        Buzzer = 'b',

        /// <summary>
        /// Continuous mode",
        /// 연속 읽기(Continuous Inventory)
        /// </summary>
        ContinuousMode,

        /// <summary>
        /// Set Default",
        /// </summary>
        SetDefault,

        /// <summary>
        /// test cli_api.csv, Set All Get Status, 
        /// </summary>
        AntennaStatus,

        /// <summary>
        /// test Set All Switching Time",
        /// </summary>
        AntennaSwitchingTime = 'j',

        /// <summary>
        /// Power Gain",
        /// </summary>
        PowerGain = 'p',

        /// <summary>
        /// Start Q
        /// </summary>
        StartQValue,

        /// <summary>
        /// test New reader ip addr",
        /// </summary>
        ReaderIpAddress,

        /// <summary>
        /// Reader Mode
        /// </summary>
        ReaderMode = 'x',

        /// <summary>
        /// New serevr ip addr
        /// </summary>
        ServerIpAddress = 'z',

        /// <summary>
        /// 안테나 power on/off
        /// </summary>
        PowerIdleTime = '0',

        /// <summary>
        /// baudrate
        /// </summary>
        Baudrate = '1',

        /// <summary>
        /// NetPort
        /// </summary>
        NetPort,

        /// <summary>
        /// Repeat Tag Report Time
        /// </summary>
        RepeatTagReportTime,

        /// <summary>
        /// Gpio Delay
        /// </summary>
        GpioDelay,

        /// <summary>
        /// Out GPort Status
        /// </summary>
        GpioOutPortStatus,

        /// <summary>
        /// test Server response timeout",
        /// </summary>
        ServerAccessTime,

        /// <summary>
        /// MinQ
        /// </summary>
        MinQValue = '['/*91*/,

        /// <summary>
        /// MaxQ
        /// </summary>
        MaxQValue = ']'/*93*/,

        /// <summary>
        /// test Set force change~
        /// </summary>
        GlobalBand = 'f',

        /// <summary>
        /// Link Mode
        /// </summary>
        LinkMode = '7',

        /// <summary>
        /// Select action
        /// </summary>
        SelectAction,

        /// <summary>
        /// Select bank
        /// </summary>
        SelectBank,

        /// <summary>
        /// Select offset
        /// </summary>
        SelectOffset = ';'/*59*/,

        /// <summary>
        /// Select session
        /// </summary>
        SelectSession = 's',

        /// <summary>
        /// Access Password
        /// </summary>
        AccessPassword = 'w',

        /// <summary>
        /// Operation Mode
        /// </summary>
        OperationMode = 'x',

        /// <summary>
        /// Gpio In Status
        /// </summary>
        GpioInStatus = '-',

        /// <summary>
        /// Packet Info
        /// </summary>
        PacketOption = 'i',

        /// <summary>
        /// cType.
        /// 1.68", Version Info
        /// </summary>
        Version = 'v',

        /// <summary>
        /// Auto power off time
        /// </summary>
        /// <remarks>
        /// DEC, UHF RFID Reader 3 Accessory Communication Document 20160114_a.pdf, "Power idle time"
        /// 
        /// this.adapter.AT288.set("Power idle time", data);
        /// data - 1~4, 6, 8, 10, 15, 20, 30, 45, 60, 
        /// </remarks>
        AutoPowerOff = 'P'/*80*/,
    }
}
