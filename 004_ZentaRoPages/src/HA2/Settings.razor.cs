using System.Collections;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.HA2
{
    public partial class Settings
    {
        protected override string Key => "HA2_SettingsData";

        private Dictionary<string, IList> Options = null;
    }
}
