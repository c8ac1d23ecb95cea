/*
 * Subclass of RB48Cps that changes only the radio type and the handshake string.
 */
namespace CpsHelper.Spec
{
    public class RB648Cps : RB48Cps
    {
        public RB648Cps()
        {
            RadioType = "RB648";
        }
        public override string GetShakeHandStr()
        {
            return "50484f47525170";
        }
    }
}
