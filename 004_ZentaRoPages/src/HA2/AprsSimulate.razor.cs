using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class AprsSimulate
    {
        protected override string Key => "HA2_AnaAprs";

        private Dictionary<string, IList> Options = null;
    }
}
