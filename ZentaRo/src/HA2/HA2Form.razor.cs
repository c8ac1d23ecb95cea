using System.Collections;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;

namespace ZentaRo.Pages.HA2
{
    public partial class HA2Form : ProComponentBase
    {
        [Parameter] public object Model { get; set; }

        /// <summary>
        /// The option list of a field (untranslated; a value is the position of its option).
        /// </summary>
        [Parameter] public Dictionary<string, IList> Options { get; set; }

        [Parameter] public EventCallback OnSave { get; set; }

        private List<PropertyInfo> Fields => HA2Fields.Of(Model.GetType());

        private List<string> Texts(PropertyInfo p) =>
            Options != null && Options.TryGetValue(p.Name, out var list) ? list.Cast<object>().Select(o => T(o.ToString())).ToList() : null;
    }
}
