/*
 * Holds the metadata and optional audio for one recording: names, type, duration, chunk count and
 * time. The audio can be carried as raw bytes, as a URL string, or as neither.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_Recording
    {
        public int? Index { get; set; }
        /// <summary>
        /// 录制群组或私人的名称，比如群0，个人123456
        /// </summary>
        public string RecordingName { get; set; }
        /// <summary>
        /// 录制呼叫类型的名称，比如个人呼叫，群呼
        /// </summary>
        public string RecordTypeName { get; set; }
        /// <summary>
        /// 录制音频长度
        /// </summary>
        public int? RecordingDuration { get; set; }
        /// <summary>
        /// 分片数
        /// </summary>
        public int? Chunkcnt { get; set; }
        /// <summary>
        /// RecordingTime is a non-nullable DateTime, so a new instance holds DateTime.MinValue
        /// until it is set.
        /// </summary>
        public DateTime RecordingTime { get; set; }
        public string? ChTypeName { get; set; }

        public string RecordingType { get; set; }
        public byte[]? RecordingBytes { get; set; }
        public string? AudioDataUrl { get; set; }
    }
}
