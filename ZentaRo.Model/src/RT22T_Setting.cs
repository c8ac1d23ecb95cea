/*
 * Describes a 72-byte RT22T settings block through ByteModel and ByteField attributes. Going by
 * the note on Rev1, the first two ByteField numbers are a byte offset and a length, and fields
 * that share one byte carry two more numbers placing them within it. Bytes 0 to 19 hold mostly one
 * value each, bytes 20 to 23 each pack several flags and small values, and bytes 32 to 71 are five
 * 8-byte areas ending with BTName.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
	/// <summary>
	/// The 72 matches the layout: the last field, BTName, starts at 64 and spans 8, ending at byte
	/// 72.
	/// </summary>
	[ByteModel(0, 72)]
	public class RT22T_Setting
	{
		// 0
		[ByteField(0, 1)] public int? MainChNum { get; set; }

		[ByteField(1, 1)] public bool HomeType { get; set; } = false;

		/// <summary>
		/// HomeChNum starts at 0, while the other nullable numbers here have no initializer and
		/// start as null.
		/// </summary>
		[ByteField(2, 1)] public int? HomeChNum { get; set; } = 0;

		[ByteField(3, 1)] public int? SquelchLevel { get; set; }

		[ByteField(4, 1)] public int? VoxLevel { get; set; }

		[ByteField(5, 1)] public int? VoxDelayTime { get; set; }

		[ByteField(6, 1)] public int? BatteryMode { get; set; }

		[ByteField(7, 1)] public int? BatteryDelayTime { get; set; }

		[ByteField(8, 1)] public int? WorkAloneResponseTime { get; set; }

		[ByteField(9, 1)] public int? WorkAlonePreAlertTime { get; set; }

		/// <summary>
		/// Two bytes covering offsets 10 and 11, leaving AutoShutDown to begin at 12.
		/// </summary>
		[ByteField(10, 2)] public int? Rev1 { get; set; }

		[ByteField(12, 1)] public int? AutoShutDown { get; set; }

		[ByteField(13, 3)] public byte[] Rev2 { get; set; }

		[ByteField(16, 1)] public int? TOT { get; set; }

		// 17
		[ByteField(17, 1, 4, 4, EncodingType.UTF8)]
		public int? SK1_Long { get; set; }

		/// <summary>
		/// SK1_Long and SK2_Long share byte 17, one declared at 4 with width 4 and this one at 0
		/// with width 4, so together they cover eight positions.
		/// </summary>
		[ByteField(17, 1, 0, 4, EncodingType.UTF8)]
		public int? SK2_Long { get; set; }

		[ByteField(18, 1)] public byte[] Rev3 { get; set; }

		[ByteField(19, 1)] public int? ChNum { get; set; }

		// 20
		[ByteField(20, 1, 7, 1, EncodingType.UTF8)]
		public bool KeyboardLock { get; set; }

		[ByteField(20, 1, 6, 1, EncodingType.UTF8)]
		public bool AutoKeyboardLock { get; set; }

		//BackLight
		[ByteField(20, 1, 4, 2, EncodingType.UTF8)]
		public int? BackLight { get; set; }

		/// <summary>
		/// Byte 20 is shared five ways; the declared places 7, 6, 4 (width 2), 2 (width 2) and 0
		/// (width 2) add up to eight positions.
		/// </summary>
		[ByteField(20, 1, 2, 2, EncodingType.UTF8)]
		public int? VoicePrompt { get; set; }

		[ByteField(20, 1, 0, 2, EncodingType.UTF8)]
		public bool BusyLock { get; set; }

		// 21
		[ByteField(21, 1, 7, 1, EncodingType.UTF8)]
		public bool BeepTone { get; set; }

		[ByteField(21, 1, 6, 1, EncodingType.UTF8)]
		public bool RogerBeep { get; set; }

		[ByteField(21, 1, 5, 1, EncodingType.UTF8)]
		public bool VoxSwitch { get; set; }

		/// <summary>
		/// In byte 21, BeepTone, RogerBeep and VoxSwitch take places 7, 6 and 5, and Rev5 is
		/// declared at 0 with width 5 over the rest.
		/// </summary>
		[ByteField(21, 1, 0, 5, EncodingType.UTF8)]
		public bool Rev5 { get; set; }

		// 22
		[ByteField(22, 1, 7, 1, EncodingType.UTF8)]
		public bool Rev6 { get; set; }

		// BT Switch
		[ByteField(22, 1, 6, 1, EncodingType.UTF8)]
		public bool BTSwitch { get; set; }

		//BT Mode
		[ByteField(22, 1, 5, 1, EncodingType.UTF8)]
		public int? BTMode { get; set; }

		[ByteField(22, 1, 4, 1, EncodingType.UTF8)]
		public bool CtcSwitch { get; set; }

		// 监听开关
		[ByteField(22, 1, 3, 1, EncodingType.UTF8)]
		public bool Monitor { get; set; }

		// 扫描开关
		[ByteField(22, 1, 2, 1, EncodingType.UTF8)]
		public bool ScanSwitch { get; set; }

		[ByteField(22, 1, 1, 1, EncodingType.UTF8)]
		public bool LowBatteryAlert { get; set; }

		[ByteField(22, 1, 0, 1, EncodingType.UTF8)]
		public bool Rev7 { get; set; }

		// 23
		// language
		[ByteField(23, 1, 7, 1, EncodingType.UTF8)]
		public int? Language { get; set; }

		/// <summary>
		/// Across byte 23 the declared places are 7, then 4 with width 3, then 3, then 0 with width
		/// 3, eight positions in all.
		/// </summary>
		[ByteField(23, 1, 4, 3, EncodingType.UTF8)]
		public bool Rev8 { get; set; }

		// Alarm Switch
		[ByteField(23, 1, 3, 1, EncodingType.UTF8)]
		public bool AlarmSwitch { get; set; }

		[ByteField(23, 1, 0, 3, EncodingType.UTF8)]
		public bool Rev9 { get; set; }

		// 24
		[ByteField(24, 8)] public bool Rev10 { get; set; }

		// 32
		[ByteField(32, 8)] public byte[] PowerPwd { get; set; }

		// 40
		[ByteField(40, 8)] public string ReadOrWritePwd { get; set; }

		// 48
		[ByteField(48, 8)] public byte[] PowerDisplay1 { get; set; }

		// 56
		[ByteField(56, 8)] public byte[] PowerDisplay2 { get; set; }

		//BT Name 
		[ByteField(64, 8)] public byte[] BTName { get; set; }
	}

}
