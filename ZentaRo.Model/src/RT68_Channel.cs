/*
 * Holds one RT68 channel row: numeric and tone values, most with a companion property carrying a
 * Str suffix, plus a sheet index, a string Index, a status flag and an IsEdit flag. Power, scan,
 * bandwidth, busy lock, scramble, companding and the spec code all default to 1. RT668_Channel
 * changes only the power default, to 0.
 */
using ZentaRo.Model.Attribute;
using ZentaRo.Model.Common;
using System;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
	public class RT68_Channel
	{
		public int? ChannelSheetIndex { get; set; }
		public string Index { get; set; }
		public bool Status { get; set; }
		public int? ChNum { get; set; }

		public double? ReciverFre { get; set; }
		public string ReciverFreStr { get; set; }
		public string ReciverValueIndex { get; set; }
		public string ReciverValueIndexStr { get; set; }

		public double? LaunchFre { get; set; }
		public string LaunchFreStr { get; set; }
		public string LaunchValueIndex { get; set; }
		public string LaunchValueIndexStr { get; set; }

		public int? ChannelPower { get; set; } = 1;
		public string ChannelPowerStr { get; set; }

		public int? ScanAdd { get; set; } = 1;
		public string ScanAddStr { get; set; }

		public int? BandWidth { get; set; } = 1;
		public string BandWidthStr { get; set; }

		public int? BusyLock { get; set; } = 1;
		public string BusyLockStr { get; set; }

		public int? Scramble { get; set; } = 1;
		public string ScrambleStr { get; set; }

		public int? Companding { get; set; } = 1;
		public string CompandingStr { get; set; }
		public int? SpecCode { get; set; } = 1;
		public string SpecCodeStr { get; set; }
		public bool IsEdit { get; set; }
	}
}
