using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class Scan
    {
        protected override string Key => "HA2_ScanData";

        private Dictionary<string, IList> Options = null;
    }
}
