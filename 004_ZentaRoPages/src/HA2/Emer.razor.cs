using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class Emer
    {
        protected override string Key => "HA2_EmerData";

        private Dictionary<string, IList> Options = null;
    }
}
