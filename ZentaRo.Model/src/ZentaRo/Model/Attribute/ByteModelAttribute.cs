/*
 * Describes a block in a radio's byte image that a model class or property maps onto. It records
 * the block's start and overall length, and for item sequences also where items begin, each item's
 * length, the maximum item count, and where a valid-item count is stored. The class only stores
 * these settings. Each constructor sets a subset; unset nullable values stay null and unset ints
 * stay 0. RadioType and DataType have setters, so they can also be given as named arguments, e.g.
 * [ByteModel(0, 64, DataType = 1)].
 */
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Attribute
{
    /// <summary>
    /// Classes and properties can both carry it, several times over, and each instance keeps its
    /// own RadioType and DataType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class ByteModelAttribute : System.Attribute
    {
        /// <summary>
        /// 是否是字节序列
        /// </summary>
        public bool IsList { get; }
        /// <summary>
        /// 字节起始位置（从0开始）
        /// </summary>
        public int ByteStartIndex { get; }
        /// <summary>
        /// 字节总长度
        /// </summary>
        public int ByteOverallLen { get; }
        /// <summary>
        /// 单项的起始位置（从0开始）
        /// </summary>
        public int ItemStartIndex { get; }
        /// <summary>
        /// 单项的字节长度
        /// </summary>
        public int ByteItemLen { get; }
        /// <summary>
        /// 最大项数
        /// </summary>
        public int ItemsMaxCount { get; }
        /// <summary>
        /// 对讲机型
        /// </summary>
        public RadioTypeEnum? RadioType { get; set; }


        /// <summary>
        /// 有效项数的起始位置
        /// </summary>
        public int? ItemsValidCountStartIndex { get; }
        /// <summary>
        /// 有效项数的字节长度
        /// </summary>
        public int? ItemsValidCountByteLen { get; }

        /// <summary>
        /// 数据类型(0独立;1bool;2uint;3string)
        /// </summary>
        public int? DataType { get; set; }


        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param>
        /// <param name="itemsValidCountStartIndex">有效项数的起始位置</param>
        /// <param name="itemsValidCountByteLen">有效项数的字节长度</param>
        /// <param name="itemStartIndex">单项的起始位置（从0开始）</param>
        /// <param name="byteItemLen">单项的字节长度</param>
        /// <param name="itemsMaxCount">最大项数</param>
        public ByteModelAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteOverallLen, int itemsValidCountStartIndex, int itemsValidCountByteLen, int itemStartIndex, int byteItemLen, int itemsMaxCount)
        {
            // Full item layout for one radio type, including where the valid-item count lies;
            // DataType stays null.
            RadioType = radioType;
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            ItemsValidCountStartIndex = itemsValidCountStartIndex;
            ItemsValidCountByteLen = itemsValidCountByteLen;
            ItemStartIndex = itemStartIndex;
            ByteItemLen = byteItemLen;
            ItemsMaxCount = itemsMaxCount;
        }

        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param>
        /// <param name="itemsValidCountStartIndex">有效项数的起始位置</param>
        /// <param name="itemsValidCountByteLen">有效项数的字节长度</param>
        /// <param name="itemStartIndex">单项的起始位置（从0开始）</param>
        /// <param name="byteItemLen">单项的字节长度</param>
        /// <param name="itemsMaxCount">最大项数</param>
        public ByteModelAttribute(int byteStartIndex, int byteOverallLen, int itemsValidCountStartIndex, int itemsValidCountByteLen, int itemStartIndex, int byteItemLen, int itemsMaxCount)
        {
            // Same full layout with no radio type, so RadioType stays null.
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            ItemsValidCountStartIndex = itemsValidCountStartIndex;
            ItemsValidCountByteLen = itemsValidCountByteLen;
            ItemStartIndex = itemStartIndex;
            ByteItemLen = byteItemLen;
            ItemsMaxCount = itemsMaxCount;
        }


        /// <summary>
        /// 构建byte字节序列映射。无有效原数据
        /// </summary>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param>
        /// <param name="itemStartIndex">单项的起始位置（从0开始）</param>
        /// <param name="byteItemLen">单项的字节长度</param>
        /// <param name="itemsMaxCount">最大项数</param>
        public ByteModelAttribute(int byteStartIndex, int byteOverallLen, int itemStartIndex, int byteItemLen, int itemsMaxCount)
        {
            // Item layout with no stored valid-item count, so ItemsValidCountStartIndex and
            // ItemsValidCountByteLen stay null.
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            ItemStartIndex = itemStartIndex;
            ByteItemLen = byteItemLen;
            ItemsMaxCount = itemsMaxCount;
        }


        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param>
        /// <param name="itemsValidCountStartIndex">有效项数的起始位置</param>
        /// <param name="itemsValidCountByteLen">有效项数的字节长度</param>
        /// <param name="itemStartIndex">单项的起始位置（从0开始）</param>
        /// <param name="byteItemLen">单项的字节长度</param>
        /// <param name="itemsMaxCount">最大项数</param>
        public ByteModelAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteOverallLen, int itemsValidCountStartIndex, int itemsValidCountByteLen, int itemStartIndex, int byteItemLen, int itemsMaxCount, int dataType)
        {
            // Full layout for one radio type plus a data type; the ninth argument is what selects
            // it over the eight-argument radio form.
            RadioType = radioType;
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            ItemsValidCountStartIndex = itemsValidCountStartIndex;
            ItemsValidCountByteLen = itemsValidCountByteLen;
            ItemStartIndex = itemStartIndex;
            ByteItemLen = byteItemLen;
            ItemsMaxCount = itemsMaxCount;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param>
        /// <param name="itemsValidCountStartIndex">有效项数的起始位置</param>
        /// <param name="itemsValidCountByteLen">有效项数的字节长度</param>
        /// <param name="itemStartIndex">单项的起始位置（从0开始）</param>
        /// <param name="byteItemLen">单项的字节长度</param>
        /// <param name="itemsMaxCount">最大项数</param>
        public ByteModelAttribute(int byteStartIndex, int byteOverallLen, int itemsValidCountStartIndex, int itemsValidCountByteLen, int itemStartIndex, int byteItemLen, int itemsMaxCount, int dataType)
        {
            // Full layout with a data type but no radio type.
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            ItemsValidCountStartIndex = itemsValidCountStartIndex;
            ItemsValidCountByteLen = itemsValidCountByteLen;
            ItemStartIndex = itemStartIndex;
            ByteItemLen = byteItemLen;
            ItemsMaxCount = itemsMaxCount;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param> 
        public ByteModelAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteOverallLen)
        {
            // Plain block for one radio type with start and overall length only; the item settings
            // stay 0 and the count settings stay null.
            RadioType = radioType;
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
        }


        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param> 
        public ByteModelAttribute(int byteStartIndex, int byteOverallLen)
        {
            // Plain block with no radio type; every other setting keeps its default.
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
        }

        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param> 
        public ByteModelAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteOverallLen, int dataType)
        {
            // Plain block for one radio type that also records a data type.
            RadioType = radioType;
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte字节序列映射
        /// </summary>
        /// <param name="byteStartIndex">字节起始位置（从0开始）</param>
        /// <param name="byteOverallLen">字节总长度</param> 
        public ByteModelAttribute(int byteStartIndex, int byteOverallLen, int dataType)
        {
            // Gives the same result as the two-argument form with DataType named in the usage.
            ByteStartIndex = byteStartIndex;
            ByteOverallLen = byteOverallLen;
            DataType = dataType;
        }
    }
}
