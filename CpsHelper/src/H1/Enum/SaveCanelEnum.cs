namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// H1保存和关闭
/// </summary>
public enum SaveCanelEnum
{
    /// <summary>
    /// Save is 0 and cancel is 1.
    /// </summary>
    E_Save = 0x00,
    E_Canel = 0x01,
}
