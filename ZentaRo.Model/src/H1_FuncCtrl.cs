/*
 * Holds one flag, IsNarrowBand, which is false on a new object.
 */
namespace ZentaRo.Model.Spec
{
    public class H1_FuncCtrl
    {
        public bool IsNarrowBand { get; set; }
    }
}
