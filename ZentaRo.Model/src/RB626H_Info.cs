using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// 对讲机基础信息模型：用于描述整机的基础属性（数据版本、软件版本、固件版本、频率范围、机型等）
    /// </summary>
    public class RB626H_Info
    {
        // 数据文件版本号：标识参数区域的数据格式版本（用于数据兼容性判断）
        public string DataVer;
        // 软件版本号：标识上位机软件与设备的匹配关系
        public string SoftVer;
        // 固件版本：设备原厂固件版本号（用于判断是否需要升级）
        public string FirmwareVersion { get; set; }
        // 销售区域代码：不同销售区域对应不同的频段/法规限制（0=通用，1=欧洲，2=美国等）
        public int? SaleArea { get; set; }
        // 频率起始值：设备支持的最低频率（单位：MHz）
        public double? FrequencyStart { get; set; } = 462.5625;
        // 频率起始值字符串：用于界面显示（如"462.56250"）
        public string FrequencyStartStr { get; set; } = "462.56250";
        // 频率结束值：设备支持的最高频率（单位：MHz）
        public double? FrequencyEnd { get; set; } = 467.725;
        // 频率结束值字符串：用于界面显示（如"467.72500"）
        public string FrequencyEndStr { get; set; } = "467.72500";
        // 机型标识：对应设备具体型号
        public string MachineCode { get; set; } = "RB48 Plus";
        // 数字模式标识：标识设备是否支持数字模式（0=不支持，1=支持）
        public int? DigitalMode = 0;
        // 模拟模式标识：标识设备是否支持模拟/FM模式（0=不支持，1=支持）
        public int? AnalogMode = 0;
    }
}
