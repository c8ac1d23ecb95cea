/*
 * Reuses NR30SCps under model name NR630S, which decodes only 16 channels and gets SaleArea 1.
 */
namespace CpsHelper.Spec
{
    public class NR630SCps: NR30SCps
    {
        public NR630SCps()
        {
            RadioType = "NR630S";
            DataByteLen = 864;
        }
        public override string GetShakeHandStr()
        {
            return "50484f4752a3b3";
        }
    }
}
