/*
 * Describes one decode entry, with frame codes and response options held as strings and timings as
 * plain ints.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_Decode
    {
        /// <summary>
        /// 编辑前使用，方便关联编辑和显示
        /// </summary>
        public int InformationCode { get; set; }

        public string Standard { get; set; }
        
        /// <summary>
        /// Each frame has a code string and a separate data string.
        /// </summary>
        public string FirstFrame { get; set; }

        public string FirstFrameData { get; set; }

        public string SecondFrame { get; set; }

        public string SecondFrameData { get; set; }
        
        public string Monitor { get; set; }

        public string RemoteControl { get; set; }
        
        public string Scan { get; set; }

        public string EmergencyAlarm { get; set; }

        public string LED { get; set; }
        
        public string DecodedReply { get; set; }

        public string IndividualCall { get; set; }
        
        public string GroupCall { get; set; }
        
        /// <summary>
        /// All int and bool members are non-nullable, so a new entry starts with zero timings and
        /// false flags rather than unset values.
        /// </summary>
        public int AutoReseTime { get; set; }

        public bool Tip { get; set; }

        public bool IsLED { get; set; }

        public bool IsMonitor { get; set; }

        public int RecoveryDelayTime { get; set; }

        public int WaitTime { get; set; }

        
    }
}
