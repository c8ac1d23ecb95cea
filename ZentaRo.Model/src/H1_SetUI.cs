using ZentaRo.Model.VM;

namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// HA1G_SetRadio
    /// 是否可用：是  
    /// 数据库： GCPlus5/GC66PLUS_SETRADIO
    /// </summary>
    public class H1_SetUI
    {
        /// <summary>
        /// 指示灯开关
        /// </summary>
        public bool Leb { get; set; }
        /// <summary>
        /// 小键盘自动锁
        /// </summary>
        public bool KeypadAutoLock { get; set; }

        /// <summary>
        /// 小键盘自动锁延时触发时间
        /// ,单位：秒,取值范围：5～99
        /// </summary>
        public int KeypadAutoLock_DelayedStartTime { get; set; } = 60;

        /// <summary>
        /// 小键盘锁定时，是否锁定Back按键
        /// </summary>
        public bool KeypadLockBackup { get; set; }

    }
}
