/*
 * Renders a settings card for the single-worker record: a checkbox bound to IsInvert and three
 * dropdowns that pick EnterSecond, ExitSecond and InvertPreSecond. OnInitializedAsync first fills
 * the three option lists and, when the shared H1 table holds an H1_SingleWorker entry, replaces
 * Model with that entry. BuildRenderTree then emits one labelled row per setting through
 * RenderFieldRow, passing in the delegate that draws that row's control. Each control's
 * ValueChanged callback writes the new value back into Model.
 */
#pragma warning disable BL0007
using Masa.Blazor;
using Avalonia.Controls;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Services;
using ZentaRo.Model.VM;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Math = System.Math;
using Action = System.Action;
using static System.Net.Mime.MediaTypeNames;
using static System.Net.WebRequestMethods;
using System.Threading.Channels;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Emergency;

[Route("/H1/ManDown")]
public class ManDown : ProComponentBase
    
{
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] NavigationManager NavMan { get; set; }
    [Inject] ISessionStorageService SessionStorageSer { get; set; }
    [Inject] ILocalStorageService LocalStorageSer { get; set; }


    /// <summary>
    /// Default record kept when the shared table has no usable entry. Every control reads its
    /// current value from here and writes changes back here.
    /// </summary>
    public H1_SingleWorker Model = new H1_SingleWorker();

    #region Config

    /// <summary>
    /// Filled once in OnInitializedAsync. Each entry's Id equals the number shown as its Name, so a
    /// selection stores the plain number of seconds.
    /// </summary>
    private List<ComBoboxType> EnterSeconds = new List<ComBoboxType>();

    private List<ComBoboxType> ExitSeconds = new List<ComBoboxType>();

    private List<ComBoboxType> InvertPreSeconds = new List<ComBoboxType>();

   

    #endregion

    #region Layout

    /// <summary>
    /// The card's action area shows the translated text for key 13800, the same key as the first
    /// row's label. Below it, a full-width column (Md and Sm 12) stacks the four setting rows.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardActions>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("13800"))));
            card.CloseComponent();

            card.OpenComponent<MxCardText>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
            {
                text.OpenComponent<MxRow>(0);
                text.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                text.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<MxCol>(0);
                    row.AddComponentParameter(1, "Md", (StringNumber)12);
                    row.AddComponentParameter(2, "Sm", (StringNumber)12);
                    row.AddAttribute(3, "ChildContent", (RenderFragment)(col =>
                    {
                        RenderFieldRow(col, 0, "13800", RenderInvertCheckbox);
                        // Model.EnterSecond is read when the tree is built, so the box shows the
                        // value current at that render. The setter lambda and the expression point
                        // the control back at the same property.
                        RenderFieldRow(col, 1, "13801", field => RenderSecondsBox(field, EnterSeconds, Model.EnterSecond, value => Model.EnterSecond = value, () => Model.EnterSecond));
                        RenderFieldRow(col, 2, "13802", field => RenderSecondsBox(field, ExitSeconds, Model.ExitSecond, value => Model.ExitSecond = value, () => Model.ExitSecond));
                        RenderFieldRow(col, 3, "13803", field => RenderSecondsBox(field, InvertPreSeconds, Model.InvertPreSecond, value => Model.InvertPreSecond = value, () => Model.InvertPreSecond));
                    }));
                    row.CloseComponent();
                }));
                text.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// OpenRegion gives each call its own sequence-number scope. This lets the inner numbers
    /// restart at 0 even though the four rows share one parent. In the row, the label column (Md 5)
    /// and the field column (Md 7) add up to 12. At the Sm breakpoint each column spans all 12, so
    /// the label sits above its field.
    /// </summary>
    private void RenderFieldRow(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment field)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(0);
            row.AddComponentParameter(1, "Md", (StringNumber)5);
            row.AddComponentParameter(2, "Sm", (StringNumber)12);
            row.AddAttribute(3, "ChildContent", (RenderFragment)(label =>
            {
                label.OpenComponent<MxSubheader>(0);
                label.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                label.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(0, T(titleKey))));
                label.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(4);
            row.AddComponentParameter(5, "Md", (StringNumber)7);
            row.AddComponentParameter(6, "Sm", (StringNumber)12);
            row.AddAttribute(7, "ChildContent", field);
            row.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderInvertCheckbox(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", "overflow:visible");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MxCheckbox<bool>>(0);
            header.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
            header.AddComponentParameter(2, "Value", Model.IsInvert);
            // Passing this as the receiver makes the component re-render after the callback sets
            // IsInvert, so the checkbox reflects the stored value.
            header.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Model.IsInvert = value));
            header.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => Model.IsInvert));
            header.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shared by the three seconds dropdowns; they differ only in their option list and the Model
    /// property they read and write.
    /// </summary>
    private void RenderSecondsBox(RenderTreeBuilder builder, List<ComBoboxType> items, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
    {
        builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int>>(0);
        builder.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
        builder.AddComponentParameter(2, "Outlined", true);
        builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
        builder.AddComponentParameter(4, "Label", "");
        // Each option's Name goes through T before display; for these numeric names that
        // translates keys such as "5".
        builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
        // The selected option's Id is the value passed to setValue through ValueChanged.
        builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    #endregion

    #region Method

    protected override Task OnInitializedAsync()
    {


        #region Config

        // EnterSeconds holds 5 to 255, which is 251 options. A Model value below 5 or above 255
        // has no option with a matching Id.
        for (int i = 5; i <= 255; i++)
        {
            EnterSeconds.Add(new ComBoboxType()
            {
                Name = $"{i}",
                Id = i
            });
        }


        // ExitSeconds holds 0 to 255, which is 256 options.
        for (int i = 0; i <= 255; i++)
        {
            ExitSeconds.Add(new ComBoboxType()
            {
                Name = $"{i}",
                Id = i
            });
        }
        // InvertPreSeconds holds 0 to 10, which is 11 options.
        for (int i = 0; i <= (10); i++)
        {
            InvertPreSeconds.Add(new ComBoboxType()
            {
                Name = $"{i}",
                Id = i
            });
        }


        #endregion

        #region model

        H1_SingleWorker? model = null;
        // Checks that the table exists and contains the key before indexing it. If the entry is
        // not an H1_SingleWorker, the as cast yields null and the default Model stays.
        if(CpsHelper.Spec.H1Cps.H1_Table!=null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_SingleWorker)))
        {
            model= CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_SingleWorker)] as H1_SingleWorker; 
        }

        if (model != null)
        {
            // From here on, the controls read and write this table entry instead of the default
            // instance.
            this.Model = model;
        }
        #endregion

        return base.OnInitializedAsync();
    }


    /// <summary>
    /// OnClose, OnPrint and OnHelp share one shape: each awaits an already-completed task inside a
    /// try block. The catch writes the exception text through LogsUtil.Info instead of rethrowing
    /// it.
    /// </summary>
    private async Task OnClose()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception exc)
        {
            LogsUtil.Info(exc.ToString());
        }
    }

    private async Task OnPrint()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception exc)
        {
            LogsUtil.Info(exc.ToString());
        }
    }

    private async Task OnHelp()
    {
        try
        {
            await Task.CompletedTask;
        }
        catch (Exception exc)
        {
            LogsUtil.Info(exc.ToString());
        }
    }


    #endregion
}
