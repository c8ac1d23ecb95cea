/*
 * Holds one set of radio-wide settings as plain get/set properties with no logic of its own, so
 * any range check or conversion happens in code that fills or reads it. Left and right values come
 * in matching pairs for band, memory mode and channel.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Every flag and number starts at false or 0, and the intro lines start as empty strings.
    /// </summary>
    public class RA89_Setting
    {
        public int RightBand { get; set; }
        public int LeftBand { get; set; }
        public int LeftMemoryMode { get; set; }
        public int RightMemoryMode { get; set; }
        public bool RadioEnable { get; set; }
        public int RadioVfo { get; set; }
        public int LeftChannel { get; set; }

        public int RightChannel { get; set; }

        public bool PowerOn { get; set; }
        public bool KeyLockStatus { get; set; }
        public int MainFre { get; set; }
        public bool RemoteStun { get; set; }
        public bool RemoteKill { get; set; }
        public bool WideNarrowMenu { get; set; }
        /// <summary>
        /// These lists start empty and nothing here fixes their size, unlike the 16 DTMF slots.
        /// </summary>
        public List<bool> ChannelEnable { get; set; } = new();
        /// <summary>
        /// ChannelScanEnable is a separate list from ChannelEnable, and nothing here keeps their
        /// lengths equal, so code that pairs them by index must check both counts.
        /// </summary>
        public List<bool> ChannelScanEnable { get; set; } = new();
        public int RadioChannel { get; set; }
        public bool ScanEnabled { get; set; }
        public int ScanType { get; set; }
        public int PriorityChannel { get; set; }
        /// <summary>
        /// ReturnTimeA and ReturnTimeB are two separate values placed around ReturnChannel, and
        /// nothing here links them.
        /// </summary>
        public int ReturnTimeA { get; set; }
        public int ReturnChannel { get; set; }
        public int ReturnTimeB { get; set; }
        public int ScanReceiveResumeTime { get; set; }
        public int ScanTransmitResumeTime { get; set; }
        public int SquelchLevel { get; set; }
        public int TxChannelSelect { get; set; }
        public string IntroScreenLine1 { get; set; } = string.Empty;
        public string IntroScreenLine2 { get; set; } = string.Empty;
        /// <summary>
        /// IntroScreen is a number kept apart from the two text lines, and nothing here ties it to
        /// them or limits the length of either line.
        /// </summary>
        public int IntroScreen { get; set; }
        public bool Beep { get; set; }
        public int TOT { get; set; }
        public int EndToneElim { get; set; }
        public int LanguageSel { get; set; }
        public int TxTone { get; set; }
        public int LedMode { get; set; }
        public int ScanReturnType { get; set; }
        public int DisplayMode { get; set; }
        public int Tone5SelectCh { get; set; }
        public bool EliminateSquelchTailWhenNoCTCorDCSSignaling { get; set; }
        public int Tone2SelectCh { get; set; }
        public int DTMFSelectCh { get; set; }
        public int Light { get; set; }
        public int DualWait { get; set; }
        public int KeyLock { get; set; }
        public int RadioDualWait { get; set; }
        public bool SwAudio { get; set; }
        public int VoxLevel { get; set; }
        public int VoxDelay { get; set; }
        public bool VoxSw { get; set; }
        public int KeyMode { get; set; }
        public int SaveMode { get; set; }
        public bool RadioMoni { get; set; }
        /// <summary>
        /// The four P values are separate numbers for a short and a long form of P1 and P2, and
        /// each starts at 0 like the other numbers.
        /// </summary>
        public int P1Short { get; set; }
        public int P1Long { get; set; }
        public int P2Short { get; set; }
        public int P2Long { get; set; }
    }
}
