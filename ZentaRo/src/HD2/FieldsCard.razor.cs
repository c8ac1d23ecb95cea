using System.Reflection;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;

namespace ZentaRo.Pages.HD2
{
    /// <summary>
    /// One HD2 model object of the table (HD2_SettingData, HD2_DTMFSetting, ...) as a card of
    /// labelled inputs; each change is made on the object the table holds, which Write and Save
    /// read.
    /// </summary>
    public partial class FieldsCard<TModel> : ProComponentBase where TModel : new()
    {
        [Parameter] public string Key { get; set; }
        /// <summary>The property names to show; all ByteField ones when null.</summary>
        [Parameter] public string[] Fields { get; set; }
        [Parameter] public bool Disabled { get; set; }

        private TModel Model;
        private PropertyInfo[] Columns;

        protected override void OnParametersSet()
        {
            // Loaded again on each navigation: Read and Open replace the table's objects.
            Model = RDTP_RRCP_ReadAndWrite.hashTable[Key] is TModel model ? model : new TModel();
            Columns = ModelFields.Of(typeof(TModel), Fields);
        }
    }
}
