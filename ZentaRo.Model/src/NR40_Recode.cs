/*
 * Declares an empty class that holds no data and has no behaviour.
 */
namespace ZentaRo.Model.Spec
{
    public class NR40_Recode
    {
    }
}
