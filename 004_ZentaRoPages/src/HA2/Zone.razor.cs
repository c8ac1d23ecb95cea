using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class Zone
    {
        protected override string Key => "HA2_ZoneData";

        private Dictionary<string, IList> Options = null;
    }
}
