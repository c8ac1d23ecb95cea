using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class RadioAlias
    {
        protected override string Key => "HA2_RadioAliasData";

        private Dictionary<string, IList> Options = null;
    }
}
