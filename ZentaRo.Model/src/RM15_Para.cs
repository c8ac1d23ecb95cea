using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 对讲机基础信息模型：用于描述整机的基础属性（数据版本、软件版本、固件版本、频率范围、机型等）
    /// </summary>
    public class RM15_Para
    {
        /// <summary>
        /// 数据文件版本号：标识参数区域的数据格式版本（用于数据兼容性判断）
        /// </summary>
        public string DataVer;

        /// <summary>
        /// 软件版本号：标识上位机软件与设备的匹配关系
        /// </summary>
        public string SoftVer;

        /// <summary>
        /// 频率起始值：设备支持的最低接收频率（单位：MHz）
        /// </summary>
        public decimal? RXFreStart { get; set; } = 156.050m;

        /// <summary>
        /// 频率结束值：设备支持的最高接收频率（单位：MHz）
        /// </summary>
        public decimal? RXFreEnd { get; set; } = 163.275m;

        /// <summary>
        /// 频率起始值：设备支持的最低发射频率（单位：MHz）
        /// </summary>
        public decimal? TXFreStart { get; set; } = 156.000m;

        /// <summary>
        /// 频率结束值：设备支持的最高发射频率（单位：MHz）
        /// </summary>
        public decimal? TXFreEnd { get; set; } = 161.875m;

        /// <summary>
        /// 频率起始值：设备支持的最低频率（单位：MHz）
        /// </summary>
        public decimal? FrequencyStart { get; set; }

        /// <summary>
        /// 频率结束值：设备支持的最高频率（单位：MHz）
        /// </summary>
        public decimal? FrequencyEnd { get; set; }

        /// <summary>
        /// 机型标识：对应设备具体型号（如"RM15"）
        /// </summary>
        public string MachineCode { get; set; }

        /// <summary>
        /// 序列号：设备出厂时固化的唯一标识（用于售后追溯）
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// 固件版本：设备原厂固件版本号（用于判断是否需要升级）
        /// </summary>
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// 销售区域代码：不同销售区域对应不同的频段/法规限制（0=通用，1=欧洲，2=美国等）
        /// </summary>
        public int? SaleArea { get; set; }

        /// <summary>
        /// 数字模式标识：标识设备是否支持数字模式（0=不支持，1=支持）
        /// </summary>
        public int? DigitalMode = 0;

        /// <summary>
        /// 模拟模式标识：标识设备是否支持模拟/FM模式（0=不支持，1=支持）
        /// </summary>
        public int? AnalogMode = 0;

        /// <summary>
        /// 清单总数据量
        /// </summary>
        public int AllLength { get; set; }

        /// <summary>
        /// 默认0；未知属性，疑似清单最后的偏移
        /// </summary>
        public int TunerDataOff { get; set; }
    }
}
