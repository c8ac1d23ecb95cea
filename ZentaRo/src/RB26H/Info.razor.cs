/*
 * Shows RB26H info as a ClassicPage over RB26H_Info under the ParaInfo key.
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RB26H
{
    public partial class Info : ClassicPage<RB26H_Info>
    {
        protected override string Key => "ParaInfo";
    }
}
