/*
 * Carries the RT29 ModelType, which defaults to 1, and an optional start and end frequency that
 * stay null until set.
 */
namespace ZentaRo.Model.Spec
{
	public class RT29_Para
	{
		public int? ModelType { get; set; } = 1;                                //多段式
		public decimal? FrequencyStart { get; set; }                            //锁定收发频率起始频率
		public decimal? FrequencyEnd { get; set; }                              //锁定收发频率结束频率
	}
}
