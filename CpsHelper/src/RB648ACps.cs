/*
 * Subclass of RB48ACps that changes only the radio type and the handshake string.
 */
namespace CpsHelper.Spec
{
    public class RB648ACps : RB48ACps
    {
        public RB648ACps()
        {
            RadioType = "RB648A";
        }

        public override string GetShakeHandStr()
        {
            return "50484f47524948";
        }
    }
}
