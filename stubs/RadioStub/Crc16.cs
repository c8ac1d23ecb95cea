// Device stand-in: the CRC-16 a stand-in radio checks and sends (same algorithm as ZentaRo.Utils' Crc16Ccitt / RT22TCrc16Ccitt).
namespace RadioStub;

/// <summary>
/// CRC-16, polynomial 0x1021, most significant bit first, table-driven as in Crc16Ccitt. The
/// initial value (0000, FFFF or 1D0F, the InitialCrcValue members) and the byte order are what the
/// program's CRCUtil chooses; the radio learns them from the first frame that checks out (or takes
/// them from --crc) and answers the same way.
/// </summary>
internal static class Crc16
{
    static readonly ushort[] Table = MakeTable();

    static ushort[] MakeTable()
    {
        var t = new ushort[256];
        for (int i = 0; i < 256; i++)
        {
            ushort temp = 0, a = (ushort)(i << 8);
            for (int j = 0; j < 8; j++)
            {
                temp = ((temp ^ a) & 0x8000) != 0 ? (ushort)((temp << 1) ^ 0x1021) : (ushort)(temp << 1);
                a <<= 1;
            }
            t[i] = temp;
        }
        return t;
    }

    public static ushort Compute(ReadOnlySpan<byte> d, ushort init)
    {
        ushort crc = init;
        foreach (var x in d) crc = (ushort)((crc << 8) ^ Table[(crc >> 8) ^ x]);
        return crc;
    }

    public static byte[] Bytes(ushort crc, bool little) => little ? [(byte)crc, (byte)(crc >> 8)] : [(byte)(crc >> 8), (byte)crc];

    /// <summary>The variants tried, in order: initial value and low-byte-first.</summary>
    public static readonly (ushort Init, bool Little)[] Variants =
        [(0x0000, false), (0x0000, true), (0xFFFF, false), (0xFFFF, true), (0x1D0F, false), (0x1D0F, true)];

    /// <summary>Parses --crc "ffff:le" (init as hex, then le or be).</summary>
    public static (ushort, bool) Parse(string s)
    {
        var p = s.Split(':');
        return (Convert.ToUInt16(p[0], 16), p.Length > 1 && p[1].Equals("le", StringComparison.OrdinalIgnoreCase));
    }
}
