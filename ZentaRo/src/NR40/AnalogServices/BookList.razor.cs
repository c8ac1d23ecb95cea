/*
 * Code-behind for the Blazor page routed at /NR40/BookList. When the page initializes, it builds a
 * BlazorDatasheet sheet with nine rows and two columns, and gives both columns headings and
 * widths. It also declares handlers for the list buttons (add, insert, delete, up, down) and for
 * the bottom buttons (close, print, help). Each handler catches any exception in its body and logs
 * it rather than letting it propagate.
 */
using System;
using System.Threading.Tasks;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using BlazorDatasheet;
using BlazorDatasheet.Core.Data;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web;
using Mxl.Web.Services;


namespace ZentaRo.Pages.NR40.AnalogServices
{
    [Route("/NR40/BookList")]
    public partial class BookList : ProComponentBase
    {
        #region 服务注入
        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        #region storageService
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        #endregion
        #endregion

        #region 通用变量

        /// <summary>
        /// With IsDarkMode at its default of false this yields "default"; setting IsDarkMode to
        /// true switches it to "dark".
        /// </summary>
        private string Theme => IsDarkMode ? "dark" : "default";

        private bool IsDarkMode { get; set; } = false;
        #endregion


        #region datasheet
        /// <summary>
        /// Stays null until OnInitializedAsync assigns the configured sheet.
        /// </summary>
        Sheet Sheet = null;
        private Datasheet _datasheet;
        #endregion
        protected override Task OnInitializedAsync()
        {
            // Arguments are rows then columns, so column indexes 0 and 1 below are the only two
            // columns.
            Sheet = new Sheet(9, 2);
            // Batching groups the heading and width changes so they are applied together when
            // EndBatchUpdates runs, not one change at a time.
            Sheet.BatchUpdates();
            // block history events
            Sheet.Commands.PauseHistory();
            // set column headings

            Sheet.Columns.SetHeadings(0, 0, T("12205"));
            Sheet.Columns.SetHeadings(1, 1, T("12203"));


            // Both columns get the same width of 100.
            Sheet.Columns.SetWidth(0, 0, 100);
            Sheet.Columns.SetWidth(1, 1, 100);

            Sheet.EndBatchUpdates();
            // History resumes only after the batch has ended, so the setup is never recorded as an
            // undoable step.
            Sheet.Commands.ResumeHistory();
            return base.OnInitializedAsync();
        }
        #region c5红色按钮
        private async Task OnAdd()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                // The exception text is only logged through LogsUtil.Info and not rethrown, so the
                // task returned to the caller completes normally; every handler below follows this
                // pattern.
                LogsUtil.Info(e.ToString());
            }
        }
        #region add
        private async Task OnInsert()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }

        }
        #endregion

        #region del
        private async Task OnDel()
        {
            try
            {
               
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }

        }
        #endregion

        #region 上移
        private async Task OnUp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        #endregion

        #region 下移
        private async Task OnDown()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        #endregion
        #endregion
        #region 底部按钮
        private async Task OnClose()
        {
            try
            {
               
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }
        }
        private async Task OnPrint()
        {
            try
            {
               
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }

        }
        #endregion


        private async Task OnHelp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception e)
            {
                LogsUtil.Info(e.ToString());
            }

        }
    }
}
