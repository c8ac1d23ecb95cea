/*
 * Declares an RT29 channel type that has no members, so its instances carry no data.
 */
namespace ZentaRo.Model.Spec
{
    public class RT29_Channel
    {
    }
}
