/*
 * Reuses NR30SCps decoding and encoding under model name NR30, with its own handshake string.
 */
namespace CpsHelper.Spec
{
    public class NR30Cps : NR30SCps
    {
        public NR30Cps()
        {
            RadioType = "NR30";
            DataByteLen = 864;
        }
        public override string GetShakeHandStr()
        {
            return "50484F4752CD32";
        }
    }
}
