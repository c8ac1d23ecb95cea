// Device stand-in: a radio's bootloader (text menu, YModem receive of a firmware file).
namespace RadioStub;

/// <summary>
/// The text menu the firmware pages show (they wait for the "4====" line) and a YModem receiver:
/// 'C' asks for CRC blocks (SOH 128 / STX 1024 bytes, CRC-16 0x1021 from 0, either byte order,
/// since SpecModel.IsCRC16LittleEndian lets a model flip it); each good block gets ACK, a bad one
/// NAK, a repeated one ACK again; the first EOT gets NAK, the second ACK; a header block with an
/// empty name ends the batch. The file is counted, and saved when --fw-dump names a file.
/// </summary>
internal sealed class Bootloader
{
    const byte SOH = 0x01, STX = 0x02, EOT = 0x04, ACK = 0x06, NAK = 0x15, CAN = 0x18, C = 0x43;

    public static readonly string Menu =
        "\r\n==========================================================\r\n" +
        "  Bootloader (device stand-in)\r\n" +
        "  1  Download firmware (YModem)\r\n" +
        "  2  Download configuration (YModem)\r\n" +
        "  4  Return to system\r\n" +
        "4========================================================\r\n";

    readonly Action<byte[], string> reply;
    readonly string fwDump;
    public bool Active { get; private set; }
    bool header, eot;
    int expect, cSent, cLimit;
    long lastC;
    List<byte> file = new();
    string name;
    long size;

    public Bootloader(Action<byte[], string> reply, string fwDump) { this.reply = reply; this.fwDump = fwDump; }

    public void Start()
    {
        Active = true; header = true; eot = false; cSent = 0; cLimit = 90;
        reply([.. "\r\nWaiting for the file to be sent ... \r\n"u8], "bootloader: waiting for YModem");
        AskC();
    }

    void AskC()
    {
        lastC = Environment.TickCount64;
        cSent++;
        reply([C], "YModem: C");
    }

    /// <summary>A YModem receiver repeats 'C' once a second until the sender starts (here at most 90 times).</summary>
    public void Tick()
    {
        if (Active && header && file.Count == 0 && cSent < cLimit && Environment.TickCount64 - lastC >= 1000) AskC();
    }

    public int Parse(byte[] b)
    {
        switch (b[0])
        {
            case SOH or STX:
            {
                int n = b[0] == SOH ? 128 : 1024;
                if (b.Length < 5 + n) return 0;
                var data = b.AsSpan(3, n);
                var crc = Crc16.Compute(data, 0);
                bool crcOk = b.AsSpan(3 + n, 2).SequenceEqual(Crc16.Bytes(crc, false)) || b.AsSpan(3 + n, 2).SequenceEqual(Crc16.Bytes(crc, true));
                if (b[2] != (byte)~b[1] || !crcOk) { reply([NAK], $"YModem: block {b[1]} bad, NAK"); return 5 + n; }
                if (header)
                {
                    if (b[1] != 0) { reply([NAK], "YModem: expected header block 0, NAK"); return 5 + n; }
                    int z = data.IndexOf((byte)0);
                    name = System.Text.Encoding.ASCII.GetString(data[..Math.Max(z, 0)]);
                    if (name.Length == 0)
                    {
                        Active = false;
                        reply([ACK], "YModem: end of batch");
                        return 5 + n;
                    }
                    var rest = System.Text.Encoding.ASCII.GetString(data[(z + 1)..]).TrimEnd('\0').Split(' ');
                    size = long.TryParse(rest[0], out var s) ? s : -1;
                    header = false; expect = 1; file = new();
                    reply([ACK], $"YModem: file {name}, {size} bytes");
                    reply([C], "YModem: C");
                    return 5 + n;
                }
                if (b[1] == (byte)expect) { file.AddRange(data.ToArray()); expect++; reply([ACK], $"YModem: block {b[1]} ({file.Count} bytes)"); }
                else if (b[1] == (byte)(expect - 1)) reply([ACK], $"YModem: block {b[1]} again");
                else reply([NAK], $"YModem: block {b[1]} out of order, NAK");
                return 5 + n;
            }
            case EOT:
                if (!eot) { eot = true; reply([NAK], "YModem: EOT, NAK"); return 1; }
                eot = false;
                if (size >= 0 && file.Count > size) file.RemoveRange((int)size, file.Count - (int)size);
                if (fwDump != null) File.WriteAllBytes(fwDump, file.ToArray());
                reply([ACK], $"YModem: EOT, ACK; received {name}, {file.Count} bytes" + (fwDump != null ? " → " + fwDump : ""));
                // Then 'C' for the next header block, which is empty at the end of the batch; asked
                // for three times at most, so a sender that stops here leaves little behind.
                header = true; cSent = 0; cLimit = 3; file = new();
                AskC();
                return 1;
            case CAN:
                Active = false;
                Radio.Log("YModem: cancelled by the sender");
                return 1;
        }
        return -1;
    }
}
