/*
 * Computes a 16-bit CRC over a byte array with polynomial 0x1021, most significant bit first,
 * using a 256-entry table the constructor builds once. The start value comes from the enum
 * argument and is reused by every call.
 */
using System.Security.Cryptography;

namespace ZentaRo.Utils;

public class RT22TCrc16Ccitt
{
    private const ushort poly = 4129;

    private readonly ushort[] table = new ushort[256];

    private ushort initialValue;

    public RT22TCrc16Ccitt(InitialCrcValue initialValue)
    {
        this.initialValue = (ushort)initialValue;
        ushort temp, a;

        for (var i = 0; i < table.Length; ++i)
        {
            temp = 0;
            a = (ushort)(i << 8);
            for (var j = 0; j < 8; ++j)
            {
                if (((temp ^ a) & 0x8000) != 0)
                {
                    temp = (ushort)((temp << 1) ^ poly);
                }
                else
                {
                    temp <<= 1;
                }

                a <<= 1;
            }

            table[i] = temp;
        }
    }

    public ushort ComputeChecksum(byte[] bytes)
    {
        var crc = initialValue;
        for (var i = 0; i < bytes.Length; ++i)
        {
            // The CRC's high byte XOR the next input byte picks a table entry that holds eight
            // shift steps at once, while the low byte moves up; an empty array returns the start
            // value unchanged.
            crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ (0xff & bytes[i]))]);
        }

        return crc;
    }

    public byte[] ComputeChecksumBytes(byte[] bytes)
    {
        var crc = ComputeChecksum(bytes);
        // High byte first, so 0x1234 gives { 0x12, 0x34 }.
        return new byte[] { (byte)(crc >> 8), (byte)(crc & 255) };
    }
}
