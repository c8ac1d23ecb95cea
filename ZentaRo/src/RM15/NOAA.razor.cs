/*
 * Shows the RM15 NOAA entries from the shared RM15Cps.RM15_Table as a narrow read-only table.
 * OnInitializedAsync loads the list, or an empty one when the entry is missing, and
 * BuildRenderTree writes a header followed by one row per entry, showing a running number and
 * FreStr.
 */
using CpsHelper.Spec;
using Masa.Blazor;
using Mxl.Web.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ZentaRo.Model;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using ZentaRo.Model.VM;
using Toolbelt.Blazor.HotKeys2;
using Mxl.Web.Global;
using Mxl.Web.Components;
using BlazorDatasheet.Core.Data;

namespace ZentaRo.Pages.RM15
{
    [Route("/RM15/NOAA")]
    public class NOAA: ProComponentBase
    {
         /// <summary>
         /// Set in OnInitializedAsync and never null after that, which the render loop relies on.
         /// </summary>
         private List<RM15_NOAA> List_Model {get;set;}

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MsTable>(0);
            builder.AddComponentParameter(1, "FixedHeader", true);
            builder.AddComponentParameter(2, "Class", "cpstable1");
            builder.AddComponentParameter(3, "Style", "width:200px");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildNoaaTable);
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes every row in a plain loop, with no virtualization and no keys, so all entries are
        /// rendered at once.
        /// </summary>
        private void BuildNoaaTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "thead");
            builder.OpenElement(6, "tr");
            builder.OpenElement(7, "th");
            builder.AddContent(8, T("序号"));
            builder.CloseElement();
            builder.OpenElement(10, "th");
            builder.AddAttribute(11, "class", "text-center");
            builder.AddContent(12, T("Fre"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "tbody");
            for (int i = 0; i < List_Model.Count; i++)
            {
                var item = List_Model[i];
                builder.OpenElement(15, "tr");
                builder.OpenElement(16, "td");
                builder.AddAttribute(17, "style", "height:41px");
                // The displayed number is 1-based, so the first entry shows 1 no matter how the
                // entries are numbered in the data.
                builder.AddContent(18, i + 1);
                builder.CloseElement();
                builder.OpenElement(20, "td");
                builder.AddAttribute(21, "style", "height:41px");
                builder.AddAttribute(22, "class", "text-center");
                // Only the text form of the frequency is shown; nothing on this page edits it.
                builder.AddContent(23, item.FreStr);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        protected override Task OnInitializedAsync()
        {
            // The as-cast gives null when the entry is not a List<RM15_NOAA>, so the table then
            // shows only its header.
            var noaa= CpsHelper.Spec.RM15Cps.RM15_Table["RM15_NOAAData"] as List<RM15_NOAA>;
            if(noaa!=null)
            {
                // The list is the same instance held in RM15_Table and is not copied.
                List_Model = noaa;
            }
            else
            {
                List_Model = new List<RM15_NOAA>();
            }
            return base.OnInitializedAsync();
        }

        [Inject] private UtilService UtilSer { get; set; }

        [Inject] private AvaloniaFileService FileService { get; set; }
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
        [Inject] private NavigationManager NavMan { get; set; }

        [Inject] private ISessionStorageService SessionStorageSer { get; set; }

        [Inject] private ILocalStorageService LocalStorageSer { get; set; }




    }
}
