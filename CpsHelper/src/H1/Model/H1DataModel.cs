/*
 * Builds default-valued, byte-for-byte images of the radio's memory regions and nests them into
 * one ProgramData struct, whose field order is the order of the whole image. Calling new
 * ProgramData() goes through the regions in declaration order and calls the int constructors of
 * the nested structs, which allocate their arrays at the SizeConst lengths and write defaults such
 * as 0, 0xFF filler and 0xFFFF or 0xFFFFFFFF markers for unused slots. Adding up the field sizes
 * gives a marshalled image of 983040 bytes. The static TypeModeName is read every time
 * ModelInfomation is constructed. BitAry copies BIT0 to BIT7 only once, which works because static
 * initializers run in textual order and the BITn fields come first. AllBIT, 255, equals
 * 1+2+4+...+128.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace CpsHelper.Spec.H1.Model;

/// <summary>
/// Static byte masks for single bits: BITn equals 1 &lt;&lt; n, so BIT0 is 1 and BIT7 is 128. These
/// fields are mutable, but BitAry copies their values once, when the type initialises. A later
/// change to a BITn field is not reflected in BitAry.
/// </summary>
public partial class H1DataModel
{
    /// <summary>
    ///     TypeMode Name
    /// </summary>
    public static string TypeModeName = "PD-688UV ";

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT0 = 1;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT1 = 2;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT2 = 4;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT3 = 8;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT4 = 16;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT5 = 32;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT6 = 64;

    /// <summary>
    ///     比特
    /// </summary>
    public static byte BIT7 = 128;

    /// <summary>
    ///     比特AllBIT
    /// </summary>
    public static byte AllBIT = 255;

    /// <summary>
    ///     比特数据
    /// </summary>
    public static byte[] BitAry = new byte[8] { BIT0, BIT1, BIT2, BIT3, BIT4, BIT5, BIT6, BIT7 };

    /// <summary>
    /// Every struct marked Sequential with Pack = 1 is a byte-for-byte image of a region of the
    /// radio memory, with no alignment padding. Field order, field types and SizeConst values fix
    /// each offset, so reordering or retyping any field shifts everything after it in ProgramData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DIG_APRS_t
    {
        /// <summary>
        /// Each 8-byte entry is laid out as Channel at offsets 0-1, Slot at 2, Id_Type at 3 and
        /// ID_Code at 4-7. Eight entries make up the 64-byte DIG_APRS_CH array inside
        /// AprsPara_STRUCT.
        /// </summary>
        public ushort Channel;

        public byte Slot;

        public byte Id_Type;

        /// <summary>
        /// ID_Code is a 4-byte unsigned value, so it holds 0 to 4294967295, far more than the
        /// 2-byte Channel field before it.
        /// </summary>
        public uint ID_Code;

        /// <summary>
        /// The int argument is ignored. It exists only so that callers pick this constructor: a
        /// bare new DIG_APRS_t() leaves every field zero.
        /// </summary>
        public DIG_APRS_t(int value)
        {
            // Channel and Slot start at 0, but Id_Type and ID_Code start at 1. A constructed entry
            // therefore differs from a zero-filled default instance in bytes 3 and 4.
            Channel = 0;
            Slot = 0;
            Id_Type = 1;
            ID_Code = 1u;
        }
    }

    /// <summary>
    /// Eight bytes in all: seven tuning bytes plus Reserved, which defaults to 0xFF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SmartBeaconing_t
    {
        /// <summary>
        /// The seven tuning bytes sit at offsets 0-6 and Reserved at 7. Four copies fill the
        /// 32-byte SmartBeaconing array in AprsPara_STRUCT.
        /// </summary>
        public byte LowSpeed;

        public byte HighSpeed;

        public byte SlowRate;

        public byte FastRate;

        public byte TurnAngle;

        public byte TurnSlope;

        public byte TurnTime;

        public byte Reserved;

        /// <summary>
        /// Every constructed entry gets the same values, so all four SmartBeaconing slots in
        /// AprsPara_STRUCT start identical. TurnSlope is the only tuning byte left at 0.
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
    /// Seven bytes: six callsign bytes followed by the SSID byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AX25Call
    {
        /// <summary>
        /// Sign holds raw bytes, not a string. Whatever writes a callsign here has to supply
        /// exactly six bytes, because the array is copied into a fixed 6-byte slot at offsets 0-5.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Sign;

        /// <summary>
        /// Ssid sits at offset 6 and closes the 7-byte entry. Two entries take 14 bytes and eight
        /// take 56.
        /// </summary>
        public byte Ssid;

        /// <summary>
        /// Sign must be allocated here. A default-constructed AX25Call has a null Sign and cannot
        /// be marshalled into the 6-byte slot.
        /// </summary>
        public AX25Call(int value)
        {
            // Sign is allocated zero-filled and Ssid is 0, so a constructed AX25Call is seven zero
            // bytes when marshalled.
            Ssid = 0;
            Sign = new byte[6];
        }
    }

    /// <summary>
    /// Latitude is held as character bytes: two degree digits, two minute digits, a '.' byte, two
    /// more digits and a hemisphere byte, 8 bytes in all. The defaults are ASCII '0' (48), '.' (46)
    /// and 'N' (78).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Latitude_t
    {
        /// <summary>
        /// Offsets within the 8 bytes are Degree 0-1, Minute 2-3, Dot 4, Second 5-6 and N_S 7.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Degree;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Minute;

        public byte Dot;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Second;

        public byte N_S;

        /// <summary>
        /// The three arrays are allocated before any element is written. Writing Degree[0] while
        /// Degree is still null would throw a NullReferenceException.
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
    /// Same layout as Latitude_t, but with three degree digits, making 9 bytes. The default
    /// hemisphere byte is ASCII 'W' (87).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Longitude_t
    {
        /// <summary>
        /// Offsets within the 9 bytes are Degree 0-2, Minute 3-4, Dot 5, Second 6-7 and E_W 8. Each
        /// is one byte later than in Latitude_t, from Minute on, because of the third degree byte.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Degree;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Minute;

        public byte Dot;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Second;

        public byte E_W;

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
    /// Every nested AX25Call array must hold exactly its SizeConst entries, each with a 6-byte
    /// Sign. A missing or null element breaks marshalling of the whole APRS block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AprsPara_STRUCT
    {
        /// <summary>
        /// The six flag bytes take offsets 0-5, and CallSign follows at 6-12. The whole struct adds
        /// up to 576 bytes.
        /// </summary>
        public byte SysFlag_1;

        public byte SysFlag_2;

        public byte SysFlag_3;

        public byte SysFlag_4;

        public byte SysFlag_5;

        public byte SysFlag_6;

        /// <summary>
        /// CallSign is a nested 7-byte AX25Call at offsets 6-12. Its Sign array must exist before
        /// marshalling, which the constructor makes sure of.
        /// </summary>
        public AX25Call CallSign;

        /// <summary>
        /// Each P path holds 2 entries of 7 bytes, 14 bytes in all. P1 to P4 therefore sit at
        /// 13-26, 27-40, 41-54 and 55-68.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public AX25Call[] DIGI_PATH_P1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public AX25Call[] DIGI_PATH_P2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public AX25Call[] DIGI_PATH_P3;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public AX25Call[] DIGI_PATH_P4;

        /// <summary>
        /// F1 and F2 each hold 8 seven-byte entries, 56 bytes each, at offsets 69-124 and 125-180.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public AX25Call[] DIGI_PATH_F1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public AX25Call[] DIGI_PATH_F2;

        /// <summary>
        /// FixSymbol is 2 bytes at offsets 181-182, followed by UserSymbol at 183-184 and
        /// PosCommentType at 185.
        /// </summary>
        public ushort FixSymbol;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] UserSymbol;

        public byte PosCommentType;

        /// <summary>
        /// TxSubTone sits at offsets 186-187, with Latitude after it at 188-195 and Longitude at
        /// 196-204.
        /// </summary>
        public ushort TxSubTone;

        public Latitude_t Latitude;

        public Longitude_t Longitude;

        /// <summary>
        /// The eight one-byte settings from DigRptDelay to DigBeaacon_Num take offsets 205-212.
        /// </summary>
        public byte DigRptDelay;

        public byte TX_DELAY;

        public byte AutoInterval;

        public byte ManualInterval;

        public byte ScreenHold;

        public byte AnaMsg_Num;

        public byte AnaBeaacon_Num;

        public byte DigBeaacon_Num;

        /// <summary>
        /// Reserved takes offsets 213-223. The constructor fills all 11 bytes with 0xFF.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public byte[] Reserved;

        /// <summary>
        /// SmartBeaconing takes offsets 224-255 (4 × 8 bytes), and DIG_APRS_CH follows at 256-319
        /// (8 × 8 bytes).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public SmartBeaconing_t[] SmartBeaconing;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public DIG_APRS_t[] DIG_APRS_CH;

        /// <summary>
        /// BeaconStatusText takes offsets 320-447 and BeaconCommentText takes 448-575. Together
        /// they close the 576-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] BeaconStatusText;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] BeaconCommentText;

        /// <summary>
        /// Reserved bytes and both 128-byte beacon texts are filled with 0xFF, not 0. The other
        /// zero defaults keep the remaining fields at zero.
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
            // All six path arrays are allocated here, before the loops below write their elements.
            // Their fresh elements still have null Sign arrays until those loops run.
            DIGI_PATH_P1 = new AX25Call[2];
            DIGI_PATH_P2 = new AX25Call[2];
            DIGI_PATH_P3 = new AX25Call[2];
            DIGI_PATH_P4 = new AX25Call[2];
            DIGI_PATH_F1 = new AX25Call[8];
            DIGI_PATH_F2 = new AX25Call[8];
            UserSymbol = new byte[2];
            // CallSign is a struct field, not an array element. It is constructed directly so that
            // its Sign array exists.
            CallSign = new AX25Call(1);
            // P1 to P4 each hold 2 path entries and F1 and F2 each hold 8. Each loop bound is the
            // array length minus one, matching its SizeConst.
            for (int i = 0; i <= 1; i++)
            {
                // Assigning a constructed AX25Call replaces the default element, whose Sign is
                // null, with one whose Sign is a 6-byte array. Every slot must be replaced like
                // this before the block can be marshalled.
                DIGI_PATH_P1[i] = new AX25Call(1);
                DIGI_PATH_P2[i] = new AX25Call(1);
                DIGI_PATH_P3[i] = new AX25Call(1);
                DIGI_PATH_P4[i] = new AX25Call(1);
            }

            for (int i = 0; i <= 7; i++)
            {
                DIGI_PATH_F1[i] = new AX25Call(1);
                DIGI_PATH_F2[i] = new AX25Call(1);
            }

            // Both coordinates are built with their int constructors so their digit arrays exist
            // and start as ASCII digit bytes rather than zero bytes.
            Latitude = new Latitude_t(1);
            Longitude = new Longitude_t(1);
            Reserved = new byte[11];
            for (int i = 0; i <= 10; i++)
            {
                Reserved[i] = byte.MaxValue;
            }

            BeaconStatusText = new byte[128];
            BeaconCommentText = new byte[128];
            // One loop fills both texts, because both arrays are 128 long and the bound 127 is the
            // last index of each.
            for (int i = 0; i <= 127; i++)
            {
                BeaconStatusText[i] = byte.MaxValue;
                BeaconCommentText[i] = byte.MaxValue;
            }

            // Each SmartBeaconing slot gets its own constructed value, giving four identical
            // 8-byte entries with Reserved set to 0xFF.
            SmartBeaconing = new SmartBeaconing_t[4];
            for (int i = 0; i <= 3; i++)
            {
                SmartBeaconing[i] = new SmartBeaconing_t(1);
            }

            // Each of the 8 channel entries is constructed, so all of them start with Id_Type 1
            // and ID_Code 1 rather than all zeros.
            DIG_APRS_CH = new DIG_APRS_t[8];
            for (int i = 0; i <= 7; i++)
            {
                DIG_APRS_CH[i] = new DIG_APRS_t(1);
            }
        }
    }

    /// <summary>
    /// Sixteen bytes: 9 model-name bytes, then 7 flag and reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ModelInfomation
    {
        /// <summary>
        /// ModelType takes offsets 0-8. TypeModeName's current value has nine characters, one byte
        /// each under ASCII, so the array the constructor assigns matches this SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] ModelType;

        /// <summary>
        /// Reserved0 is at offset 9, the four option flags at 10-13, and Reserved1 and Reserved2 at
        /// 14 and 15.
        /// </summary>
        public byte Reserved0;

        public byte Option1_FLAG;

        public byte Option2_FLAG;

        public byte Option3_FLAG;

        public byte Option4_FLAG;

        public byte Reserved1;

        public byte Reserved2;

        public ModelInfomation(int i)
        {
            // This allocation is replaced below by the encoded TypeModeName. The field's final
            // length therefore comes from the name's length, not from this array.
            ModelType = new byte[9];
            Reserved0 = 0;
            // The four option flags are written as fixed byte values and are not derived from
            // anything else in this struct.
            Option1_FLAG = 177;
            Option2_FLAG = 7;
            Option3_FLAG = 206;
            Option4_FLAG = 206;
            Reserved1 = byte.MaxValue;
            Reserved2 = byte.MaxValue;
            // Encoding.ASCII produces one byte per character and writes '?' (0x3F) for any
            // character outside ASCII. Because TypeModeName is read at each construction, a new
            // value shows up in every ModelInfomation built afterwards, and its length then sets
            // ModelType's length.
            ModelType = System.Text.Encoding.ASCII.GetBytes(TypeModeName);
        }
    }

    /// <summary>
    /// Counters for how many entries of each table are in use. All start at 0, meaning the table is
    /// empty. DmrBookList_SUM is 4 bytes, DmrContact_SUM and RecodeList_SUM are 2 bytes, and every
    /// other count is 1 byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StGroupNumberInfo
    {
        /// <summary>
        /// The four one-byte counts take offsets 0-3, DmrBookList_SUM takes 4-7, and the ten counts
        /// from RxGroupsCall_SUM to AnalogBook_SUM take 8-17.
        /// </summary>
        public byte AlertTone_SUM;

        public byte Zone_SUM;

        public byte Encrypt_SUM;

        public byte QuickText_SUM;

        /// <summary>
        /// As a 4-byte unsigned value, DmrBookList_SUM can count up to 4294967295. The 2-byte
        /// counts later in the struct stop at 65535, and the 1-byte counts stop at 255.
        /// </summary>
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

        /// <summary>
        /// The five byte arrays follow in order: Encode5ToneList at 18-21, Decode5ToneList at
        /// 22-23, Encode5ToneInfo at 24-27, FmChanelList at 28-40 and FmChanelScanAdd at 41-53.
        /// </summary>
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

        /// <summary>
        /// The seventeen one-byte counts from SysMDC1200_SUM to AutoRptFreq_SUM take offsets 54-70.
        /// </summary>
        public byte SysMDC1200_SUM;

        public byte ContactMDC1200_SUM;

        public byte RoamList_SUM;

        public byte DigEmgSys_SUM;

        public byte AnaEmgSys_SUM;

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

        /// <summary>
        /// DmrContact_SUM takes 71-72, RecodeList_SUM 73-74 and Reversed 75-79, for a total of 80
        /// bytes.
        /// </summary>
        public ushort DmrContact_SUM;

        public ushort RecodeList_SUM;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Reversed;

        /// <summary>
        /// All arrays here are new and stay zero, including Reversed. Many other structs in this
        /// file fill their reserved bytes with 0xFF instead.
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
            DigEmgSys_SUM = 0;
            AnaEmgSys_SUM = 0;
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
            Encode5ToneList = new byte[4];
            Decode5ToneList = new byte[2];
            Encode5ToneInfo = new byte[4];
            FmChanelList = new byte[13];
            FmChanelScanAdd = new byte[13];
            Reversed = new byte[5];
        }
    }

    /// <summary>
    /// This struct has no StructLayout attribute, so marshalling uses default packing. The short
    /// fields may then be aligned with padding, unlike the Pack = 1 structs around it. Adding the
    /// attribute would change this struct's size and every offset after it.
    /// </summary>
    public struct StTwoToneSystem
    {
        /// <summary>
        /// SystemAlias takes offsets 0-15, and the six one-byte timings take 16-21.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SystemAlias;

        public byte Pretime;

        public byte Tone1stDuration;

        public byte Tone2ndDuration;

        public byte LongToneDuration;

        public byte IntervalTime;

        public byte LimitedPatienceTimer;

        /// <summary>
        /// The four shorts fall at offsets 22, 24, 26 and 28. Each offset is even, so the default
        /// 2-byte alignment for shorts adds no gap before them.
        /// </summary>
        public short ToneA;

        public short ToneB;

        public short ToneC;

        public short ToneD;

        /// <summary>
        /// The four 3-byte decode entries have byte-only fields and sit at 30, 33, 36 and 39.
        /// ClearToTranspond is at 42 and Reversed at 43-63, which makes 64 bytes, so 8 systems take
        /// 512.
        /// </summary>
        public StTwoToneDecode Decode1;

        public StTwoToneDecode Decode2;

        public StTwoToneDecode Decode3;

        public StTwoToneDecode Decode4;

        public byte ClearToTranspond;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public byte[] Reversed;

        /// <summary>
        /// Each DecodeN field is a plain struct value, so its fields can be set directly without
        /// allocating it.
        /// </summary>
        public StTwoToneSystem(int i)
        {
            // Both arrays are allocated before the loop at the end writes into Reversed.
            SystemAlias = new byte[16];
            Reversed = new byte[21];
            Pretime = 5;
            Tone1stDuration = 10;
            Tone2ndDuration = 30;
            LongToneDuration = 10;
            IntervalTime = 50;
            LimitedPatienceTimer = 0;
            // Each tone default is within the signed 2-byte range of -32768 to 32767. The largest,
            // 20438, fits, but any value above 32767 would not.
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
            // Fills Reversed entries 0 to 19 with 0xFF. Reversed has 21 entries.
            for (int j = 0; j <= 19; j++)
            {
                Reversed[j] = byte.MaxValue;
            }
        }
    }

    /// <summary>
    /// This struct also has no StructLayout attribute, so the two short fields are placed under
    /// default alignment rules.
    /// </summary>
    public struct StTwoToneContact
    {
        /// <summary>
        /// CallAlias takes offsets 0-15, EncodeFormat 16 and TwoToneSystem 17. The shorts land on
        /// even offsets 18 and 20 with no gap, and Reversed takes 22-31, which makes 32 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CallAlias;

        public byte EncodeFormat;

        public byte TwoToneSystem;

        public short Tone1stFrequency;

        public short Tone2ndFrequency;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] Reversed;

        public StTwoToneContact(int i)
        {
            TwoToneSystem = 0;
            CallAlias = new byte[16];
            Reversed = new byte[10];
            EncodeFormat = 0;
            // Both frequency defaults fit in a signed short, whose maximum is 32767.
            Tone1stFrequency = 5000;
            Tone2ndFrequency = 10000;
        }
    }

    /// <summary>
    /// This struct has no StructLayout attribute. SmartCall must still hold exactly 5 entries to
    /// match SizeConst.
    /// </summary>
    public struct StToneFeature
    {
        /// <summary>
        /// SmartCall takes 5 × 4 = 20 bytes and Momentary2Tone takes 20-23, for 24 bytes in all.
        /// The 64 entries in ProgramData therefore span 1536 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public StToneCallFormat[] SmartCall;

        public StToneCallFormat Momentary2Tone;

        public StToneFeature(int value)
        {
            // The elements of a new StToneCallFormat[5] start at zero. The loop below then writes
            // every field of each element in place through the array index.
            SmartCall = new StToneCallFormat[5];
            // The Momentary2Tone Repeat default is 0xFF, while the SmartCall entries below default
            // Repeat to 0.
            Momentary2Tone.Repeat = byte.MaxValue;
            Momentary2Tone.SignalingType = 0;
            Momentary2Tone.CallList = 0;
            Momentary2Tone.RepeatIntervalTime = 8;
            // The bound 4 is the last index of the 5-element SmartCall array, so every entry gets
            // RepeatIntervalTime 8.
            for (int i = 0; i <= 4; i++)
            {
                SmartCall[i].SignalingType = 0;
                SmartCall[i].CallList = 0;
                SmartCall[i].Repeat = 0;
                SmartCall[i].RepeatIntervalTime = 8;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StEnc5ToneOption
    {
        /// <summary>
        /// The eight one-byte settings take offsets 0-7.
        /// </summary>
        public byte FirstDelay;

        public byte SecondDelay;

        public byte EndDelay;

        public byte TranspondDelay;

        public byte FirstDigitLength;

        public byte SideTone;

        public byte Delay1To2Tone;

        public byte Reversed;

        /// <summary>
        /// Every field is set to 0, so a constructed instance has the same 8 bytes as a default
        /// one.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDec5ToneOption
    {
        /// <summary>
        /// The eight one-byte settings take offsets 0-7, and all default to 0.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StFrame5ToneEncodeInfo
    {
        /// <summary>
        /// The four code bytes take offsets 0-3 and TelegramAlias takes 4-15, 16 bytes in all. The
        /// 32 entries in ProgramData take 512 bytes.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StEncode5Tone
    {
        /// <summary>
        /// FrameStandard is at offset 0, FrameCode at 1-8, FrameCode_NUM at 9 and Reversed at
        /// 10-15, 16 bytes in all.
        /// </summary>
        public byte FrameStandard;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] FrameCode;

        public byte FrameCode_NUM;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Reversed;

        public StEncode5Tone(int i)
        {
            FrameStandard = 0;
            // FrameCode_NUM starts at 0 while FrameCode holds 8 zero bytes. A count of 0 here
            // pairs with the empty code list.
            FrameCode_NUM = 0;
            FrameCode = new byte[8];
            Reversed = new byte[6];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDecode5Tone
    {
        /// <summary>
        /// FirstFrameCode takes offsets 0-7 and SecondFrameCode 8-15. The eleven one-byte fields
        /// take 16-26 and Reversed 27-31, 32 bytes in all.
        /// </summary>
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
        /// FirstFrameCode_NUM is the number of valid codes in FirstFrameCode. The default fills all
        /// 8 codes and sets the count to 8. SecondFrameCode is empty, with a count of 0.
        /// </summary>
        public StDecode5Tone(int i)
        {
            FirstFrameCode = new byte[8];
            SecondFrameCode = new byte[8];
            Reversed = new byte[5];
            // Index k of FirstFrameCode gets the value k+1, giving 1 at index 0 and 8 at index 7.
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
            // The constructor argument is reused as the loop counter. Its incoming value is never
            // read.
            i = 0;
            // The loop runs i from 0 to 4 and covers all 5 Reversed bytes.
            for (; i <= 4; i++)
            {
                Reversed[i] = byte.MaxValue;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StParameter5Tone
    {
        /// <summary>
        /// Reversed0 is at offset 0, the two PTT bytes at 1-2, Reversed1 at 3-5, Decode1 to Decode4
        /// at 6-9, GroupDigit at 10 and Reversed2 at 11-15, 16 bytes in all.
        /// </summary>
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
            // Both reserved arrays stay zero-filled. Nothing in this constructor sets them to
            // 0xFF.
            Reversed1 = new byte[3];
            Reversed2 = new byte[5];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StAlias
    {
        /// <summary>
        /// StAlias is a plain 16-byte name slot. ProgramData uses it for AlertToneAlias,
        /// Mdc1200ContactAlias and ToneFeatureAlias, and it starts as 16 zero bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] AliasName;

        public StAlias(int i)
        {
            AliasName = new byte[16];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StAlertTone
    {
        /// <summary>
        /// StAlertTone has no constructor and no arrays, so a default instance is two zero bytes
        /// and needs no allocation before marshalling.
        /// </summary>
        public byte Frequency;

        public byte ToneDuration;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StAlertToneInfo
    {
        public byte Cycle;

        public byte Interval;

        /// <summary>
        /// AlertTone takes 14 × 2 = 28 bytes at offsets 2-29, after Cycle and Interval at 0-1, and
        /// Reversed takes 30-31, 32 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public StAlertTone[] AlertTone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reversed;

        public StAlertToneInfo(int i)
        {
            // AlertTone holds struct values, so AlertTone[j].Frequency = ... writes straight into
            // the array element. No temporary copy needs to be stored back.
            AlertTone = new StAlertTone[14];
            Reversed = new byte[2];
            // Entry 0 gets its own defaults, Frequency 100 and ToneDuration 10. The loop below
            // gives the other 13 entries different ones.
            AlertTone[0].Frequency = 100;
            AlertTone[0].ToneDuration = 10;
            // The loop starts at 1 so that it does not overwrite entry 0. It ends at 13, the last
            // index of the 14-entry array.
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StMDC1200System
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SystemAlias;

        /// <summary>
        /// SystemAlias takes offsets 0-15, PrimaryID 16-17 and GroupID 18-19. The six one-byte
        /// fields take 20-25 and Reversed 26-31, 32 bytes in all.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StMdc1200Contact
    {
        /// <summary>
        /// Each contact is 4 bytes: MdcSystem at 0, CallType at 1 and CallID at 2-3. The 256
        /// contacts in ProgramData take 1024 bytes.
        /// </summary>
        public byte MdcSystem;

        public byte CallType;

        public short CallID;

        public StMdc1200Contact(int i)
        {
            MdcSystem = 1;
            CallType = 2;
            // All 256 contacts built by ProgramData get this same CallID, which fits within the
            // signed short range.
            CallID = 13398;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDtmfSystem
    {
        /// <summary>
        /// The ten one-byte settings take offsets 0-9, Reversed 10-15 and SystemAlias 16-31. The
        /// four 16-byte dial codes take 32-95, 96 bytes in all.
        /// </summary>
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

        public StDtmfDialCode STUN_CODE;

        public StDtmfDialCode DEAD_CODE;

        /// <summary>
        /// Each StDtmfDialCode is built with its own constructor first, which allocates Code and
        /// Reversed. The loops and assignments below depend on those arrays already existing.
        /// </summary>
        public StDtmfSystem(int i)
        {
            Reversed = new byte[6];
            SystemAlias = new byte[16];
            // Each dial code is constructed before the loops below index into its Code array. With
            // a default StDtmfDialCode, Code would be null and PttId_BOT.Code[j] would throw.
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
            // 128 equals the BIT7 mask, so only the top bit of SystemFlag is set by default.
            SystemFlag = 128;
            Transpond = 2;
            TranspondTime = 10;
            // The bound 5 is the last index of the 6-byte Reversed array, so all six bytes become
            // 0xFF.
            for (int j = 0; j <= 5; j++)
            {
                Reversed[j] = byte.MaxValue;
            }

            // The bound 11 matches Code's 12 entries. Index 12 would throw an
            // IndexOutOfRangeException.
            for (int j = 0; j <= 11; j++)
            {
                PttId_BOT.Code[j] = 0;
                PttId_EOT.Code[j] = 0;
                STUN_CODE.Code[j] = 0;
                DEAD_CODE.Code[j] = 0;
            }

            // All four Length bytes end at 0, the same value the dial-code constructor assigned.
            PttId_BOT.Length = 0;
            PttId_EOT.Length = 0;
            STUN_CODE.Length = 0;
            DEAD_CODE.Length = 0;
            // Reversed[1] was set to 0xFF by the StDtmfDialCode constructor, so this comparison is
            // true. Reversed[0] becomes the VB byte conversion of True. This line must stay after
            // the dial codes are constructed.
            PttId_BOT.Reversed[0] = Conversions.ToByte(PttId_BOT.Reversed[1] == byte.MaxValue);
            PttId_EOT.Reversed[0] = Conversions.ToByte(PttId_EOT.Reversed[1] == byte.MaxValue);
            STUN_CODE.Reversed[0] = Conversions.ToByte(STUN_CODE.Reversed[1] == byte.MaxValue);
            DEAD_CODE.Reversed[0] = Conversions.ToByte(DEAD_CODE.Reversed[1] == byte.MaxValue);
        }
    }

    /// <summary>
    /// Sixteen bytes: 12 code bytes, one Length byte and 3 reserved bytes, with the reserved bytes
    /// defaulting to 0xFF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDtmfDialCode
    {
        /// <summary>
        /// Code takes offsets 0-11, Length 12 and Reversed 13-15.
        /// </summary>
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
            Reversed[0] = byte.MaxValue;
            Reversed[1] = byte.MaxValue;
            Reversed[2] = byte.MaxValue;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDtmfContact
    {
        /// <summary>
        /// CallAlias takes offsets 0-15, Code 16-27, Length 28, DtmfSystem 29 and RevertChanel
        /// 30-31, 32 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CallAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Code;

        public byte Length;

        public byte DtmfSystem;

        public ushort RevertChanel;

        /// <summary>
        /// Length is 16 while Code holds 12 bytes, so Length does not count bytes of Code.
        /// </summary>
        public StDtmfContact(int i)
        {
            CallAlias = new byte[16];
            Code = new byte[12];
            // The first eight Code bytes get fixed values other than 0xFF, and the last four get
            // 0xFF. Every one of the 32 contacts that ProgramData builds starts with the same
            // code.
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StAnalogBook
    {
        /// <summary>
        /// CallID takes offsets 0-15 and CallAlias 16-31, 32 bytes in all. The 128 entries in
        /// ProgramData take 4096 bytes.
        /// </summary>
        public StDtmfDialCode CallID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CallAlias;

        public StAnalogBook(int i)
        {
            // CallID comes from the dial-code constructor, so its three reserved bytes are 0xFF
            // and its Code array exists.
            CallID = new StDtmfDialCode(1);
            CallAlias = new byte[16];
        }
    }

    /// <summary>
    /// AGC_NoiseThd is signed, unlike the surrounding bytes. BandA_Chanel and BandB_Chanel are
    /// 2-byte values, so a channel index above 255 fits there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StCommonSet
    {
        /// <summary>
        /// RadioAlias takes offsets 0-15. The fifty one-byte settings from SquelchOpenLevel to
        /// BandB_Zone take 16-65.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RadioAlias;

        public byte SquelchOpenLevel;

        public byte SquelchNormalLevel;

        public byte SquelchTightLevel;

        public byte RADIO1;

        public byte MicGain;

        public byte AGC_Gain;

        /// <summary>
        /// As a signed byte, AGC_NoiseThd ranges from -128 to 127. For example, -1 is stored as the
        /// byte 0xFF.
        /// </summary>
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

        /// <summary>
        /// BandA_Chanel takes offsets 66-67 and BandB_Chanel 68-69. The ten one-byte settings after
        /// them take 70-79, for a total of 80 bytes.
        /// </summary>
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
        /// Most fields default to 0. Only the volume, timing and squelch values assigned at the end
        /// are non-zero.
        /// </summary>
        public StCommonSet(int i)
        {
            // SquelchTightLevel is not in this zero block. It is set to 9 further down along with
            // the other non-zero defaults.
            SquelchOpenLevel = 0;
            SquelchNormalLevel = 0;
            RADIO1 = 0;
            MicGain = 0;
            AGC_Gain = 0;
            AGC_NoiseThd = 0;
            PowerSave = 0;
            IntMicVoxLevel = 0;
            ExtMicVoxLevel = 0;
            RADIO2 = 0;
            OptKeyLockBit = 0;
            Backlight = 0;
            BeepVolume = 0;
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
            // The default volume range is 0 to 8, from MinVolume to MaxVolume.
            MaxVolume = 8;
            MinVolume = 0;
            BacklightTime = 5;
            PowerSaveDelayTime = 5;
            KeypadAutoLockDelayTime = 60;
            SquelchTightLevel = 9;
            VoxHoldTime = 30;
            LongPressTime = 20;
            EmergencyOffLongPressTime = 20;
            OperationModeSwitchLongPressTime = 20;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StCommSetOther
    {
        /// <summary>
        /// The eight 4-byte frequency bounds take offsets 0-31, in pairs: repeater VHF and UHF,
        /// then scan VHF and UHF. All of them start at 0.
        /// </summary>
        public uint RptVHF_MinFrequency;

        public uint RptVHF_MaxFrequency;

        public uint RptUHF_MinFrequency;

        public uint RptUHF_MaxFrequency;

        public uint ScanVHF_MinFrequency;

        public uint ScanVHF_MaxFrequency;

        public uint ScanUHF_MinFrequency;

        public uint ScanUHF_MaxFrequency;

        /// <summary>
        /// RADIO1 starts the run of 28 one-byte settings at offsets 32-59, which ends with
        /// BandB_MODE.
        /// </summary>
        public byte RADIO1;

        public byte RADIO2;

        public byte RADIO3;

        public byte RADIO4;

        public byte RADIO5;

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

        /// <summary>
        /// BT_PINCODE takes 60-63 and the four bytes from BT_PTT_SLEEP to DigMoniFlag take 64-67.
        /// Reversed takes 68-71, PowerOnPassWord 72-79, PowerOnDispChar1 80-95 and PowerOnDispChar2
        /// 96-111, 112 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] BT_PINCODE;

        public byte BT_PTT_SLEEP;

        public byte BandA_WX_CH;

        public byte BandB_WX_CH;

        public byte DigMoniFlag;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Reversed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] PowerOnPassWord;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] PowerOnDispChar1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] PowerOnDispChar2;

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
            RADIO1 = 0;
            RADIO2 = 0;
            RADIO3 = 0;
            RADIO4 = 0;
            RADIO5 = 0;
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
            Reversed = new byte[4];
            PowerOnPassWord = new byte[8];
            PowerOnDispChar1 = new byte[16];
            PowerOnDispChar2 = new byte[16];
            BT_PINCODE = new byte[4];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StOneTouchCallMenu
    {
        /// <summary>
        /// The four one-byte fields take offsets 0-3 and CallList 4-7, 8 bytes per entry. The 18
        /// entries in ProgramData take 144 bytes.
        /// </summary>
        public byte SystemFlag;

        public byte CallType;

        public byte QuickText;

        public byte SetMenu;

        public uint CallList;

        /// <summary>
        /// Only SystemFlag is non-zero by default. CallList is a 4-byte field.
        /// </summary>
        public StOneTouchCallMenu(int i)
        {
            CallType = 0;
            QuickText = 0;
            SetMenu = 0;
            CallList = 0u;
            // 6 equals BIT1 plus BIT2 (2 + 4), so two bits of SystemFlag are set by default.
            SystemFlag = 6;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StQuickText
    {
        /// <summary>
        /// Each quick text is a fixed 128-byte slot. The 25 slots in ProgramData take 3200 bytes,
        /// and all start zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] TextData;

        public StQuickText(int i)
        {
            TextData = new byte[128];
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StWorkOrder
    {
        /// <summary>
        /// TasksStatusAlias takes offsets 0-15, followed by SerialNo at 16, EndStatus at 17,
        /// ShortcutButton at 18 and Reversed at 19-31.
        /// </summary>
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
            // Only the first alias byte is non-zero by default. The other 15 stay 0.
            TasksStatusAlias[0] = 8;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StQuickDial
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DialQuick;

        public StQuickDial(int i)
        {
            DialQuick = new byte[16];
            // DialQuick starts with 9 in its first byte and zeros in the other 15.
            DialQuick[0] = 9;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StRadioReceive
    {
        /// <summary>
        /// VfoFrequency takes offsets 0-3, the three one-byte fields 4-6 and Reversed 7-15, 16
        /// bytes in all.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StBasicDMR
    {
        /// <summary>
        /// RadioID takes offsets 0-3, the eight one-byte settings 4-11 and Reversed 12-15.
        /// </summary>
        public uint RadioID;

        public byte TxPreambleDuration;

        public byte GroupCallHangTime;

        public byte PrivateCallHangTime;

        public byte SyncWakeupTime;

        public byte WakeupRetries;

        public byte WaitAckDelay;

        public byte RemoteMonitorDuration;

        public byte SystemFlag;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Reversed;

        /// <summary>
        /// Reversed[0] and Reversed[1] are set to 0xFF. Reversed[2] and Reversed[3] stay 0.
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
            // 131 is 128 + 2 + 1, the BIT7, BIT1 and BIT0 masks combined.
            SystemFlag = 131;
            Reversed[0] = byte.MaxValue;
            Reversed[1] = byte.MaxValue;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StEmergencyInfo
    {
        /// <summary>
        /// The six one-byte settings take offsets 0-5, Reversed 6-15, PresetZone 16-20, Reversed_1
        /// 21 and PresetChannel 22-31, 32 bytes in all.
        /// </summary>
        public byte SystemFlag;

        public byte LoneWorkerResponseTime;

        public byte LoneWorkerReminderTime;

        public byte TrigEntryDelayTime;

        public byte TrigExitDelayTime;

        public byte ManDownPreAlertTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] Reversed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] PresetZone;

        public byte Reversed_1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ushort[] PresetChannel;

        /// <summary>
        /// Reversed_1 is a single pad byte set to 0xFF between the 5 zone bytes and the 2-byte
        /// channel array. With Pack = 1, no other gap exists there.
        /// </summary>
        public StEmergencyInfo(int i)
        {
            SystemFlag = 0;
            ManDownPreAlertTime = 0;
            Reversed = new byte[10];
            TrigEntryDelayTime = 10;
            TrigExitDelayTime = 10;
            LoneWorkerResponseTime = 10;
            LoneWorkerReminderTime = 10;
            PresetZone = new byte[5];
            // The constructor argument is reused as the loop counter. Its incoming value is
            // ignored.
            i = 0;
            for (; i <= 4; i++)
            {
                PresetZone[i] = 0;
            }

            Reversed_1 = byte.MaxValue;
            PresetChannel = new ushort[5];
            // The counter is reset to 0 here. Without the reset, i would still be 5 from the loop
            // above, and the second loop would not run at all.
            i = 0;
            for (; i <= 4; i++)
            {
                PresetChannel[i] = 0;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StAnalogEmergency
    {
        /// <summary>
        /// EmergencySystemAlias takes offsets 0-15, the flags 16-17 and EmergencyID 18-19. The six
        /// bytes up to Reversed2 take 20-25, RevertChannel 26-27 and the last four bytes 28-31.
        /// </summary>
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
            // SystemFlag1 = 2 is the BIT1 mask, and SystemFlag2 = 12 is BIT2 plus BIT3 (4 + 8).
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EmergInfo_t
    {
        /// <summary>
        /// EmergencySystemAlias takes offsets 0-15, EmergMode 16, EmergFlag 17 and EmergChannel
        /// 18-19. EmergGroup and the four timing bytes take 20-24, and Reversed_B takes 25-31.
        /// </summary>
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
        /// The alias and Reversed_B bytes default to 0xFF rather than 0. EmergChannel and
        /// EmergGroup default to 1.
        /// </summary>
        public EmergInfo_t(int Args)
        {
            EmergencySystemAlias = new byte[16];
            // The bound 15 is the last index of the 16-byte alias. Here the name slot starts as
            // all 0xFF rather than zeros, unlike StAlias.
            for (int I = 0; I <= 15; I++)
            {
                EmergencySystemAlias[I] = byte.MaxValue;
            }

            Reversed_B = new byte[7];
            for (int I = 0; I <= 6; I++)
            {
                Reversed_B[I] = byte.MaxValue;
            }

            EmergMode = 0;
            // EmergFlag = 8 is the BIT3 mask.
            EmergFlag = 8;
            EmergGroup = 1;
            EmergChannel = 1;
            EmergSoundTime = 10;
            EmergTxTime = 5;
            EmergRxTime = 8;
            EmergCycles = 0;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StDigitEmergency
    {
        /// <summary>
        /// The alias takes offsets 0-15 and the six one-byte fields 16-21. RevertChannel takes
        /// 22-23, HotMicDuration and TxIntervalDuration 24-25, and Reversed 26-31.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] EmergencySystemAlias;

        public byte SystemFlag;

        public byte ImpoliteRetries;

        public byte PoliteRetries;

        public byte VoiceCycles;

        public byte Reversed1;

        public byte Reversed2;

        public ushort RevertChannel;

        public byte HotMicDuration;

        public byte TxIntervalDuration;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Reversed;

        public StDigitEmergency(int i)
        {
            EmergencySystemAlias = new byte[16];
            Reversed = new byte[6];
            SystemFlag = 0;
            ImpoliteRetries = 2;
            PoliteRetries = 1;
            VoiceCycles = 1;
            Reversed1 = byte.MaxValue;
            Reversed2 = byte.MaxValue;
            RevertChannel = 0;
            HotMicDuration = 10;
            TxIntervalDuration = 10;
            for (int j = 0; j <= 5; j++)
            {
                Reversed[j] = byte.MaxValue;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StRadioID
    {
        /// <summary>
        /// RadioIDAlias takes offsets 0-15, RadioID_Code 16-19 and Reversed 20-31, 32 bytes per
        /// entry. The 256 entries in ProgramData take 8192 bytes.
        /// </summary>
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
    /// Channel slots in ScanMember hold a channel index, and 0xFFFF marks a slot as unused. The
    /// default list has one member, channel 0, and ScanListCh_Num is 1 to match.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StSCAN
    {
        /// <summary>
        /// The alias takes offsets 0-15, ScanMode 16 and Reversed 17. The priority channels take
        /// 18-19 and 20-21, the six timing and count bytes 22-27, Reversed1 28-31 and ScanMember
        /// 32-159, 160 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ScanListAlias;

        public byte ScanMode;

        public byte Reversed;

        public ushort PriorityChannel1;

        public ushort PriorityChannel2;

        public byte RevertChanel;

        public byte LookBackTimeA;

        public byte LookBackTimeB;

        public byte DropoutDelayTime;

        public byte DwellTime;

        public byte ScanListCh_Num;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Reversed1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public ushort[] ScanMember;

        /// <summary>
        /// ScanListAlias is given a two-byte default name. The remaining 14 bytes stay 0.
        /// </summary>
        public StSCAN(int vlaue)
        {
            ScanMode = 0;
            Reversed = 0;
            PriorityChannel1 = 0;
            PriorityChannel2 = 0;
            RevertChanel = 0;
            ScanListAlias = new byte[16];
            Reversed1 = new byte[4];
            ScanMember = new ushort[64];
            ScanListAlias[0] = 83;
            ScanListAlias[1] = 67;
            LookBackTimeA = 20;
            LookBackTimeB = 30;
            DropoutDelayTime = 30;
            DwellTime = 30;
            ScanListCh_Num = 1;
            Reversed1[0] = byte.MaxValue;
            Reversed1[1] = byte.MaxValue;
            Reversed1[2] = byte.MaxValue;
            Reversed1[3] = byte.MaxValue;
            ScanMember[0] = 0;
            // The loop starts at 1, so slot 0 keeps channel 0. Slots 1 to 63 get 65535 (0xFFFF),
            // the unused marker.
            for (int i = 1; i <= 63; i++)
            {
                ScanMember[i] = ushort.MaxValue;
            }
        }
    }

    /// <summary>
    /// RoamChanel uses the same 0xFFFF marker for unused slots. RoamCh_Num = 1 matches the single
    /// default member, channel 0. RssiThreshold is signed, and its default is -108.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StRoam
    {
        /// <summary>
        /// RoamListAlias takes offsets 0-15, RssiThreshold 16, RoamFlag 17, RoamCh_Num 18 and
        /// Reversed 19-31. RoamChanel takes 32-63, 64 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RoamListAlias;

        public sbyte RssiThreshold;

        public byte RoamFlag;

        public byte RoamCh_Num;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] Reversed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] RoamChanel;

        public StRoam(int value)
        {
            RoamListAlias = new byte[16];
            Reversed = new byte[13];
            RoamChanel = new ushort[16];
            RoamListAlias[0] = 82;
            RoamListAlias[1] = 111;
            // As a signed byte, -108 is stored in the image as 148 (256 - 108).
            RssiThreshold = -108;
            RoamFlag = 1;
            RoamCh_Num = 1;
            for (int i = 0; i <= 12; i++)
            {
                Reversed[i] = byte.MaxValue;
            }

            RoamChanel[0] = 0;
            // Slot 0 was set to channel 0 just above. This loop fills the other 15 slots, indexes
            // 1 to 15, with 0xFFFF.
            for (int i = 1; i <= 15; i++)
            {
                RoamChanel[i] = ushort.MaxValue;
            }
        }
    }

    /// <summary>
    /// An empty receive-group list has RxGroupCall_Num = 0, an all-0xFF alias, and every
    /// ContactList entry set to 0xFFFFFFFF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StRxGroupList
    {
        /// <summary>
        /// The alias takes offsets 0-15, RxGroupCall_Num 16-17, Reversed 18-31 and ContactList
        /// 32-287, 288 bytes in all. The 256 lists in ProgramData take 73728 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RxGroupListAlias;

        public ushort RxGroupCall_Num;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] Reversed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public uint[] ContactList;

        public StRxGroupList(int value)
        {
            RxGroupListAlias = new byte[16];
            RxGroupCall_Num = 0;
            // One counter serves all three loops and is reset to 0 before each. A skipped reset
            // would leave i past the next bound, and that loop would not run.
            int i = 0;
            for (; i <= 15; i++)
            {
                RxGroupListAlias[i] = byte.MaxValue;
            }

            Reversed = new byte[14];
            i = 0;
            for (; i <= 13; i++)
            {
                Reversed[i] = byte.MaxValue;
            }

            ContactList = new uint[64];
            i = 0;
            for (; i <= 63; i++)
            {
                // uint.MaxValue is 4294967295, written as four 0xFF bytes, so the 256-byte
                // ContactList region becomes all 0xFF.
                ContactList[i] = uint.MaxValue;
            }
        }
    }

    /// <summary>
    /// ZoneChanel holds 256 two-byte channel indexes, with 0xFFFF in unused slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StZone
    {
        /// <summary>
        /// The alias takes offsets 0-15, ZoneSN 16-17, ZoneCh_Sum 18-19, ZoneBandAChanel 20-21,
        /// ZoneBandBChanel 22-23, Reversed 24-31 and ZoneChanel 32-543. That makes 544 bytes per
        /// zone, or 136000 for the 250 zones.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ZoneAlias;

        public ushort ZoneSN;

        public ushort ZoneCh_Sum;

        public ushort ZoneBandAChanel;

        public ushort ZoneBandBChanel;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Reversed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public ushort[] ZoneChanel;

        public StZone(int i)
        {
            ZoneSN = 0;
            ZoneAlias = new byte[16];
            Reversed = new byte[8];
            ZoneChanel = new ushort[256];
            for (int j = 0; j <= 7; j++)
            {
                Reversed[j] = byte.MaxValue;
            }

            ZoneBandAChanel = 0;
            ZoneBandBChanel = 1;
            ZoneCh_Sum = 2;
            // The bound 255 is the last of the 256 slots, so every slot from 0 to 255 gets 0xFFFF.
            // No slot is given a channel index here, unlike StSCAN and StRoam.
            for (int j = 0; j <= 255; j++)
            {
                ZoneChanel[j] = ushort.MaxValue;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StEncrypt
    {
        /// <summary>
        /// The alias takes offsets 0-15, EncryptID 16-17, Length 18, EncryptData 19-50 and Reversed
        /// 51-63, 64 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] EncryptAlias;

        public ushort EncryptID;

        public byte Length;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] EncryptData;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] Reversed;

        public StEncrypt(int i)
        {
            EncryptID = 0;
            Length = 0;
            EncryptAlias = new byte[16];
            EncryptData = new byte[32];
            Reversed = new byte[13];
            EncryptAlias[0] = 82;
            EncryptAlias[1] = 74;
        }
    }

    /// <summary>
    /// RxFrequency and TxFrequency are 4-byte unsigned values and AdjFrequency is signed.
    /// TxContactName is a 4-byte field, while ScanList and RxGroupList are single bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StChanel
    {
        /// <summary>
        /// The alias takes offsets 0-15, RxFrequency 16-19, TxFrequency 20-23 and AdjFrequency
        /// 24-25. The fourteen bytes from ChanelRvd to AnalogEmergencySystem take 26-39.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ChannelAlias;

        public uint RxFrequency;

        public uint TxFrequency;

        /// <summary>
        /// AdjFrequency is signed, so it ranges from -32768 to 32767, while the two frequencies
        /// before it are unsigned 4-byte values.
        /// </summary>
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

        /// <summary>
        /// DecSubCode takes 40-41, EncSubCode 42-43, DtmfID 44-48 and the five bytes from
        /// DtmfID_NUM to RadioIdGroup 49-53. GPSRevertChannel takes 54-55, TxContactName 56-59 and
        /// the last four bytes 60-63, so each channel is 64 bytes.
        /// </summary>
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

        public uint TxContactName;

        public byte EncryptType;

        public byte EncryptKey;

        public byte RxGroupList;

        public byte DigitEmergencySystem;

        /// <summary>
        /// Every field is zero except the first two alias bytes, which give new channels a short
        /// default name.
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
            GPSRevertChannel = 0;
            TxContactName = 0u;
            EncryptType = 0;
            EncryptKey = 0;
            RxGroupList = 0;
            DigitEmergencySystem = 0;
            ChannelAlias = new byte[16];
            DtmfID = new byte[5];
            ChannelAlias[0] = 67;
            ChannelAlias[1] = 72;
        }
    }

    /// <summary>
    /// Serializable is set only on this struct in this file. Its layout is still fixed by Pack = 1.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StContactDMR
    {
        /// <summary>
        /// CallAlias takes offsets 0-15, SerialNumber 16-19, CallType 20, Reversed 21-23, ContactID
        /// 24-27 and Reversed1 28-31. The five 16-byte text fields take 32-111, 112 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CallAlias;

        public uint SerialNumber;

        public byte CallType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reversed;

        public uint ContactID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Reversed1;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CityAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CallSign;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ProvStateAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CountryAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Remarks;

        public StContactDMR(int i)
        {
            SerialNumber = 0u;
            CallType = 0;
            ContactID = 0u;
            CallAlias = new byte[16];
            Reversed = new byte[3];
            Reversed1 = new byte[4];
            CityAlias = new byte[16];
            CallSign = new byte[16];
            ProvStateAlias = new byte[16];
            CountryAlias = new byte[16];
            Remarks = new byte[16];
            Reversed[0] = byte.MaxValue;
            Reversed[1] = byte.MaxValue;
            Reversed[2] = byte.MaxValue;
            Reversed1[0] = byte.MaxValue;
            Reversed1[1] = byte.MaxValue;
            Reversed1[2] = byte.MaxValue;
            Reversed1[3] = byte.MaxValue;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_Compander
    {
        /// <summary>
        /// Reversed is at offset 0 and Update_Interval at 1. The three 2-byte values take 2-3, 4-5
        /// and 6-7, 8 bytes in all.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_CodecGain
    {
        /// <summary>
        /// These six one-byte gains take offsets 0-5. Struct_BandPara holds two copies, one for
        /// analog and one for digital.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_DigitGain
    {
        /// <summary>
        /// DigModGain takes offsets 0-9 (5 × 2 bytes), and the three single gains take 10-15, 16
        /// bytes in all.
        /// </summary>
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

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_CommPara
    {
        /// <summary>
        /// The two one-byte fields take offsets 0-1, the six 2-byte values 2-13 and the five PA
        /// bytes 14-18. Reversed takes 19-29 and INITSTATUS 30-31, 32 bytes in all.
        /// </summary>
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
            // The bound 10 is the last index of the 11-byte Reversed array, so every reserved byte
            // becomes 0xFF.
            for (int j = 0; j <= 10; j++)
            {
                Reversed[j] = byte.MaxValue;
            }

            // INITSTATUS is written with this fixed default value.
            INITSTATUS = 23205;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_Common
    {
        /// <summary>
        /// DigModRightWGain takes offsets 0-9, and the five single 2-byte values 10-19. DigModWGain
        /// takes 20-29 and DigModNGain 30-31, 32 bytes in all.
        /// </summary>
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
        /// DigModLeftNGain is assigned twice. DigModLeftWGain is the only gain left at 0.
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
            // One loop fills both 5-entry arrays with 2048, because both have the same length.
            for (int j = 0; j <= 4; j++)
            {
                DigModRightWGain[j] = 2048;
                DigModWGain[j] = 2048;
            }

            DigModNGain = 2048;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_AnaConfig
    {
        /// <summary>
        /// The bytes are CTCSS_WGAIN 0-2, CTCSS_NGAIN 3, DCS_WGAIN 4-6 and DCS_NGAIN 7. The 2-byte
        /// values RxVolume_GAIN and TxGainBeforeLimiter take 8-11, and TxGainAfterLimiter takes
        /// 12-21, 22 bytes in all.
        /// </summary>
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
            // The shared counter j is reset before the second loop below. Otherwise it would start
            // at 3 and go past 4 after only two passes, leaving TxGainAfterLimiter[0] to [2] at 0.
            int j = 0;
            for (; j <= 2; j++)
            {
                CTCSS_WGAIN[j] = 16;
                DCS_WGAIN[j] = 16;
            }

            RxVolume_GAIN = 2048;
            TxGainBeforeLimiter = 2048;
            j = 0;
            for (; j <= 4; j++)
            {
                TxGainAfterLimiter[j] = 2048;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_BandPara
    {
        /// <summary>
        /// The five 10-byte power and filter arrays take offsets 0-49 and Compander 50-57. The
        /// DTMF, T1500 and FFSK gain groups take 58-61, 62-65 and 66-69, and Common takes 70-101.
        /// </summary>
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

        /// <summary>
        /// AnaCodecGain takes 102-107, the analog limits 108-127, AnaConfig 128-149, DigCodecGain
        /// 150-155, DigitGain 156-171, the digital limits 172-191 and Reversed 192-207, 208 bytes
        /// per band.
        /// </summary>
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
        /// The nested calibration structs must each be built with their int constructor. Default
        /// instances carry null arrays that do not match their SizeConst.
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
            // AnaCodecGain and DigCodecGain come from the same constructor, so both start with
            // identical gains (8, 8, 16, 16, 16, 16).
            AnaCodecGain = new Struct_CodecGain(1);
            Compander = new Struct_Compander(1);
            Common = new Struct_Common(1);
            AnaConfig = new Struct_AnaConfig(1);
            DigCodecGain = new Struct_CodecGain(1);
            DigitGain = new Struct_DigitGain(1);
            DTMF_NGAIN = 64;
            T1500_NGAIN = 64;
            FFSK_NGAIN = 64;
            // A single counter is reused for three loops with different bounds (15, 4, 2). Each
            // loop depends on the reset to 0 before it.
            int i = 0;
            for (; i <= 15; i++)
            {
                Reversed[i] = byte.MaxValue;
            }

            i = 0;
            for (; i <= 4; i++)
            {
                ANA_OOBE_HI[i] = 2872;
                ANA_OOBE_LO[i] = 1592;
                Dig_OOBE_HI[i] = 4096;
                Dig_OOBE_LO[i] = 2048;
            }

            i = 0;
            for (; i <= 2; i++)
            {
                DTMF_WGAIN[i] = 128;
                T1500_WGAIN[i] = 128;
                FFSK_WGAIN[i] = 128;
            }
        }
    }

    /// <summary>
    /// Six band calibration blocks followed by one shared CommPara block. BandPara must hold
    /// exactly 6 entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_DebugPara
    {
        /// <summary>
        /// Six 208-byte band blocks take 1248 bytes, and CommPara adds 32, for 1280 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public Struct_BandPara[] BandPara;

        public Struct_CommPara CommPara;

        public Struct_DebugPara(int i)
        {
            BandPara = new Struct_BandPara[6];
            // The counter is a ushort, which is widened to int for indexing. The bound 5 is the
            // last index of the 6-entry array.
            for (ushort k = 0; k <= 5; k++)
            {
                BandPara[k] = new Struct_BandPara(1);
            }

            CommPara = new Struct_CommPara(1);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FreqRangInfo
    {
        /// <summary>
        /// Each range is two 4-byte unsigned values, low then high, with no constructor. Entries
        /// start at 0 to 0.
        /// </summary>
        public uint LoFreqRang;

        public uint HiFreqRang;
    }

    /// <summary>
    /// The full memory image. Every array field must exist and have exactly its SizeConst length
    /// before this struct is marshalled, or marshalling fails or the layout shifts.
    /// default(ProgramData), and elements of a new ProgramData[] array, skip this constructor,
    /// which leaves all arrays null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ProgramData
    {
        /// <summary>
        /// ModeInfo takes image offsets 0-15. The ten 16-byte fields from RadioDataVer to
        /// SeverseDate follow at 16-175.
        /// </summary>
        public ModelInfomation ModeInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] RadioDataVer;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] MainVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] FirmWareVer;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SerialNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] MarketNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] BatchNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ReadPassWord;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] WritePassWord;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ProductionDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SeverseDate;

        /// <summary>
        /// SeverseCause takes 176-639 and LastProgramTime 640-671. The six 16-byte fields from
        /// CustomeType to PersonHandMatter take 672-767.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 464)]
        public byte[] SeverseCause;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] LastProgramTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CustomeType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CustomeCode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DealerCode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] StorageTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SalesTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] PersonHandMatter;

        /// <summary>
        /// Sixteen low/high frequency pairs at 8 bytes each, 128 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public FreqRangInfo[] FreqRang;

        /// <summary>
        /// FreqRang has just taken 768-895. Reversed takes 896-943 and GroupNumberInfo 944-1023, so
        /// the first 1024 bytes end here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] Reversed;

        public StGroupNumberInfo GroupNumberInfo;

        /// <summary>
        /// TwoToneSystem takes 1024-1535, TwoToneContact 1536-2559 and ToneFeature 2560-4095. These
        /// sizes rest on the default-layout structs having no padding, which their field offsets
        /// show.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public StTwoToneSystem[] TwoToneSystem;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public StTwoToneContact[] TwoToneContact;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public StToneFeature[] ToneFeature;

        /// <summary>
        /// UserDefinedFreq takes 4096-4127 and Standard5Tone 4128-4191. The two 8-byte option
        /// blocks take 4192-4207, and Rvd_5ToneData 4208-4351.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public short[] UserDefinedFreq;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public StStandard5Tone[] Standard5Tone;

        public StEnc5ToneOption Enc5ToneOption;

        public StDec5ToneOption Dec5ToneOption;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 144)]
        public byte[] Rvd_5ToneData;

        /// <summary>
        /// The three 5-tone tables take 4352-4863, 4864-5375 and 5376-5887, and Parameter5Tone
        /// takes 5888-6143.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public StFrame5ToneEncodeInfo[] Frame5ToneEncodeInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public StEncode5Tone[] Encode5Tone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public StDecode5Tone[] Decode5Tone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public StParameter5Tone[] Parameter5Tone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public StAlias[] AlertToneAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public StAlertToneInfo[] AlertToneInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public StMDC1200System[] MDC1200System;

        /// <summary>
        /// MDC1200System has just taken 6528-6655. The contact aliases take 6656-10751 and the
        /// contacts 10752-11775.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StAlias[] Mdc1200ContactAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StMdc1200Contact[] Mdc1200Contact;

        /// <summary>
        /// DtmfSystem takes 11776-12543, DtmfContact 12544-13567 and AnalogBook 13568-17663.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public StDtmfSystem[] DtmfSystem;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public StDtmfContact[] DtmfContact;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public StAnalogBook[] AnalogBook;

        /// <summary>
        /// RadioInfo takes 17664-17743 and CommSetOther 17744-17855. OneTouchCallMenu follows at
        /// 17856-17999 and QuickDial at 18000-18015.
        /// </summary>
        public StCommonSet RadioInfo;

        public StCommSetOther CommSetOther;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public StOneTouchCallMenu[] OneTouchCallMenu;

        public StQuickDial QuickDial;

        /// <summary>
        /// FmChFrequency takes 100 × 4 = 400 bytes at 18016-18415, and FmCh_Reversed takes
        /// 18416-18431.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public uint[] FmChFrequency;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] FmCh_Reversed;

        /// <summary>
        /// QuickText takes 18432-21631, WorkOrder 21632-21951, RadioReceive 21952-21967, BasicDMR
        /// 21968-21983 and EmergencyInfo 21984-22015.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public StQuickText[] QuickText;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public StWorkOrder[] WorkOrder;

        public StRadioReceive RadioReceive;

        public StBasicDMR BasicDMR;

        public StEmergencyInfo EmergencyInfo;

        /// <summary>
        /// AnalogEmergency takes 22016-22271, DigitEmergency 22272-24319 and RadioID 24320-32511.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public EmergInfo_t[] AnalogEmergency;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public StDigitEmergency[] DigitEmergency;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StRadioID[] RadioID;

        /// <summary>
        /// RoamInfo takes 32512-48895, RxGroupList 48896-122623 and ScanList 122624-163583. These
        /// are the largest tables before the channels.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StRoam[] RoamInfo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StRxGroupList[] RxGroupList;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public StSCAN[] ScanList;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public StEncrypt[] Encrypt;

        /// <summary>
        /// Encrypt has just taken 163584-165631. ChanelList takes 165632-166911.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1280)]
        public byte[] ChanelList;

        /// <summary>
        /// Ten thousand channel records. The constructor below builds every one, so creating a
        /// ProgramData allocates each ChannelAlias and DtmfID array 10000 times.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
        public StChanel[] ChanelInfo;

        /// <summary>
        /// ChanelInfo has just taken 166912-806911 (10000 × 64 bytes). Zone takes 806912-942911,
        /// and the two VFO channels take 942912-943039.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
        public StZone[] Zone;

        public StChanel BandVFO_A_ChInfo;

        public StChanel BandVFO_B_ChInfo;

        /// <summary>
        /// CovertFlag takes 943040-943103, FavoriteContactList 943104-943615 and
        /// RecodeCallAndMessage 943616-962047.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] CovertFlag;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public uint[] FavoriteContactList;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18432)]
        public byte[] RecodeCallAndMessage;

        /// <summary>
        /// ToneFeatureAlias takes 962048-963071, BlueToochPairList 963072-966143, AutoRptFreq
        /// 966144-967167 and AprsPara 967168-967743. ReversedNone then fills 967744-983039.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public StAlias[] ToneFeatureAlias;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3072)]
        public byte[] BlueToochPairList;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public uint[] AutoRptFreq;

        public AprsPara_STRUCT AprsPara;

        /// <summary>
        /// Trailing 15296-byte block at the end of the image. Its size is part of the total image
        /// length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15296)]
        public byte[] ReversedNone;

        /// <summary>
        /// Parameterless struct constructor. It runs only for an explicit new ProgramData(), never
        /// for default values.
        /// </summary>
        public ProgramData()
        {
            FmCh_Reversed = null;
            // ModeInfo is built first, and TypeModeName's value at this moment sets the model
            // bytes in this image.
            ModeInfo = new ModelInfomation(1);
            RadioDataVer = new byte[16];
            MainVersion = new byte[16];
            FirmWareVer = new byte[16];
            SerialNumber = new byte[16];
            MarketNumber = new byte[16];
            BatchNumber = new byte[16];
            ReadPassWord = new byte[16];
            WritePassWord = new byte[16];
            ProductionDate = new byte[16];
            SeverseDate = new byte[16];
            SeverseCause = new byte[464];
            LastProgramTime = new byte[32];
            CustomeType = new byte[16];
            CustomeCode = new byte[16];
            DealerCode = new byte[16];
            StorageTime = new byte[16];
            SalesTime = new byte[16];
            PersonHandMatter = new byte[16];
            FreqRang = new FreqRangInfo[16];
            Reversed = new byte[48];
            GroupNumberInfo = new StGroupNumberInfo(1);
            TwoToneSystem = new StTwoToneSystem[8];
            // One counter runs every loop in this constructor and is set back to 0 before each. If
            // a reset were dropped, i would already be past that loop's bound, and its elements
            // would keep their null arrays.
            int i = 0;
            for (; i <= 7; i++)
            {
                TwoToneSystem[i] = new StTwoToneSystem(1);
            }

            TwoToneContact = new StTwoToneContact[32];
            i = 0;
            for (; i <= 31; i++)
            {
                TwoToneContact[i] = new StTwoToneContact(1);
            }

            ToneFeature = new StToneFeature[64];
            i = 0;
            for (; i <= 63; i++)
            {
                ToneFeature[i] = new StToneFeature(1);
            }

            // This zeroed array is replaced at the end by the 16 default values. Both arrays have
            // length 16, matching SizeConst.
            UserDefinedFreq = new short[16];
            Standard5Tone = new StStandard5Tone[16];
            Frame5ToneEncodeInfo = new StFrame5ToneEncodeInfo[32];
            i = 0;
            for (; i <= 31; i++)
            {
                Frame5ToneEncodeInfo[i] = new StFrame5ToneEncodeInfo(1);
            }

            Enc5ToneOption = new StEnc5ToneOption(1);
            Dec5ToneOption = new StDec5ToneOption(1);
            Rvd_5ToneData = new byte[144];
            i = 0;
            // The bound 143 covers all 144 bytes of Rvd_5ToneData, so the whole block becomes
            // 0xFF.
            for (; i <= 143; i++)
            {
                Rvd_5ToneData[i] = byte.MaxValue;
            }

            Encode5Tone = new StEncode5Tone[32];
            i = 0;
            for (; i <= 31; i++)
            {
                Encode5Tone[i] = new StEncode5Tone(1);
            }

            Decode5Tone = new StDecode5Tone[16];
            i = 0;
            for (; i <= 15; i++)
            {
                Decode5Tone[i] = new StDecode5Tone(1);
            }

            Parameter5Tone = new StParameter5Tone[16];
            i = 0;
            for (; i <= 15; i++)
            {
                Parameter5Tone[i] = new StParameter5Tone(1);
            }

            // AlertToneAlias and AlertToneInfo both have 8 entries, so one loop fills both.
            AlertToneAlias = new StAlias[8];
            AlertToneInfo = new StAlertToneInfo[8];
            i = 0;
            for (; i <= 7; i++)
            {
                AlertToneInfo[i] = new StAlertToneInfo(1);
                AlertToneAlias[i] = new StAlias(1);
            }

            MDC1200System = new StMDC1200System[4];
            i = 0;
            for (; i <= 3; i++)
            {
                MDC1200System[i] = new StMDC1200System(1);
            }

            // Each of the 256 alias slots gets its own 16-byte array. Sharing one array would make
            // all the aliases change together.
            Mdc1200ContactAlias = new StAlias[256];
            i = 0;
            for (; i <= 255; i++)
            {
                Mdc1200ContactAlias[i] = new StAlias(1);
            }

            Mdc1200Contact = new StMdc1200Contact[256];
            i = 0;
            for (; i <= 255; i++)
            {
                Mdc1200Contact[i] = new StMdc1200Contact(1);
            }

            DtmfSystem = new StDtmfSystem[8];
            i = 0;
            for (; i <= 7; i++)
            {
                DtmfSystem[i] = new StDtmfSystem(1);
            }

            DtmfContact = new StDtmfContact[32];
            i = 0;
            for (; i <= 31; i++)
            {
                DtmfContact[i] = new StDtmfContact(1);
            }

            // Each of the 128 entries runs StAnalogBook's constructor, which in turn runs the
            // dial-code constructor for CallID.
            AnalogBook = new StAnalogBook[128];
            i = 0;
            for (; i <= 127; i++)
            {
                AnalogBook[i] = new StAnalogBook(1);
            }

            RadioInfo = new StCommonSet(1);
            CommSetOther = new StCommSetOther(1);
            OneTouchCallMenu = new StOneTouchCallMenu[18];
            i = 0;
            for (; i <= 17; i++)
            {
                OneTouchCallMenu[i] = new StOneTouchCallMenu(1);
            }

            QuickDial = new StQuickDial(1);
            FmChFrequency = new uint[100];
            QuickText = new StQuickText[25];
            i = 0;
            for (; i <= 24; i++)
            {
                QuickText[i] = new StQuickText(1);
            }

            WorkOrder = new StWorkOrder[10];
            i = 0;
            for (; i <= 9; i++)
            {
                WorkOrder[i] = new StWorkOrder(1);
            }

            RadioReceive = new StRadioReceive(1);
            BasicDMR = new StBasicDMR(1);
            EmergencyInfo = new StEmergencyInfo(1);
            AnalogEmergency = new EmergInfo_t[8];
            i = 0;
            for (; i <= 7; i++)
            {
                AnalogEmergency[i] = new EmergInfo_t(1);
            }

            DigitEmergency = new StDigitEmergency[64];
            i = 0;
            for (; i <= 63; i++)
            {
                DigitEmergency[i] = new StDigitEmergency(1);
            }

            RadioID = new StRadioID[256];
            i = 0;
            for (; i <= 255; i++)
            {
                RadioID[i] = new StRadioID(1);
            }

            RoamInfo = new StRoam[256];
            i = 0;
            for (; i <= 255; i++)
            {
                RoamInfo[i] = new StRoam(1);
            }

            RxGroupList = new StRxGroupList[256];
            i = 0;
            for (; i <= 255; i++)
            {
                RxGroupList[i] = new StRxGroupList(1);
            }

            ScanList = new StSCAN[256];
            i = 0;
            for (; i <= 255; i++)
            {
                ScanList[i] = new StSCAN(1);
            }

            Encrypt = new StEncrypt[32];
            i = 0;
            for (; i <= 31; i++)
            {
                Encrypt[i] = new StEncrypt(1);
            }

            ChanelList = new byte[1280];
            // The bound 9999 is the last of the 10000 channel indexes, so every channel record
            // gets its arrays and its default alias bytes.
            ChanelInfo = new StChanel[10000];
            i = 0;
            for (; i <= 9999; i++)
            {
                ChanelInfo[i] = new StChanel(1);
            }

            // Each of the 250 zones allocates a 256-slot channel array and fills it with 0xFFFF,
            // 64000 slots in all.
            Zone = new StZone[250];
            i = 0;
            for (; i <= 249; i++)
            {
                Zone[i] = new StZone(1);
            }

            // Both VFO channels use the same constructor as the list channels, so they start with
            // the same default alias bytes and zeroed fields.
            BandVFO_A_ChInfo = new StChanel(1);
            BandVFO_B_ChInfo = new StChanel(1);
            CovertFlag = new byte[64];
            RecodeCallAndMessage = new byte[18432];
            // Only bytes 0 to 2046 are set to 0xFF. Bytes from 2047 up to 18431 stay 0.
            i = 0;
            for (; i <= 2046; i++)
            {
                RecodeCallAndMessage[i] = byte.MaxValue;
            }

            ToneFeatureAlias = new StAlias[64];
            i = 0;
            for (; i <= 63; i++)
            {
                ToneFeatureAlias[i] = new StAlias(1);
            }

            BlueToochPairList = new byte[3072];
            AutoRptFreq = new uint[256];
            // AprsPara runs its own constructor, which builds every nested path, coordinate,
            // beaconing and channel entry at its fixed count.
            AprsPara = new AprsPara_STRUCT(1);
            ReversedNone = new byte[15296];
            FavoriteContactList = new uint[128];
            // These sixteen values replace the zeros in UserDefinedFreq, index 0 holding 24000 and
            // index 15 holding 9300. Each fits the signed 2-byte range, the largest being 28000.
            var defaultUserFreq = new short[16]
            {
                24000,
                10600,
                11600,
                12700,
                14000,
                15300,
                16700,
                18300,
                20000,
                22000,
                28000,
                8100,
                9700,
                8850,
                26000,
                9300
            };
            // This assignment comes last and swaps in a new 16-element array. The zeroed array
            // allocated earlier is dropped, and the length still matches SizeConst.
            UserDefinedFreq = defaultUserFreq;
        }
    }

    /// <summary>
    /// Four bytes per entry. ProgramData allocates 16 entries but never runs a constructor, so all
    /// of them start at zero.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StStandard5Tone
    {
        /// <summary>
        /// ToneWidth is at offset 0, GroupTone at 1, RepeatTone at 2 and Reversed at 3. The 16
        /// entries take 64 bytes.
        /// </summary>
        public byte ToneWidth;

        public byte GroupTone;

        public byte RepeatTone;

        public byte Reversed;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StToneCallFormat
    {
        /// <summary>
        /// The four fields take offsets 0-3. StToneFeature holds six of these, five in SmartCall
        /// plus Momentary2Tone.
        /// </summary>
        public byte SignalingType;

        public byte CallList;

        public byte Repeat;

        public byte RepeatIntervalTime;
    }

    /// <summary>
    /// This struct has no StructLayout attribute. It is 3 bytes and sits inside StTwoToneSystem
    /// four times.
    /// </summary>
    public struct StTwoToneDecode
    {
        /// <summary>
        /// With only byte fields, default alignment is 1, so the three fields sit at offsets 0, 1
        /// and 2 with no padding.
        /// </summary>
        public byte DecodeFormat;

        public byte CallType;

        public byte Transpond;
    }

    /// <summary>
    /// The bool fields have no MarshalAs attribute, so interop marshalling treats each as a 4-byte
    /// Win32 BOOL. That makes this struct 12 bytes when marshalled, not 6.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Struct_DspFMGrid
    {
        /// <summary>
        /// Frequency takes offsets 0-3, ScanAdd 4-7 and ChAvild 8-11, each bool taking four bytes
        /// when marshalled.
        /// </summary>
        public uint Frequency;

        public bool ScanAdd;

        public bool ChAvild;
    }
}
