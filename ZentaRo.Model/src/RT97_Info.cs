/*
 * Describes the frequency bands for the RT97 and RT97P. FreqType and FreqTypeValue both default to
 * 4, the Id of the first FreqList entry, 450 to 520.
 */
using ZentaRo.Model.Common;
using System.Collections.Generic;

namespace ZentaRo.Model.Spec
{
    public class RT97_Info
    {
        public int? FreqType { get; set; } = 4;       //频段类型 -> 4：450M-520M

        public string MachineCode { get; set; } = "RT97";

        /// <summary>
        /// Entries are not in Id order: 4, 5, 3, then 1.
        /// </summary>
        public List<FrequencyRange> FreqList = new()
        {
            new FrequencyRange()
            {
				Id = 4,
				Name = "450M-520M",
				Min = 450,
				Max = 520
            },
            new FrequencyRange()
            {
                Id = 5,
                Name = "350M-390M",
                Min = 350,
                Max = 390
            },
            new FrequencyRange()
            {
                Id = 3,
                Name = "136M-174M",
                Min = 136,
                Max = 174
            },
            new FrequencyRange()
            {
                Id = 1,
                Name = "400M-520M",
                Min = 400,
                Max = 520
            }

		};

        /// <summary>
        /// RT97P_FreqList numbers its own Ids from 0. Its Id 1 is 400 to 470, while Id 1 in
        /// FreqList is 400 to 520, so an Id has meaning only within its own list.
        /// </summary>
        public List<FrequencyRange> RT97P_FreqList = new()
        {
			new FrequencyRange()
            {
				Id = 0,
				Name = "136M-174M",
				Min = 136,
				Max = 174
			},
			new FrequencyRange()
            {
				Id = 1,
				Name = "400M-470M",
				Min = 400,
				Max = 470
			},
		};

		public int? FreqTypeValue { get; set; } = 4; //自定义频率高/低 频段
    }
}
