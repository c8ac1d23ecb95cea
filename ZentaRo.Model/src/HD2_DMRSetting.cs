using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// The 16 bytes are read without a table header or records.
    /// </summary>
    [ByteModel(0, ByteOverallLen)]
    public class HD2_DMRSetting
    {


        /// <summary>
        /// ByteOverallLen
        /// </summary>
        public const int ByteOverallLen = 16;

        //【RADIO ID】1-16776415
        [ByteField(offSet: 0, length: 4)]

        public int? RadioID { get; set; }
        public string RadioIDStr { get; set; }

        //【TX PREAMBLE DURATION】1-8*458.33ms
        [ByteField(offSet: 4, length: 1)]

        public int? TxPreambleDuration { get; set; }

        //【SYNCH WAKEUP TIME】OFF ON
        [ByteField(offSet: 5, length: 1)]

        public bool SyncWakeupTime { get; set; }

        //【GROUP CALL HANG TIME】OFF,2-120s
        [ByteField(offSet: 6, length: 2)]

        public int? GroupCallHangTimeValue { get; set; }

        //FOR UI TEXT
        public int? GroupCallHangTime { get; set; }

        //【PRIVATE CALL HANG TIME】OFF,5-120s
        [ByteField(offSet: 8, length: 2)]

        public int? PrivateCallHangTime { get; set; }

        //【WAKEUP RETRIES】1-3
        [ByteField(offSet: 10, length: 1)]

        public int? WakeupRetries { get; set; }

        //【WAIT ACK DELAY】200-500ms
        [ByteField(offSet: 11, length: 1)]

        public int? WaitAckDelay { get; set; }

        //【REMOTE MONI DURATION】0.25-5s
        [ByteField(offSet: 12, length: 1)]

        public int? RemoteMoniDuration { get; set; }

        //【SYSTEM DMR FLAG】0-255
        [ByteField(offSet: 13, length: 1)]

        public int? SystemDmrFlag { get; set; }



    }
}
