/*
 * Encodings a mapped field can declare, including hexadecimal.
 */
namespace ZentaRo.Model.Enum
{
    public enum EncodingType
    {
        UTF8,
        UTF32,
        ASCII,
        GB2312,
        HEX
    }
}
