// Device stand-in: the pseudo-terminal a stand-in radio answers on (no radio can be attached here).
using System.Runtime.InteropServices;

namespace RadioStub;

/// <summary>Opens a pty pair, sets the slave raw and keeps it open so the program can close and reopen it.</summary>
internal sealed class Pty : IDisposable
{
    [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
    [DllImport("libc", SetLastError = true)] static extern int ptsname_r(int fd, byte[] buf, nint len);
    [DllImport("libc", SetLastError = true)] static extern int open([MarshalAs(UnmanagedType.LPStr)] string path, int flags);
    [DllImport("libc", SetLastError = true)] static extern int close(int fd);
    [DllImport("libc", SetLastError = true)] static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc", SetLastError = true)] static extern int tcsetattr(int fd, int when, byte[] termios);
    [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
    [DllImport("libc", SetLastError = true)] static extern unsafe nint read(int fd, byte* buf, nint n);
    [DllImport("libc", SetLastError = true)] static extern unsafe nint write(int fd, byte* buf, nint n);
    [DllImport("libc", SetLastError = true)] static extern unsafe int poll(PollFd* fds, nuint n, int timeout);

    [StructLayout(LayoutKind.Sequential)] struct PollFd { public int fd; public short events; public short revents; }

    const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;
    readonly int master, slave;
    readonly string link;
    public string SlavePath { get; }

    public Pty(string link)
    {
        master = posix_openpt(O_RDWR | O_NOCTTY);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            throw new IOException("posix_openpt/grantpt/unlockpt failed, errno " + Marshal.GetLastPInvokeError());
        var name = new byte[128];
        if (ptsname_r(master, name, name.Length) != 0) throw new IOException("ptsname failed");
        SlavePath = System.Text.Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
        slave = open(SlavePath, O_RDWR | O_NOCTTY);
        if (slave < 0) throw new IOException("open " + SlavePath + " failed");
        var t = new byte[256]; // struct termios is 60 bytes on Linux; the spare room is harmless
        tcgetattr(slave, t);
        cfmakeraw(t);
        tcsetattr(slave, 0, t); // TCSANOW
        this.link = link;
        // An old link (from a run that was killed) is replaced; any other file there is left alone.
        if (new FileInfo(link).LinkTarget != null) File.Delete(link);
        File.CreateSymbolicLink(link, SlavePath);
    }

    /// <summary>Waits up to timeoutMs for bytes from the program; returns null when none came.</summary>
    public unsafe byte[] Read(int timeoutMs)
    {
        var p = new PollFd { fd = master, events = POLLIN };
        if (poll(&p, 1, timeoutMs) <= 0 || (p.revents & POLLIN) == 0) return null;
        var buf = new byte[65536];
        nint n;
        fixed (byte* b = buf) n = read(master, b, buf.Length);
        return n <= 0 ? null : buf[..(int)n];
    }

    public unsafe void Write(byte[] data)
    {
        int off = 0;
        fixed (byte* b = data)
            while (off < data.Length)
            {
                var n = write(master, b + off, data.Length - off);
                if (n <= 0) { if (Marshal.GetLastPInvokeError() == 11) { Thread.Sleep(2); continue; } throw new IOException("write to pty failed"); }
                off += (int)n;
            }
    }

    public void Dispose()
    {
        try { if (new FileInfo(link).LinkTarget == SlavePath) File.Delete(link); } catch { }
        close(slave);
        close(master);
    }
}
