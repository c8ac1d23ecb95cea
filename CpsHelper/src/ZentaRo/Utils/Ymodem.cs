using System.IO.Ports;
using System.Text;

namespace ZentaRo.Utils
{
    /// <summary>
    /// YModem sender for firmware files: waits for the receiver's 'C', sends the file-name block,
    /// the data blocks (SOH 128 or STX 1024 bytes, CRC16-XMODEM high byte first), EOT and the
    /// empty closing block. Progress (0-100) and the result go to the two callbacks.
    /// </summary>
    public class Ymodem
    {
        private const byte SOH = 0x01;
        private const byte STX = 0x02;
        private const byte EOT = 0x04;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte CAN = 0x18;
        private const byte C = 0x43;
        private const int MaxRetries = 10;

        private readonly byte stx;
        private readonly int dataSize;
        private SerialPort port;

        public string Path { get; set; }
        public string PortName { get; set; }
        public int BaudRate { get; set; } = 115200;
        public Func<int, Task> DownloadProgress { get; set; }
        public Func<bool, Task> DownloadResult { get; set; }

        /// <param name="stx">1: 128-byte SOH blocks, 2: 1024-byte STX blocks</param>
        /// <param name="dataSize">bytes per data block</param>
        /// <param name="port">an open port to use, or null to open PortName at BaudRate</param>
        public Ymodem(byte stx = 2, int dataSize = 1024, SerialPort port = null)
        {
            this.stx = stx == 1 ? SOH : STX;
            this.dataSize = dataSize;
            this.port = port;
        }

        public void YmodemUploadFile()
        {
            bool result = false;
            bool ownPort = port == null;
            try
            {
                if (ownPort)
                {
                    port = new SerialPort(PortName, BaudRate, Parity.None, 8, StopBits.One) { ReadTimeout = 1000, WriteTimeout = 3000 };
                    port.Open();
                }
                byte[] file = File.ReadAllBytes(Path);
                result = Send(file, System.IO.Path.GetFileName(Path));
            }
            catch (Exception e)
            {
                LogsUtil.Error("Ymodem:" + e);
            }
            finally
            {
                if (ownPort && port != null)
                {
                    port.Close();
                    port = null;
                }
            }
            DownloadResult?.Invoke(result);
        }

        private bool Send(byte[] file, string fileName)
        {
            if (!WaitFor(C, 60))
            {
                return false;
            }
            // Block 0: name, NUL, size in decimal, NUL, zero padding.
            byte[] header = new byte[128];
            byte[] info = Encoding.ASCII.GetBytes(fileName + "\0" + file.Length + "\0");
            Array.Copy(info, header, Math.Min(info.Length, header.Length));
            if (!SendBlock(SOH, 0, header) || !WaitFor(C, 10))
            {
                return false;
            }
            int blocks = (file.Length + dataSize - 1) / dataSize;
            for (int i = 0; i < blocks; i++)
            {
                byte[] data = Enumerable.Repeat((byte)0x1A, dataSize).ToArray();
                Array.Copy(file, i * dataSize, data, 0, Math.Min(dataSize, file.Length - i * dataSize));
                if (!SendBlock(stx, (byte)(i + 1), data))
                {
                    return false;
                }
                DownloadProgress?.Invoke((i + 1) * 100 / blocks);
            }
            // EOT is answered NAK then ACK by most receivers; an ACK at once is accepted too.
            bool eotDone = false;
            for (int i = 0; i < MaxRetries && !eotDone; i++)
            {
                port.Write(new[] { EOT }, 0, 1);
                eotDone = ReadByte() == ACK;
            }
            if (!eotDone || !WaitFor(C, 10))
            {
                return false;
            }
            // An empty block 0 ends the batch.
            return SendBlock(SOH, 0, new byte[128]);
        }

        private bool SendBlock(byte head, byte number, byte[] data)
        {
            var crc = new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(data, false);
            var frame = new List<byte> { head, number, (byte)~number };
            frame.AddRange(data);
            frame.AddRange(crc);
            for (int i = 0; i < MaxRetries; i++)
            {
                port.DiscardInBuffer();
                port.Write(frame.ToArray(), 0, frame.Count);
                int reply = ReadByte();
                if (reply == ACK)
                {
                    return true;
                }
                if (reply == CAN)
                {
                    return false;
                }
            }
            return false;
        }

        private bool WaitFor(byte expected, int seconds)
        {
            for (int i = 0; i < seconds; i++)
            {
                int b = ReadByte();
                if (b == expected)
                {
                    return true;
                }
                if (b == CAN)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Next byte from the receiver, or -1 after the one-second read timeout.
        /// </summary>
        private int ReadByte()
        {
            try
            {
                return port.ReadByte();
            }
            catch (TimeoutException)
            {
                return -1;
            }
        }
    }
}
