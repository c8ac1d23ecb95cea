using CpsHelper.Abstract;
using CpsHelper.Comm;
using CpsHelper.PackEntity;

namespace CpsHelper.Spec
{
    /// <summary>
    /// Holds no state or members.
    /// </summary>
    public class HA1Cps
    {
        public HA1Cps()
        { 
        
        }

    }
}
