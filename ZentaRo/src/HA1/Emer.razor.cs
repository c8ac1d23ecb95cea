/*
 * Renders a Blazor page at /HA1/Emer as one card holding a labeled row for each key in RowKeys, in
 * array order. BuildRenderTree walks the keys and hands each one to BuildRow inside its own render
 * region. Each row shows the text from T(key) in a right-aligned subheader, next to an empty flex
 * container. OnInitializedAsync only supplies a default Model when the parent passes none.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model;
using CpsHelper;
using Avalonia.Controls;
using Mxl.Web.Global;
using BlazorComponent;
using System.Dynamic;
using BlazorDatasheet.Core.Data;

namespace ZentaRo.Pages.HA1 {
    [Route("/HA1/Emer")]
    public class Emer : ProComponentBase 
    {
        #region 参数
        /// <summary>
        /// When the parent sets no value, OnInitializedAsync replaces null with a new HA1_EmerList,
        /// so Model is non-null once initialization has run.
        /// </summary>
        [Parameter]
        public HA1_EmerList Model { get; set; }

        #endregion
        
        #region 实例化区
       
        [Inject]
        private UtilService UtilSer { get; set; }
        
        [Inject]
        private AvaloniaFileService FileService { get; set; }
        
        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }
        
        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }
        
        [Inject]
        private NavigationManager NavMan { get; set; }
        
        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }
        
        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }
        #endregion

        #region 页面加载
        protected override Task OnInitializedAsync()
        {
            // This check runs only when Model is null, so a parent-supplied instance is kept as
            // is.
            if (Model == null) { 
                Model = new HA1_EmerList();
            }
            return base.OnInitializedAsync();
        }
        #endregion

        #region 页面渲染
        /// <summary>
        /// The order of these ten keys fixes the top-to-bottom order of the rows, and each key is
        /// also the input to the label text.
        /// </summary>
        private static readonly string[] RowKeys =
        {
            "EmerSheetName",
            "AlarmMode",
            "AlarmType",
            "AlarmRevertCh",
            "AlarmToneMode",
            "LocalAlarmTone",
            "AlarmCycle",
            "AlarmDuration",
            "ReciveInterval",
            "MICTime"
        };

        /// <summary>
        /// The sequence numbers are constants rather than counters, so Blazor's diffing can match
        /// frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<MxCardText>(2);
                cardBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    foreach (var key in RowKeys)
                    {
                        // Each iteration opens its own region, so BuildRow's sequence numbers 0 to
                        // 13 start over for every row and never clash with the loop's number 4 or
                        // with other rows.
                        textBuilder.OpenRegion(4);
                        BuildRow(textBuilder, key);
                        textBuilder.CloseRegion();
                    }
                }));
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildRow(RenderTreeBuilder builder, string key)
        {
            builder.OpenComponent<MxRow>(0);
            builder.AddAttribute(1, "Dense", true);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<MxCol>(3);
                // On medium screens the label column spans 4 grid columns and the value column
                // spans 6.
                rowBuilder.AddAttribute(4, "Md", (StringNumber)4);
                rowBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenComponent<MxSubheader>(6);
                    // flex-end pushes the label against the value column on its right.
                    colBuilder.AddAttribute(7, "Style", "justify-content: flex-end;");
                    colBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        // The label is the result of T applied to the row key, not the raw key.
                        headerBuilder.AddContent(9, T(key));
                    }));
                    colBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();

                rowBuilder.OpenComponent<MxCol>(10);
                rowBuilder.AddAttribute(11, "Md", (StringNumber)6);
                rowBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    // Each row's value area is this static, empty flex div, with the same markup
                    // for every key.
                    colBuilder.AddMarkupContent(13, "<div style=\"display:flex\"></div>");
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion

    }
}
