namespace CpsHelper.Spec.NR40.Enum;

/// <summary>
/// 读写步骤
/// </summary>
public enum GetInfoStepEnum
{
    /// <summary>
    /// Values run 0 to 7 with no gaps, in the order the steps are listed; renumbering one changes
    /// every later step.
    /// </summary>
    Handshake = 0,  // 握手
    ReadRadioInfo = 1, //读取无线电信息
    FlashDown_StartLink = 2, // 写代码开始联络
    FlashRadioTypeInfo = 3, //写无线电信息
    FlashDownLoad_EarseCommand = 4, //擦除命令
    FlashDownLoad_WriteDataFrame = 5, //写入数据帧
    FlashDownLoad_ProgramEnd = 6, // 编程结束
    FlashDownLoad_StartFlashToWork = 7, //开始执行刷入镜像
}
