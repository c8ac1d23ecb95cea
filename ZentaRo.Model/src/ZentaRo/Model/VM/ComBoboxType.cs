/*
 * Plain data shapes for option lists: each pairs a nullable Id with a Name and adds one extra
 * field, such as a byte-width hint, a parent Id, a frequency value, a status flag or a nested
 * list. No type has behaviour, so list properties stay null until a caller assigns them.
 */
namespace ZentaRo.Model.VM
{
    public class ComBoboxType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 可用于判断字节数，例如写入实体类按byte，还是ushort等等
        /// </summary>
        public int? Type {  get; set; }
    }

    public class ChildrenItem
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
    }

    /// <summary>
    /// Id is decimal while Value is double, so the same frequency may be held in two numeric forms
    /// that nothing here keeps in agreement.
    /// </summary>
    public class FreComBoboxType
    {
        /// <summary>
        /// 十进制 100000 = 1MHZ
        /// </summary>
        public decimal? Id { get; set; }
        /// <summary>
        /// 小数点后5位为精度
        /// </summary>
        public double? Value { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int? Index { get; set; }
    }

    public class CTCSS_DCSComBoboxType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class CTCSS_DCSDecComBoboxType
    {
        public int? Id { get; set;}
        public string Name { get; set; }
        public decimal? Value { get; set; }
    }

    public class ScanChannelType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool? Status { get; set; }
    }

    public class AreaChannelType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool? Status { get; set; }
    }

    public class CheckBoxListType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool? Status { get; set; }
    }

    /// <summary>
    /// Status is a plain bool and starts false, whereas ScanChannelType, AreaChannelType and
    /// CheckBoxListType use bool? and start as null.
    /// </summary>
    public class CHType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public bool Status { get; set; }
    }

    public class SpecifyZoneType
    {
        public int? Id { get; set;}
        public string Name { get; set; }
        public List<ComBoboxType> SpecifyChannelList { get; set; }
    }

    public class LinkageComBoboxType
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public List<ComBoboxType> ChildenList { get; set; }
    }

    /// <summary>
    /// Same shape as LinkageComBoboxType, but ChildenList holds bare int ids instead of
    /// ComBoboxType objects; both lists start null.
    /// </summary>
    public class LinkageComBoboxTypeModel
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public List<int> ChildenList { get; set; }
    }
}
