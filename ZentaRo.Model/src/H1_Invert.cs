/*
 * Declares an empty settings class in this namespace.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_Invert
    {
    }
}
