/*
 * Holds RT22 general settings with defaults applied on construction: TOT and SquelchLevel 4, vox
 * threshold 5, vox delay 2, and the low-battery and beep flags on.
 */
namespace ZentaRo.Model.Spec
{
	public class RT22_Settings
	{
		public int VoicePrompts { get; set; }                           //语音提示等级
		public int TOT { get; set; } = 4;                               //发射启动时限
		public int SquelchLevel { get; set; } = 4;                      //静噪等级
		public bool IsLowBattery { get; set; } = true;                  //低电池告警升高
		public bool IsBeep { get; set; } = true;                        //按键音
		/// <summary>
		/// IsVox, VoicePrompts and Key_FP2 have no initializer, so they start as false and 0.
		/// </summary>
		public bool IsVox { get; set; }                                 //声控开关

		public int Key_FP2 { get; set; }                                //快捷键2
		public int Threshold2_Vox { get; set; } = 5;                    //声控灵敏度
		public int DelayTime2_Vox { get; set; } = 2;                    //声控延时
	}
}
