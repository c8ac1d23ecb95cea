using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class FM
    {
        protected override string Key => "HA2_FMData";

        private Dictionary<string, IList> Options = null;
    }
}
