/*
 * Describes a radio's programming data as a tree of fixed-layout value types nested in
 * H1NewDataModel, with attributes that set how marshalling maps each type to a flat byte image.
 * Every struct here uses sequential layout, and most add Pack = 1, so field order and each
 * MarshalAs SizeConst alone fix the byte offsets. NewProgramData is the root and embeds many of
 * the smaller records, such as zones, channels, contacts and APRS settings, inline at their own
 * sizes. The int-argument constructors fill defaults: each allocates its array fields and writes
 * starting values, and parents call their children's constructors so nested arrays exist too. An
 * instance made with default, or with new T() for a type that has no parameterless constructor,
 * keeps null arrays and zero fields.
 */
using System;
using System.Runtime.InteropServices;

namespace CpsHelper.Spec.H1.Model
{
    /// <summary>
    /// Holds no instance state, only static bit masks and nested record types, so every type below
    /// is reached as H1NewDataModel.X.
    /// </summary>
    public class H1NewDataModel
    {
        /// <summary>
        /// Public, static and not readonly, so any code in the program can reassign it at run time.
        /// </summary>
        public static string TypeModeName = "H1";
        /// <summary>
        /// Single-bit masks where BITn equals 1 shifted left by n; for example BIT5 is 0x20, and
        /// (flags &amp; BIT5) != 0 tests bit 5 of a flag byte. These are static fields, not
        /// constants, so they can be reassigned and cannot be used as switch case labels.
        /// </summary>
        public static byte BIT0 = 1;
        public static byte BIT1 = 2;
        public static byte BIT2 = 4;
        public static byte BIT3 = 8;
        public static byte BIT4 = 0x10;
        public static byte BIT5 = 0x20;
        public static byte BIT6 = 0x40;
        public static byte BIT7 = 0x80;
        /// <summary>
        /// All eight bits set, the same value as byte.MaxValue; ANDing a byte with it leaves the
        /// byte unchanged. Many constructors below write this value into reserved bytes.
        /// </summary>
        public static byte AllBIT = 0xff;
        /// <summary>
        /// Indexes the masks by bit number, so BitAry[3] is 8. Static initializers run in textual
        /// order, so BIT0 to BIT7 already hold their values here; moving this declaration above
        /// them would fill the array with zeros. Each element is a copy of its byte, so reassigning
        /// BIT3 later does not change BitAry[3], and any caller can overwrite the elements
        /// themselves.
        /// </summary>
        public static byte[] BitAry = new byte[8]
        {
            BIT0,
            BIT1,
            BIT2,
            BIT3,
            BIT4,
            BIT5,
            BIT6,
            BIT7
        };
        /// <summary>
        /// Eight bytes when marshalled with Pack = 1: Channel at offset 0, Slot at 2, Id_Type at 3
        /// and ID_Code at 4, with no padding before the uint.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DIG_APRS_t
        {
            public ushort Channel;

            public byte Slot;

            public byte Id_Type;

            public uint ID_Code;

            /// <summary>
            /// Sets Id_Type and ID_Code to 1 and the other two fields to 0, whatever the argument.
            /// default(DIG_APRS_t) leaves all four fields at 0, so code that needs these starting
            /// values must call this constructor.
            /// </summary>
            public DIG_APRS_t(int value)
            {
                Channel = 0;
                Slot = 0;
                Id_Type = 1;
                ID_Code = 1u;
            }
        }
        /// <summary>
        /// Four uints, 16 bytes, with no constructor, so new FreqRangInfo[7] in NewProgramData
        /// yields seven all-zero entries that need no further allocation.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FreqRangInfo
        {
            public uint RX_LOFREQ;

            public uint RX_HIFREQ;

            public uint TX_LOFREQ;

            public uint TX_HIFREQ;
        }

        /// <summary>
        /// Has no StructLayout attribute, so it uses the default sequential layout and default
        /// packing; because it holds only a 4-byte inline array and a byte, it still marshals to 5
        /// bytes.
        /// </summary>
        public struct DIG_APRS_f
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] ChannelFre;

            public byte Band;

            /// <summary>
            /// Allocates ChannelFre at the four elements its SizeConst declares and sets Band to 0;
            /// a default instance has ChannelFre null instead.
            /// </summary>
            public DIG_APRS_f(int value)
            {
                Band = 0;
                ChannelFre = new byte[4];
            }
        }
        /// <summary>
        /// Eight single-byte settings, eight bytes in total; AprsPara_STRUCT embeds three of them
        /// inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SmartBeaconing_t
        {
            public byte LowSpeed;

            public byte HighSpeed;

            public byte SlowRate;

            public byte FastRate;

            public byte TurnAngle;

            public byte TurnSlope;

            public byte TurnTime;

            public byte Reserved;

            /// <summary>
            /// Writes the stored starting values, such as LowSpeed 5, HighSpeed 70 and SlowRate
            /// 120, and sets Reserved to byte.MaxValue; TurnSlope is the only field left at 0. A
            /// default instance has all eight bytes at 0 instead.
            /// </summary>
            public SmartBeaconing_t(int value)
            {
                TurnSlope = 0;
                LowSpeed = 5;
                HighSpeed = 70;
                SlowRate = 120;
                FastRate = 28;
                TurnAngle = 26;
                TurnTime = 30;
                Reserved = byte.MaxValue;
            }
        }
        /// <summary>
        /// Nine bytes: an 8-byte inline Sign array followed by Ssid. AprsPara_STRUCT holds one as
        /// CallSign and arrays of them for the path fields, so each of those elements needs its own
        /// Sign array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AX25Call
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Sign;

            public byte Ssid;

            /// <summary>
            /// Allocates a zeroed eight-byte Sign and sets Ssid to 0; any argument gives the same
            /// result.
            /// </summary>
            public AX25Call(int value)
            {
                Ssid = 0;
                Sign = new byte[8];
            }
        }
        /// <summary>
        /// Eight bytes laid out as Degree[2], Minute[2], Dot, Second[2], N_S, so Dot sits at offset
        /// 4 and N_S at offset 7.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Latitude_t
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Degree;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;

            public byte Dot;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;

            public byte N_S;

            /// <summary>
            /// Allocates the three digit arrays first, since their elements cannot be written
            /// before they exist, then sets every Degree, Minute and Second byte to 48, Dot to 46
            /// and N_S to 78.
            /// </summary>
            public Latitude_t(int value)
            {
                Degree = new byte[2];
                Minute = new byte[2];
                Second = new byte[2];
                Degree[0] = 48;
                Degree[1] = 48;
                Minute[0] = 48;
                Minute[1] = 48;
                Dot = 46;
                Second[0] = 48;
                Second[1] = 48;
                N_S = 78;
            }
        }
        /// <summary>
        /// Same pattern as Latitude_t but with a three-byte Degree, making nine bytes: Dot at
        /// offset 5 and E_W at offset 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Longitude_t
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Degree;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Minute;

            public byte Dot;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Second;

            public byte E_W;

            /// <summary>
            /// Uses the same filler values as Latitude_t for the digit bytes and Dot, and 87 for
            /// E_W.
            /// </summary>
            public Longitude_t(int value)
            {
                Degree = new byte[3];
                Minute = new byte[2];
                Second = new byte[2];
                Degree[0] = 48;
                Degree[1] = 48;
                Degree[2] = 48;
                Minute[0] = 48;
                Minute[1] = 48;
                Dot = 46;
                Second[0] = 48;
                Second[1] = 48;
                E_W = 87;
            }
        }
        /// <summary>
        /// Groups the APRS settings into one record that NewProgramData embeds as AprsInfo. Nested
        /// structs such as AX25Call, Latitude_t, SmartBeaconing_t and the DIG_APRS types are
        /// marshalled inline at their own sizes, so changing any of them moves every later field
        /// here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AprsPara_STRUCT
        {
            public byte SysFlag_1;

            public byte SysFlag_2;

            public byte SysFlag_3;

            public byte SysFlag_4;

            public byte SysFlag_5;

            public byte SysFlag_6;

            public AX25Call CallSign;

            /// <summary>
            /// The four P paths hold two calls each and the two F paths eight each; at 9 bytes per
            /// AX25Call that is 18 bytes per P path and 72 per F path.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P3;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public AX25Call[] DIGI_PATH_P4;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public AX25Call[] DIGI_PATH_F2;

            public ushort FixSymbol;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] UserSymbol;

            public byte PosCommentType;

            public ushort TxSubTone;

            public Latitude_t Latitude;

            public Longitude_t Longitude;

            public byte DigRptDelay;

            public byte TX_DELAY;

            public byte AutoInterval;

            public byte ManualInterval;

            public byte ScreenHold;

            public byte AnaMsg_Num;

            public byte AnaBeaacon_Num;

            public byte DigBeaacon_Num;

            public byte DigAprs_Channel;

            public byte AnaAprs_Channel;

            /// <summary>
            /// Reserved starts as nine 255 bytes, while SmartBeaconingReserved and Reserved1
            /// further down start as zeros.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reserved;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public SmartBeaconing_t[] SmartBeaconing;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] SmartBeaconingReserved;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public DIG_APRS_t[] DIG_APRS_CH;

            /// <summary>
            /// Nine entries, while DIG_APRS_CH has eight; the constructor loops use these two
            /// different bounds.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public DIG_APRS_f[] DIG_APRS_Fre;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 55)]
            public byte[] Reserved1;

            /// <summary>
            /// Three 64-byte text buffers; the constructor fills all 192 bytes with 255, not 0.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconStatusText;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconMessageText;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] BeaconCommentText;

            /// <summary>
            /// Builds the record from the inside out: scalars first, then each array, then every
            /// array element through its own constructor so nested arrays such as AX25Call.Sign
            /// exist. The result does not depend on the argument.
            /// </summary>
            public AprsPara_STRUCT(int value)
            {
                SysFlag_1 = 0;
                SysFlag_2 = 0;
                SysFlag_3 = 0;
                SysFlag_4 = 0;
                SysFlag_5 = 0;
                SysFlag_6 = 0;
                FixSymbol = 0;
                PosCommentType = 0;
                TxSubTone = 0;
                DigRptDelay = 0;
                TX_DELAY = 0;
                AutoInterval = 0;
                ManualInterval = 0;
                ScreenHold = 0;
                AnaMsg_Num = 0;
                AnaBeaacon_Num = 0;
                DigBeaacon_Num = 0;
                DigAprs_Channel = 0;
                AnaAprs_Channel = 0;
                // new AX25Call[2] creates elements whose Sign arrays are null; the loops below
                // replace each element with a constructed one, and without them those nested
                // arrays would stay null.
                DIGI_PATH_P1 = new AX25Call[2];
                DIGI_PATH_P2 = new AX25Call[2];
                DIGI_PATH_P3 = new AX25Call[2];
                DIGI_PATH_P4 = new AX25Call[2];
                DIGI_PATH_F1 = new AX25Call[8];
                DIGI_PATH_F2 = new AX25Call[8];
                UserSymbol = new byte[2];
                CallSign = new AX25Call(1);
                // i <= 1 visits indices 0 and 1, matching the two-element P path arrays.
                for (int i = 0; i <= 1; i++)
                {
                    DIGI_PATH_P1[i] = new AX25Call(1);
                    DIGI_PATH_P2[i] = new AX25Call(1);
                    DIGI_PATH_P3[i] = new AX25Call(1);
                    DIGI_PATH_P4[i] = new AX25Call(1);
                }
                // j <= 7 covers all eight entries of each F path.
                for (int j = 0; j <= 7; j++)
                {
                    DIGI_PATH_F1[j] = new AX25Call(1);
                    DIGI_PATH_F2[j] = new AX25Call(1);
                }
                // Replaces the all-zero default Latitude_t and Longitude_t with their filled
                // versions.
                Latitude = new Latitude_t(1);
                Longitude = new Longitude_t(1);
                Reserved = new byte[9];
                for (int k = 0; k < 9; k++)
                {
                    Reserved[k] = byte.MaxValue;
                }
                BeaconStatusText = new byte[64];
                BeaconMessageText = new byte[64];
                BeaconCommentText = new byte[64];
                // One loop fills the three text buffers together because they share the length 64.
                for (int l = 0; l < 64; l++)
                {
                    BeaconStatusText[l] = byte.MaxValue;
                    BeaconMessageText[l] = byte.MaxValue;
                    BeaconCommentText[l] = byte.MaxValue;
                }
                // Each of the three entries gets the SmartBeaconing_t constructor values rather
                // than zeros.
                SmartBeaconing = new SmartBeaconing_t[3];
                for (int m = 0; m < 3; m++)
                {
                    SmartBeaconing[m] = new SmartBeaconing_t(1);
                }
                // SmartBeaconingReserved stays all zero; no loop writes to it.
                SmartBeaconingReserved = new byte[8];
                DIG_APRS_CH = new DIG_APRS_t[8];
                // DIG_APRS_t holds no arrays, so this loop only sets Id_Type and ID_Code to 1 in
                // each of the eight entries.
                for (int n = 0; n <= 7; n++)
                {
                    DIG_APRS_CH[n] = new DIG_APRS_t(1);
                }
                DIG_APRS_Fre = new DIG_APRS_f[9];
                // Each DIG_APRS_f needs its own ChannelFre array; nine entries are built here.
                for (int num = 0; num < 9; num++)
                {
                    DIG_APRS_Fre[num] = new DIG_APRS_f(1);
                }
                // Reserved1 stays 55 zero bytes.
                Reserved1 = new byte[55];
            }
        }
        /// <summary>
        /// A single 16-byte inline field; its constructor only allocates it, leaving all bytes 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ModelInfomation
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ModelType;

            public ModelInfomation(int i)
            {
                ModelType = new byte[16];
            }
        }
        /// <summary>
        /// Four bytes and no constructor, so a new instance is all zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StStandard5Tone
        {
            public byte ToneWidth;

            public byte GroupTone;

            public byte RepeatTone;

            public byte Reversed;
        }
        /// <summary>
        /// Four bytes with no constructor; StToneFeature holds five of them in SmartCall plus one
        /// as Momentary2Tone.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StToneCallFormat
        {
            public byte SignalingType;

            public byte CallList;

            public byte Repeat;

            public byte RepeatIntervalTime;
        }

        /// <summary>
        /// Has no StructLayout attribute and only three byte fields, so under the default
        /// sequential layout it still takes three bytes; StTwoToneSystem embeds four of them.
        /// </summary>
        public struct StTwoToneDecode
        {
            public byte DecodeFormat;

            public byte CallType;

            public byte Transpond;
        }
        /// <summary>
        /// Sixteen bytes: a 10-byte COMMENT followed by six option bytes, all zero after
        /// construction.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioType
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] COMMENT;

            public byte OPTION1;

            public byte OPTION2;

            public byte OPTION3;

            public byte OPTION4;

            public byte OPTION5;

            public byte OPTION6;

            public StRadioType(int i)
            {
                OPTION1 = 0;
                OPTION2 = 0;
                OPTION3 = 0;
                OPTION4 = 0;
                OPTION5 = 0;
                OPTION6 = 0;
                COMMENT = new byte[10];
            }
        }
        /// <summary>
        /// Eighty bytes with Pack = 1; DmrBookList_SUM is a uint at offset 4, and DmrContact_SUM
        /// and RecodeList_SUM are ushorts, so those three counts can exceed 255 while the byte
        /// counts cannot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StGroupNumberInfo
        {
            public byte AlertTone_SUM;

            public byte Zone_SUM;

            public byte Encrypt_SUM;

            public byte QuickText_SUM;

            public uint DmrBookList_SUM;

            public byte RxGroupsCall_SUM;

            public byte ScanList_SUM;

            public byte WorkOrder_SUM;

            public byte RadioIDList_SUM;

            public byte DtmfSys_SUM;

            public byte DtmfContact_SUM;

            public byte Sys2Tone_SUM;

            public byte Contact2Tone_SUM;

            public byte Feature2Tone_SUM;

            public byte AnalogBook_SUM;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Encode5ToneList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Decode5ToneList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Encode5ToneInfo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] FmChanelList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] FmChanelScanAdd;

            public byte SysMDC1200_SUM;

            public byte ContactMDC1200_SUM;

            public byte RoamList_SUM;

            public byte EmgSys_SUM;

            public byte Reversed;

            public byte LastCall_SUM;

            public byte OutGoingCall_SUM;

            public byte IncomingCall_SUM;

            public byte MissedCall_SUM;

            public byte FavoriteContact_SUM;

            public byte AllMessage_SUM;

            public byte UnReadMessage_SUM;

            public byte BT_Paired_SUM;

            public byte MsgInbox_SUM;

            public byte MsgOutbox_SUM;

            public byte MsgDrafts_SUM;

            public byte AutoRptFreq_SUM;

            public ushort DmrContact_SUM;

            public ushort RecodeList_SUM;

            public byte OneTouchCall_SUM;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed2;

            /// <summary>
            /// Sets every count to 0 and allocates the six inline arrays, from Encode5ToneList to
            /// Reversed2, zeroed at their declared lengths.
            /// </summary>
            public StGroupNumberInfo(int i)
            {
                AlertTone_SUM = 0;
                Zone_SUM = 0;
                Encrypt_SUM = 0;
                QuickText_SUM = 0;
                DmrBookList_SUM = 0u;
                RxGroupsCall_SUM = 0;
                ScanList_SUM = 0;
                WorkOrder_SUM = 0;
                RadioIDList_SUM = 0;
                DtmfSys_SUM = 0;
                DtmfContact_SUM = 0;
                Sys2Tone_SUM = 0;
                Contact2Tone_SUM = 0;
                Feature2Tone_SUM = 0;
                AnalogBook_SUM = 0;
                SysMDC1200_SUM = 0;
                ContactMDC1200_SUM = 0;
                RoamList_SUM = 0;
                EmgSys_SUM = 0;
                Reversed = 0;
                LastCall_SUM = 0;
                OutGoingCall_SUM = 0;
                IncomingCall_SUM = 0;
                MissedCall_SUM = 0;
                FavoriteContact_SUM = 0;
                AllMessage_SUM = 0;
                UnReadMessage_SUM = 0;
                BT_Paired_SUM = 0;
                MsgInbox_SUM = 0;
                MsgOutbox_SUM = 0;
                MsgDrafts_SUM = 0;
                AutoRptFreq_SUM = 0;
                DmrContact_SUM = 0;
                RecodeList_SUM = 0;
                OneTouchCall_SUM = 0;
                Encode5ToneList = new byte[4];
                Decode5ToneList = new byte[2];
                Encode5ToneInfo = new byte[4];
                FmChanelList = new byte[13];
                FmChanelScanAdd = new byte[13];
                Reversed2 = new byte[4];
            }
        }
        /// <summary>
        /// Has no StructLayout attribute, so default packing applies; the fields still come out
        /// unpadded because the four shorts start at offset 22, an even offset, giving 64 bytes in
        /// total.
        /// </summary>
        public struct StTwoToneSystem
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SystemAlias;

            public byte Pretime;

            public byte Tone1stDuration;

            public byte Tone2ndDuration;

            public byte LongToneDuration;

            public byte IntervalTime;

            public byte LimitedPatienceTimer;

            public short ToneA;

            public short ToneB;

            public short ToneC;

            public short ToneD;

            public StTwoToneDecode Decode1;

            public StTwoToneDecode Decode2;

            public StTwoToneDecode Decode3;

            public StTwoToneDecode Decode4;

            public byte ClearToTranspond;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            public byte[] Reversed;

            /// <summary>
            /// Sets the stored timing and tone values and four decode entries that share CallType 3
            /// and differ only in DecodeFormat (1, 13, 14 and 9). Assigning all three members of
            /// each DecodeN counts as assigning that field, which the struct constructor rules
            /// require.
            /// </summary>
            public StTwoToneSystem(int i)
            {
                SystemAlias = new byte[16];
                Reversed = new byte[21];

                Pretime = 5;
                Tone1stDuration = 10;
                Tone2ndDuration = 30;
                LongToneDuration = 10;
                IntervalTime = 50;
                LimitedPatienceTimer = 0;
                ToneA = 3217;
                ToneB = 9281;
                ToneC = 6090;
                ToneD = 20438;
                Decode1.DecodeFormat = 1;
                Decode1.CallType = 3;
                Decode1.Transpond = 0;
                Decode2.DecodeFormat = 13;
                Decode2.CallType = 3;
                Decode2.Transpond = 0;
                Decode3.DecodeFormat = 14;
                Decode3.CallType = 3;
                Decode3.Transpond = 0;
                Decode4.DecodeFormat = 9;
                Decode4.CallType = 3;
                Decode4.Transpond = 0;
                ClearToTranspond = 0;
                // j <= 19 fills Reversed indices 0 to 19 with 255.
                for (int j = 0; j <= 19; j++)
                {
                    Reversed[j] = byte.MaxValue;
                }
            }
        }
        /// <summary>
        /// Thirty-two bytes under the default layout: a 16-byte alias, two format bytes, two shorts
        /// at offsets 18 and 20, and a 10-byte Reversed.
        /// </summary>
        public struct StTwoToneContact
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;

            public byte EncodeFormat;

            public byte TwoToneSystem;

            public short Tone1stFrequency;

            public short Tone2ndFrequency;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] Reversed;

            /// <summary>
            /// Leaves CallAlias and Reversed zeroed, sets both byte fields to 0 and stores 5000 and
            /// 10000 in the two tone fields.
            /// </summary>
            public StTwoToneContact(int i)
            {
                TwoToneSystem = 0;
                CallAlias = new byte[16];
                Reversed = new byte[10];
                EncodeFormat = 0;
                Tone1stFrequency = 5000;
                Tone2ndFrequency = 10000;
            }
        }

        /// <summary>
        /// Has no StructLayout attribute; it holds five inline StToneCallFormat entries followed by
        /// one more, 24 bytes in all.
        /// </summary>
        public struct StToneFeature
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public StToneCallFormat[] SmartCall;

            public StToneCallFormat Momentary2Tone;

            /// <summary>
            /// StToneCallFormat has no constructor, so the array elements start at zero and the
            /// loop sets their fields in place; writing SmartCall[i].Repeat changes the array
            /// element itself because array elements are variables. Momentary2Tone differs from the
            /// SmartCall entries only in Repeat, 255 against 0.
            /// </summary>
            public StToneFeature(int value)
            {
                SmartCall = new StToneCallFormat[5];
                Momentary2Tone.Repeat = byte.MaxValue;
                Momentary2Tone.SignalingType = 0;
                Momentary2Tone.CallList = 0;
                Momentary2Tone.RepeatIntervalTime = 8;
                for (int i = 0; i <= 4; i++)
                {
                    SmartCall[i].SignalingType = 0;
                    SmartCall[i].CallList = 0;
                    SmartCall[i].Repeat = 0;
                    SmartCall[i].RepeatIntervalTime = 8;
                }
            }
        }
        /// <summary>
        /// Eight byte fields that the constructor sets to 0, which gives the same bytes as a
        /// default instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEnc5ToneOption
        {
            public byte FirstDelay;

            public byte SecondDelay;

            public byte EndDelay;

            public byte TranspondDelay;

            public byte FirstDigitLength;

            public byte SideTone;

            public byte Delay1To2Tone;

            public byte Reversed;

            public StEnc5ToneOption(int i)
            {
                FirstDelay = 0;
                SecondDelay = 0;
                EndDelay = 0;
                TranspondDelay = 0;
                FirstDigitLength = 0;
                SideTone = 0;
                Delay1To2Tone = 0;
                Reversed = 0;
            }
        }
        /// <summary>
        /// Same shape as StEnc5ToneOption: eight bytes, all set to 0 by the constructor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDec5ToneOption
        {
            public byte AutoResetTime;

            public byte AlertFlag;

            public byte LedFlag;

            public byte MonitorFlag;

            public byte TranspondEncodeDelayTime;

            public byte NextDecodeDelayTime;

            public byte Reversed1;

            public byte Reversed2;

            public StDec5ToneOption(int i)
            {
                AutoResetTime = 0;
                AlertFlag = 0;
                LedFlag = 0;
                MonitorFlag = 0;
                TranspondEncodeDelayTime = 0;
                NextDecodeDelayTime = 0;
                Reversed1 = 0;
                Reversed2 = 0;
            }
        }
        /// <summary>
        /// Sixteen bytes: four control bytes, then a 12-byte TelegramAlias that the constructor
        /// allocates zeroed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StFrame5ToneEncodeInfo
        {
            public byte FirstFrameCode;

            public byte SecondFrameCode;

            public byte TranspondDecode;

            public byte Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] TelegramAlias;

            public StFrame5ToneEncodeInfo(int i)
            {
                FirstFrameCode = 0;
                SecondFrameCode = 0;
                TranspondDecode = 0;
                Reversed = 0;
                TelegramAlias = new byte[12];
            }
        }
        /// <summary>
        /// Sixteen bytes; FrameCode_NUM starts at 0 while FrameCode holds eight zero bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEncode5Tone
        {
            public byte FrameStandard;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] FrameCode;

            public byte FrameCode_NUM;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reversed;

            public StEncode5Tone(int i)
            {
                FrameStandard = 0;
                FrameCode_NUM = 0;
                FrameCode = new byte[8];
                Reversed = new byte[6];
            }
        }
        /// <summary>
        /// Thirty-two bytes: two 8-byte code arrays, eleven single-byte settings and a 5-byte
        /// Reversed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDecode5Tone
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] FirstFrameCode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] SecondFrameCode;

            public byte FirstFrameCode_NUM;

            public byte SecondFrameCode_NUM;

            public byte FrameStandard;

            public byte StunFlag;

            public byte TranspondEncode;

            public byte IndividualAlert;

            public byte GroupAlert;

            public byte MonitorFlag;

            public byte ScanFlag;

            public byte EmergencyFlag;

            public byte LedFlag;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] Reversed;

            /// <summary>
            /// FirstFrameCode gets 1 to 8 in order with FirstFrameCode_NUM 8, one count per filled
            /// byte, while SecondFrameCode stays zero with a count of 0. The parameter i is reused
            /// as the loop counter, so the value passed in is overwritten and never affects the
            /// result.
            /// </summary>
            public StDecode5Tone(int i)
            {
                FirstFrameCode = new byte[8];
                SecondFrameCode = new byte[8];
                Reversed = new byte[5];

                FirstFrameCode[0] = 1;
                FirstFrameCode[1] = 2;
                FirstFrameCode[2] = 3;
                FirstFrameCode[3] = 4;
                FirstFrameCode[4] = 5;
                FirstFrameCode[5] = 6;
                FirstFrameCode[6] = 7;
                FirstFrameCode[7] = 8;

                SecondFrameCode[0] = 0;
                SecondFrameCode[1] = 0;
                SecondFrameCode[2] = 0;
                SecondFrameCode[3] = 0;
                SecondFrameCode[4] = 0;
                SecondFrameCode[5] = 0;
                SecondFrameCode[6] = 0;
                SecondFrameCode[7] = 0;

                FirstFrameCode_NUM = 8;
                SecondFrameCode_NUM = 0;
                FrameStandard = 0;
                StunFlag = 0;
                TranspondEncode = 0;
                IndividualAlert = 0;
                GroupAlert = 0;
                MonitorFlag = 0;
                ScanFlag = 0;
                EmergencyFlag = 0;
                LedFlag = 0;
                i = 0;
                // i <= 4 sets all five Reversed bytes to 255.
                while (i <= 4)
                {
                    Reversed[i] = byte.MaxValue;
                    i++;
                }
            }
        }
        /// <summary>
        /// Sixteen bytes, with reserved runs of 3 and 5 bytes around the decode and group fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StParameter5Tone
        {
            public byte Reversed0;

            public byte PressingPTTID;

            public byte ReleasingPTTID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reversed1;

            public byte Decode1;

            public byte Decode2;

            public byte Decode3;

            public byte Decode4;

            public byte GroupDigit;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] Reversed2;

            public StParameter5Tone(int i)
            {
                Reversed0 = 0;
                PressingPTTID = 0;
                ReleasingPTTID = 0;
                Decode1 = 0;
                Decode2 = 0;
                Decode3 = 0;
                Decode4 = 0;
                GroupDigit = 0;
                Reversed1 = new byte[3];
                Reversed2 = new byte[5];
            }
        }
        /// <summary>
        /// A lone 16-byte name buffer, zeroed by its constructor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAlias
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] AliasName;

            public StAlias(int i)
            {
                AliasName = new byte[16];
            }
        }
        /// <summary>
        /// Thirty-two bytes: Cycle, Interval, fourteen two-byte StAlertTone entries (28 bytes) and
        /// 2 reserved bytes. StAlertTone is declared after this type, which C# allows for nested
        /// types.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAlertToneInfo
        {
            public byte Cycle;

            public byte Interval;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public StAlertTone[] AlertTone;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reversed;

            /// <summary>
            /// StAlertTone holds no arrays, so the elements are set in place: entry 0 gets
            /// Frequency 100 and ToneDuration 10, and entries 1 to 13 get Frequency 50 and
            /// ToneDuration 0. Cycle starts at 1 and both Reversed bytes at 255.
            /// </summary>
            public StAlertToneInfo(int i)
            {
                AlertTone = new StAlertTone[14];
                Reversed = new byte[2];
                AlertTone[0].Frequency = 100;
                AlertTone[0].ToneDuration = 10;
                for (int j = 1; j <= 13; j++)
                {
                    AlertTone[j].Frequency = 50;
                    AlertTone[j].ToneDuration = 0;
                }
                Cycle = 1;
                Interval = 0;
                Reversed[0] = byte.MaxValue;
                Reversed[1] = byte.MaxValue;
            }
        }
        /// <summary>
        /// Two bytes, embedded fourteen times in StAlertToneInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAlertTone
        {
            public byte Frequency;

            public byte ToneDuration;
        }
        /// <summary>
        /// Thirty-two bytes: a 16-byte alias, two shorts at offsets 16 and 18, six settings bytes
        /// and 6 reserved bytes, all zero after construction.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StMDC1200System
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SystemAlias;

            public short PrimaryID;

            public short GroupID;

            public byte SysFLAG;

            public byte Pretime;

            public byte PreambleBitSync;

            public byte LimitedPatienceTimer;

            public byte DOSPostMuteDuration;

            public byte DOSPreMuteDuration;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reversed;

            public StMDC1200System(int i)
            {
                PrimaryID = 0;
                GroupID = 0;
                SysFLAG = 0;
                Pretime = 0;
                PreambleBitSync = 0;
                LimitedPatienceTimer = 0;
                DOSPostMuteDuration = 0;
                DOSPreMuteDuration = 0;
                SystemAlias = new byte[16];
                Reversed = new byte[6];
            }
        }
        /// <summary>
        /// A separate 16-byte alias record, zeroed by its constructor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StMdcContactAlias
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;

            public StMdcContactAlias(int i)
            {
                CallAlias = new byte[16];
            }
        }
        /// <summary>
        /// Four bytes: two bytes then a short at offset 2; the constructor stores MdcSystem 1,
        /// CallType 2 and CallID 13398.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StMdc1200Contact
        {
            public byte MdcSystem;

            public byte CallType;

            public short CallID;

            public StMdc1200Contact(int i)
            {
                MdcSystem = 1;
                CallType = 2;
                CallID = 13398;
            }
        }
        /// <summary>
        /// Ninety-six bytes: ten setting bytes, 6 reserved bytes, a 16-byte alias and four embedded
        /// 16-byte StDtmfDialCode records in the order BOT, EOT, DEAD, STUN.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfSystem
        {
            public byte DigitSpeed;

            public byte FirstDigitDelayTime;

            public byte FirstDigitTime;

            public byte ToneE_F_Time;

            public byte DCodeAssignment;

            public byte MiddleCode;

            public byte GroupCode;

            public byte SystemFlag;

            public byte Transpond;

            public byte TranspondTime;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SystemAlias;

            public StDtmfDialCode PttId_BOT;

            public StDtmfDialCode PttId_EOT;

            public StDtmfDialCode DEAD_CODE;

            public StDtmfDialCode STUN_CODE;

            /// <summary>
            /// Constructs the four dial codes first so their Code and Reversed arrays exist before
            /// the loops below write into them. SystemFlag 128 has only the top bit set, the same
            /// value as BIT7.
            /// </summary>
            public StDtmfSystem(int i)
            {
                Reversed = new byte[6];
                SystemAlias = new byte[16];
                PttId_BOT = new StDtmfDialCode(1);
                PttId_EOT = new StDtmfDialCode(1);
                STUN_CODE = new StDtmfDialCode(1);
                DEAD_CODE = new StDtmfDialCode(1);
                DigitSpeed = 10;
                FirstDigitDelayTime = 0;
                FirstDigitTime = 10;
                ToneE_F_Time = 0;
                DCodeAssignment = 0;
                MiddleCode = 15;
                GroupCode = 0;
                SystemFlag = 128;
                Transpond = 2;
                TranspondTime = 10;
                // j <= 5 fills all six Reversed bytes with 255.
                for (int j = 0; j <= 5; j++)
                {
                    Reversed[j] = byte.MaxValue;
                }
                // Leaves all twelve Code bytes of each dial code at 0. Writing through
                // PttId_BOT.Code acts on the field itself, so no copy of the struct is involved.
                for (int k = 0; k <= 11; k++)
                {
                    PttId_BOT.Code[k] = 0;
                    PttId_EOT.Code[k] = 0;
                    STUN_CODE.Code[k] = 0;
                    DEAD_CODE.Code[k] = 0;
                }
                PttId_BOT.Length = 0;
                PttId_EOT.Length = 0;
                STUN_CODE.Length = 0;
                DEAD_CODE.Length = 0;
                // Each dial code's Reversed[1] is still 0 from its fresh array, so the comparison
                // with byte.MaxValue is false and Convert.ToByte turns it into 0; had Reversed[1]
                // been 255, Reversed[0] would have become 1.
                PttId_BOT.Reversed[0] = Convert.ToByte(PttId_BOT.Reversed[1] == byte.MaxValue);
                PttId_EOT.Reversed[0] = Convert.ToByte(PttId_EOT.Reversed[1] == byte.MaxValue);
                STUN_CODE.Reversed[0] = Convert.ToByte(STUN_CODE.Reversed[1] == byte.MaxValue);
                DEAD_CODE.Reversed[0] = Convert.ToByte(DEAD_CODE.Reversed[1] == byte.MaxValue);
            }
        }
        /// <summary>
        /// Sixteen bytes: twelve code bytes, a Length byte and 3 reserved bytes. StDtmfSystem
        /// embeds four of these and StAnalogBook one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfDialCode
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Code;

            public byte Length;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reversed;

            public StDtmfDialCode(int i)
            {
                Length = 0;
                Reversed = new byte[3];
                Code = new byte[12];
            }
        }
        /// <summary>
        /// Thirty-two bytes: a 16-byte alias, 12 code bytes, Length at offset 28, DtmfSystem at 29
        /// and a ushort at offset 30.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDtmfContact
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Code;

            public byte Length;

            public byte DtmfSystem;

            public ushort RevertChanel;

            /// <summary>
            /// Writes a fixed sequence into Code, the first eight bytes one by one and the last
            /// four as 255, and sets Length to 16 and the two remaining fields to 0.
            /// </summary>
            public StDtmfContact(int i)
            {
                CallAlias = new byte[16];
                Code = new byte[12];
                Code[0] = 18;
                Code[1] = 52;
                Code[2] = 86;
                Code[3] = 120;
                Code[4] = 158;
                Code[5] = 15;
                Code[6] = 171;
                Code[7] = 205;
                Code[8] = byte.MaxValue;
                Code[9] = byte.MaxValue;
                Code[10] = byte.MaxValue;
                Code[11] = byte.MaxValue;
                Length = 16;
                DtmfSystem = 0;
                RevertChanel = 0;
            }
        }
        /// <summary>
        /// Thirty-two bytes: an embedded 16-byte StDtmfDialCode followed by a 16-byte alias; the
        /// constructor builds CallID so its inner arrays are not null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAnalogBook
        {
            public StDtmfDialCode CallID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;

            public StAnalogBook(int i)
            {
                CallID = new StDtmfDialCode(1);
                CallAlias = new byte[16];
            }
        }
        /// <summary>
        /// Eighty bytes: a 16-byte RadioAlias, then 60 single-byte settings and two ushorts,
        /// BandA_Chanel and BandB_Chanel at offsets 66 and 68. AGC_NoiseThd is an sbyte, so it can
        /// hold negative values down to -128.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StCommonSet
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioAlias;

            public byte SquelchOpenLevel;

            public byte SquelchNormalLevel;

            public byte SquelchTightLevel;

            public byte RADIO1;

            public byte MicGain;

            public byte AGC_Gain;

            public sbyte AGC_NoiseThd;

            public byte PowerSave;

            public byte PowerSaveDelayTime;

            public byte IntMicVoxLevel;

            public byte ExtMicVoxLevel;

            public byte VoxHoldTime;

            public byte RADIO2;

            public byte KeypadAutoLockDelayTime;

            public byte OptKeyLockBit;

            public byte Backlight;

            public byte BacklightTime;

            public byte MaxVolume;

            public byte MinVolume;

            public byte BeepVolume;

            public byte LongPressTime;

            public byte EmergencyOffLongPressTime;

            public byte OperationModeSwitchLongPressTime;

            public byte TOP_Short;

            public byte TOP_Long;

            public byte SK1_Short;

            public byte SK1_Long;

            public byte SK2_Short;

            public byte SK2_Long;

            public byte P1_Short;

            public byte P1_Long;

            public byte P2_Short;

            public byte P2_Long;

            public byte UP_KEY;

            public byte DOWN_KEY;

            public byte ChannelSwitchType;

            public byte ChannelSwitchDialType;

            public byte RADIO3;

            public byte CallSignColor;

            public byte StandbyCharColor;

            public byte ChanelANameColor;

            public byte ChanelBNameColor;

            public byte ZoneANameColor;

            public byte ZoneBNameColor;

            public byte RADIO4;

            public byte RADIO5;

            public byte BT_HOLDTM;

            public byte BT_RXDEYTM;

            public byte BandA_Zone;

            public byte BandB_Zone;

            public ushort BandA_Chanel;

            public ushort BandB_Chanel;

            public byte RecodeDelayTime;

            public byte BacklightDimmer;

            public byte TxBacklightTime;

            public byte RxBacklightTime;

            public byte RADIO6;

            public byte MenuHoldTime;

            public byte ApoTime;

            public byte RADIO12;

            public byte BT_MicGain;

            public byte BT_SpkGain;

            /// <summary>
            /// Sets every scalar to 0 and allocates RadioAlias zeroed, so the result differs from a
            /// default instance only in that RadioAlias is not null.
            /// </summary>
            public StCommonSet(int i)
            {
                SquelchOpenLevel = 0;
                SquelchNormalLevel = 0;
                SquelchTightLevel = 0;
                RADIO1 = 0;
                MicGain = 0;
                AGC_Gain = 0;
                AGC_NoiseThd = 0;
                PowerSave = 0;
                PowerSaveDelayTime = 0;
                IntMicVoxLevel = 0;
                ExtMicVoxLevel = 0;
                VoxHoldTime = 0;
                RADIO2 = 0;
                KeypadAutoLockDelayTime = 0;
                OptKeyLockBit = 0;
                Backlight = 0;
                BacklightTime = 0;
                MaxVolume = 0;
                MinVolume = 0;
                BeepVolume = 0;
                LongPressTime = 0;
                EmergencyOffLongPressTime = 0;
                OperationModeSwitchLongPressTime = 0;
                TOP_Short = 0;
                TOP_Long = 0;
                SK1_Short = 0;
                SK1_Long = 0;
                SK2_Short = 0;
                SK2_Long = 0;
                P1_Short = 0;
                P1_Long = 0;
                P2_Short = 0;
                P2_Long = 0;
                UP_KEY = 0;
                DOWN_KEY = 0;
                ChannelSwitchType = 0;
                ChannelSwitchDialType = 0;
                RADIO3 = 0;
                CallSignColor = 0;
                StandbyCharColor = 0;
                ChanelANameColor = 0;
                ChanelBNameColor = 0;
                ZoneANameColor = 0;
                ZoneBNameColor = 0;
                RADIO4 = 0;
                RADIO5 = 0;
                BT_HOLDTM = 0;
                BT_RXDEYTM = 0;
                BandA_Zone = 0;
                BandB_Zone = 0;
                BandA_Chanel = 0;
                BandB_Chanel = 0;
                RecodeDelayTime = 0;
                BacklightDimmer = 0;
                TxBacklightTime = 0;
                RxBacklightTime = 0;
                RADIO6 = 0;
                MenuHoldTime = 0;
                ApoTime = 0;
                RADIO12 = 0;
                BT_MicGain = 0;
                BT_SpkGain = 0;
                RadioAlias = new byte[16];
            }
        }
        /// <summary>
        /// One hundred sixty-four bytes with Pack = 1; the first 32 bytes are eight uint frequency
        /// limits, and later uints such as shiftFreqBandA at offset 153 sit at odd offsets, which
        /// Pack = 1 permits.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StCommSetOther
        {
            public uint RptVHF_MinFrequency;

            public uint RptVHF_MaxFrequency;

            public uint RptUHF_MinFrequency;

            public uint RptUHF_MaxFrequency;

            public uint ScanVHF_MinFrequency;

            public uint ScanVHF_MaxFrequency;

            public uint ScanUHF_MinFrequency;

            public uint ScanUHF_MaxFrequency;

            public byte RADIO7;

            public byte RADIO8;

            public byte RADIO9;

            public byte RADIO10;

            public byte RADIO11;

            public byte MemorZoneA_NUM;

            public byte MemorZoneB_NUM;

            public byte RptCheck_Interval;

            public byte RptCheck_Reconnections;

            public byte RptOutOfRang_Reminder;

            public byte AutoRoaming_Interval;

            public byte RoamingEffectWaitTime;

            public byte Roaming_ZoneList;

            public byte SMS_Alert;

            public byte Call_Alert;

            public byte Call_Tone;

            public byte Time_Zone;

            public byte CTCSS_TailType;

            public byte Language;

            public byte VFO_STEP;

            public byte AnalogCallHoldTime;

            public byte Priority_ZoneA;

            public byte Priority_ZoneB;

            public byte MuteTiming;

            public byte AutoRptVHF;

            public byte AutoRptUHF;

            public byte BandA_MODE;

            public byte BandB_MODE;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] BT_PINCODE;

            public byte BT_PTT_SLEEP;

            public byte BandA_WX_CH;

            public byte BandB_WX_CH;

            public byte DigMoniFlag;

            public byte SelWxChannel;

            public byte RADIO13;

            public byte RADIO14;

            public byte Reversed1;

            /// <summary>
            /// The three password fields are 8 bytes each and the constructor leaves them all zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PowerOnPassWord;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ReadPassWord;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] WritePassWord;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerOnDispChar1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] PowerOnDispChar2;

            public uint ScanFreqBandA_Begin;

            public uint ScanFreqBandA_End;

            public uint ScanFreqBandB_Begin;

            public uint ScanFreqBandB_End;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] CapLat;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] CapLon;

            public byte RadioKill;

            public uint shiftFreqBandA;

            public uint shiftFreqBandB;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reversed3;

            /// <summary>
            /// Sets every scalar to 0 and allocates the nine inline arrays, from PowerOnPassWord to
            /// Reversed3, zeroed at their declared lengths.
            /// </summary>
            public StCommSetOther(int i)
            {
                RptVHF_MinFrequency = 0u;
                RptVHF_MaxFrequency = 0u;
                RptUHF_MinFrequency = 0u;
                RptUHF_MaxFrequency = 0u;
                ScanVHF_MinFrequency = 0u;
                ScanVHF_MaxFrequency = 0u;
                ScanUHF_MinFrequency = 0u;
                ScanUHF_MaxFrequency = 0u;
                RADIO7 = 0;
                RADIO8 = 0;
                RADIO9 = 0;
                RADIO10 = 0;
                RADIO11 = 0;
                MemorZoneA_NUM = 0;
                MemorZoneB_NUM = 0;
                RptCheck_Interval = 0;
                RptCheck_Reconnections = 0;
                RptOutOfRang_Reminder = 0;
                AutoRoaming_Interval = 0;
                RoamingEffectWaitTime = 0;
                Roaming_ZoneList = 0;
                SMS_Alert = 0;
                Call_Alert = 0;
                Call_Tone = 0;
                Time_Zone = 0;
                CTCSS_TailType = 0;
                Language = 0;
                VFO_STEP = 0;
                AnalogCallHoldTime = 0;
                Priority_ZoneA = 0;
                Priority_ZoneB = 0;
                MuteTiming = 0;
                AutoRptVHF = 0;
                AutoRptUHF = 0;
                BandA_MODE = 0;
                BandB_MODE = 0;
                BT_PTT_SLEEP = 0;
                BandA_WX_CH = 0;
                BandB_WX_CH = 0;
                DigMoniFlag = 0;
                SelWxChannel = 0;
                RADIO13 = 0;
                RADIO14 = 0;
                Reversed1 = 0;
                ScanFreqBandA_Begin = 0u;
                ScanFreqBandA_End = 0u;
                ScanFreqBandB_Begin = 0u;
                ScanFreqBandB_End = 0u;
                RadioKill = 0;
                shiftFreqBandA = 0u;
                shiftFreqBandB = 0u;
                PowerOnPassWord = new byte[8];
                ReadPassWord = new byte[8];
                WritePassWord = new byte[8];
                PowerOnDispChar1 = new byte[16];
                PowerOnDispChar2 = new byte[16];
                CapLat = new byte[4];
                CapLon = new byte[4];
                BT_PINCODE = new byte[4];
                Reversed3 = new byte[3];
            }
        }
        /// <summary>
        /// Eight bytes; NewProgramData uses this type for both OneTouchCallMenu, 5 entries, and
        /// QuickDial, 12 entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StOneTouchCallMenu
        {
            public byte SystemFlag;

            public byte CallType;

            public byte QuickText;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] CallList;

            public byte CallListType;

            public byte Reversed1;

            /// <summary>
            /// SystemFlag starts at 6 and every other byte at 0.
            /// </summary>
            public StOneTouchCallMenu(int i)
            {
                CallType = 0;
                QuickText = 0;
                CallListType = 0;
                Reversed1 = 0;
                CallList = new byte[3];
                SystemFlag = 6;
            }
        }
        /// <summary>
        /// A single 128-byte text buffer; NewProgramData holds 25 of them, 3200 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StQuickText
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] TextData;

            public StQuickText(int i)
            {
                TextData = new byte[128];
            }
        }
        /// <summary>
        /// Thirty-two bytes; the constructor zeroes everything except the first TasksStatusAlias
        /// byte, which it sets to 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StWorkOrder
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] TasksStatusAlias;

            public byte SerialNo;

            public byte EndStatus;

            public byte ShortcutButton;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reversed;

            public StWorkOrder(int i)
            {
                SerialNo = 0;
                EndStatus = 0;
                ShortcutButton = 0;
                TasksStatusAlias = new byte[16];
                Reversed = new byte[13];
                TasksStatusAlias[0] = 8;
            }
        }
        /// <summary>
        /// Sixteen bytes, all zero except DialQuick[0], which the constructor sets to 9.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StQuickDial
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DialQuick;

            public StQuickDial(int i)
            {
                DialQuick = new byte[16];
                DialQuick[0] = 9;
            }
        }
        /// <summary>
        /// Sixteen bytes: a uint frequency, three bytes and 9 reserved bytes, all zero after
        /// construction.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioReceive
        {
            public uint VfoFrequency;

            public byte RadioVFO_MR;

            public byte RadioChanel;

            public byte RadioMoni;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reversed;

            public StRadioReceive(int i)
            {
                VfoFrequency = 0u;
                RadioVFO_MR = 0;
                RadioChanel = 0;
                RadioMoni = 0;
                Reversed = new byte[9];
            }
        }
        /// <summary>
        /// Sixteen bytes by its attributes: RadioID at 0, two bytes, ushorts at 6 and 8, four
        /// bytes, then Reversed at 14.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StBasicDMR
        {
            public uint RadioID;

            public byte TxPreambleDuration;

            public byte SyncWakeupTime;

            public ushort GroupCallHangTime;

            public ushort PrivateCallHangTime;

            public byte WakeupRetries;

            public byte WaitAckDelay;

            public byte RemoteMonitorDuration;

            public byte SystemFlag;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reversed;

            /// <summary>
            /// Sets the stored DMR starting values; SystemFlag 131 has bits 0, 1 and 7 set (1 + 2 +
            /// 128), and the first two Reversed bytes become 255.
            /// </summary>
            public StBasicDMR(int i)
            {
                RadioID = 0u;
                Reversed = new byte[4];
                TxPreambleDuration = 6;
                SyncWakeupTime = 12;
                GroupCallHangTime = 30;
                PrivateCallHangTime = 30;
                WakeupRetries = 2;
                WaitAckDelay = 1;
                RemoteMonitorDuration = 1;
                SystemFlag = 131;
                Reversed[0] = byte.MaxValue;
                Reversed[1] = byte.MaxValue;
            }
        }
        /// <summary>
        /// Thirty-two bytes: six setting bytes, 9 reserved bytes, five zone bytes, a reserved byte,
        /// five ushort channels and a final reserved byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEmergencyInfo
        {
            public byte SystemFlag;

            public byte LoneWorkerResponseTime;

            public byte LoneWorkerReminderTime;

            public byte TrigEntryDelayTime;

            public byte TrigExitDelayTime;

            public byte ManDownPreAlertTime;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] PresetZone;

            public byte Reversed_1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] PresetChannel;

            public byte Reversed_2;

            /// <summary>
            /// The four delay and timer fields start at 10, Reversed_1 at 255 and everything else
            /// at 0. The parameter i is overwritten and reused as the loop counter, and the loops
            /// write 0 into every PresetZone and PresetChannel slot, so the result is the same for
            /// any argument.
            /// </summary>
            public StEmergencyInfo(int i)
            {
                SystemFlag = 0;
                ManDownPreAlertTime = 0;
                Reversed_2 = 0;
                Reversed = new byte[9];
                TrigEntryDelayTime = 10;
                TrigExitDelayTime = 10;
                LoneWorkerResponseTime = 10;
                LoneWorkerReminderTime = 10;
                PresetZone = new byte[5];
                i = 0;
                while (i < 5)
                {
                    PresetZone[i] = 0;
                    i++;
                }
                Reversed_1 = byte.MaxValue;
                PresetChannel = new ushort[5];
                i = 0;
                while (i < 5)
                {
                    PresetChannel[i] = 0;
                    i++;
                }
            }
        }
        /// <summary>
        /// Thirty-two bytes with EmergencyID and RevertChannel as ushorts at offsets 18 and 26;
        /// both reserved bytes start at 255.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StAnalogEmergency
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EmergencySystemAlias;

            public byte SystemFlag1;

            public byte SystemFlag2;

            public ushort EmergencyID;

            public byte ImpoliteRetries;

            public byte PoliteRetries;

            public byte AlarmDuration;

            public byte AlarmCycles;

            public byte SignalSys;

            public byte Reversed2;

            public ushort RevertChannel;

            public byte EmergCallCycles;

            public byte HotMicDuration;

            public byte TxIntervalDuration;

            public byte Reversed3;

            public StAnalogEmergency(int i)
            {
                EmergencySystemAlias = new byte[16];
                SystemFlag1 = 2;
                SystemFlag2 = 12;
                EmergencyID = 1;
                ImpoliteRetries = 15;
                PoliteRetries = 5;
                AlarmDuration = 10;
                AlarmCycles = 1;
                SignalSys = 0;
                Reversed2 = byte.MaxValue;
                RevertChannel = 0;
                EmergCallCycles = 1;
                HotMicDuration = 10;
                TxIntervalDuration = 10;
                Reversed3 = byte.MaxValue;
            }
        }
        /// <summary>
        /// Thirty-two bytes; its constructor fills the 16-byte alias and the 7-byte Reversed_B with
        /// 255 rather than zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EmergInfo_t
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EmergencySystemAlias;

            public byte EmergMode;

            public byte EmergFlag;

            public ushort EmergChannel;

            public byte EmergGroup;

            public byte EmergSoundTime;

            public byte EmergTxTime;

            public byte EmergRxTime;

            public byte EmergCycles;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reversed_B;

            /// <summary>
            /// EmergChannel and EmergGroup start at 1, EmergFlag at 8 and the three timing fields
            /// at 10, 5 and 8; the Args value does not affect the result.
            /// </summary>
            public EmergInfo_t(int Args)
            {
                EmergencySystemAlias = new byte[16];
                for (int i = 0; i <= 15; i++)
                {
                    EmergencySystemAlias[i] = byte.MaxValue;
                }
                Reversed_B = new byte[7];
                for (int j = 0; j <= 6; j++)
                {
                    Reversed_B[j] = byte.MaxValue;
                }
                EmergMode = 0;
                EmergFlag = 8;
                EmergGroup = 1;
                EmergChannel = 1;
                EmergSoundTime = 10;
                EmergTxTime = 5;
                EmergRxTime = 8;
                EmergCycles = 0;
            }
        }
        /// <summary>
        /// Thirty-two bytes with RevertChannel as a uint at offset 22 and Reversed in the last four
        /// bytes; NewProgramData stores 72 of these.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StDigitEmergency
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EmergencySystemAlias;

            public byte SystemFlag;

            public byte EmergCycles;

            public byte ImpoliteRetries;

            public byte PoliteRetries;

            public byte AlarmDuration;

            public byte VoiceCycles;

            public uint RevertChannel;

            public byte HotMicDuration;

            public byte TxIntervalDuration;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed;

            public StDigitEmergency(int i)
            {
                EmergCycles = 0;
                AlarmDuration = 0;
                EmergencySystemAlias = new byte[16];
                Reversed = new byte[4];
                SystemFlag = 0;
                ImpoliteRetries = 2;
                PoliteRetries = 1;
                VoiceCycles = 1;
                RevertChannel = 0u;
                HotMicDuration = 10;
                TxIntervalDuration = 10;
                for (int j = 0; j < 4; j++)
                {
                    Reversed[j] = byte.MaxValue;
                }
            }
        }
        /// <summary>
        /// Thirty-two bytes; the constructor sets RadioID_Code to 0 and all 12 Reversed bytes to
        /// 255. NewProgramData holds 256 of them, 8192 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRadioID
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RadioIDAlias;

            public uint RadioID_Code;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Reversed;

            public StRadioID(int i)
            {
                RadioID_Code = 0u;
                RadioIDAlias = new byte[16];
                Reversed = new byte[12];
                for (int j = 0; j <= 11; j++)
                {
                    Reversed[j] = byte.MaxValue;
                }
            }
        }
        /// <summary>
        /// One hundred sixty bytes: a 32-byte header and 64 ushort members (128 bytes).
        /// NewProgramData holds 250 lists, 40000 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StSCAN
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ScanListAlias;

            public byte ScanMode;

            public byte Reversed;

            public ushort PriorityChannel1;

            public ushort PriorityChannel2;

            public byte Reversed1;

            public byte LookBackTimeA;

            public byte LookBackTimeB;

            public byte DropoutDelayTime;

            public byte DwellTime;

            public byte ScanListCh_Num;

            public ushort RevertChanel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Reversed2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ScanMember;

            /// <summary>
            /// Starts each list with ScanListCh_Num 1, which agrees with ScanMember holding exactly
            /// one value other than ushort.MaxValue: 0 in slot 0, with 65535 in slots 1 to 63. The
            /// alias starts with the bytes 83 and 67 and is zero after them.
            /// </summary>
            public StSCAN(int vlaue)
            {
                ScanMode = 0;
                Reversed = 0;
                PriorityChannel1 = 0;
                PriorityChannel2 = 0;
                Reversed1 = 0;
                RevertChanel = 0;
                ScanListAlias = new byte[16];
                Reversed2 = new byte[2];
                ScanMember = new ushort[64];
                ScanListAlias[0] = 83;
                ScanListAlias[1] = 67;
                LookBackTimeA = 20;
                LookBackTimeB = 30;
                DropoutDelayTime = 30;
                DwellTime = 30;
                ScanListCh_Num = 1;
                Reversed2[0] = byte.MaxValue;
                Reversed2[1] = byte.MaxValue;
                ScanMember[0] = 0;
                for (int i = 1; i <= 63; i++)
                {
                    ScanMember[i] = ushort.MaxValue;
                }
            }
        }
        /// <summary>
        /// Sixty-four bytes; RssiThreshold is an sbyte, which is what lets it hold the negative
        /// starting value -108.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRoam
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RoamListAlias;

            public sbyte RssiThreshold;

            public byte RoamFlag;

            public byte RoamCh_Num;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] RoamChanel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public byte[] Reversed;

            /// <summary>
            /// Follows the same count rule as StSCAN: RoamCh_Num 1 with channel 0 in slot 0 and
            /// ushort.MaxValue in slots 1 to 15. Reversed is filled with 255 and the alias starts
            /// with the bytes 82 and 111.
            /// </summary>
            public StRoam(int value)
            {
                RoamListAlias = new byte[16];
                Reversed = new byte[13];
                RoamChanel = new ushort[16];
                RoamListAlias[0] = 82;
                RoamListAlias[1] = 111;
                RssiThreshold = -108;
                RoamFlag = 1;
                RoamCh_Num = 1;
                for (int i = 0; i < 13; i++)
                {
                    Reversed[i] = byte.MaxValue;
                }
                RoamChanel[0] = 0;
                for (int j = 1; j < 16; j++)
                {
                    RoamChanel[j] = ushort.MaxValue;
                }
            }
        }
        /// <summary>
        /// Two hundred eighty-eight bytes: a 16-byte alias, a ushort count, 14 reserved bytes and
        /// 64 uint contact slots (256 bytes).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StRxGroupList
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] RxGroupListAlias;

            public ushort RxGroupCall_Num;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public uint[] ContactList;

            /// <summary>
            /// RxGroupCall_Num starts at 0, and the alias and Reversed start at 255. ContactList is
            /// filled with 65535, which is ushort.MaxValue, not uint.MaxValue, so a check against
            /// uint.MaxValue would not match these starting values.
            /// </summary>
            public StRxGroupList(int value)
            {
                RxGroupListAlias = new byte[16];
                RxGroupCall_Num = 0;
                int i = 0;
                while (i <= 15)
                {
                    RxGroupListAlias[i] = byte.MaxValue;
                    i++;
                }
                Reversed = new byte[14];
                i = 0;
                while (i <= 13)
                {
                    Reversed[i] = byte.MaxValue;
                    i++;
                }
                ContactList = new uint[64];
                i = 0;
                while (i <= 63)
                {
                    ContactList[i] = 65535u;
                    i++;
                }
            }
        }
        /// <summary>
        /// One hundred sixty-eight bytes: a 16-byte alias, four ushorts, 8 reserved bytes, 64
        /// ushort channel slots and 8 more reserved bytes. NewProgramData holds 250 zones, 42000
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StZone
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ZoneAlias;

            public ushort ZoneSN;

            public ushort ZoneCh_Sum;

            public ushort ZoneBandAChanel;

            public ushort ZoneBandBChanel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public ushort[] ZoneChanel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reversed1;

            /// <summary>
            /// Every channel slot starts at ushort.MaxValue while ZoneCh_Sum is 0, so a fresh zone
            /// holds no other channel value.
            /// </summary>
            public StZone(int i)
            {
                ZoneSN = 0;
                ZoneCh_Sum = 0;
                ZoneBandAChanel = 0;
                ZoneBandBChanel = 0;
                ZoneAlias = new byte[16];
                ZoneChanel = new ushort[64];
                Reversed = new byte[8];
                for (int j = 0; j < 64; j++)
                {
                    ZoneChanel[j] = ushort.MaxValue;
                }
                Reversed1 = new byte[8];
            }
        }
        /// <summary>
        /// Sixty-four bytes with a 32-byte EncryptData buffer; EncryptID, Length and EncryptType
        /// start at 0 and the alias begins with the bytes 82 and 74.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StEncrypt
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] EncryptAlias;

            public ushort EncryptID;

            public byte Length;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] EncryptData;

            public byte EncryptType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] Reversed;

            public StEncrypt(int i)
            {
                EncryptID = 0;
                Length = 0;
                EncryptType = 0;
                EncryptAlias = new byte[16];
                EncryptData = new byte[32];
                Reversed = new byte[12];
                EncryptAlias[0] = 82;
                EncryptAlias[1] = 74;
            }
        }
        /// <summary>
        /// Sixty-four bytes per channel with Pack = 1; NewProgramData holds 10000 of them in
        /// ChanelInfo, 640000 bytes, plus two more for the VFO bands.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StChanel
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ChannelAlias;

            public uint RxFrequency;

            public uint TxFrequency;

            public short AdjFrequency;

            public byte ChanelRvd;

            public byte TxTimeoutTime;

            public byte TOTPreAlertTime;

            public byte TOTRekeyTime;

            public byte TOTResetTime;

            public byte ScanList;

            public byte CH_FLAG1;

            public byte CH_FLAG2;

            public byte CH_FLAG3;

            public byte CH_FLAG4;

            public byte CH_FLAG5;

            public byte RxSignalingSystem;

            public byte TxSignalingSystem;

            public byte AnalogEmergencySystem;

            public ushort DecSubCode;

            public ushort EncSubCode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] DtmfID;

            public byte DtmfID_NUM;

            public byte ResetTime;

            public byte CH_FLAG6;

            public byte CH_FLAG7;

            public byte RadioIdGroup;

            public ushort GPSRevertChannel;

            public ushort TxContactName;

            public byte Scrambler;

            public byte CH_Func1Bit;

            public byte EncryptType;

            public byte EncryptKey;

            public byte RxGroupList;

            public byte DigitEmergencySystem;

            /// <summary>
            /// Every scalar starts at 0 except GPSRevertChannel, which starts at 65535; the alias
            /// begins with the bytes 67 and 72 and DtmfID is five zero bytes.
            /// </summary>
            public StChanel(int i)
            {
                RxFrequency = 0u;
                TxFrequency = 0u;
                AdjFrequency = 0;
                ChanelRvd = 0;
                TxTimeoutTime = 0;
                TOTPreAlertTime = 0;
                TOTRekeyTime = 0;
                TOTResetTime = 0;
                ScanList = 0;
                CH_FLAG1 = 0;
                CH_FLAG2 = 0;
                CH_FLAG3 = 0;
                CH_FLAG4 = 0;
                CH_FLAG5 = 0;
                RxSignalingSystem = 0;
                TxSignalingSystem = 0;
                AnalogEmergencySystem = 0;
                DecSubCode = 0;
                EncSubCode = 0;
                DtmfID_NUM = 0;
                ResetTime = 0;
                CH_FLAG6 = 0;
                CH_FLAG7 = 0;
                RadioIdGroup = 0;
                TxContactName = 0;
                Scrambler = 0;
                CH_Func1Bit = 0;
                EncryptType = 0;
                EncryptKey = 0;
                RxGroupList = 0;
                DigitEmergencySystem = 0;
                ChannelAlias = new byte[16];
                DtmfID = new byte[5];
                ChannelAlias[0] = 67;
                ChannelAlias[1] = 72;
                GPSRevertChannel = 65535;
            }
        }

        /// <summary>
        /// Ninety-six bytes: a 16-byte alias, CallType, a uint ContactID at offset 17, then text
        /// fields of 15, 8, 16, 16 and 16 bytes and 4 reserved bytes. [Serializable] also lets
        /// serializers that honour that attribute handle it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StContactDMR
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CallAlias;

            public byte CallType;

            public uint ContactID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public byte[] CityAlias;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] CallSign;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ProvStateAlias;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] CountryAlias;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Remarks;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed;

            /// <summary>
            /// Allocates the seven arrays and sets the four Reversed bytes to 255. NewProgramData
            /// and ContactBookData each build 500000 of these, so each of those runs this
            /// constructor half a million times and creates 3.5 million arrays.
            /// </summary>
            public StContactDMR(int i)
            {
                CallType = 0;
                ContactID = 0u;
                CallAlias = new byte[16];
                CityAlias = new byte[15];
                CallSign = new byte[8];
                ProvStateAlias = new byte[16];
                CountryAlias = new byte[16];
                Remarks = new byte[16];
                Reversed = new byte[4];
                Reversed[0] = byte.MaxValue;
                Reversed[1] = byte.MaxValue;
                Reversed[2] = byte.MaxValue;
                Reversed[3] = byte.MaxValue;
            }
        }
        /// <summary>
        /// Eight bytes: two bytes and three ushorts; the constructor writes 255, 60, 2048, 2048 and
        /// 68 in field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_Compander
        {
            public byte Reversed;

            public byte Update_Interval;

            public ushort TX_Reference;

            public ushort RX_Reference;

            public ushort Energy_Constant;

            public Struct_Compander(int value)
            {
                Reversed = byte.MaxValue;
                Update_Interval = 60;
                TX_Reference = 2048;
                RX_Reference = 2048;
                Energy_Constant = 68;
            }
        }
        /// <summary>
        /// Six bytes; Struct_BandPara embeds two of these, AnaCodecGain and DigCodecGain, both
        /// built with the same values: 8, 8, then four 16s.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_CodecGain
        {
            public byte ModLeftGain;

            public byte ModRightGain;

            public byte DemodGain;

            public byte SpeakGain;

            public byte MicGain;

            public byte MicAgcGain;

            public Struct_CodecGain(int value)
            {
                ModLeftGain = 8;
                ModRightGain = 8;
                DemodGain = 16;
                SpeakGain = 16;
                MicGain = 16;
                MicAgcGain = 16;
            }
        }
        /// <summary>
        /// Sixteen bytes: five ushort DigModGain entries (10 bytes) and three more ushorts. All
        /// five DigModGain entries start at 2048.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_DigitGain
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModGain;

            public ushort DigDemodGain;

            public ushort DigSpeakGain;

            public ushort DigMicGain;

            public Struct_DigitGain(int value)
            {
                DigModGain = new ushort[5];
                for (int i = 0; i <= 4; i++)
                {
                    DigModGain[i] = 2048;
                }
                DigDemodGain = 0;
                DigSpeakGain = 6656;
                DigMicGain = 4096;
            }
        }
        /// <summary>
        /// Thirty-two bytes, with the ushort INITSTATUS in the last two bytes at offset 30.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_CommPara
        {
            public byte AnaSqDetTime;

            public byte AnaModeConfig;

            public ushort TimeingOffset;

            public ushort TimeingLength;

            public ushort VOX_Level1;

            public ushort VOX_Level2;

            public ushort BATT_Level1;

            public ushort BATT_Level2;

            public byte DMR_Verift_NUM;

            public byte PAON_TIMES;

            public byte PAON_DELAY;

            public byte PAOFF_TIMES;

            public byte PAOFF_DELAY;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public byte[] Reversed;

            public ushort INITSTATUS;

            /// <summary>
            /// j &lt;= 10 fills all eleven Reversed bytes with 255, and INITSTATUS is set to 23205.
            /// </summary>
            public Struct_CommPara(int i)
            {
                Reversed = new byte[11];
                AnaSqDetTime = 60;
                AnaModeConfig = 0;
                TimeingOffset = 0;
                TimeingLength = 720;
                VOX_Level1 = 0;
                VOX_Level2 = 0;
                BATT_Level1 = 0;
                BATT_Level2 = 0;
                DMR_Verift_NUM = 2;
                PAON_TIMES = 10;
                PAON_DELAY = 3;
                PAOFF_TIMES = 10;
                PAOFF_DELAY = 8;
                for (int j = 0; j <= 10; j++)
                {
                    Reversed[j] = byte.MaxValue;
                }
                INITSTATUS = 23205;
            }
        }
        /// <summary>
        /// Thirty-two bytes: two five-entry ushort arrays and six single ushorts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_Common
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModRightWGain;

            public ushort DigModRightNGain;

            public ushort DigModLeftWGain;

            public ushort DigModLeftNGain;

            public ushort R_DC_OFFSET;

            public ushort L_DC_OFFSET;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] DigModWGain;

            public ushort DigModNGain;

            /// <summary>
            /// Sets every gain and offset field to 2048 except DigModLeftWGain, which it sets to 0.
            /// </summary>
            public Struct_Common(int i)
            {
                DigModLeftWGain = 0;
                DigModRightWGain = new ushort[5];
                DigModWGain = new ushort[5];
                DigModRightNGain = 2048;
                DigModLeftNGain = 2048;
                DigModLeftNGain = 2048;
                L_DC_OFFSET = 2048;
                R_DC_OFFSET = 2048;
                for (int j = 0; j <= 4; j++)
                {
                    DigModRightWGain[j] = 2048;
                    DigModWGain[j] = 2048;
                }
                DigModNGain = 2048;
            }
        }
        /// <summary>
        /// Twenty-two bytes; the byte gains start at 16 and the ushort gains at 2048.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_AnaConfig
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] CTCSS_WGAIN;

            public byte CTCSS_NGAIN;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DCS_WGAIN;

            public byte DCS_NGAIN;

            public ushort RxVolume_GAIN;

            public ushort TxGainBeforeLimiter;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] TxGainAfterLimiter;

            public Struct_AnaConfig(int i)
            {
                CTCSS_WGAIN = new byte[3];
                DCS_WGAIN = new byte[3];
                TxGainAfterLimiter = new ushort[5];
                CTCSS_NGAIN = 16;
                DCS_NGAIN = 16;
                int j = 0;
                while (j <= 2)
                {
                    CTCSS_WGAIN[j] = 16;
                    DCS_WGAIN[j] = 16;
                    j++;
                }
                RxVolume_GAIN = 2048;
                TxGainBeforeLimiter = 2048;
                j = 0;
                while (j <= 4)
                {
                    TxGainAfterLimiter[j] = 2048;
                    j++;
                }
            }
        }
        /// <summary>
        /// Two hundred eight bytes with Pack = 1: five 10-byte tables, Struct_Compander (8), three
        /// gain triples each with a single byte (12), Struct_Common (32), two Struct_CodecGain (6
        /// each), four 10-byte OOBE tables, Struct_AnaConfig (22), Struct_DigitGain (16) and 16
        /// reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_BandPara
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] BPF_DATA;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWL_DATA;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWM_DATA;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWH_DATA;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] POWU_DATA;

            public Struct_Compander Compander;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DTMF_WGAIN;

            public byte DTMF_NGAIN;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] T1500_WGAIN;

            public byte T1500_NGAIN;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] FFSK_WGAIN;

            public byte FFSK_NGAIN;

            public Struct_Common Common;

            public Struct_CodecGain AnaCodecGain;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] ANA_OOBE_HI;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] ANA_OOBE_LO;

            public Struct_AnaConfig AnaConfig;

            public Struct_CodecGain DigCodecGain;

            public Struct_DigitGain DigitGain;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] Dig_OOBE_HI;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public ushort[] Dig_OOBE_LO;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reversed;

            /// <summary>
            /// Allocates every array, then builds each nested struct through its own constructor so
            /// their inner arrays exist. BPF_DATA and the four POW tables stay zero; the OOBE
            /// tables get 2872, 1592, 4096 and 2048 in all five slots, and each three-entry gain
            /// array gets 128.
            /// </summary>
            public Struct_BandPara(int value)
            {
                BPF_DATA = new ushort[5];
                POWL_DATA = new ushort[5];
                POWM_DATA = new ushort[5];
                POWH_DATA = new ushort[5];
                POWU_DATA = new ushort[5];
                DTMF_WGAIN = new byte[3];
                T1500_WGAIN = new byte[3];
                FFSK_WGAIN = new byte[3];
                ANA_OOBE_HI = new ushort[5];
                ANA_OOBE_LO = new ushort[5];
                Dig_OOBE_HI = new ushort[5];
                Dig_OOBE_LO = new ushort[5];
                Reversed = new byte[16];
                AnaCodecGain = new Struct_CodecGain(1);
                Compander = new Struct_Compander(1);
                Common = new Struct_Common(1);
                AnaConfig = new Struct_AnaConfig(1);
                DigCodecGain = new Struct_CodecGain(1);
                DigitGain = new Struct_DigitGain(1);
                DTMF_NGAIN = 64;
                T1500_NGAIN = 64;
                FFSK_NGAIN = 64;
                int i = 0;
                while (i <= 15)
                {
                    Reversed[i] = byte.MaxValue;
                    i++;
                }
                i = 0;
                while (i <= 4)
                {
                    ANA_OOBE_HI[i] = 2872;
                    ANA_OOBE_LO[i] = 1592;
                    Dig_OOBE_HI[i] = 4096;
                    Dig_OOBE_LO[i] = 2048;
                    i++;
                }
                i = 0;
                while (i <= 2)
                {
                    DTMF_WGAIN[i] = 128;
                    T1500_WGAIN[i] = 128;
                    FFSK_WGAIN[i] = 128;
                    i++;
                }
            }
        }
        /// <summary>
        /// Six 208-byte Struct_BandPara blocks plus one 32-byte Struct_CommPara, 1280 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct_DebugPara
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public Struct_BandPara[] BandPara;

            public Struct_CommPara CommPara;

            public Struct_DebugPara(int i)
            {
                BandPara = new Struct_BandPara[6];
                // The counter is a ushort cast to int for indexing; j <= 5 builds all six entries.
                for (ushort j = 0; j <= 5; j++)
                {
                    BandPara[(int)j] = new Struct_BandPara(1);
                }
                CommPara = new Struct_CommPara(1);
            }
        }
        /// <summary>
        /// The marshalled image is the fields laid end to end in declaration order with Pack = 1,
        /// so inserting, removing or resizing any field, reserved ones included, shifts every later
        /// offset. As a struct, a copy of it copies only the array references, so two copies share
        /// and change the same array contents.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NewProgramData
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public byte[] CommHead;

            public ModelInfomation ModeInfo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FirmWareVer;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] HardWareVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] FreqMin;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] FreqMax;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] SaleTerr;

            public byte MachineMode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] Reversed1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] RadioDataVer;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] SoftVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Reversed2;

            public StGroupNumberInfo GroupNumberInfo;

            public StRadioType RadioType;

            /// <summary>
            /// Seven 16-byte frequency ranges, 112 bytes, left all zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public FreqRangInfo[] FreqRang;

            public StCommonSet RadioInfo;

            public StCommSetOther CommSetOther;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] MenuCovert;

            /// <summary>
            /// Two hundred fifty zones of 168 bytes, 42000 bytes; each needs its own arrays, hence
            /// the construction loop in the constructor.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public StZone[] Zone;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1250)]
            public byte[] ChanelList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
            public StChanel[] ChanelInfo;

            /// <summary>
            /// Two more StChanel records outside the 10000-entry array, each built with the same
            /// channel defaults.
            /// </summary>
            public StChanel BandVFO_A_ChInfo;

            public StChanel BandVFO_B_ChInfo;

            public StBasicDMR BasicDMR;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public StRadioID[] RadioID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 500)]
            public byte[] FavoriteContactList;

            /// <summary>
            /// Four thousand contacts at 96 bytes each, 384000 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4000)]
            public StContactDMR[] FavoriteContact;

            /// <summary>
            /// Two hundred fifty lists of 288 bytes, 72000 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public StRxGroupList[] RxGroupList;

            /// <summary>
            /// Thirty-two entries of 64 bytes, 2048 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public StEncrypt[] Encrypt;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
            public StQuickText[] QuickText;

            /// <summary>
            /// Eight entries of 96 bytes, 768 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public StDtmfSystem[] DtmfSystem;

            /// <summary>
            /// Thirty-two entries of 32 bytes, 1024 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public StDtmfContact[] DtmfContact;

            public StRadioReceive RadioReceive;

            /// <summary>
            /// One hundred uints, 400 bytes, all zero after construction.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public uint[] FmChFrequency;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FmCh_Reversed;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5248)]
            public byte[] MDC1200System;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
            public byte[] TwoToneSystem;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] FiveToneSystem;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public StSCAN[] ScanList;

            /// <summary>
            /// Two hundred fifty-six entries of 64 bytes, 16384 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public StRoam[] RoamInfo;

            public StEmergencyInfo EmergencyInfo;

            /// <summary>
            /// Seventy-two StDigitEmergency entries of 32 bytes, 2304 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
            public StDigitEmergency[] AnalogEmergency;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public StOneTouchCallMenu[] OneTouchCallMenu;

            /// <summary>
            /// Twelve StOneTouchCallMenu entries of 8 bytes, 96 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public StOneTouchCallMenu[] QuickDial;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] OneTouchCallReversed;

            public AprsPara_STRUCT AprsInfo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 141312)]
            public byte[] AprsLog;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 63772)]
            public byte[] FactoryProduction;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4860312)]
            public byte[] Reversed10;

            /// <summary>
            /// A uint placed just before ContactInfoList; the constructor sets it to 0 while still
            /// building all 500000 list entries.
            /// </summary>
            public uint ContactInfoLen;

            /// <summary>
            /// 500000 × 96 = 48000000 bytes, by far the largest structured field here.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 500000)]
            public StContactDMR[] ContactInfoList;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30720)]
            public byte[] TestData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1048576)]
            public byte[] AudioData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 81920)]
            public byte[] ImageData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 600000)]
            public byte[] MenuAprsSymbol;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8755264)]
            public byte[] UserData;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] CallRecording;

            /// <summary>
            /// A parameterless struct constructor, which needs C# 10 or later; new NewProgramData()
            /// runs it, but default(NewProgramData) does not and leaves every array null. It
            /// allocates every array field but one and builds each element through its own
            /// constructor, including the 500000-entry contact list, so one call costs a lot of
            /// memory and time.
            /// </summary>
            public NewProgramData()
            {
                MachineMode = 0;
                FmCh_Reversed = null;
                ContactInfoLen = 0u;
                CommHead = new byte[14];
                ModeInfo = new ModelInfomation(1);
                FirmWareVer = new byte[16];
                HardWareVersion = new byte[2];
                SerialNumber = new byte[16];
                FreqMin = new byte[4];
                FreqMax = new byte[4];
                SaleTerr = new byte[2];
                Reversed1 = new byte[7];
                RadioDataVer = new byte[2];
                SoftVersion = new byte[4];
                Reversed2 = new byte[4];
                GroupNumberInfo = new StGroupNumberInfo(1);
                RadioType = new StRadioType(1);
                FreqRang = new FreqRangInfo[7];
                RadioInfo = new StCommonSet(1);
                CommSetOther = new StCommSetOther(1);
                MenuCovert = new byte[64];
                Zone = new StZone[250];
                // One counter, i, is reset to 0 before each loop, and each loop fills one array.
                int i = 0;
                while (i < 250)
                {
                    Zone[i] = new StZone(1);
                    i++;
                }
                ChanelList = new byte[1250];
                ChanelInfo = new StChanel[10000];
                i = 0;
                // Each of the 10000 channels gets its own ChannelAlias and DtmfID arrays.
                while (i < 10000)
                {
                    ChanelInfo[i] = new StChanel(1);
                    i++;
                }
                BandVFO_A_ChInfo = new StChanel(1);
                BandVFO_B_ChInfo = new StChanel(1);
                BasicDMR = new StBasicDMR(1);
                RadioID = new StRadioID[256];
                i = 0;
                while (i < 256)
                {
                    RadioID[i] = new StRadioID(1);
                    i++;
                }
                FavoriteContactList = new byte[500];
                FavoriteContact = new StContactDMR[4000];
                i = 0;
                while (i < 4000)
                {
                    FavoriteContact[i] = new StContactDMR(1);
                    i++;
                }
                RxGroupList = new StRxGroupList[250];
                i = 0;
                while (i < 250)
                {
                    RxGroupList[i] = new StRxGroupList(1);
                    i++;
                }
                Encrypt = new StEncrypt[32];
                i = 0;
                while (i < 32)
                {
                    Encrypt[i] = new StEncrypt(1);
                    i++;
                }
                QuickText = new StQuickText[25];
                i = 0;
                while (i < 25)
                {
                    QuickText[i] = new StQuickText(1);
                    i++;
                }
                DtmfSystem = new StDtmfSystem[8];
                i = 0;
                while (i < 8)
                {
                    DtmfSystem[i] = new StDtmfSystem(1);
                    i++;
                }
                DtmfContact = new StDtmfContact[32];
                i = 0;
                while (i < 32)
                {
                    DtmfContact[i] = new StDtmfContact(1);
                    i++;
                }
                RadioReceive = new StRadioReceive(1);
                FmChFrequency = new uint[100];
                MDC1200System = new byte[5248];
                TwoToneSystem = new byte[3072];
                FiveToneSystem = new byte[2048];
                ScanList = new StSCAN[250];
                i = 0;
                while (i < 250)
                {
                    ScanList[i] = new StSCAN(1);
                    i++;
                }
                RoamInfo = new StRoam[256];
                i = 0;
                while (i < 256)
                {
                    RoamInfo[i] = new StRoam(1);
                    i++;
                }
                EmergencyInfo = new StEmergencyInfo(1);
                AnalogEmergency = new StDigitEmergency[72];
                i = 0;
                while (i < 72)
                {
                    AnalogEmergency[i] = new StDigitEmergency(1);
                    i++;
                }
                OneTouchCallMenu = new StOneTouchCallMenu[5];
                i = 0;
                while (i < 5)
                {
                    OneTouchCallMenu[i] = new StOneTouchCallMenu(1);
                    i++;
                }
                QuickDial = new StOneTouchCallMenu[12];
                i = 0;
                while (i < 12)
                {
                    QuickDial[i] = new StOneTouchCallMenu(1);
                    i++;
                }
                OneTouchCallReversed = new byte[8];
                AprsInfo = new AprsPara_STRUCT(1);
                AprsLog = new byte[141312];
                FactoryProduction = new byte[63772];
                Reversed10 = new byte[4860312];
                // The largest loop: 500000 StContactDMR constructions.
                ContactInfoList = new StContactDMR[500000];
                i = 0;
                while (i < 500000)
                {
                    ContactInfoList[i] = new StContactDMR(1);
                    i++;
                }
                // The remaining byte blocks are allocated zeroed; none of them is filled with 255.
                MenuAprsSymbol = new byte[600000];
                AudioData = new byte[1048576];
                ImageData = new byte[81920];
                TestData = new byte[30720];
                UserData = new byte[8755264];
                CallRecording = new byte[2048];
            }
        }
        /// <summary>
        /// Marshals the private contactNum first as four bytes, then 500000 contacts of 96 bytes,
        /// 48000004 bytes in all. Properties are not part of the layout, so only the backing field
        /// is counted.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ContactBookData
        {
            private uint contactNum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 500000)]
            public StContactDMR[] ContactInfoList;

            /// <summary>
            /// Reads and writes contactNum directly; the readonly getter does not modify the
            /// struct, so reading it through a readonly field needs no defensive copy.
            /// </summary>
            public uint Contact_Num
            {
                readonly get
                {
                    return contactNum;
                }
                set
                {
                    contactNum = value;
                }
            }

            /// <summary>
            /// contactNum starts at 0 and all 500000 entries are constructed whatever Number is,
            /// the same cost as the contact list in NewProgramData.
            /// </summary>
            public ContactBookData(int Number)
            {
                contactNum = 0u;
                ContactInfoList = new StContactDMR[500000];
                for (int i = 0; i < 500000; i++)
                {
                    ContactInfoList[i] = new StContactDMR(1);
                }
            }
        }
    }
}
