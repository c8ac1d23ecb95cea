using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class DTMFList
    {
        protected override string Key => "HA2_DTMFData";

        private Dictionary<string, IList> Options = null;
    }
}
