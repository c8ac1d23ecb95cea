/*
 * Holds RT29 general settings with defaults: TOT 4, TimeoutAlert 5, SquelchLevel 5, vox threshold
 * 5 and delay 2, shortcut keys 1 and 5, and the low-battery alert on.
 */
namespace ZentaRo.Model.Spec
{
	public class RT29_Settings
	{
		public int VoicePrompts { get; set; }                           //语音提示等级
		public bool IsScrambEnable { get; set; }                        //加密开关
		/// <summary>
		/// IsScrambEnable, IsVox and VoicePrompts have no initializer and start as false, false and
		/// 0.
		/// </summary>
		public bool IsVox { get; set; }                                 //声控开关
		public int TOT { get; set; } = 4;                               //发射启动时限
		public int TimeoutAlert { get; set; } = 5;                      //发射超时预警
		public int SquelchLevel { get; set; } = 5;                      //静噪等级
		public bool IsLowBattery { get; set; } = true;                  //低电池告警升高

		public int Threshold2_Vox { get; set; } = 5;                    //声控灵敏度
		public int DelayTime2_Vox { get; set; } = 2;                    //声控延时

		public int Key_FP1 { get; set; } = 1;                           //快捷键1
		public int Key_FP2 { get; set; } = 5;                           //快捷键2
	}
}
