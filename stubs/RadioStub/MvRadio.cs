// Device stand-in: a radio of the classic clone family (MivaVik_ReadAndWrite: wake-up string, 06, 02, R/W pages, E).
namespace RadioStub;

/// <summary>
/// Commands, as MivaVik_ReadAndWrite sends them: the model's wake-up string → 06; 02 → 8 ident
/// bytes; 06 → 06; 52 AH AL N → 57 AH AL N + N bytes; 57 AH AL N + N bytes [+ sum] → stored, 06;
/// RT97 07 → 4E; RT21H 05 → 6 bytes; 45 (RT21H 62) ends the session without reply.
/// </summary>
internal sealed class MvRadio : Radio
{
    /// <param name="Hand">wake-up string as hex; null: any 7 bytes starting with 'P' wake the radio</param>
    /// <param name="Len">DataByteLen, the memory the program reads</param>
    /// <param name="Sum">write pages carry a sum byte: 0 none, 1 over the data (RT97), 2 over the whole command (RT97P)</param>
    internal record Model(string Hand, int Len, int Sum = 0);

    internal static readonly Dictionary<string, Model> Models = new()
    {
        ["NR30S"] = new("50484f4752b3a3", 864),
        ["NR30"] = new("50484F4752CD32", 864),
        ["NR630"] = new("50484f47522839", 864),
        ["NR630S"] = new("50484f4752a3b3", 864),
        ["RB26H"] = new("50484f475226A7", 1184),
        ["RB626H"] = new("50484F47526668", 1184),
        ["RB48"] = new("50484f47525b17", 352),
        ["RB648"] = new("50484f47525170", 352),
        ["RB48A"] = new("50484f47524849", 800),
        ["RB648A"] = new("50484f47524948", 800),
        ["RB48Plus"] = new("50484f47525158", 864),
        ["RB648Plus"] = new("50484f47525851", 864),
        ["RB48Pro"] = new("50484f47525119", 960),
        ["RB648Pro"] = new("50484f47526228", 960),
        ["RT21H"] = new("025432313047414d", 216),
        ["RT21HPMR"] = new("025432313047414d", 216),
        ["RT97"] = new("50524f4752414d", 832, 1),
        ["RT97P"] = new("50484f4856494d", 128, 2),
        ["RT68"] = new(null, 0x2000),
        ["RT668"] = new(null, 0x2000),
        ["RA89"] = new(null, 0x2000),
    };

    readonly Model m;
    readonly byte[] hand;
    readonly string id;
    bool awake;

    public MvRadio(string id, Model m, Options o)
    {
        this.id = id; this.m = m; O = o;
        hand = m.Hand == null ? null : Convert.FromHexString(m.Hand);
        // Addresses are 16 bits, so the whole address space is kept; the image is its first Len bytes.
        LoadImage(0x10000);
        DumpLen = m.Len;
        Log($"{id}: classic clone protocol, {m.Len} bytes of memory, wake-up string {m.Hand ?? "any 7 bytes starting with 'P'"}");
    }

    protected override int Parse(byte[] b, int idleMs)
    {
        // The wake-up string. RT21H's begins with 02, the ident command, so a lone 02 counts as
        // the command only once nothing more has come for 40 ms.
        if (hand != null && IsPrefixOf(b, hand) && idleMs < 40) return 0;
        if (hand != null ? StartsWith(b, hand) : b[0] == 0x50 && b.Length >= 7)
        {
            awake = true;
            Reply([0x06], "wake-up string: ack");
            return hand?.Length ?? 7;
        }
        if (b[0] == 0x50 && hand == null) return 0;
        if (b[0] == 0x45 || b[0] == 0x62)
        {
            if (awake) SessionEnd($"end ({b[0]:X2})");
            awake = false;
            return 1;
        }
        if (!awake) return -1;
        switch (b[0])
        {
            case 0x02:
                var ident = new byte[8];
                System.Text.Encoding.ASCII.GetBytes(id.Length > 8 ? id[..8] : id).CopyTo(ident, 0);
                Reply(ident, "02: ident");
                return 1;
            case 0x06:
                Reply([0x06], "06: ack");
                return 1;
            case 0x07 when id == "RT97":
                Reply([0x4E], "07: 4E");
                return 1;
            case 0x05 when id.StartsWith("RT21H"):
                Reply(System.Text.Encoding.ASCII.GetBytes("RT21H "), "05: model");
                return 1;
            case 0x52:
            {
                if (b.Length < 4) return 0;
                int a = b[1] << 8 | b[2], n = b[3];
                var r = new byte[4 + n];
                r[0] = 0x57; r[1] = b[1]; r[2] = b[2]; r[3] = b[3];
                Array.Copy(Image, a, r, 4, Math.Min(n, Image.Length - a));
                Reply(r, $"read {a:X4}+{n}");
                return 4;
            }
            case 0x57:
            {
                if (b.Length < 4) return 0;
                int a = b[1] << 8 | b[2], n = b[3], len = 4 + n + (m.Sum > 0 ? 1 : 0);
                if (b.Length < len) return 0;
                if (m.Sum > 0)
                {
                    var want = Sum(m.Sum == 1 ? b.AsSpan(4, n) : b.AsSpan(0, 4 + n));
                    if (want != b[4 + n]) Log($"write {a:X4}: sum byte {b[4 + n]:X2}, sum mod 256 is {want:X2} (kept anyway)");
                }
                Array.Copy(b, 4, Image, a, Math.Min(n, Image.Length - a));
                Reply([0x06], $"write {a:X4}+{n}");
                return len;
            }
        }
        return -1;
    }

}
