namespace CpsHelper.Spec.H1.Util;

/// <summary>
/// H1 flash frames: the same "0223ebf0" bootloader frames as NR40's, so the H1 name stands for
/// NR40's builder.
/// </summary>
public class FlashDownLoadUtil : CpsHelper.Spec.NR40.Util.FlashDownLoadUtil
{
}
