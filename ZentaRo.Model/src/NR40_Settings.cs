/*
 * Declares an empty settings type with no properties, fields or behaviour.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_Settings
    {
    }
}
