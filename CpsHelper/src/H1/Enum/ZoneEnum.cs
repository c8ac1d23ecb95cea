namespace CpsHelper.Spec.H1.Enum;

/// <summary>
/// The two VFO bands; their channel items take ids 0 and 1, ahead of the stored channels.
/// </summary>
public enum ZoneEnum
{
    A = 0,
    B = 1,
}
