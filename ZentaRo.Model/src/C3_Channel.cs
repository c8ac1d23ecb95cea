namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Editable channel record; each value field has a parallel *Name string for display.
    /// </summary>
    public class C3_Channel
    {
        /// <summary>
        /// ChIndex and ChannelStatus are fields rather than properties, so members that only read
        /// properties skip them.
        /// </summary>
        public int ChIndex;
        /// <summary>
        /// 通道开启关闭
        /// </summary>
        public bool ChannelStatus;
        /// <summary>
        /// 通道序号 XX/ 128
        /// </summary>
        public int ChNum { get; set; }
        /// <summary>
        /// 固定发射功率（PowerFixed）=0 已合并到 ChannelPower（通道发射功率）ChannelPower=0
        /// </summary>
        public int? PowerFixed { get; set; }= 0 ;
        /// <summary>
        /// 通道带宽(固定)（BandWidthFixed）=0 已合并到 BandWidth（通道带宽模式）BandWidth=1
        /// </summary>
        public int? BandWidthFixed { get; set; }= 0 ;


        /// <summary>
        /// Display text for the power and bandwidth values.
        /// </summary>
        public string PowerFixedName { get; set; }
        public string BandWidthFixedName { get; set; }

        /// <summary>
        /// 通道带宽模式（BandWidth）
        /// </summary>
        public int? BandWidth { get; set; }= 1 ;
        /// <summary>
        /// 接收频率 Mhz(十进制浮点数)
        /// </summary>
        public decimal? ReciverFre { get; set; }= 400 ;
        /// <summary>
        /// Keep this string in step with ReciverFre at five decimals; 400 becomes "400.00000".
        /// </summary>
        public string ReciverFreStr { get; set; }= "400.00000" ;
        /// <summary>
        /// 发射频率 Mhz(十进制浮点数)
        /// </summary>
        public decimal? LaunchFre { get; set; }= 400 ;
        /// <summary>
        /// Keep this string in step with LaunchFre at five decimals.
        /// </summary>
        public string LaunchFreStr { get; set; }= "400.00000" ;
        /// <summary>
        /// 通道发射功率（固定的合并入）
        /// </summary>
        public int? ChannelPower { get; set; }= 0 ;
        /// <summary>
        /// 尾音消除
        /// </summary>
        public int? TailElimination { get; set; }= 0 ;

        /// <summary>
        /// Display text for the matching numeric fields.
        /// </summary>
        public string BandWidthName { get; set; }
        public string ChannelPowerName { get; set; }
        public string TailEliminationName { get; set; }

        /// <summary>
        /// 发射权限
        /// </summary>
        public int? LaunchPermissions { get; set; }= 0 ;
        /// <summary>
        /// 发射时间
        /// </summary>
        public int? LaunchTime { get; set; }= 36 ;
        /// <summary>
        /// Display text for transmit permission and time.
        /// </summary>
        public string LaunchPermissionsName { get; set; }
        public string LaunchTimeName { get; set; }
        /// <summary>
        /// 脱机发射 反转
        /// </summary>
        public int? IsOffline_ReversalEnable { get; set; }= 0 ;
        /// <summary>
        /// 加密
        /// </summary>
        public bool IsScrambleEnable { get; set; }
        /// <summary>
        /// 脱机发射 反转
        /// </summary>
        public string IsOffline_ReversalEnableName { get; set; }
        /// <summary>
        /// 加密
        /// </summary>
        public string IsScrambleEnableName { get; set; }
        /// <summary>
        /// 加密值
        /// </summary>
        public int? Scramble { get; set; }= 5 ;
        /// <summary>
        /// 加密值
        /// </summary>
        public string ScrambleName { get; set; }
        /// <summary>
        /// 压扩
        /// </summary>
        public bool IsCompandingEnable { get; set; }
        /// <summary>
        /// 压扩值
        /// </summary>
        public string IsCompandingEnableName { get; set; }
        /// <summary>
        /// 接收码型 null：关闭 0：CTCSS 1：DCSnR 2：DCSrN 3：DCSnN 4：DCSrI 5：DCSnI
        /// </summary>
        public int? ReciverTypeCode { get; set; }= 0 ;
        /// <summary>
        /// 接收码类型 0 索引值 1 下拉频率
        /// </summary>
        public int? ReciverValueType { get; set; }= 0 ;
        /// <summary>
        /// 接收码名称
        /// </summary>
        public string ReciverTypeCodeName { get; set; }
        /// <summary>
        /// 当接收码类型 0 索引值 1 下拉频率 = 1 时  显示 ReciverHighValue ReciverLowValue
        /// </summary>
        public string ReciverValueTypeName { get; set; }
        /// <summary>
        /// High and low parts of the receive code, shown only when ReciverValueType is 1.
        /// </summary>
        public string ReciverHighValue { get; set; }
        public string ReciverLowValue { get; set; }
        /// <summary>
        /// 噪音接收等级 值 0-9 0：OFF不静噪 1-9等级静噪
        /// </summary>
        public int? SquelchLevel { get; set; }= 4 ;
        /// <summary>
        /// 噪音接收等级
        /// </summary>
        public string SquelchLevelName { get; set; }
        /// <summary>
        /// 发射码型 null：关闭 0：CTCSS 1：DCSnR 2：DCSrN 3：DCSnN 4：DCSrI 5：DCSnI
        /// </summary>
        public int? LaunchTypeCode { get; set; }= 0 ;
        /// <summary>
        /// 发射码类型 0 索引值 1 下拉频率
        /// </summary>
        public int? LaunchValueType { get; set; }= 0 ;
        /// <summary>
        /// 发射码类型
        /// </summary>
        public string LaunchTypeCodeName { get; set; }
        /// <summary>
        /// 当发射码类型 0 索引值 1 下拉频率 = 1 时  显示 LaunchHighValue LaunchLowValue
        /// </summary>
        public string LaunchValueTypeName { get; set; }
        /// <summary>
        /// High and low parts of the transmit code, shown only when LaunchValueType is 1.
        /// </summary>
        public string LaunchHighValue { get; set; }
        public string LaunchLowValue { get; set; }
        /// <summary>
        /// 接收码索引值
        /// </summary>
        public string ReciverValueIndexName { get; set; }
        /// <summary>
        /// ReciverValue has no default, while its index string defaults to "0".
        /// </summary>
        public int? ReciverValue { get; set; }
        public string ReciverValueIndex { get; set; }= "0" ;
        /// <summary>
        /// 发射码索引值
        /// </summary>
        public string LaunchValueIndexName { get; set; }
        /// <summary>
        /// LaunchValue has no default, while its index string defaults to "0".
        /// </summary>
        public int? LaunchValue { get; set; }
        public string LaunchValueIndex { get; set; }= "0" ;
        /// <summary>
        /// 是否编辑中
        /// </summary>
        public bool IsEdit { get; set; }
        /// <summary>
        /// 进行查找名称显示
        /// </summary>
        public string ChannelSheetName { get; set; } = string.Empty;
    }
}
