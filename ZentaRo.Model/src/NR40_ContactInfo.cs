/*
 * Declares an empty class with no members, so its instances carry no data.
 */
using ZentaRo.Model.Common;

namespace ZentaRo.Model.Spec
{
    public class NR40_ContactInfo
    {
    }
}
