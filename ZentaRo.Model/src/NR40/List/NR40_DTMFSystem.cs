/*
 * Holds one DTMF system row, storing most settings twice: a nullable int or a bool value beside a
 * text Name field. The PTT-ID, stun and dead codes each pair an NR40_DTMFDialCode with a string
 * form.
 */
namespace ZentaRo.Model.Spec.NR40.List
{
    /// <summary>
    /// This a simple class for the dtmf system
    /// </summary>
    public class NR40_DTMFSystem
    {
        public string Index { get; set; }
        public int? DataSheetIndex { get; set; }
        public string Alias { get; set; }

        public int? DigitSpeed { get; set; }
        public string DigitSpeedName { get; set; }

        public int? FirstDigitDelayTime { get; set; }
        public string FirstDigitDelayTimeName { get; set; }

        public int? FirstDigitTime { get; set; }
        public string FirstDigitTimeName { get; set; }

        public int? ToneE_F_Time { get; set; }
        public string ToneE_F_TimeName { get; set; }

        public int? DCodeAssignment { get; set; }
        public string DCodeAssignmentName { get; set; }

        public int? SystemFlag { get; set; }
        public string SystemFlagName { get; set; }

        /// <summary>
        /// The bool flags are non-nullable, so an unset flag reads false, while the int? settings
        /// read null until they are set.
        /// </summary>
        public bool IsDTMFKeyLock { get; set; }
        public string IsDTMFKeyLockName { get; set; }

        public bool IsSidetone { get; set; }
        public string IsSidetoneName { get; set; }

        public bool IsAutomaticCoding { get; set; }
        public string IsAutomaticCodingName { get; set; }

        public int? DTMFsignalling { get; set; }
        public string DTMFsignallingName { get; set; }


        /// <summary>
        /// NR40_DTMFDialCode holds code bytes, a byte Length and reserved bytes; nothing here keeps
        /// it in step with PttIdBOTStr, and the same holds for the other code-and-string pairs
        /// below.
        /// </summary>
        public NR40_DTMFDialCode PttIdBOT { get; set; }
        public string PttIdBOTStr { get; set; }

        public NR40_DTMFDialCode PttIdEOT { get; set; }
        public string PttIdEOTStr { get; set; }

        public int? GroupCode { get; set; }
        public string GroupCodeName { get; set; }

        /// <summary>
        /// Transpond has no paired Name field, unlike the settings around it.
        /// </summary>
        public int? Transpond { get; set; }

        public int? MiddleCode { get; set; }
        public string MiddleCodeName { get; set; }

        public int? TranspondTime { get; set; }
        public string TranspondTimeName { get; set; }

        public NR40_DTMFDialCode StunCode { get; set; }
        public string StunCodeStr { get; set; }

        public NR40_DTMFDialCode DeadCode { get; set; }
        public string DeadCodeStr { get; set; }


        public string ErrorMsg { get; set; }

        public bool IsEdit { get; set; }
    }
}
