/*
 * Declares ResultData, an empty class with no members.
 */
using ZentaRo.Model.Spec.H1.List;

namespace ZentaRo.Model.Spec.H1.CSVMap
{
    public class ResultData
    {
    }
}
