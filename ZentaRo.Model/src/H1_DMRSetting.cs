/*
 * Holds DMR options as plain properties with no behaviour. A new object starts with CheckBox1,
 * CheckBox7 and CheckBox8 true and the other flags false, NumericUpDown4 at 360, NumericUpDown5 at
 * 2 and RemoteListening at 10.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_DMRSetting
    {
        /// <summary>
        /// Has no initializer, so it starts at 0, unlike NumericUpDown4 and NumericUpDown5.
        /// </summary>
        public int NumericUpDown6 { get; set; }
        public bool CheckBox2 { get; set; }
        public bool CheckBox3 { get; set; }
        public bool CheckBox4 { get; set; }
        public bool CheckBox5 { get; set; }
        public bool CheckBox6 { get; set; }
        public int NumericUpDown4 { get; set; } = 360;
        public int NumericUpDown5 { get; set; } = 2;
        public bool CheckBox1 { get; set; } = true;
        public bool CheckBox7 { get; set; } = true;
        public bool CheckBox8 { get; set; } = true;
        public int? RemoteListening { get; set; } = 10;
    }
}
