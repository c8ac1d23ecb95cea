/*
 * Reuses NR30SCps under model name NR630, which decodes only 16 channels and uses byte 77 for
 * FreqType.
 */
namespace CpsHelper.Spec
{
    public class NR630Cps : NR30SCps
    {
        public NR630Cps()
        {
            RadioType = "NR630";
            DataByteLen = 864;
        }
        public override string GetShakeHandStr()
        {
            return "50484f47522839";
        }
    }
}
