/*
 * Describes one CSV column: its field name, the names used for display, export and import, and
 * settings for required, numeric, length, enum and bool values. EnumList starts as an empty list
 * rather than null.
 */
namespace ZentaRo.Model.Common
{
    public class CSVModel
    {
        /// <summary>
        /// All flags start false, and MaxNum, MinNum and StepNum start at 0 until configured.
        /// </summary>
        public bool IsExport { get; set; } = false;
        public string FieldName { get; set; }
        public string Name { get; set; }
        public string ExportName { get; set; }
        public string ImportName { get; set; }

        //是否必填
        public bool IsMust { get; set; } = false;
        //Num类型
        public bool IsNum { get; set; } = false;
        //最大值
        public decimal MaxNum { get; set; } = 0;
        //最小值
        public decimal MinNum { get; set; } = 0;
        //步进值
        public decimal StepNum { get; set; } = 0;

        //字符最大长度
        public int? FieldMaxLen { get; set; }
        //枚举类型
        public bool IsEnum { get; set; } = false;
        //枚举类型值
        public List<VM.ComBoboxType> EnumList { get; set; } = new();
        //bool类型
        public bool IsBool { get; set; } = false;

        //是否需要跳转
        public bool IsNeedT { get; set; } = false;
    }
}
