/*
 * Holds one RT24 channel in plain properties: decimal receive and transmit frequencies, plus int
 * fields for scan, bandwidth, power, busy lock, scramble and boost, with no byte-layout
 * attributes.
 */
namespace ZentaRo.Model.Spec
{
	public class RT24_Channel
	{
		public int Index;
		public decimal ReciverFre { get; set; }                         //接收频率
		public decimal LaunchFre { get; set; }                          //发射频率
		public int IsAddScan { get; set; }                              //通道加扫
		public int BandWidth { get; set; }                              //带宽
		public int ChannelPower { get; set; }                           //发射功率
		public int IsBusyLock { get; set; }                             //忙锁
		public int IsScramb { get; set; }                               //加扰
		public int IsBoostPressure { get; set; }                        //增压
	}
}
