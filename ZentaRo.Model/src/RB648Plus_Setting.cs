using ZentaRo.Model.Attribute;
using ZentaRo.Model.Enum;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Holds one radio's general settings. Most values are nullable ints, so null means not set,
    /// which is different from 0. Only SquelchLevel 3, BatteryMode 2 and VoicePrompts 0 get
    /// defaults. The flags typed as bool have no unset state and start false. TimeOut 0 to 4 goes
    /// in 0.2 second steps, so 3 means 0.6 seconds.
    /// </summary>
    public class RB648Plus_Setting
    {
        /// <summary>
        /// 写频密码
        /// </summary>
        public string Password_ReadAndWrite { get; set; }

        /// <summary>
        /// 发射延时时间：0=不延迟；1=0.2秒；2=0.4秒；3=0.6秒；4=0.8秒
        /// </summary>
        public int? TimeOut { get; set; }

        /// <summary>
        /// 通道数
        /// </summary>
        public int? ChannelNum { get; set; }

        /// <summary>
        /// 振铃提示音：0=无；1=BEEP音；2=ID Message(电话簿中的ID)；3=自录音
        /// </summary>
        public int? CallTone { get; set; }

        /// <summary> 
        /// 键盘锁模式：0=禁用；1=自动；2=手动 
        /// </summary>
        public int? KeyLockMode { get; set; }

        /// <summary>
        /// 是否开启背景灯：0=关闭；1=开启
        /// </summary>
        public int? BackLight { get; set; }

        /// <summary>
        /// 省电模式
        /// </summary>
        public bool BatterySave { get; set; }

        /// <summary> 
        /// 收发提示音：0=关闭；1=开启 
        /// </summary>
        public bool Beep { get; set; }

        /// <summary> 
        /// 结束回传声：0=关闭；1=开启 
        /// </summary>
        public bool Roger { get; set; }

        /// <summary>
        /// 是否开启振动：0=关闭；1=开启
        /// </summary>
        public bool Vibration { get; set; }

        /// <summary>
        /// 扫描模式开关
        /// </summary>
        public bool Scan { get; set; }

        /// <summary>
        /// 低静噪等级
        /// </summary>
        public int? SquelchLevel { get; set; } = 3;

        /// <summary>
        /// 电池类型：0=Ni-MH；1=Li-ion；2=Alkaline AA / Other
        /// </summary>
        public int? BatteryMode { get; set; } = 2;

        /// <summary>
        /// 是否开启高低电平；同时影响发射功率选择 0-1：低电平 1-5：高低电平
        /// </summary>
        public int? VoxLevel { get; set; } = null;

        /// <summary>
        /// vox延迟时间
        /// </summary>
        public int? VoxDelayTime { get; set; } = null;

        /// <summary>
        /// 提示音是否开启：0=关闭；1=开启
        /// </summary>
        public int? VoicePrompts { get; set; } = 0;
    }
}
