/*
 * Declares a class in the H1 namespace that has no members.
 */
namespace ZentaRo.Model.Spec.H1
{
    public class H1_ContactInfo
    {
    }
}
