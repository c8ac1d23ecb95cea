// Stand-in for RJCP.SerialPortStream (namespace RJCP.IO.Ports), not served: only the members
// SerialOperationStreamUtil calls, handed on to System.IO.Ports.SerialPort. A pseudo-terminal
// refuses modem-line settings (RTS/DTR, handshake), so that failure is ignored. The port list
// also holds the ports named in the environment variable ZENTARO_SERIAL_PORTS (comma-separated
// paths), so a pty can be picked.
using System.IO;
using System.Text;

namespace RJCP.IO.Ports
{
    public enum StopBits { One }

    public enum Parity { None }

    public enum Handshake { None }

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPinChangedEventArgs : EventArgs
    {
    }

    public class SerialErrorReceivedEventArgs : EventArgs
    {
        public SerialErrorReceivedEventArgs(System.IO.Ports.SerialError eventType) => EventType = eventType;

        public System.IO.Ports.SerialError EventType { get; }

        public override string ToString() => "SerialError " + EventType;
    }

    public class SerialPortStream : IDisposable
    {
        public const string ExtraPortsVariable = "ZENTARO_SERIAL_PORTS";

        private readonly System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort();

        public SerialPortStream()
        {
            port.DataReceived += (s, e) => DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
            port.ErrorReceived += (s, e) => ErrorReceived?.Invoke(this, new SerialErrorReceivedEventArgs(e.EventType));
            port.PinChanged += (s, e) => PinChanged?.Invoke(this, new SerialPinChangedEventArgs());
        }

        public event EventHandler<SerialDataReceivedEventArgs> DataReceived;
        public event EventHandler<SerialErrorReceivedEventArgs> ErrorReceived;
        public event EventHandler<SerialPinChangedEventArgs> PinChanged;

        public string[] GetPortNames()
        {
            var extra = (Environment.GetEnvironmentVariable(ExtraPortsVariable) ?? "")
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return System.IO.Ports.SerialPort.GetPortNames().Concat(extra).Distinct().ToArray();
        }

        public string PortName { get => port.PortName; set => port.PortName = value; }
        public int BaudRate { get => port.BaudRate; set => port.BaudRate = value; }
        public int DataBits { get => port.DataBits; set => port.DataBits = value; }
        public int ReadTimeout { get => port.ReadTimeout; set => port.ReadTimeout = value; }
        public Encoding Encoding { get => port.Encoding; set => port.Encoding = value; }

        public StopBits StopBits
        {
            get => StopBits.One;
            // The value is ignored and the port is always set to one stop bit;
            // RJCP.SerialPortStream applies the value given.
            set => port.StopBits = System.IO.Ports.StopBits.One;
        }

        public Parity Parity
        {
            get => Parity.None;
            set => port.Parity = System.IO.Ports.Parity.None;
        }

        public Handshake Handshake
        {
            get => Handshake.None;
            set => IgnoreLineError(() => port.Handshake = System.IO.Ports.Handshake.None);
        }

        public bool RtsEnable
        {
            get => port.RtsEnable;
            set => IgnoreLineError(() => port.RtsEnable = value);
        }

        public bool IsOpen => !IsDisposed && port.IsOpen;

        public bool IsDisposed { get; private set; }

        public int BytesToRead => port.BytesToRead;

        public void Open()
        {
            ObjectDisposedException.ThrowIf(IsDisposed, this);
            port.Open();
        }

        public int Read(byte[] buffer, int offset, int count) => port.Read(buffer, offset, count);

        public void Write(byte[] buffer, int offset, int count) => port.Write(buffer, offset, count);

        public void DiscardInBuffer() => port.DiscardInBuffer();

        public void Close() => port.Close();

        public void Dispose()
        {
            port.Dispose();
            IsDisposed = true;
        }

        // A pseudo-terminal has no modem lines: the ioctl fails with "Inappropriate ioctl for device".
        private static void IgnoreLineError(Action set)
        {
            try
            {
                set();
            }
            catch (IOException)
            {
            }
        }
    }
}
