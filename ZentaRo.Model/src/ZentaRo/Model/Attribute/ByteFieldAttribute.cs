/*
 * Declares where a model property's value sits in a radio's raw byte image. It gives a byte start
 * and length, which can be narrowed to a bit range. It also says how to read the value (encoding,
 * bit and byte order, negation) and what layout the value belongs to (radio type, data type, array
 * item length, index count). The class only stores these settings. Each constructor sets its own
 * subset; every nullable property it skips stays null, and the plain bool and int ones stay false
 * and 0. IsLittleEndian and ByteIsLittleEndian also have setters, so an attribute usage can name
 * them after the positional arguments.
 */
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Attribute
{
    /// <summary>
    /// Only properties can carry it, and AllowMultiple lets one property hold several mappings,
    /// each with its own settings such as RadioType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ByteFieldAttribute : System.Attribute
    {
        /// <summary>
        /// 字节起始位置（从0开始）
        /// </summary>
        public int ByteStartIndex { get; }
        /// <summary>
        /// 字节长度
        /// </summary>
        public int ByteLen { get; }

        /// <summary>
        /// bit段起始位置（从0开始）
        /// </summary> 
        public int? BitStartPosition { get; }
        /// <summary>
        /// bit段长度
        /// </summary>
        public int? BitLen { get; }

        /// <summary>
        /// 编码方式
        /// </summary>
        public EncodingType? Encoding { get; }
        /// <summary>
        /// 对讲机型
        /// </summary>
        public RadioTypeEnum? RadioType { get; }


        /// <summary>
        /// 是否为数组类型
        /// </summary>
        public bool IsArray { get; }
        /// <summary>
        /// 是否反转值
        /// </summary>
        public bool? IsNegateValue { get; }
        /// <summary>
        /// 数组中单个项长度
        /// </summary>
        public int? ItemLen { get; }

        /// <summary>
        /// 是否是用于遍历的值
        /// </summary>
        public bool IsIndex { get; }
        /// <summary>
        /// 数据个数
        /// </summary>
        public int IndexDataCount { get; }


        /// <summary>
        /// 数据类型(0独立;1bool;2uint;3string)
        /// </summary>
        public int? DataType { get; }

        /// <summary>
        ///  默认false:用高位到低位来读取数据
        ///  true:用低位到高位来读取数据
        /// </summary>
        public bool? IsLittleEndian { get; set; }

        /// <summary>
        ///  默认false:用高位到低位来读取字节
        ///  true:用低位到高位来读取字节
        /// </summary>
        public bool? ByteIsLittleEndian { get; set; }


        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）。为负数时为逆向计算</param>
        /// <param name="bitLen">bit段长度。为负数时为逆向计算</param>
        /// <param name="encoding">编码方式</param>
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, EncodingType encoding = EncodingType.UTF8)
        {
            // Bit-range form tied to one radio type and an encoding; IsLittleEndian,
            // ByteIsLittleEndian and IsNegateValue stay null here.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            Encoding = encoding;
            RadioType = radioType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）。为负数时为逆向计算</param>
        /// <param name="bitLen">bit段长度。为负数时为逆向计算</param>
        /// <param name="encoding">编码方式</param>
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, EncodingType encoding = EncodingType.UTF8)
        {
            // Same bit-range form without a radio type, so RadioType stays null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            Encoding = encoding;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）</param>
        /// <param name="bitLen">bit段长度</param>
        /// <param name="isLittleEndian">默认false:用高位到低位来读取数据;true:用低位到高位来读取数据</param>
        /// <param name="isNegateValue">是否反转值</param>
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, bool isLittleEndian, bool isNegateValue)
        {
            // Bit-range form with bit order and negation but no encoding; Encoding and RadioType
            // stay null, and so does ByteIsLittleEndian unless it is named in the usage.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            IsLittleEndian = isLittleEndian;
            IsNegateValue = isNegateValue;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）</param>
        /// <param name="bitLen">bit段长度</param>
        /// <param name="isLittleEndian">默认false:用高位到低位来读取数据;true:用低位到高位来读取数据</param>
        /// <param name="byteIsLittleEndian">默认false:用高位到低位来读取字节;true:用低位到高位来读取字节</param>
        /// <param name="isNegateValue">是否反转值</param>
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, bool isLittleEndian, bool byteIsLittleEndian, bool isNegateValue)
        {
            // Adds byte order to the form above, so all three read switches are set explicitly;
            // only Encoding and RadioType stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            IsLittleEndian = isLittleEndian;
            ByteIsLittleEndian = byteIsLittleEndian;
            IsNegateValue = isNegateValue;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）</param>
        /// <param name="bitLen">bit段长度</param>
        /// <param name="isLittleEndian">默认false:用高位到低位来读取数据;true:用低位到高位来读取数据</param>
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, bool isLittleEndian)
        {
            // Radio-specific bit range with bit order only; ByteIsLittleEndian can still be named,
            // while IsNegateValue and Encoding stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            IsLittleEndian = isLittleEndian;
            RadioType = radioType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="radioType">项属于那个对讲机型</param>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）</param>
        /// <param name="bitLen">bit段长度</param> 
        /// <param name="isLittleEndian">默认false:用高位到低位来读取数据;true:用低位到高位来读取数据</param>
        /// <param name="byteIsLittleEndian">默认false:用高位到低位来读取字节;true:用低位到高位来读取字节</param>
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, bool isLittleEndian, bool byteIsLittleEndian)
        {
            // Radio-specific bit range with both bit and byte order; IsNegateValue and Encoding
            // stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            IsLittleEndian = isLittleEndian;
            ByteIsLittleEndian = byteIsLittleEndian;
            RadioType = radioType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary>
        /// <param name="byteStartIndex">字节位置（从0开始）</param>
        /// <param name="byteLen">字节长度</param>
        /// <param name="bitStartPosition">bit段起始位置。除开后剩余的数据（从0开始）</param>
        /// <param name="bitLen">bit段长度</param> 
        /// <param name="isLittleEndian">默认false:用高位到低位来读取数据;true:用低位到高位来读取数据</param>
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, bool isLittleEndian)
        {
            // Bit range with bit order alone and no radio type; a bool as the fifth argument
            // selects this form, because a bool does not convert to EncodingType.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            IsLittleEndian = isLittleEndian;
        }


        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, EncodingType encoding = EncodingType.UTF8)
        {
            // Whole-byte field with an encoding for one radio type; BitStartPosition and BitLen
            // stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            Encoding = encoding;
            RadioType = radioType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, EncodingType encoding = EncodingType.UTF8)
        {
            // With only two int arguments, C# picks the constructor with exactly two parameters
            // over this one and the others whose extra parameters have defaults, because that
            // constructor needs no default filled in.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            Encoding = encoding;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int dataType, EncodingType encoding = EncodingType.UTF8)
        {
            // For the same reason, three ints go to the constructor that takes only dataType; this
            // one is reached only when an encoding is also passed.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            Encoding = encoding;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, int dataType, EncodingType encoding = EncodingType.UTF8)
        {
            // Combines a radio type, bit range, data type and encoding; the read-order and
            // negation settings stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            Encoding = encoding;
            RadioType = radioType;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int bitStartPosition, int bitLen, int dataType, EncodingType encoding = EncodingType.UTF8)
        {
            // Same combination without a radio type, so RadioType stays null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            BitStartPosition = bitStartPosition;
            BitLen = bitLen;
            Encoding = encoding;
            DataType = dataType;
        }


        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen)
        {
            // Byte range bound to a radio type and nothing else; Encoding stays null here, unlike
            // the encoding forms, where it defaults to UTF8.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            RadioType = radioType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen)
        {
            // Byte range alone; every optional setting keeps its null, false or zero default.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, bool isLittleEndian = false)
        {
            // Reached only when a third bool argument is passed, for example (0, 2, true);
            // IsLittleEndian is then non-null even when the bool is false.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            IsLittleEndian = isLittleEndian;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, bool isIndex, int byteStartIndex, int byteLen, int indexDataCount)
        {
            // Index form: IsIndex and IndexDataCount are set together, as in the other isIndex
            // constructors; the bit range and encoding stay null.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            RadioType = radioType;
            IsIndex = isIndex;
            IndexDataCount = indexDataCount;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(bool isIndex, int byteStartIndex, int byteLen, int indexDataCount)
        {
            // Index form without a radio type.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            IsIndex = isIndex;
            IndexDataCount = indexDataCount;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, bool isIndex, int byteStartIndex, int byteLen, int indexDataCount, int dataType)
        {
            // Index form for one radio type that also records a data type.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            RadioType = radioType;
            IsIndex = isIndex;
            IndexDataCount = indexDataCount;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(bool isIndex, int byteStartIndex, int byteLen, int indexDataCount, int dataType)
        {
            // Index form with a data type but no radio type.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            IsIndex = isIndex;
            IndexDataCount = indexDataCount;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(RadioTypeEnum radioType, int byteStartIndex, int byteLen, bool isArray, int itemLen)
        {
            // Array form: ByteLen covers the whole field and ItemLen is the length of one entry;
            // IsArray stays false in every constructor that lacks an isArray parameter.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            RadioType = radioType;
            IsArray = isArray;
            ItemLen = itemLen;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, bool isArray, int itemLen)
        {
            // Array form without a radio type.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            IsArray = isArray;
            ItemLen = itemLen;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, bool isArray, int itemLen, int dataType)
        {
            // Array form that also records a data type.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            IsArray = isArray;
            ItemLen = itemLen;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int byteStartIndex, int byteLen, int dataType)
        {
            // Data type only, over a byte range; Encoding stays null here.
            ByteStartIndex = byteStartIndex;
            ByteLen = byteLen;
            DataType = dataType;
        }

        /// <summary>
        /// 构建byte属性映射
        /// </summary> 
        public ByteFieldAttribute(int offSet, int length, EncodingType encoding = EncodingType.UTF8, int trimStart = 0, int trimLength = 0, bool isSheetNum = false, int sheetAmount = 0, int index = -1)
        {
            // The named-argument form: offSet and length are the byte range, trimStart/trimLength
            // the bit range (left null unless trimLength is given), isSheetNum/sheetAmount the index
            // mapping, and index the DataType that picks the matching ByteModel layout.
            ByteStartIndex = offSet;
            // Named arguments such as trimLength, isSheetNum or index match only this constructor,
            // since no other constructor has those parameter names.
            ByteLen = length;
            Encoding = encoding;
            // A trimLength of 0 (the default) or less leaves both bit properties null even if
            // trimStart is given; trimStart 2 with trimLength 3 sets BitStartPosition 2 and BitLen
            // 3.
            if (trimLength > 0) { BitStartPosition = trimStart; BitLen = trimLength; }
            // IsIndex and IndexDataCount are always assigned here, so they are false and 0 unless
            // named.
            IsIndex = isSheetNum;
            IndexDataCount = sheetAmount;
            // The default index of -1 leaves DataType null; an index of 0 or more, say 2, sets
            // DataType to 2.
            if (index >= 0) DataType = index;
        }
    }
}
