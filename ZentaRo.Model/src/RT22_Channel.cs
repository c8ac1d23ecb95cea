/*
 * Holds one RT22 channel in plain properties with no byte-layout attributes. Receive and transmit
 * frequencies are decimals; scan, bandwidth and power are ints. Receive and transmit tone settings
 * are separate, each with a mode code, a value type, and a high and a low part kept as strings.
 */
using System;

namespace ZentaRo.Model.Spec
{
	public class RT22_Channel
	{
		public int Index;
		public decimal ReciverFre { get; set; }                         //接收频率
		public decimal LaunchFre { get; set; }                          //发射频率
		public int IsAddScan { get; set; }                              //通道加扫
		public int BandWidth { get; set; }                              //带宽
		public int ChannelPower { get; set; }                           //发射功率

		public int ReciverTypeCode { get; set; }                        //接收哒哒模式
		public int ReciverValueType { get; set; }                       //接收哒哒类型
		public string ReciverHighValue { get; set; }                    //接收哒哒值高位
		public string ReciverLowValue { get; set; }                     //接收哒哒值低位

		public int LaunchTypeCode { get; set; }                         //发射哒哒模式
		public int LaunchValueType { get; set; }                        //发射哒哒类型
		public string LaunchHighValue { get; set; }                     //发射哒哒值高位
		public string LaunchLowValue { get; set; }                      //发射哒哒值低位
	}
}
