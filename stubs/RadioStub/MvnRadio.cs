// Device stand-in: a radio of the newer clone family (MivaVik_ReadAndWrite_New, RT22T).
namespace RadioStub;

/// <summary>
/// Commands, as MivaVik_ReadAndWrite_New sends them: 00 "PROGRAM" 00 → 00 41; 01 + password → 01 41
/// (right) or 01 00 (wrong); 02 "INFORMATION" → 02 + 16 bytes; 04 52 A2 A1 A0 L1 L0 → the same 7
/// bytes + L bytes + sum; 03 57 A2 A1 A0 L1 L0 + L bytes + sum → stored, 03 41; 05 "END" 00 ends.
/// </summary>
internal sealed class MvnRadio : Radio
{
    /// <param name="Len">memory size (RT22TCps DataByteLen)</param>
    /// <param name="PwdAt">where the radio keeps its 8-byte password (0xFF = none)</param>
    internal record Model(int Len, int PwdAt);

    internal static readonly Dictionary<string, Model> Models = new()
    {
        // The password sits 40 bytes into the settings block at 0x340 (RT22TCps GetAllInfo).
        ["RT22T"] = new(1008, 0x340 + 40),
    };

    static readonly byte[] Program = [0x00, .. "PROGRAM"u8, 0x00];
    static readonly byte[] Information = [0x02, .. "INFORMATION"u8];
    static readonly byte[] End = [0x05, .. "END"u8, 0x00];
    readonly Model m;
    readonly string id;

    public MvnRadio(string id, Model m, Options o)
    {
        this.id = id; this.m = m; O = o;
        // Addresses are 24 bits but the program only reaches its ranges; 64 KiB holds them all.
        LoadImage(0x10000);
        DumpLen = m.Len;
        Log($"{id}: PROGRAM/INFORMATION protocol, {m.Len} bytes of memory");
    }

    protected override int Parse(byte[] b, int idleMs)
    {
        foreach (var cmd in new[] { Program, Information, End })
            if (IsPrefixOf(b, cmd)) return 0;
        if (StartsWith(b, Program)) { Reply([0x00, 0x41], "PROGRAM: ok"); return Program.Length; }
        if (StartsWith(b, End)) { SessionEnd("END"); return End.Length; }
        if (StartsWith(b, Information))
        {
            var r = new byte[17];
            r[0] = 0x02;
            System.Text.Encoding.ASCII.GetBytes(id).CopyTo(r, 1);
            Reply(r, "INFORMATION");
            return Information.Length;
        }
        switch (b[0])
        {
            case 0x01:
            {
                // "01" + the password: 8 bytes ff (none) or 00|01 + 8 ASCII bytes padded with 00.
                // The length varies, so the command is complete once the sender pauses.
                if (b.Length < 10 && idleMs < 40) return 0;
                int n = Math.Min(b.Length, 10);
                var sent = Trim(b.AsSpan(n == 10 ? 2 : 1, Math.Min(8, n - 1)).ToArray());
                var own = O.Pwd != null ? System.Text.Encoding.ASCII.GetBytes(O.Pwd) : Trim(Image.AsSpan(m.PwdAt, 8).ToArray());
                bool ok = own.Length == 0 || own.AsSpan().SequenceEqual(sent);
                Reply([0x01, ok ? (byte)0x41 : (byte)0x00], ok ? "password: ok" : "password: wrong");
                return n;
            }
            case 0x04:
            {
                if (b.Length < 7) return 0;
                if (b[1] != 0x52) return -1;
                int a = b[2] << 16 | b[3] << 8 | b[4], n = b[5] << 8 | b[6];
                var data = new byte[n];
                if (a < Image.Length) Array.Copy(Image, a, data, 0, Math.Min(n, Image.Length - a));
                Reply([.. b.AsSpan(0, 7), .. data, Sum(data)], $"read {a:X6}+{n}");
                return 7;
            }
            case 0x03:
            {
                if (b.Length < 7) return 0;
                if (b[1] != 0x57) return -1;
                int a = b[2] << 16 | b[3] << 8 | b[4], n = b[5] << 8 | b[6];
                if (b.Length < 8 + n) return 0;
                if (Sum(b.AsSpan(7, n)) != b[7 + n]) Log($"write {a:X6}: sum byte {b[7 + n]:X2}, sum mod 256 is {Sum(b.AsSpan(7, n)):X2} (kept anyway)");
                if (a < Image.Length) Array.Copy(b, 7, Image, a, Math.Min(n, Image.Length - a));
                Reply([0x03, 0x41], $"write {a:X6}+{n}");
                return 8 + n;
            }
        }
        return -1;
    }

    /// <summary>The password without its padding (00 from the program, FF in the radio).</summary>
    static byte[] Trim(byte[] p) => p.Where(x => x != 0x00 && x != 0xFF).ToArray();
}
