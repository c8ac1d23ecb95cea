/*
 * Parameterless marker attribute, allowed once per class and not inherited by subclasses.
 */
namespace OneOf;

[System.AttributeUsage(
    System.AttributeTargets.Class,
    Inherited = false,
    AllowMultiple = false
)]
internal sealed class GenerateOneOfAttribute : System.Attribute
{
    public GenerateOneOfAttribute() { }
}
