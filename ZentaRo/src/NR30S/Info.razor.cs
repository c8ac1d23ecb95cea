/*
 * An NR30S page built on ClassicPage over NR30S_Info, keyed "ParaInfo".
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.NR30S
{
    public partial class Info : ClassicPage<NR30S_Info>
    {
        protected override string Key => "ParaInfo";
    }
}
