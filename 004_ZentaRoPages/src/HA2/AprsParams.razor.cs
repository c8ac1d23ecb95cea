using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class AprsParams
    {
        protected override string Key => "HA2_AprsParams";

        private Dictionary<string, IList> Options = null;
    }
}
