/*
 * Describes one encode entry: frame strings with per-frame sound flags, plus timing values as
 * non-nullable ints that start at 0.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_Encod
    {
        public int FirstFrameTime { get; set; }

        public int SecondFrameTime { get; set; }

        public int SendDelayTime { get; set; }

        public int ReplyDelayTime { get; set; }

        public int ExtendLength { get; set; }

        /// <summary>
        /// AudioInterval is a string, unlike the other timing members, so it cannot be compared
        /// numerically without parsing.
        /// </summary>
        public string AudioInterval { get; set; }

        public bool SideTone { get; set; }

        /// <summary>
        /// 用于区分编辑
        /// </summary>
        public int MessageCode { get; set; }
        
        public string FirstFrame { get; set; }

        public bool FirstFrameSound { get; set; }

        public string SecondFrame { get; set; }

        public bool SecondFrameSound { get; set; }

        public string ReplyDecode { get; set; }

        public string MessageCodeAlias { get; set; }

       
    }
}
