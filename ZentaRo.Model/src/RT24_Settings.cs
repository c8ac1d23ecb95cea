/*
 * Holds RT24 general settings with construction-time defaults: TOT 6 (where RT22_Settings uses 4),
 * SquelchLevel 4, vox threshold 5, vox delay 2, and the low-battery, beep and special-signaling
 * flags on.
 */
namespace ZentaRo.Model.Spec
{
	public class RT24_Settings
	{
		public int VoicePrompts { get; set; }                           //语音提示等级
		public int TOT { get; set; } = 6;                               //发射启动时限
		public int SquelchLevel { get; set; } = 4;                      //静噪等级
		public bool IsLowBattery { get; set; } = true;                  //低电池告警升高
		public int ScanMode { get; set; }                               //扫描模式
		public bool IsBeep { get; set; } = true;                        //按键音
		public bool IsSpecialSignaling { get; set; } = true;            //专属信令

		public int Threshold2_Vox { get; set; } = 5;                    //声控灵敏度
		public int DelayTime2_Vox { get; set; } = 2;                    //声控延时
	}
}
