/*
 * Pro variant that changes only the radio type and the handshake string; it inherits the 960-byte
 * layout and the RB48Pro factory file.
 */
namespace CpsHelper.Spec
{
    public class RB648ProCps : RB48ProCps
    {
        public RB648ProCps()
        {
            RadioType = "RB648Pro";
        }
        public override string GetShakeHandStr()
        {
            return "50484f47526228";
        }
    }
}
