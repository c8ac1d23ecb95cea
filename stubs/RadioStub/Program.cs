// Device stand-in: a program that answers on a serial port (a pseudo-terminal) as a radio does,
// so the program's connect, read, write and firmware jobs can run where no radio can be attached.
using RadioStub;

const string Usage = """
usage: RadioStub --model <Id> [--link /tmp/radio0] [--image f.bin [--image-offset N]] [--dump out.bin]
                 [--pwd 12345678] [--name NAME] [--boot] [--fw-dump fw.bin] [--crc ffff:le]
                 [--page N] [--fill 0xFF] [--src DIR] [--log]
  --model     the SpecData Id (or RT22T, RT81S) of the radio to answer as
  --link      symlink made to the pty; list it for the program with ZENTARO_SERIAL_PORTS=/tmp/radio0
  --image     memory image to start from (what the program's "generate bin" wrote), else blank (--fill)
  --dump      memory image written when a session ends and at exit
  --pwd       the radio's password (default: the one in the image for RT22T, none otherwise)
  --boot      start in the bootloader (firmware upgrade: menu + YModem; H1/NR40: flash mode)
  --crc       RDTP CRC-16 initial value and byte order, else learnt from the first frame
  --page      RDTP whole-image read page size (default per model)
  --src       CpsHelper/src, for the RDTP item tables (found from here by default)
  --log       every byte in and out, in hex
""";

var o = new Options();
for (int i = 0; i < args.Length; i++)
{
    string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
    switch (args[i])
    {
        case "--model": o.Model = Next(); break;
        case "--link": o.Link = Next(); break;
        case "--image": o.Image = Next(); break;
        case "--image-offset": o.ImageOffset = int.Parse(Next()); break;
        case "--dump": o.Dump = Next(); break;
        case "--fw-dump": o.FwDump = Next(); break;
        case "--pwd": o.Pwd = Next(); break;
        case "--name": o.Name = Next(); break;
        case "--crc": o.Crc = Next(); break;
        case "--page": o.Page = int.Parse(Next()); break;
        case "--fill": o.Fill = Convert.ToByte(Next(), 16); break;
        case "--src": o.Src = Next(); break;
        case "--boot": o.Boot = true; break;
        case "--log": o.Log = true; break;
        default: Console.Error.WriteLine(Usage); return 2;
    }
}

Radio radio =
    o.Model != null && MvRadio.Models.TryGetValue(o.Model, out var mv) ? new MvRadio(o.Model, mv, o) :
    o.Model != null && MvnRadio.Models.TryGetValue(o.Model, out var mvn) ? new MvnRadio(o.Model, mvn, o) :
    o.Model != null && RdtpRadio.Models.TryGetValue(o.Model, out var rd) ? new RdtpRadio(o.Model, rd, o) : null;
if (radio == null)
{
    Console.Error.WriteLine(Usage + "  models: " + string.Join(' ', MvRadio.Models.Keys.Concat(MvnRadio.Models.Keys).Concat(RdtpRadio.Models.Keys)));
    return 2;
}

using var pty = new Pty(o.Link);
radio.Send = pty.Write;
Radio.Log($"{o.Model} answering on {o.Link} -> {pty.SlavePath}");

var stop = false;
using var sigInt = System.Runtime.InteropServices.PosixSignalRegistration.Create(System.Runtime.InteropServices.PosixSignal.SIGINT, c => { c.Cancel = true; stop = true; });
using var sigTerm = System.Runtime.InteropServices.PosixSignalRegistration.Create(System.Runtime.InteropServices.PosixSignal.SIGTERM, c => { c.Cancel = true; stop = true; });
while (!stop)
{
    var b = pty.Read(20);
    if (b != null) radio.Feed(b);
    radio.Tick();
}
radio.SaveDump();
Radio.Log("stopped");
return 0;
