/*
 * Declares a public class with no fields, and its parameterless constructor does nothing.
 */
using ZentaRo.Model;
using ZentaRo.Utils;

namespace CpsHelper.Spec.H1
{
    public class H1_NewModel
    {
        public H1_NewModel()
        {
        }
        
    }
}
