/*
 * Page component for the RT81S whose HD2_Para model is kept in a shared static hashtable under
 * "HD2_ParaData". LoadData takes the stored instance, or a new one when nothing usable is stored,
 * and then forces the RT81S machine code and a single 400–470 receive range. SaveConfig writes the
 * current Model back under that key and reports the outcome through a snackbar.
 */
using Avalonia.Controls;
using BlazorComponent;
using BlazorDatasheet;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model;
using ZentaRo.Model.Common;
using ZentaRo.Model.Enum;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Security.Cryptography;
using System.Security.Policy;

namespace ZentaRo.Pages.RT81S
{
    [Route("/RT81S/Info/{currentStr?}")]
    public partial class Info : ProComponentBase
    {
        [Parameter]
        public string currentStr { get; set; }

        string ProductImage { get; set; }

        [Inject] UtilService UtilSer { get; set; }

        [Inject] AvaloniaFileService FileService { get; set; }

        [Inject]
        IPopupService PopupService { get; set; }

        [Inject] Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }

        [Parameter]
        public HD2_Para Model { get; set; }

        public HD2_Setting SettingsModel { get; set; }

        public bool IsDisabled { get; set; } = true;



        public int? Region { get; set; }

        protected override async Task OnInitializedAsync()
        {

            ProductImage = $"img/spec/RT81S.png";

            LoadData();

            await base.OnInitializedAsync();
        }
        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter update, so a Model passed in as a parameter is replaced by
            // the stored one.
            LoadData();
        }
        void LoadData()
        {
            var v = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable["HD2_ParaData"] as HD2_Para;
            // The as cast yields null both when the entry is missing and when it holds another
            // type; either case falls back to a fresh HD2_Para.
            if (v != null)
            {
                this.Model = v;
            }
            else
            {
                this.Model = new HD2_Para();
            }

            // These assignments write into the stored object itself, because Model references it
            // when it was found.
            this.Model.MachineCodeStr = "RT81S";
            this.Model.FrequencyStart = 400;
            this.Model.FrequencyEnd = 470;

            this.Model.FreqRangs = new List<FrequencyRange>() { new FrequencyRange() { Min = 400, MinStr = "400", Max = 470, MaxStr = "470", IsRX = true} };
        }
        bool SaveConfig()
        {
            try
            {
                // Removing first keeps Add from failing because the key already exists.
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Remove("HD2_ParaData");
                CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.Add("HD2_ParaData", this.Model);
                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }
        Task ShowMsgInfo(string content, AlertTypes type)
        {
            // The snackbar stays visible for 5000 milliseconds.
            return PopupService.EnqueueSnackbarAsync(content, type, true, 5000);
        }
    }
}
