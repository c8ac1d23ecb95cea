/*
 * Describes the RT68 frequency setup. FreqType 1 matches the Id of the single FreqList entry, 400
 * to 470. RT668_Info reuses this class: the base constructor sets MachineCode to RT68, then the
 * derived one overwrites it with RT668.
 */
using System.Collections.Generic;
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
	public class RT68_Info
	{
		public int? FreqType { get; set; } = 1;       //频段类型 -> 1：400M-470M

		public string MachineCode { get; set; }

		public List<FrequencyRange> FreqList = new()
		{
			new FrequencyRange() { Id = 1, Name = "400M-470M", Min = 400, Max = 470 }
		};

		public int? FreqTypeValue { get; set; } = 1; //自定义频率高/低 频段

		public RT68_Info()
		{
			MachineCode = "RT68";
		}
	}

	public class RT668_Info : RT68_Info
	{
		public RT668_Info()
		{
			MachineCode = "RT668";
		}

	}
}
