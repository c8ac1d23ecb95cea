// Device stand-in: a radio of the RDTP family (framed with CRC-16; whole-image pages or one item per request).
using System.Text;
using System.Text.RegularExpressions;

namespace RadioStub;

/// <summary>
/// Frame both ways: "RDTP" 01 00×7 | LEN (2, low first) | type, code, page index (2), page count
/// (2), data | CRC-16 over all before it | FF. Requests: type 00 = handshake (name field at 20,
/// password 00|01 + 8 ASCII bytes at 52) → type 00 code 01 with the name, or 01 at byte 20 when the
/// password is wrong; code 02 = read page (index at 20): type 01 a page of the whole image, other
/// types a page of that item → code 03 with index and count; code 00 = write page → stored, code 01
/// with the index at 20; type 6F (and 6D) end the session without reply.
/// </summary>
internal sealed class RdtpRadio : Radio
{
    /// <param name="Names">the radio's model name(s); it calls itself by the first unless --name picks another</param>
    /// <param name="Size">memory size; 0 = the highest item address + 1024</param>
    /// <param name="Page">data bytes per whole-image read page</param>
    /// <param name="Items">where the item ids and addresses are (folder with Enum/, or one file), under CpsHelper/src</param>
    /// <param name="Boot">what --boot starts: 'Y' bootloader menu + YModem, 'F' flash mode (any frame → 06)</param>
    /// <param name="Kept">what the radio keeps in a blank memory whatever the fill (offset, bytes): the
    /// unused marks of its slot tables, the entries it never goes without</param>
    internal record Model(string[] Names, int Size, int Page = 1024, string Items = null, char Boot = 'Y', (int At, byte[] Bytes)[] Kept = null);

    static readonly (int, byte[])[] Bands = [(184, [0x7C, 0x7C]), (188, [.. new uint[] { 13600000, 17400000, 13600000, 17400000, 40000000, 48000000, 40000000, 48000000 }.SelectMany(BitConverter.GetBytes)])];

    internal static readonly Dictionary<string, Model> Models = new()
    {
        ["HA1UV"] = new(["HA1UV"], 55134),
        ["RA88"] = new(["RA88"], 792, 250),
        // RB58: its 256 channel slots unused (FFFF).
        ["RB58"] = new(["RB58", "RB658"], 16466, Kept: [(1378, Enumerable.Repeat((byte)0xFF, 512).ToArray())]),
        // Marshal.SizeOf of SYVENEX ProgramData and RM15 ProgramData; pages of the RDTP base's PageLength.
        ["SYVENEX"] = new(["SYVENEX4S"], 2045, 250),
        ["B5"] = new(["MateTalk B5", "MateTalk B65"], 2045, 250),
        ["PR33"] = new(["PR33"], 2045, 250),
        ["RM15"] = new(["RM15"], 9682, 250),
        // HA1G: the channel table (ChNum, ChList) holds the three VFOs, positions 0-2, and their
        // three 40-byte records (after the 1027-entry ChList) hold zeros, not the fill.
        ["HA1G"] = new(["HA1G"], 55572, Items: "HA1G", Kept: [(3394, [3, 0, 0, 0, 1, 0, 2, 0]), (3394 + 2 + 2 * 1027, new byte[3 * 40])]),
        ["HD2"] = new(["HD2"], 1065300, Items: "HD2"),
        ["RB48D"] = new(["RB48D"], 1065300, Items: "HD2"),
        ["RT81S"] = new(["RT81S"], 1065300, Items: "HD2"),
        ["SYVENEX5"] = new(["SYVENEX5"], 16066, Items: "SYVENEX5"),
        ["RB58F"] = new(["RB58F", "RB658P"], 16530, Items: "RB58FCps.cs"),
        ["HA2"] = new(["HA2"], 0, Items: "HA2"),
        ["C3"] = new(["C3"], 0, Items: "C3"),
        // Marshal.SizeOf of H1 NewProgramData. H1 and NR40: their band table (RadioType OPTION3/OPTION4 at 184
        // mark bands 2-6 as no RX/TX; FreqRang at 188: bands 0-1 are 136-174 and 400-480 MHz, RX and TX, ×100000).
        ["H1"] = new(["H1"], 64809988, Items: "H1", Boot: 'F', Kept: Bands),
        ["NR40"] = new(["NR40"], 0, Items: "NR40", Boot: 'F', Kept: Bands),
    };

    const int ItemCap = 1 << 20; // an item is served up to 1 MiB unless more was written
    static readonly byte[] Head = "RDTP"u8.ToArray();
    readonly Model m;
    readonly string name;
    readonly Dictionary<int, (int Addr, int Len, string Name)> items = new();
    readonly Dictionary<int, byte[]> written = new();
    readonly Dictionary<int, int> pageLen = new();
    readonly Bootloader boot;
    (ushort Init, bool Little)? crc;
    bool booting;
    int size;

    public RdtpRadio(string id, Model m, Options o)
    {
        this.m = m; O = o;
        name = o.Name ?? m.Names[0];
        size = m.Size;
        if (m.Items != null) LoadItems(m.Items);
        LoadImage(size);
        if (o.Image == null) foreach (var (at, bytes) in m.Kept ?? []) bytes.CopyTo(Image, at);
        if (o.Crc != null) crc = Crc16.Parse(o.Crc);
        booting = o.Boot;
        boot = new Bootloader(Reply, o.FwDump);
        Log($"{id}: RDTP, {size} bytes, {(m.Items != null ? items.Count + " items" : "whole image")}, name {name}" + (booting ? ", in " + (m.Boot == 'F' ? "flash mode" : "the bootloader") : ""));
    }

    /// <summary>Item ids and addresses come from the program's own enums (NewCloneTypeEnum,
    /// NewFileAddrReadEnum, matched by name); an item runs up to the next address.</summary>
    void LoadItems(string spec)
    {
        var src = FindSrc(O.Src);
        string ids = spec.EndsWith(".cs") ? spec : spec + "/Enum/NewCloneTypeEnum.cs", addrs = spec.EndsWith(".cs") ? spec : spec + "/Enum/NewFileAddrReadEnum.cs";
        var id = ReadEnum(Path.Combine(src, ids), "NewCloneTypeEnum");
        var addr = ReadEnum(Path.Combine(src, addrs), "NewFileAddrReadEnum");
        if (size == 0) size = addr.Values.Max() + 1024;
        var sorted = addr.Values.Distinct().Order().ToArray();
        foreach (var (n, t) in id)
        {
            var a = addr.FirstOrDefault(x => x.Key.Equals(n, StringComparison.OrdinalIgnoreCase));
            if (a.Key == null) { items[t] = (-1, 1024, n); continue; }
            int next = sorted.FirstOrDefault(x => x > a.Value, a.Value < size ? size : a.Value + 1024);
            items[t] = (a.Value, next - a.Value, n);
        }
        if (O.Log) foreach (var (t, it) in items.OrderBy(x => x.Key)) Log($"item {t:X2} {it.Name}: " + (it.Addr < 0 ? "no address, kept apart" : $"at {it.Addr:X}, {it.Len} bytes"));
    }

    static string FindSrc(string given)
    {
        if (given != null) return given;
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "CpsHelper/src"))) return Path.Combine(d.FullName, "CpsHelper/src");
        throw new DirectoryNotFoundException("CpsHelper/src not found; pass --src");
    }

    static Dictionary<string, int> ReadEnum(string file, string enumName)
    {
        var text = Regex.Replace(File.ReadAllText(file), @"//[^\n]*|/\*.*?\*/", "", RegexOptions.Singleline);
        var body = Regex.Match(text, @"enum\s+" + enumName + @"\s*\{([^}]*)\}").Groups[1].Value;
        return Regex.Matches(body, @"(\w+)\s*=\s*(0[xX][0-9A-Fa-f]+|\d+)")
            .ToDictionary(x => x.Groups[1].Value, x => Convert.ToInt32(x.Groups[2].Value, x.Groups[2].Value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? 16 : 10));
    }

    public override void Tick()
    {
        base.Tick();
        boot.Tick();
    }

    protected override int Parse(byte[] b, int idleMs)
    {
        if (booting && m.Boot == 'F')
        {
            // Flash mode: the flash commands are not known here; every command is acknowledged.
            if (idleMs < 40) return 0;
            Reply([0x06], $"flash: {b.Length} bytes, 06");
            return b.Length;
        }
        if (booting && boot.Active) return boot.Parse(b);
        if (IsPrefixOf(b, Head)) return 0;
        if (!StartsWith(b, Head))
        {
            if (!booting) return -1;
            // Bootloader menu: the choice comes as text.
            if (idleMs < 40) return 0;
            var text = Encoding.ASCII.GetString(b).Trim();
            if (text is "1" or "2" or "APP1111111111" or "RCDB1111111111") boot.Start();
            else if (text is "4" or "JUMP1111111111") { booting = false; Log("bootloader: return to system"); }
            else Reply(Encoding.ASCII.GetBytes(Bootloader.Menu), "bootloader: menu");
            return b.Length;
        }
        if (b.Length < 14) return 0;
        int len = b[12] | b[13] << 8, total = 14 + len + 3;
        if (b.Length < total) return 0;
        var f = b[..total];
        if (f[^1] != 0xFF || !CheckCrc(f)) { Log("frame with a bad CRC or end byte ignored: " + Hex(f)); return total; }
        Handle(f, len);
        return total;
    }

    bool CheckCrc(byte[] f)
    {
        var body = f.AsSpan(0, f.Length - 3);
        var got = f.AsSpan(f.Length - 3, 2);
        foreach (var v in crc != null ? new[] { crc.Value } : Crc16.Variants)
            if (got.SequenceEqual(Crc16.Bytes(Crc16.Compute(body, v.Init), v.Little)))
            {
                if (crc == null) Log($"CRC: initial value {v.Init:X4}, {(v.Little ? "low" : "high")} byte first");
                crc = v;
                return true;
            }
        return false;
    }

    byte[] Frame(int type, int code, int pi, int pc, ReadOnlySpan<byte> data)
    {
        var f = new byte[23 + data.Length];
        Head.CopyTo(f, 0);
        f[4] = 0x01;
        int len = 6 + data.Length;
        f[12] = (byte)len; f[13] = (byte)(len >> 8);
        f[14] = (byte)type; f[15] = (byte)code;
        f[16] = (byte)pi; f[17] = (byte)(pi >> 8); f[18] = (byte)pc; f[19] = (byte)(pc >> 8);
        data.CopyTo(f.AsSpan(20));
        var (init, little) = crc ?? Crc16.Variants[0];
        Crc16.Bytes(Crc16.Compute(f.AsSpan(0, f.Length - 3), init), little).CopyTo(f, f.Length - 3);
        f[^1] = 0xFF;
        return f;
    }

    void Handle(byte[] f, int len)
    {
        int type = f[14], code = len > 1 ? f[15] : -1;
        var data = f.AsSpan(20, Math.Max(0, len - 6));
        if (type is 0x6F or 0x6D) { SessionEnd($"end ({type:X2} {code:X2})"); return; }
        if (type == 0x00) { Handshake(f, len); return; }
        if (code == 0x02)
        {
            int pi = data.Length >= 2 ? data[0] | data[1] << 8 : 0;
            var all = type == 0x01 ? Image.AsSpan(0, size) : ItemData(type);
            int page = type == 0x01 ? (O.Page > 0 ? O.Page : m.Page) : 1024;
            int pc = Math.Max(1, (all.Length + page - 1) / page);
            if (pi >= pc) { Log($"read {type:X2} page {pi}: only {pc} pages, no reply"); return; }
            var part = all.Slice(pi * page, Math.Min(page, all.Length - pi * page));
            Reply(Frame(type, 0x03, pi, pc, part), $"read {Item(type)} page {pi + 1}/{pc}");
            return;
        }
        if (code == 0x00)
        {
            int pi = f[16] | f[17] << 8, pc = f[18] | f[19] << 8;
            if (pi == 0) pageLen[type] = data.Length;
            int off = pi * pageLen.GetValueOrDefault(type, data.Length);
            if (type == 0x01) Put(Image, 0, off, data);
            else
            {
                if (pi == 0 || !written.ContainsKey(type)) written[type] = [];
                var w = written[type];
                if (w.Length < off + data.Length) Array.Resize(ref w, off + data.Length);
                data.CopyTo(w.AsSpan(off));
                if (pi + 1 == pc && w.Length > off + data.Length) Array.Resize(ref w, off + data.Length);
                written[type] = w;
                if (items.TryGetValue(type, out var it) && it.Addr >= 0) Put(Image, it.Addr, off, data);
            }
            Reply(Frame(type, 0x01, pi, pc, [(byte)pi, (byte)(pi >> 8)]), $"write {Item(type)} page {pi + 1}/{pc}");
            if (type == 0x01 && pi + 1 == pc) SaveDump();
            return;
        }
        Log($"frame type {type:X2} code {code:X2} not understood: " + Hex(f));
    }

    static void Put(byte[] image, int addr, int off, ReadOnlySpan<byte> data)
    {
        int at = addr + off;
        if (at < image.Length) data[..Math.Min(data.Length, image.Length - at)].CopyTo(image.AsSpan(at));
    }

    string Item(int type) => type == 0x01 ? "image" : items.TryGetValue(type, out var it) ? $"{type:X2} {it.Name}" : $"{type:X2}";

    /// <summary>What was written to the item, else its bytes in the image, else a blank page.</summary>
    Span<byte> ItemData(int type)
    {
        if (written.TryGetValue(type, out var w)) return w;
        if (items.TryGetValue(type, out var it) && it.Addr >= 0 && it.Addr < Image.Length)
            return Image.AsSpan(it.Addr, Math.Min(Math.Min(it.Len, ItemCap), Image.Length - it.Addr));
        if (!items.ContainsKey(type)) Log($"item {type:X2} is not in the model's tables; a blank page is served");
        var blank = new byte[1024];
        Array.Fill(blank, O.Fill);
        return blank;
    }

    void Handshake(byte[] f, int len)
    {
        int end = 14 + len;
        var asked = Encoding.ASCII.GetString(f.AsSpan(20, Math.Clamp(end - 20, 0, 32))).TrimEnd('\0', ' ');
        var sentPwd = end > 53 ? Encoding.ASCII.GetString(f.AsSpan(53, Math.Min(8, end - 53))).TrimEnd('\0') : "";
        var data = new byte[32];
        bool pwdOk = string.IsNullOrEmpty(O.Pwd) || O.Pwd == sentPwd;
        // The radio answers with its own name; the program checks it against the model it expects.
        if (!pwdOk) data[0] = 0x01;
        else Encoding.ASCII.GetBytes(name).CopyTo(data, 0);
        Reply(Frame(0x00, 0x01, 0, 0, data), pwdOk ? $"handshake \"{asked}\": answered as {name}" : "handshake: wrong password");
        if (booting && m.Boot == 'Y') Reply(Encoding.ASCII.GetBytes(Bootloader.Menu), "bootloader: menu");
    }
}
