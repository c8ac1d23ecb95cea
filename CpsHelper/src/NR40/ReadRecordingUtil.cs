/*
 * Turns a list of raw recording buffers into NR40_Recording objects. Each buffer's header fields
 * are read at fixed byte offsets, and the audio after its 44-byte header goes through
 * WavConverter. Recordings are numbered from 1 in list order.
 */
using ZentaRo.Utils;
using ZentaRo.Model;
using System.Threading.Channels;
using ZentaRo.Model.Spec;

namespace CpsHelper.Spec.NR40;

public class ReadRecordingUtil
{
    private readonly Channel<byte[]> _dataChannel = Channel.CreateUnbounded<byte[]>();
    private readonly List<byte> _receivedBuffer = new List<byte>();

    /// <summary>
    /// 数组包含多条录音：每条录音：header 44字节 + 音频数据
    /// </summary>
    public static List<NR40_Recording> ReadRecording(List<byte[]> recordList)
    {
        List<NR40_Recording> Recordings = new List<NR40_Recording>();
        try
        {
            for (int i = 0; i < recordList.Count; i++)
            {
                NR40_Recording recording = new NR40_Recording();
                recording.Index = i + 1;
                // For example, i = 2 gives "Record-03", while the 100th recording becomes
                // "Record-100" because padding only fills up to two digits.
                recording.RecordingName = "Record-" + (i + 1).ToString().PadLeft(2, '0');
                // A buffer shorter than 16 bytes, or than 44 for the audio slice, makes AsSpan
                // throw, which ends the loop.
                recording.RecordingDuration = (int)BitConverter.ToUInt32(recordList[i].AsSpan(8, 4));
                recording.Chunkcnt = (int)BitConverter.ToUInt32(recordList[i].AsSpan(12, 4));
                recording.RecordingType = CommUtil.GetAsciiStrByBytes((recordList[i].AsSpan(5, 1)).ToArray());
                recording.ChTypeName = CommUtil.GetAsciiStrByBytes((recordList[i].AsSpan(4, 1)).ToArray());
                recording.RecordingBytes = WavConverter.ProcessAudioWithWebRtc((recordList[i].AsSpan(44)).ToArray(), -2);
                // Any value other than "T", including an empty one, is labelled RX.
                recording.RecordingType = !string.IsNullOrWhiteSpace(recording.RecordingType) && recording.RecordingType == "T" ? "TX" : "RX";
                // This replaces the header duration with integer division, so a Chunkcnt of 85
                // gives 10.
                recording.RecordingDuration = recording.Chunkcnt / 8;
                recording.ChTypeName = !string.IsNullOrWhiteSpace(recording.ChTypeName) && recording.ChTypeName == "A" ? "Analog" : "Digital";
                Recordings.Add(recording);
            }
        }
        catch (Exception ex)
        {
            // The exception is only logged, so the recordings added before the failing buffer are
            // still returned.
            LogsUtil.Error(ex.ToString());
        }
        return Recordings;
    }
}
