/*
 * Memberless marker attribute, placeable on properties, possibly more than once.
 */
namespace ZentaRo.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class NotCopyAndPasteAttribute : System.Attribute
    {
    }
}
