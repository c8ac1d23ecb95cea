namespace ZentaRo.Model.Spec
{
    /// <summary>
    /// Key and display options. The bit numbers in the comments are the positions the radio uses
    /// for each flag, so packing must follow them.
    /// </summary>
    public class NR40_SetUI
    {
        /// <summary>
        /// 隐蔽模式 0 - 1
        /// </summary>
        public bool CovertMode { get; set; }

        /// <summary>
        /// Led灯,<0, 1> 亮灯/不亮灯
        /// </summary>
        public bool Leb { get; set; }

        /// <summary>
        /// 背景灯,<0 - 1> 背景灯状态 开/关
        /// </summary>
        public bool Backlight { get; set; }
        /// <summary>
        /// 按键锁定,<0 - 1> 关闭/打开
        /// </summary>
        public bool KeypadLock { get; set; }

        /// <summary>
        /// bit[10],<0,1> 自动锁定 关闭/开启
        /// </summary>
        public bool KeypadAutoLock { get; set; }
        /// <summary>
        /// Auto-lock delay, 60 by default. It only has effect when KeypadAutoLock is true.
        /// </summary>
        public int KeypadAutoLock_DelayedStartTime { get; set; } = 60;
        /// <summary>
        /// bit[9],<0,1> unlock智能备用
        /// </summary>
        public bool KeypadLockBackup { get; set; }

        /// <summary>
        /// bit[1],<0,1>, pf1 键使能 关闭/开启
        /// </summary>
        public bool PF1Key { get; set; }

        /// <summary>
        /// bit[2],<0,1>, pf2 键使能 关闭/开启
        /// </summary>
        public bool PF2Key { get; set; }

        /// <summary>
        /// bit[3],<0,1>, ptt 键使能 关闭/开启
        /// </summary>
        public bool PTTKey { get; set; }
        /// <summary>
        /// bit[4],<0,1>, dial 控制开关 关闭/开启
        /// </summary>
        public bool Dial { get; set; }
        /// <summary>
        /// bit[5],<0,1>, top key 按键控制开关 关闭/开启
        /// </summary>
        public bool TopKey { get; set; }
        /// <summary>
        /// bit[6],<0,1>, p1key 按键控制开关 关闭/开启
        /// </summary>
        public bool P1key { get; set; }
        /// <summary>
        /// bit[7],<0,1>, p2key 按键控制开关 关闭/开启
        /// </summary>
        public bool P2key { get; set; }

    }
}
