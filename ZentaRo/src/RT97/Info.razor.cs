/*
 * Reuses the generic classic page for RT97_Info, supplying only the key "ParaInfo".
 */
using ZentaRo.Model.Spec;
using ZentaRo.Pages.Classic;

namespace ZentaRo.Pages.RT97
{
    public partial class Info : ClassicPage<RT97_Info>
    {
        protected override string Key => "ParaInfo";
    }
}
