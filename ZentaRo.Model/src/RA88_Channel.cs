using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    // Channel parameters
    public class RA88_Channel
    {
        /// <summary>
        /// Index is a field, not a property, so code that reflects over properties alone will not
        /// see it.
        /// </summary>
        public int Index;
        public bool Status { get; set; }
        //This parameter refers to the receive frequency of the channel
        public decimal ReciverFre { get; set; }
        //This parameter refers to the transmit frequency of the channel
        public decimal LaunchFre { get; set; }
        //Channel bandwidth 0 - Narrow    1 - Wide
        public int? BandWidth { get; set; }
        //transmit power 0 - High    1 - Mid 2 - Low
        public int? ChannelPower { get; set; }
        //Tail Elimination, ranging from 0 to 10
        public int? TailElimination { get; set; }
        //Phase reversal switch and Band shift.Band shift depends on two parameters,those of 9 and 10
        public bool Reversal { get; set; }
        //Busy block /Busy lock off Or On
        public bool OffLine { get; set; }
        //Companding switch:0 - Off    1 - On
        public bool Companding { get; set; }
        //Control mode-Scramble switch:0 - Scramble OFF   1 - Scramble ON
        public bool Scramble { get; set; }
        //This parameter relates to CTC/DCS mode and reception of tone paramters
        //  In digital mode this link to contact id combobox
        public int? ReciverValueType { get; set; } // Mode 
        //This parameter refers to the index in the CTC/DCS table for the receiving end 
        public string ReciverValueIndex { get; set; }
        //if the value of the paramter 9 is Ture, this parameter isn’t effective, else if the value of the paramter 9 is False, this parameter refers to the high-frequency in the CTCSS  
        public string ReciverHighValue { get; set; }
        //If the value of the paramter 9 is False, this parameter refers to the low-frequency in the CTCSS
        public string ReciverLowValue { get; set; }
        //This parameter relates to coding way and transmitted tone paramters
        public int? LaunchValueType { get; set; }  //Mode
        //This parameter refers to the index in the CTC/DCS table for the transmitte 
        public string LaunchValueIndex { get; set; }
        //if the value of the paramter 12 is Ture, this parameter isn’t effective, else if the value of the paramter 12 is False, this parameter refers to the high-frequency in the CTCSS   
        public string LaunchHighValue { get; set; }
        //If the value of the paramter 12 is False, this parameter refers to the low-frequency in the CTCSS
        public string LaunchLowValue { get; set; }
        //When parameter 11 is True, this parameter identification decoding rules (only for DCS) (previously parameter 17)
        //  In digital mode this link to contact id combobox
        public int? ValueType { get; set; }//Mode

        /// <summary>
        /// The initializers below set the defaults a new channel starts with; null still means no
        /// value, so they do not stop a later assignment of null.
        /// </summary>
        public int? ReceiveSquelchMode { get; set; } = 3; // 接收静噪方式，默认值
        public int? FixedBandWidth { get; set; } = 0; // 固定带宽（0=不固定，1=固定）
        public int? FixedPower { get; set; } = 0; // 固定功率（0=不固定，1=固定）
        /// <summary>
        /// The default of 2 is the transmit value in the listed scheme, so new channels may
        /// transmit.
        /// </summary>
        public int? LaunchPermissions { get; set; } = 2; // 发射权限（0=禁发，1=禁发不请求信道，2=发射）
        /// <summary>
        /// LaunchTime is the only default here with no listed range; change it only together with
        /// the code that reads it.
        /// </summary>
        public int? LaunchTime { get; set; } = 36;
        public int? ReciverTypeCode { get; set; } = 0;
        public int? LaunchTypeCode { get; set; } = 0;
    }
}
