/*
 * Declares an empty class whose only constructor takes no arguments and does nothing.
 */
using CpsHelper.Abstract;
using CpsHelper.Comm;

namespace CpsHelper.Spec
{
    public class HA1Cps
    {
        public HA1Cps()
        { 
        
        }

    }
}
