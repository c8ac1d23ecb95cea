using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Other general settings: display, relay, roaming, frequency limits, tones, GNSS, language and
    /// work mode.
    /// </summary>
    public class NR40_CommSetOther
    {
        public int? DisplayAMode { get; set; } = 0;//A显示模式
        public int? DisplayBMode { get; set; } = 0;////B显示模式

        /// <summary>
        /// Storage and area are set separately for sides A and B.
        /// </summary>
        public int? Storage_A { get; set; } = 0;

        public int? Area_A { get; set; } = 0;

        public int? Storage_B { get; set; } = 0;

        public int? Area_B { get; set; } = 0;

        public int? MainChannel { get; set; } = 0;

        /// <summary>
        /// Relay mode for each side and for each band, all starting at 0.
        /// </summary>
        public int? AutoRelay_A { get; set; } = 0;

        public int? AutoRelay_B { get; set; } = 0;

        public int? AutoRelay_UHF { get; set; } = 0;

        public int? AutoRelay_VHF { get; set; } = 0;
        public bool SubChannel { get; set; } = false;

        public bool TimedRelayDetection { get; set; } = false;

        public bool AutoRoaming { get; set; } = false;

        /// <summary>
        /// Defaults to 30.
        /// </summary>
        public int? DetectionTime { get; set; } = 30;

        public int? RelayReconnectionTimes { get; set; } = 1;

        public int? RelayOutRangeTone { get; set; } = 1;

        /// <summary>
        /// 遥晕检测 HeavyEdgeCount （过渡判定计数）
        /// </summary>
        public int? HeavyEdgeCount { get; set; } = 2;

        /// <summary>
        /// 抢通道 API 代码  StrongMonitorPublicPara.AnaThroughChannelMode
        /// </summary>
        public int? StartConditions { get; set; } = 0;

        /// <summary>
        /// 检测时间
        /// </summary>
        public int? RoamingTiming { get; set; } = 2;

        /// <summary>
        /// 等待生效时间
        /// </summary>
        public int? EffectiveWaitTime { get; set; } = 0;

        /// <summary>
        /// 漫游区域
        /// </summary>
        public int? RoamingArea { get; set; } = 0;

        /// <summary>
        /// 漫游切换信息显示 API 代码 StrongMonitorPublicPara.ChannelChangeDisplay
        /// </summary>
        public int? RoamingDisplay { get; set; } = 1;

        /// <summary>
        /// VHF区域最小频率值（MinVal_VHF）
        /// </summary>
        public decimal MinVal_VHF { get; set; } = 136.00000m;

        /// <summary>
        /// Text form of MinVal_VHF. The decimal holds the value, and the two must be kept the same
        /// when edited.
        /// </summary>
        public string MinVal_VHFStr { get; set; }

        /// <summary>
        /// VHF区域最大频率值（S_8， MaxVal_VHF）
        /// </summary>
        public decimal MaxVal_VHF { get; set; } = 174.00000m;

        /// <summary>
        /// Text form of MaxVal_VHF. The VHF default range runs from 136 to 174.
        /// </summary>
        public string MaxVal_VHFStr { get; set; }

        /// <summary>
        /// UHF区域最小频率值（MinVal8， MinVal_UHF）
        /// </summary>
        public decimal MinVal_UHF { get; set; } = 400.00000m;

        /// <summary>
        /// Text form of MinVal_UHF.
        /// </summary>
        public string MinVal_UHFStr { get; set; }

        /// <summary>
        /// UHF区域最大频率值（MinVal9， MaxVal_UHF）
        /// </summary>
        public decimal MaxVal_UHF { get; set; } = 480.00000m;

        /// <summary>
        /// Text form of MaxVal_UHF. The UHF default range runs from 400 to 480.
        /// </summary>
        public string MaxVal_UHFStr { get; set; }

        /// <summary>
        /// 扫描模式 ScanningMode
        /// </summary>
        public int? ScanningMode { get; set; } = 0;

        /// <summary>
        /// VHF区域扫描起始频率（S_8， MinVal_VHF）
        /// </summary>
        public decimal S_Frequency_VHF { get; set; } = 136.00000m;

        /// <summary>
        /// Scan start defaults to the VHF band minimum of 136.
        /// </summary>
        public string S_Frequency_VHFStr { get; set; }

        /// <summary>
        /// VHF区域扫描结束频率（S_9， MaxVal_VHF）
        /// </summary>
        public decimal E_Frequency_VHF { get; set; } = 174.00000m;

        /// <summary>
        /// Scan end defaults to the VHF band maximum of 174.
        /// </summary>
        public string E_Frequency_VHFStr { get; set; }

        /// <summary>
        /// UHF区域扫描起始频率（MinVal8， MinVal_UHF）
        /// </summary>
        public decimal S_Frequency_UHF { get; set; } = 400.00000m;

        /// <summary>
        /// Scan start defaults to the UHF band minimum of 400.
        /// </summary>
        public string S_Frequency_UHFStr { get; set; }

        /// <summary>
        /// UHF区域扫描结束频率（MinVal9， MaxVal_UHF）
        /// </summary>
        public decimal E_Frequency_UHF { get; set; } = 480.00000m;

        /// <summary>
        /// Scan end defaults to the UHF band maximum of 480.
        /// </summary>
        public string E_Frequency_UHFStr { get; set; }


        /// <summary>
        /// （呼叫完成提示音）  API 代码 AnaPara.CallResetTone
        /// </summary>
        public bool CallResetTone { get; set; } = false;

        /// <summary>
        /// 空闲信道声（ API 代码 AnaPara.IdleChannelBeeping）
        /// </summary>
        public bool IdleChannelBeeping { get; set; } = false;

        /// <summary>
        /// SMS提示 API 代码 AnaPara.SMSTips
        /// </summary>
        public int? SMSTips { get; set; } = 0;

        /// <summary>
        /// 调整音量提示音 API 代码 AnaPara.AdjustVolumeTone
        /// </summary>
        public bool AdjustVolumeTone { get; set; } = false;

        /// <summary>
        /// 呼叫提示音 API 代码 AnaPara.CallRromptTone
        /// </summary>
        public int? CallRromptTone { get; set; } = 0;

        /// <summary>
        /// 开机音乐 API 代码  AnaPara.PowerOnSound
        /// </summary>
        public bool PowerOnSound { get; set; } = false;

        /// <summary>
        /// 开启GPS卫星定位 API 代码 AnaPara.IsOpen_GPS
        /// </summary>
        public bool IsOpen_GPS { get; set; } = false;

        /// <summary>
        /// GPS GPS多频组合卫星制式开关 API代码 AnaPara.MultiGeoGNSS1和 AnaPara.MultiGeoGNSS2
        /// 存储为2个字节 
        /// </summary>
        public byte Radio1 { get; set; }
        /// <summary>
        /// Radio2 to Radio14 start at 0 because a byte cannot be null.
        /// </summary>
        public byte Radio2 { get; set; }
        public byte Radio3 { get; set; }
        public byte Radio4 { get; set; }

        public byte Radio5 { get; set; }
        public byte Radio6 { get; set; }
        public byte Radio7 { get; set; }
        public byte Radio8 { get; set; }

        public byte Radio9 { get; set; }

        public byte Radio10 { get; set; }
        public byte Radio11 { get; set; }
        public byte Radio12 { get; set; }

        public byte Radio13 { get; set; }
        public byte Radio14 { get; set; }

        /// <summary>
        /// 使用专属服务器（本地定位）API 代码 AnaPara.OwnCode
        /// </summary>
        public bool OwnCode { get; set; } = false;

        /// <summary>
        /// 通道保持 API 代码 AnaPara.ChannelHolding
        /// </summary>
        public bool ChannelHolding { get; set; } = false;


        /// <summary>
        /// 语言 API 代码 DataMigration_Basic.Languages
        /// </summary>
        public int? Language { get; set; } = 0;

        /// <summary>
        /// 时区 API 代码 DataMigration_Basic.TimeZone
        /// </summary>
        public int? TimeZone { get; set; } = 0;



        /// <summary>
        /// 优先区域A API 代码 AnaPara.StartupArea_A
        /// </summary>
        public int? PriorityArea_A { get; set; } = 0;

        /// <summary>
        /// 优先区域B API 代码 AnaPara.StartupArea_B
        /// </summary>
        public int? PriorityArea_B { get; set; } = 0;


        /// <summary>
        /// 工作模式 API 代码  AnaPara.WorkMode
        /// 0  （对讲）. 1  （数字集群）.  2  （遥控模式）
        /// </summary>
        public int? WorkMode { get; set; } = 0;

        /// <summary>
        /// 静默 API 代码 AnaPara.TimedSilence
        /// </summary>
        public int? TimedSilence { get; set; } = 0;

        /// <summary>
        /// 保持时间 API 代码 AnaPara.HoldingTime
        /// </summary>
        public int? HoldingTime { get; set; } = 0;

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public int? FontSetting { get; set; } = 0;
    }
}
