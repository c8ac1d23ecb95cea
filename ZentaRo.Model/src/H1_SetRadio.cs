namespace ZentaRo.Model.Spec;

/// <summary>
/// Radio-wide settings. The ranges given in the notes are not enforced here. Nullable ints start
/// null unless an initializer gives a default, for example VoxHoldTime 3 and DayNight 1.
/// </summary>
public class H1_SetRadio
{
    /// <summary>
    /// 常开中继静噪
    /// </summary>
    public int? NormallyOpen_Level { get; set; }
    /// <summary>
    /// 正常静噪
    /// </summary>
    public int? Normal_Level { get; set; }
    /// <summary>
    /// 加强静噪
    /// </summary>
    public int? Intensity_Level { get; set; }


    /// <summary>
    /// 通道号显示
    /// 1：Channel
    /// 0：Frequency
    /// </summary>
    public int? Channel_Or_Frequency { get; set; }
    /// <summary>
    /// 通话增益
    /// 0-9
    /// </summary>
    public int? Mic_Gain { get; set; }
    /// <summary>
    /// 音频开始位置
    /// 67-255
    /// </summary>
    public int? AGC_ToneUP { get; set; }
    /// <summary>
    /// 音频开始位置是否可编辑
    /// </summary>
    public bool? IsEditAGC_ToneUP { get; set; }  
    /// <summary>
    /// 音频结束位置
    /// 195-255
    /// </summary>
    public int? AGC_Noise_H { get; set; }
    /// <summary>
    /// 音频结束位置是否可编辑
    /// </summary>
    public bool? IsEditAGC_Noise_H { get; set; }
    /// <summary>
    /// 音频结束位置Str
    /// 195-255
    /// </summary>
    public string? AGC_Noise_HStr { get; set; }

    /// <summary>
    /// 射频缩减 
    /// </summary>
    public bool IsAGC { get; set; } = true;
    /// <summary>
    /// 轻触静噪
    /// </summary>
    public bool IsPowerSaving { get; set; }
    /// <summary>
    /// 轻触静噪模式
    /// </summary>
    public int? PowerSavingModel { get; set; }

    /// <summary>
    /// 设备注册开关
    /// </summary>
    public bool IsActivate { get; set; }
    /// <summary>
    /// 致盲开关
    /// </summary>
    public bool CovertMode { get; set; }
    /// <summary>
    /// 设备ID
    /// </summary>
    public int? MachineID { get; set; }
    /// <summary>
    /// 设备ID Str
    /// </summary>
    public string? MachineIDStr { get; set; }
    /// <summary>
    /// 唤醒次数
    /// </summary>
    public int? WakeUpRetrites { get; set; }
    /// <summary>
    /// 延时静噪指示灯
    /// 3-6
    /// </summary>
    public int? WaitAckDelay { get; set; }
    /// <summary>
    /// 延时启动
    ///  0--15
    /// </summary>
    public int ?DelayedStartTime = 5;
    /// <summary>
    /// 数据优化
    /// </summary>
    public bool DigitalMoniSoltHold { get; set; }
    /// <summary>
    /// 全灯光
    /// </summary>
    public bool AllIndicatorLights { get; set; }
    /// <summary>
    /// 背光亮度
    /// </summary>
    public int? BacklightBrightness { get; set; }
    /// <summary>
    /// 背光延时
    /// 0--3
    /// </summary>
    public int? Backlight { get; set; }
     
    /// <summary>
    /// 背光时间
    /// </summary>
    public int BacklightTime { get; set; }
    /// <summary>
    /// VOX
    /// </summary>
    public bool IsOpenVox { get; set; }
    /// <summary>
    /// VOX麦克风
    /// </summary>
    public bool IsMicInOpenVox { get; set; }
    /// <summary>
    /// VOX触发门限
    /// 0--7
    /// </summary>
    public int VoxLevel { get; set; } = 4;
    /// <summary>
    /// VOX延时时间
    /// 0~6
    /// </summary>
    public int? VoxHoldTime { get; set; } = 3;
    /// <summary>
    /// 按键音
    /// </summary>
    public bool KeyPressTone { get; set; }
    /// <summary>
    /// 子通道
    /// </summary>
    public bool SubChannel { get; set; }
    /// <summary>
    /// 开启GPS
    /// </summary>
    public bool IsOpen_GPS { get; set; }
    /// <summary>
    /// GPS校时
    /// </summary>
    public bool GPS_BootTest { get; set; }
    /// <summary>
    /// 温锁开关
    /// 0--关闭
    /// 1--开启
    /// </summary>
    public bool WXSwitch { get; set; }
    /// <summary>
    /// 温 锁 频 道
    /// 温锁频道：
    /// </summary>
    public int? WXChannel { get; set; }
    /// <summary>
    /// 菜单复位时间
    /// 
    /// </summary>
    public int? MenuResetTime { get; set; }
     
    /// <summary>
    /// 日期格式
    /// 0：yy-mm-dd   1：mm-dd-yy
    /// </summary>
    public int? DayFormat { get; set; } 
    /// <summary>
    /// 时间格式
    /// 1：24小时   2：12小时
    /// </summary>
    public int? TimeFormat { get; set; }
    /// <summary>
    /// A区模式锁
    /// </summary>
    public bool ChAModeLock { get; set; }
    /// <summary>
    /// B区模式锁
    /// </summary>
    public bool ChBModeLock { get; set; }
    /// <summary>
    /// 回铃音
    /// </summary>
    public bool IsTxEndTone { get; set; }
    /// <summary>
    /// 退出无超时声
    /// </summary>
    public bool AllowTxTone { get; set; }
    /// <summary>
    /// 语音模式
    /// </summary>
    public int? VoiceMode { get; set; }
    /// <summary>
    /// 无通话提示
    /// </summary>
    public bool NoCallPrompt { get; set; }
    /// <summary>
    /// 语音播报音量
    /// 1-3
    /// </summary>
    public int? Font { get; set; }
    /// <summary>
    /// 播报最后通话人
    /// </summary>
    public bool LastCallPrompt { get; set; }
    /// <summary>
    /// 播报频率
    /// </summary>
    public bool VoiceSwitch { get; set; }



    /// <summary>
    /// 显示器
    /// </summary>
    public bool IsScreenLight { get; set; }
         
    /// <summary>
    /// 短信格式
    /// </summary>
    public int? SMSFormat { get; set; }

    /// <summary>
    /// Four channel slots with no initializer. They start null.
    /// </summary>
    public int? Channel1 { get; set; }
    public int? Channel2 { get; set; }
    public int? Channel3 { get; set; }
    public int? Channel4 { get; set; }
    /// <summary>
    /// Four region slots with no initializer. They start null.
    /// </summary>
    public int? Region1 { get; set; }
    public int? Region2 { get; set; }
    public int? Region3 { get; set; }
    public int? Region4 { get; set; }
     

    /// <summary>
    /// 短信回执
    /// </summary>
    public int? SMSTips { get; set; } = 0;
    /// <summary>
    /// 呼叫提示
    /// </summary>
    public int? CallPrompt { get; set; } = 0;
    /// <summary>
    /// 消除模式
    /// </summary>
    public int? EliminationMode { get; set; } = 0;
    /// <summary>
    /// 关闭收发信令
    /// </summary>
    public int? NoSignaling { get; set; } = 0;
    /// <summary>
    /// 数模攻击模组
    /// </summary>
    public int? DigitalMoniSwitch { get; set; } = 1;
    /// <summary>
    /// A信道数模干扰识别码
    /// </summary>
    public int? DigitalMoniColorCode { get; set; } = 1;
    /// <summary>
    /// B信道数模干扰识别码
    /// </summary>
    public int? DigitalMoniID { get; set; } = 1;


     

    /// <summary>
    /// AB通道独立显示
    /// </summary>
    public bool IsDualRx { get; set; }
    /// <summary>
    /// A信道显示模式
    /// </summary>
    public int? DisplayAMode { get; set; } = 0;
    /// <summary>
    /// B信道显示模式
    /// </summary>
    public int? DisplayBMode { get; set; } = 0;
    /// <summary>
    /// 主信道
    /// </summary>
    public int? MainChannel { get; set; } = 0;
    /// <summary>
    /// 时区
    /// </summary>
    public int? TimeZone { get; set; } = 0;
    /// <summary>
    /// GPS模式
    /// </summary>
    public int? GPSMode { get; set; } = 0;
    /// <summary>
    /// 超距告警
    /// </summary>
    public int? OverRangeAlarm { get; set; } = 0;
    /// <summary>
    /// 显示屏模式
    /// </summary>
    public int? DayNight { get; set; } = 1;
    /// <summary>
    /// 关闭/自动
    /// </summary>
    public int? ShutDown_Auto { get; set; } = 0;
    /// <summary>
    /// 别名
    /// </summary>
    public string Alias { get; set; } = "我的对讲机";

    /// <summary>
    /// Both start at 0.
    /// </summary>
    public int? StepFrequency { get; set; }=0;
    public int? SinglePulse { get; set; } = 0;
    /// <summary>
    /// Each number is stored beside its display text, and nothing here keeps the two in step. In
    /// the defaults, 420 is shown as "420", while 30 is shown as "3.0", one tenth of the stored
    /// value.
    /// </summary>
    public int? NumericUpDown1 { get; set; } = 420;
    public string NumericUpDown1Str { get; set; } = "420";
    public int? NumericUpDown2 { get; set; } = 30;
    public string NumericUpDown2Str { get; set; } = "3.0";
    public int? NumericUpDown3 { get; set; } =30;
    public string NumericUpDown3Str { get; set; } = "3.0";


}
