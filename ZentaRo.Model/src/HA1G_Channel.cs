namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_Channel //简易通道表
    /// 数据库： GCPlus5/GC66PLUS_CH
    /// </summary>
    public class HA1G_Channel
    {
        /// <summary>
        /// Channel row. Most settings are paired with a Name or Str string for display. Those
        /// strings start null and are not derived from the values here.
        /// </summary>
        public string Index {  get; set; }
        /// <summary>
        /// ChNum范围为1~999
        /// </summary>
        public int? ChNum { get; set; }//4->2
        /// <summary>
        /// Text form of ChNum, which is 1 to 999 per its note.
        /// </summary>
        public string ChNumStr { get; set; }
        /// <summary>
        /// 是否可用
        /// 关：0   开：1
        /// </summary>
        public bool ChannelStatus { get; set; }//1
        /// <summary>
        /// 通道备注
        /// </summary>
        public string ChannelSheetName { get; set; }
        /// <summary>
        /// 通道备注
        /// </summary>
        public int? ChannelSheetIndex = 0;
        /// <summary>
        /// 模式
        /// 1：Single
        /// 0：Double
        /// </summary>
        public int? ChannelMode { get; set; }//1
        /// <summary>
        /// Display text for ChannelMode, where 1 is Single and 0 is Double.
        /// </summary>
        public string ChannelModeName { get; set; }

        /// <summary>
        /// 带宽是否为固定频点
        /// 关：0   开：1
        /// </summary>
        public bool BandWidthFixed { get; set; }
        public string BandWidthFixedName { get; set; }

        /// <summary>
        /// 频道带宽
        /// 0：25K
        /// 1:12.5k
        /// 2:6.25k
        /// 3:20k
        /// </summary>
        public int? BandWidth { get; set; } = 3;
        /// <summary>
        /// BandWidth defaults to 3, which is 20k in its code list.
        /// </summary>
        public string BandWidthName { get; set; }
        /// <summary>
        /// 是否为固定频点
        /// 关：0   开：1
        /// </summary>
        public bool GMRSFreFixed { get; set; }

        /// <summary>
        /// 发射功率是否为固定
        /// 关：0   开：1
        /// </summary>
        public bool PowerFixed { get; set; }
        public string PowerFixedName { get; set; }
        /// <summary>
        /// 通道功率
        /// 0：Hightime
        /// 1：Mid
        /// 2：Low
        /// </summary>
        public int? ChannelPower { get; set; } = 2;
        /// <summary>
        /// ChannelPower defaults to 2, which is Low in its code list.
        /// </summary>
        public string ChannelPowerName { get; set; }

        /// <summary>
        /// 尾音消除
        /// 0：异频
        /// 1：Recive
        /// 2：Receive and Transmit 
        /// </summary>
        public int? TailElimination { get; set; } = 0;
        public string TailEliminationName { get; set; }
        /// <summary>
        /// 接收频点
        /// </summary>
        public decimal? ReciverFre { get; set; } = 400.000M;// 4
        /// <summary>
        /// The frequencies are decimal, so 400.000 keeps three decimal places exactly. Receive and
        /// transmit both default to 400.000.
        /// </summary>
        public string ReciverFreStr { get; set; }
        /// <summary>
        /// 发射频点
        /// </summary>
        public decimal? LaunchFre { get; set; } = 400.000M;// 4
        public string LaunchFreStr { get; set; }

        /// <summary>
        /// 接收静噪方式
        /// 1：空
        /// 7：音频EC
        /// 6：音量阈值
        /// 8：相位
        /// 4：默认值
        /// 5：反转亚音
        /// 0：载波
        /// 3：自定义
        /// 2：遥晕使能
        /// </summary>
        public int? ReceiveSquelchMode { get; set; } = 4;
        /// <summary>
        /// ReceiveSquelchMode defaults to 4. Its codes are not listed in numeric order.
        /// </summary>
        public string ReceiveSquelchModeName { get; set; }

        /// <summary>
        /// 发射权限
        /// 0：Close
        /// 1：payAttentionTo
        /// 2：SpeakOnly
        /// 3：NoSpeak
        /// </summary>
        public int? LaunchPermissions { get; set; } = 0;
        public string LaunchPermissionsName { get; set; }
        /// <summary>
        /// 发射持续时间
        /// </summary>
        public int? LaunchTime { get; set; } = 36;
        public string LaunchTimeName { get; set; }
        /// <summary>
        /// 离网反转通话
        /// 0：Close  1：Open 
        /// </summary>
        public int? IsOffline_ReversalEnable { get; set; } = 0;
        public string IsOffline_ReversalEnableName { get; set; }
        /// <summary>
        /// 是否为亲人通话
        /// 0：Close  1：Open 
        /// </summary>
        public int? Auto_Scan { get; set; } = 0;
        public string Auto_ScanName { get; set; }
        /// <summary>
        /// 是否允许加密
        /// 0：Close  1：Open 
        /// </summary>
        public bool IsScrambleEnable { get; set; }
        public string IsScrambleEnableName { get; set; }
        /// <summary>
        /// 是否使用压扩
        /// 0：Close  1：Open 
        /// </summary>
        public bool IsCompandingEnable { get; set; }
        public string IsCompandingEnableName { get; set; }
        /// <summary>
        /// 是否使能声控
        /// </summary>
        public bool IsVoxEnable { get; set; }
        public string IsVoxEnableName { get; set; }
        /// <summary>
        /// 扫描列表
        /// </summary>
        public int? Scan_System { get; set; } = 127;//1
        /// <summary>
        /// Scan_System defaults to 127, Emer_System to 255 and DTMF_System to 15.
        /// </summary>
        public string Scan_SystemName { get; set; }
        /// <summary>
        /// 报警信令
        /// </summary>
        public int? Emer_System { get; set; } = 255;//1
        public string Emer_SystemName { get; set; }
        /// <summary>
        /// PTT INDE
        /// </summary>
        public int? PTTIdType { get; set; }
        public string PTTIdTypeName { get; set; }
        /// <summary>
        /// DTMF信令
        /// </summary>
        public int?  DTMF_System { get; set; }=15;//1
        public string DTMF_SystemName { get; set; }
        //   Ctcss/Dcs 

        /// <summary>
        /// 接收CTCSS/DCS参数类型
        /// 高2位 是否反转  low4是否使能
        /// 0 都不开；
        /// 0x1 反转
        /// 0x2反相
        /// 0x3都开始
        /// </summary>
         
        public int? ReciverTypeCode { get; set; } = 0;
        /// <summary>
        /// ReciverTypeCode defaults to 0, which turns neither option on.
        /// </summary>
        public string ReciverTypeCodeName { get; set; }
        /// <summary>
        /// 接收CTCSS参数类型
        /// 0 关闭 1：CTCSS 2：DCS
        /// </summary>
        public int? ReciverValueType { get; set; }
        public string ReciverValueTypeName { get; set; }
        /// <summary>
        /// DCS 高位
        /// </summary>  
        public string ReciverHighValue { get; set; }
        /// <summary>
        /// DCS 低位
        /// </summary>
        public string ReciverLowValue { get; set; }
        /// <summary>
        /// ctcss/dcs 解码参数
        /// </summary>
        public string ReciverValueIndex { get; set; } = "0";
        /// <summary>
        /// Both value indexes default to the text "0".
        /// </summary>
        public string ReciverValueIndexName { get; set; }
        /// <summary>
        ///ctcss/dcs 0为关闭 存在secondDatasheet
        /// </summary>
        public int? ReciverValue { get; set; }
        /// <summary>
        /// 接收静噪等级
        /// 1-9
        /// </summary>
        public int? SquelchLevel { get; set; }=4;
        /// <summary>
        /// SquelchLevel defaults to 4, within 1 to 9.
        /// </summary>
        public string SquelchLevelName { get; set; }
        /// <summary>
        /// 发射CTCSS/DCS参数类型
        /// </summary>
        public int? LaunchTypeCode { get; set; } = 0;
        public string LaunchTypeCodeName { get; set; }
        /// <summary>
        /// 0 关闭 1：CTCSS 2：DCS
        /// </summary>
        public int? LaunchValueType { get; set; }
        /// <summary>
        /// 发射 ctcss/dcs类型
        /// </summary>
        public string LaunchValueTypeName { get; set; }
        /// <summary>
        /// DCS 高位
        /// </summary>
        public string LaunchHighValue { get; set; }
        /// <summary>
        /// DCS 低位
        /// </summary>
        public string LaunchLowValue { get; set; }
        /// <summary>
        /// ctcss/dcs 发射参数
        /// </summary>
        public string LaunchValueIndex { get; set; } = "0";
        public string LaunchValueIndexName { get; set; }
        /// <summary>
        /// ctcss/dcs 0为关闭  存在secondDatasheet
        /// </summary>
        public int? LaunchValue { get; set; }
        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// Starts null.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

}
