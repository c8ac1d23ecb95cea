using System;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// One channel row. The sheet index, sheet name and status are public fields, so only the
    /// properties take part in property-based mapping. Frequencies are decimals that default to 400
    /// with separate string forms. Selection fields such as Scan_System (127), Emer_System (255)
    /// and DTMF_System (15) start at those numeric defaults. ReciverValueType is a plain int that
    /// defaults to 0, while LaunchValueType is nullable with no default, so the receive and
    /// transmit sides start in different states.
    /// </summary>
    public class HA1UV_Channel
    {
        /// <summary>
        /// 信道工作表序号
        /// </summary>
        public int ChannelSheetIndex;
        /// <summary>
        /// 信道工作表名称
        /// </summary>
        public string ChannelSheetName = string.Empty;

        /// <summary>
        /// 信道状态
        /// </summary>
        public bool ChannelStatus;

        /// <summary>
        /// 频道序列号
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 频道号
        /// </summary>
        public int? ChNum { get; set; }

        /// <summary>
        /// 频道号Str
        /// </summary>
        public string ChNumStr { get; set; }

        /// <summary>
        /// 信道带宽:0——12.5K窄宽带；1——25K宽带
        /// </summary>
        public int? BandWidth { get; set; } = 1;

        /// <summary>
        /// 信道带宽名称
        /// </summary>
        public string BandWidthName { get; set; }

        /// <summary>
        /// 信道发射功率
        /// </summary>
        public int? ChannelPower { get; set; } = 2;

        /// <summary>
        /// 信道发射功率名称
        /// </summary>
        public string ChannelPowerName { get; set; }

        /// <summary>
        /// 尾音消除
        /// </summary>
        public int? TailElimination { get; set; } = 0;

        /// <summary>
        /// 尾音消除名称
        /// </summary>
        public string TailEliminationName { get; set; }

        /// <summary>
        /// 接收频率
        /// </summary>
        public decimal? ReciverFre { get; set; } = 400;

        /// <summary>
        /// 接收频率Str
        /// </summary>
        public string ReciverFreStr { get; set; }

        /// <summary>
        /// 发射频率
        /// </summary>
        public decimal? LaunchFre { get; set; } = 400;

        /// <summary>
        /// 发射频率Str
        /// </summary>
        public string LaunchFreStr { get; set; }

        /// <summary>
        /// 静噪开关
        /// </summary>
        public int? ReceiveSquelchMode { get; set; } = 4;

        /// <summary>
        /// 静噪开关名称
        /// </summary>
        public string ReceiveSquelchModeName { get; set; }

        /// <summary>
        /// 信道类型
        /// </summary>
        public int? LaunchPermissions { get; set; } = 0;

        /// <summary>
        /// 信道类型名称
        /// </summary>
        public string LaunchPermissionsName { get; set; }

        /// <summary>
        /// 禁发定时
        /// </summary>
        public int? LaunchTime { get; set; } = 36;

        /// <summary>
        /// 禁发定时名称
        /// </summary>
        public string LaunchTimeName { get; set; }

        /// <summary>
        /// 离线静噪
        /// </summary>
        public int? IsOffline_ReversalEnable { get; set; } = 0;

        /// <summary>
        /// 离线静噪
        /// </summary>
        public string IsOffline_ReversalEnableName { get; set; }

        /// <summary>
        /// 启用加密机制
        /// </summary>
        public bool IsScrambleEnable { get; set; }

        /// <summary>
        /// 启用加密机制名称
        /// </summary>
        public string IsScrambleEnableName { get; set; }

        /// <summary>
        /// 启用压扩机制
        /// </summary>
        public bool IsCompandingEnable { get; set; }

        /// <summary>
        /// 启用压扩机制名称
        /// </summary>
        public string IsCompandingEnableName { get; set; }

        /// <summary>
        /// 收音消除使能
        /// </summary>
        public bool IsVoxEnable { get; set; }

        /// <summary>
        /// 收音消除使能名称
        /// </summary>
        public string IsVoxEnableName { get; set; }

        /// <summary>
        /// 扫描参与
        /// </summary>
        public int? Auto_Scan { get; set; } = 0;

        /// <summary>
        /// 扫描参与名称
        /// </summary>
        public string Auto_ScanName { get; set; }

        /// <summary>
        /// 扫描系统
        /// </summary>
        public int? Scan_System { get; set; } = 127;

        /// <summary>
        /// 扫描系统名称
        /// </summary>
        public string Scan_SystemName { get; set; }

        /// <summary>
        /// 报警系统
        /// </summary>
        public int? Emer_System { get; set; } = 255;

        /// <summary>
        /// 报警系统名称
        /// </summary>
        public string Emer_SystemName { get; set; }

        /// <summary>
        /// 信令系统
        /// </summary>
        public int? DTMF_System { get; set; } = 15;

        /// <summary>
        /// 信令系统名称
        /// </summary>
        public string DTMF_SystemName { get; set; }


        /// <summary>
        /// 接收声码编码模式 0：模拟 1：亚音 2：数字
        /// </summary>
        public int? ReciverTypeCode { get; set; } = 0;
        /// <summary>
        /// 接收声码编码模式名称
        /// </summary>
        public string ReciverTypeCodeName { get; set; }


        /// <summary>
        /// 接收开闸类型0: SQL 1:CTC 3:CDC 
        /// </summary>
        public int ReciverValueType { get; set; }

        /// <summary>
        /// 接收开闸类型名称
        /// </summary>
        public string ReciverValueTypeName { get; set; }
        /// <summary>
        /// 接收开闸参数 高八位bit
        /// </summary>
        public string ReciverHighValue { get; set; }

        /// <summary>
        /// 接收开闸参数 低八位bit
        /// </summary>
        public string ReciverLowValue { get; set; }

        /// <summary>
        /// 静噪等级
        /// </summary>
        public int? SquelchLevel { get; set; } = 4;
        /// <summary>
        /// 静噪等级
        /// </summary>
        public string SquelchLevelName { get; set; }

        /// <summary>
        /// 发射声码编码模式 0：模拟 1：亚音 2：数字
        /// </summary>
        public int? LaunchTypeCode { get; set; } = 0;
        /// <summary>
        /// 发射声码编码模式名称 0：模拟 1：亚音 2：数字
        /// </summary>
        public string LaunchTypeCodeName { get; set; }

        /// <summary>
        /// 发射开闸类型0: SQL 1:CTC 3:CDC        
        /// </summary>
        public int? LaunchValueType { get; set; }
        /// <summary>
        /// 发射开闸类型名称 0: SQL 1:CTC 3:CDC
        /// </summary>
        public string LaunchValueTypeName { get; set; }
        /// <summary>
        /// 发射开闸值 0:SQL 1:亚音值 2:数字值 
        /// </summary>
        public int? ReciverValue { get; set; } = 0;

        /// <summary>
        /// 接收声码编解码集合索引
        /// </summary>
        public string ReciverValueIndex { get; set; } = "0";

        /// <summary>
        /// 接收声码编解码集合索引名称
        /// </summary>
        public string ReciverValueIndexName { get; set; }

        /// <summary>
        /// 发射开闸值 0:SQL 1:亚音值 2:数字值
        /// </summary>
        public int? LaunchValue { get; set; } = 0;

        /// <summary>
        /// 接收声码编解码集合索引
        /// </summary>
        public string LaunchValueIndex { get; set; } = "0";
        /// <summary>
        /// 接收声码编解码集合索引名称
        /// </summary>
        public string LaunchValueIndexName { get; set; }

        /// <summary>
        /// 发射开闸参数 高八位bit
        /// </summary>
        public string LaunchHighValue { get; set; }
        /// <summary>
        /// 发射开闸参数 低八位bit
        /// </summary>
        public string LaunchLowValue { get; set; }

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

    }
}
