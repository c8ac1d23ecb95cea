using System.Collections;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using BlazorComponent;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Utils;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using CpsHelper.Spec.HA2.Model;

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

        /// <summary>
        /// The channels a zone or scan list can hold, by number and name: each memory channel that
        /// Write writes (on, and numbered below the memory count, above which VFO channels are).
        /// </summary>
        protected static List<AreaChannelType> Channels()
        {
            var memories = new HA2DataModel.ChannelData().ChList.Length;
            return (RDTP_RRCP_ReadAndWrite.hashTable["HA2_ChannelData"] as List<HA2_Channel>)?
                .Where(c => c.ChannelStatus && c.ChNum < memories)
                .Select(c => new AreaChannelType { Id = c.ChNum, Name = $"{c.ChNum} {c.ChannelSheetName}" }).ToList() ?? new();
        }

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
