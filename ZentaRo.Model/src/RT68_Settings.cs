/*
 * Holds RT68 general settings with defaults set at construction. Among them are SquelchLevel 5,
 * TOT 6, VoicePrompts 2, vox level and delay 0, scan mode 0, and battery save and beep on.
 * RT668_Settings inherits all of them unchanged.
 */
namespace ZentaRo.Model.Spec
{
	public class RT68_Settings
    {
		public string ReadOrWritePwd { get; set; } = "FFFFFF";       //开机密码/编程密码

		public string ModifyPassword { get; set; } = "";                 //功能菜单密码

		public int? SquelchLevel { get; set; } = 5;                      //静噪等级

		public int? ScanMode { get; set; } = 0;                          //扫描模式

		public int? TOT { get; set; } = 6;                               //发射启动时限

		public int? VoicePrompts { get; set; } = 2;                      //语音提示等级

		public int? VoxLevel { get; set; } = 0;                          //声控等级

		public bool BatterySave { get; set; } = true;                    //节电开关
																		
		public int? VoxDelayTime { get; set; } = 0;                      //声控延时

		public bool IsBeep { get; set; } = true;                         //提示音

	}
}
