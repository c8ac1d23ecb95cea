// Device stand-in: the part every stand-in radio family shares (byte intake, replies, memory image, log).
namespace RadioStub;

/// <summary>Settings from the command line.</summary>
internal sealed class Options
{
    public string Model, Link = "/tmp/radio0", Image, Dump, FwDump, Pwd, Crc, Src, Name;
    public int ImageOffset, Page;
    public bool Boot, Log;
    public byte Fill = 0xFF;
}

/// <summary>
/// One radio. Bytes from the program are gathered in a buffer and handed to Parse, which takes one
/// whole command off the front (returns its length), waits for more (0) or refuses the first byte
/// (-1). A radio never speaks first: every reply answers one command, the same way each time.
/// </summary>
internal abstract class Radio
{
    public Action<byte[]> Send;
    public Options O;
    public byte[] Image;
    /// <summary>How much of the image --dump writes (the model's memory size).</summary>
    protected int DumpLen = -1;
    readonly List<byte> buf = new();
    long lastRx = Environment.TickCount64;

    /// <summary>Fills the blank image, or loads the file the program's "generate bin" wrote.</summary>
    protected void LoadImage(int size)
    {
        Image = new byte[size];
        Array.Fill(Image, O.Fill);
        if (O.Image == null) return;
        var f = File.ReadAllBytes(O.Image);
        int n = Math.Max(0, Math.Min(f.Length, size - O.ImageOffset));
        Array.Copy(f, 0, Image, O.ImageOffset, n);
        Log($"image {O.Image}: {f.Length} bytes, {n} loaded at {O.ImageOffset} (radio memory {size} bytes)");
    }

    public void Feed(byte[] b)
    {
        if (O.Log) Log("rx " + Hex(b));
        buf.AddRange(b);
        lastRx = Environment.TickCount64;
        Drain(0);
    }

    /// <summary>Called about every 20 ms; lets a command that depends on a pause complete.</summary>
    public virtual void Tick()
    {
        if (buf.Count > 0) Drain((int)(Environment.TickCount64 - lastRx));
    }

    void Drain(int idleMs)
    {
        while (buf.Count > 0)
        {
            int n = Parse(buf.ToArray(), idleMs);
            if (n > 0) { buf.RemoveRange(0, Math.Min(n, buf.Count)); continue; }
            if (n < 0) { Log($"ignored byte {buf[0]:X2}"); buf.RemoveAt(0); continue; }
            // An incomplete command that stays incomplete for half a second is noise.
            if (idleMs >= 500) { Log($"dropped {buf.Count} incomplete bytes: {Hex(buf.ToArray())}"); buf.Clear(); }
            break;
        }
    }

    protected abstract int Parse(byte[] b, int idleMs);

    protected void Reply(byte[] r, string what)
    {
        Log(what + (O.Log ? " -> " + Hex(r) : ""));
        Send(r);
    }

    /// <summary>End of a session: the image is saved when --dump names a file.</summary>
    protected void SessionEnd(string what)
    {
        Log(what);
        SaveDump();
    }

    public void SaveDump()
    {
        if (O.Dump == null || Image == null) return;
        File.WriteAllBytes(O.Dump, DumpLen < 0 ? Image : Image[..DumpLen]);
    }

    public static void Log(string s) => Console.Error.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {s}");

    public static string Hex(byte[] b, int max = 64) =>
        Convert.ToHexString(b, 0, Math.Min(b.Length, max)) + (b.Length > max ? $"...({b.Length} bytes)" : "");

    public static bool StartsWith(byte[] b, byte[] p) => b.Length >= p.Length && b.AsSpan(0, p.Length).SequenceEqual(p);

    /// <summary>True when b is shorter than p and is its beginning.</summary>
    public static bool IsPrefixOf(byte[] b, byte[] p) => b.Length < p.Length && p.AsSpan(0, b.Length).SequenceEqual(b);

    public static byte Sum(ReadOnlySpan<byte> d) { int s = 0; foreach (var x in d) s += x; return (byte)s; }
}
