using System.Collections;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using BlazorComponent;
using Mxl.Blazor;
using Mxl.Web.Global;
using ZentaRo.Utils;

namespace ZentaRo.Pages.HA2
{
    /// <summary>
    /// An HA2 page edits the entry Key of the table HA2Cps fills on Read/Open/New and reads on
    /// Write/Save (RDTP_RRCP_ReadAndWrite.hashTable), of the type HA2Cps keeps there. The page
    /// edits the table's own object, so a change reaches the table as it is made; an entry the
    /// table lacks is a new model, put in the table at once.
    /// </summary>
    public abstract class HA2Page<TModel> : ProComponentBase where TModel : class, new()
    {
        [Inject] IPopupService PopupService { get; set; }

        protected abstract string Key { get; }

        public TModel Model { get; set; }

        /// <summary>
        /// The option list of a field (untranslated; a value is the position of its option).
        /// </summary>
        protected virtual Dictionary<string, IList> Options => null;

        protected override async Task OnInitializedAsync()
        {
            Model = RDTP_RRCP_ReadAndWrite.hashTable[Key] as TModel;
            if (Model == null)
            {
                Model = new TModel();
                RDTP_RRCP_ReadAndWrite.hashTable[Key] = Model;
            }
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        protected bool SaveConfig()
        {
            try
            {
                RDTP_RRCP_ReadAndWrite.hashTable[Key] = Model;
                PopupService.EnqueueSnackbarAsync(T(Language.SaveSuccessfully), AlertTypes.Success, false, 5000);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                PopupService.EnqueueSnackbarAsync(T(Language.SaveFail), AlertTypes.Error, false, 5000);
                return false;
            }
        }
    }
}
