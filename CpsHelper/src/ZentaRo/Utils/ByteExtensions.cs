namespace ZentaRo.Utils
{
    /// <summary>
    /// Extension forms of the DataConvertUtil bit and text helpers, as the Cps classes call them.
    /// </summary>
    public static class ByteExtensions
    {
        public static byte SetBits(this byte data, int startBit, int endBit, byte value)
        {
            return DataConvertUtil.SetBits(data, startBit, endBit, value);
        }

        public static string BytesToStr(this byte[] bytes)
        {
            return DataConvertUtil.BytesToStr(bytes);
        }

        public static string BytesToStr(this byte[] data, int startIndex, int length)
        {
            return DataConvertUtil.BytesToStr(data, startIndex, length);
        }
    }
}
