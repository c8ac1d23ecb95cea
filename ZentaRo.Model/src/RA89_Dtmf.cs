using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Holds DTMF settings together with three lists (Code, Type and Enable) indexed by the same
    /// slot.
    /// </summary>
    public class RA89_Dtmf
    {

        // Number of DTMF code slots.
        public const int GroupCount = 16;

        /// <summary>
        /// Ensures all DTMF collections contain exactly 16 entries: trims or pads each list based on
        /// whether the leading entries are blank, then replaces null text with empty strings.
        /// </summary>
        public void NormalizeGroups()
        {
            // Each list is sized alone, so the lists stay aligned slot by slot only when they
            // arrive with the same length.
            TrimOrPad(Code);
            TrimOrPad(Type);
            TrimOrPad(Enable);

            // This runs after padding, so padded string slots, which are null, also become empty
            // strings.
            for (int i = 0; i < Code.Count; i++)
            {
                Code[i] ??= string.Empty;
            }
        }

        private static void TrimOrPad<T>(List<T> items)
        {
            // With more than 16 entries: if the first 16 are all blank, the surplus is cut from
            // the front and the last 16 are kept; otherwise everything after slot 16 is dropped.
            // For example, 20 entries with the first 16 blank keep entries 4 to 19.
            if (items.Count > GroupCount)
            {
                bool removeHead = true;
                for (int i = 0; i < GroupCount; i++)
                {
                    // bool and int values are never null, so for Type and Enable this test always
                    // fails and the first 16 entries are kept.
                    if (!IsBlank(items[i]))
                    {
                        removeHead = false;
                        break;
                    }
                }

                int removeStart = removeHead ? 0 : GroupCount;
                items.RemoveRange(removeStart, items.Count - GroupCount);
            }

            // Short lists, including empty ones, are padded with default values: null strings,
            // false and 0.
            while (items.Count < GroupCount)
            {
                items.Add(default!);
            }
        }

        private static bool IsBlank<T>(T value)
        {
            // Only null and the empty string count as blank; whitespace does not.
            return (value is null) || (value is string s && s.Length == 0);
        }

        // Whether manual dialing is supported
        public List<bool> Enable { get; set; } = new();

        // Code (max 16 digits)
        public List<string> Code { get; set; } = new();

        // 0=Phone Number, 1=Intercom Call, 2=Conference Call, 3=Free Call
        public List<int> Type { get; set; } = new();
        // Send Time (range: 0.2, 0.3, 0.5 200ms, 300ms, 500ms)
        public int SendTime { get; set; }

        // Separator: DTMF Interval (value range 300, 400, 500, 1000, 2000, 3000 in milliseconds)
        public int Separator { get; set; }

        // DTMF Sidetone: 0 = Off, 1 = On
        public bool SideToneEnable { get; set; }

        // DTMF Delay (600 / 750 / 1000 / 1500 / 2000 / 3000 ms)
        public int FirstDigitTime { get; set; }

        // Group ID (max 8 digits, range 0–9 and pound signs)
        public int GroupCall { get; set; }

        // Decode Response (None = 0, DT Respond = 1)
        public int DecodeResponse { get; set; }

        // Auto Reset Time (Off/5/10/15/20s)
        public int AutoResetTime { get; set; }

        // Own_ID (3-6 digits), no character "#" can be input.
        public string OwnId { get; set; } = string.Empty;

        // Decode ANI (0/1 = Off/On)
        public bool AniEnable { get; set; }

        // Side Tone Channel (0 = Radio Ear, 1 = Radio Chnl, 2 = Both)
        public int SideToneChannel { get; set; } = default!;

        //PTT ID Type (0 = Off, 1 = BOT, 2 = EOT, 3 = Both)
        public int PttIdType { get; set; }

        // Start Id (max 8 digits)
        public string PttIdBegin { get; set; } = string.Empty;

        // End Id (max 8 digits)
        public string PttIdEnd { get; set; } = string.Empty;

        // Stun Code (max 12 digits)
        public string StunCode { get; set; } = string.Empty;

        // Revive Code (max 12 digits)
        public string KillCode { get; set; } = string.Empty;
    }
}
