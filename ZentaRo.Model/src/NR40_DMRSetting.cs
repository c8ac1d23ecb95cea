using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Digital radio settings. The defaults here are the values a new configuration starts from.
    /// </summary>
    public class NR40_DMRSetting
    {
        /// <summary>
        /// Nullable, unlike NumericUpDown4 to NumericUpDown6, so an unset value can be told apart
        /// from zero.
        /// </summary>
        public int? NumericUpDown1 { get; set; } = 420;

        public int? NumericUpDown2 { get; set; } = 30;

        public int? NumericUpDown3 { get; set; } = 30;

        public int NumericUpDown4 { get; set; } = 360;

        public int NumericUpDown5 { get; set; } = 2;

        /// <summary>
        /// No initializer, so it starts at 0.
        /// </summary>
        public int NumericUpDown6 { get; set; }

        // 显示发射者 API 指代
        public int? MachineID { get; set; } = null;

        /// <summary>
        /// CheckBox1, CheckBox7 and CheckBox8 default to on; the rest default to off.
        /// </summary>
        public bool CheckBox1 { get; set; } = true;

        public bool CheckBox2 { get; set; } = false;

        public bool CheckBox3 { get; set; } = false;

        public bool CheckBox4 { get; set; } = false;

        public bool CheckBox5 {  get; set; } = false;

        public bool CheckBox6 { get; set; } = false;

        public bool CheckBox7 { get; set; } = true;

        public bool CheckBox8 { get; set; } = true;//默认开启

        /// <summary>
        /// Defaults to 10 when not set.
        /// </summary>
        public int? RemoteListening { get; set; } = 10;


        //API 指代 DigitalMoniSwitch   API 注释是 数字监听状态
        public int? DigitalMoniSwitch { get; set; } = 1;

        //API 指代 DigitalMoniColorCode   API 注释是 数字监听 颜色代码
        public int? DigitalMoniColorCode { get; set; } = 1;

        //API 指代 DigitalMoniID   API 注释是 设置是监听ID
        public int? DigitalMoniID { get; set; } = 1;

        /// <summary>
        /// Text form of MachineID; both start out null.
        /// </summary>
        public string MachineIDStr { get; set; } = null;

        /// <summary>
        /// API 代码 DMR 智能时隙占用设置数字监听
        /// </summary>
        public bool DigitalMoniSoltHold { get; set; } = false;

        /// <summary>
        /// No initializer, so it starts off.
        /// </summary>
        public bool TalkAlias { get; set; }

        /// <summary>
        /// 收听别名  API 指代 RxAlias  API注释是收听别名选项
        /// </summary>
        public int? RxAlias { get; set; } = 0;

        /// <summary>
        /// 别名格式 API 指代 AliasFomat
        /// </summary>
        public int? AliasFomat { get; set; } = 0;

        /// <summary>
        /// API 代码 DataMigration_DMR.RecordDelay 数字录音
        /// </summary>
        public int? RecodeDelay { get; set; } = 0;

        /// <summary>
        ///匹配失败是否录音开关
        /// </summary>
        public bool RecodeFunc { get; set; } = false;

    }
}
