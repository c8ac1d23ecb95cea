/*
 * Page routed at /PR33/Info that draws, with hand-written RenderTreeBuilder code, a product image
 * card beside a read-only card showing the frequency range, machine code and firmware version of
 * Model. On every parameter set, LoadData replaces Model with a deep clone of the
 * "SYVENEX_ParaData" entry in the shared CpsHelper.Spec.SYVENEXCps.SYVENEX_Table, or with a
 * default. It then sets MachineCode and the 400–470 range from SaleArea, and syncs "SpecName" in
 * session storage, dispatching SpecChanged when the name differs. SaveConfig writes a clone of
 * Model back into the same table. When the sale area changed or the device is flagged factory new,
 * it first copies a region channel list over "SYVENEX_ChannelData", then updates SpecName and
 * reports the outcome in a snackbar.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using Newtonsoft.Json;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Avalonia.Controls;

namespace ZentaRo.Pages.PR33;

/// <summary>
/// The optional {currentStr?} segment binds to currentStr, so /PR33/Info with no segment also
/// matches and leaves it null.
/// </summary>
[Route("/PR33/Info/{currentStr?}")]
public class Info : ProComponentBase
{
    /// <summary>
    /// LoadData overwrites this on every parameter set, so a value passed in by a parent is
    /// replaced by the table copy or the default before rendering.
    /// </summary>
    [Parameter]
    public SYVENEX_Para Model { get; set; }

    [Inject] private UtilService UtilSer { get; set; }
    [Parameter]
    public string? currentStr { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// Set once in OnInitializedAsync and passed to the MImage Src in BuildImageCard.
    /// </summary>
    string ProductImage { get; set; }

    /// <summary>
    /// Ids line up with the SaleArea values tested below: 1 falls into the US/default branches and
    /// 2 into the EU branches.
    /// </summary>
    List<ComBoboxType> SaleAreaList = new List<ComBoboxType>()
    {
        new ComBoboxType(){ Name="Region_US",Id=1},
        new ComBoboxType(){ Name="Region_EU",Id=2},
    };

    /// <summary>
    /// Layout is a fluid container holding nested rows and two columns of 3 and 9 on a 12-column
    /// grid. Each nested lambda is a separate RenderFragment, so its sequence numbers only need to
    /// be unique inside that lambda.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxContainer>(0);
        builder.AddComponentParameter(1, "Fluid", true);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
        {
            container.OpenComponent<MxRow>(3);
            container.AddAttribute(4, "ChildContent", (RenderFragment)(outerRow =>
            {
                outerRow.OpenComponent<MxRow>(5);
                outerRow.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                {
                    row.OpenComponent<MxCol>(7);
                    row.AddComponentParameter(8, "Cols", (StringNumber)3);
                    // The method group is cast to RenderFragment, so BuildImageCard renders into
                    // the column's own child-content builder.
                    row.AddAttribute(9, "ChildContent", (RenderFragment)BuildImageCard);
                    row.CloseComponent();

                    row.OpenComponent<MxCol>(10);
                    row.AddComponentParameter(11, "Cols", (StringNumber)9);
                    row.AddAttribute(12, "ChildContent", (RenderFragment)BuildInfoCard);
                    row.CloseComponent();
                }));
                outerRow.CloseComponent();
            }));
            container.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Square 270×270 image (aspect ratio 1) on a grey background, inside a card with elevation 2.
    /// </summary>
    private void BuildImageCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)2);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MImage>(3);
            card.AddComponentParameter(4, "Src", ProductImage);
            card.AddComponentParameter(5, "AspectRatio", (StringNumber)1);
            card.AddComponentParameter(6, "Height", (StringNumber)270);
            card.AddComponentParameter(7, "Width", (StringNumber)270);
            card.AddComponentParameter(8, "Class", "grey lighten-2");
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Flat card (elevation 0) holding three label/value rows.
    /// </summary>
    private void BuildInfoCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(3);
            card.AddAttribute(4, "ChildContent", (RenderFragment)(cardText =>
            {
                // BuildInfoRow reuses sequence numbers 0–11 on the same builder each time.
                // Wrapping each call in its own region keeps the three rows from sharing sequence
                // numbers, which would confuse the diff.
                cardText.OpenRegion(5);
                BuildInfoRow(cardText, "FrequencyRange", BuildFrequencyRange);
                cardText.CloseRegion();

                cardText.OpenRegion(6);
                // Dense variant: empty label plus Dense. The getter and setter lambdas read Model
                // at call time, so they follow whichever object LoadData last assigned.
                BuildInfoRow(cardText, "MachineCode", value =>
                    BuildTextField(value, true, Model.MachineCode, v => Model.MachineCode = v, () => Model.MachineCode));
                cardText.CloseRegion();

                cardText.OpenRegion(7);
                BuildInfoRow(cardText, "FirmwareVersion", value =>
                    BuildTextField(value, false, Model.SoftVer, v => Model.SoftVer = v, () => Model.SoftVer));
                cardText.CloseRegion();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Label column is Md 4 with right-aligned text from T(labelKey), and the value column is Md 6,
    /// so on medium screens and up the last 2 grid columns stay empty.
    /// </summary>
    private void BuildInfoRow(RenderTreeBuilder builder, string labelKey, RenderFragment valueContent)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(2);
            row.AddComponentParameter(3, "Md", (StringNumber)4);
            row.AddAttribute(4, "ChildContent", (RenderFragment)(labelCol =>
            {
                labelCol.OpenComponent<MxSubheader>(5);
                labelCol.AddComponentParameter(6, "Style", "justify-content: flex-end;");
                labelCol.AddAttribute(7, "ChildContent", (RenderFragment)(label => label.AddContent(8, T(labelKey))));
                labelCol.CloseComponent();
            }));
            row.CloseComponent();

            row.OpenComponent<MxCol>(9);
            row.AddComponentParameter(10, "Md", (StringNumber)6);
            row.AddAttribute(11, "ChildContent", valueContent);
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders start input, an em dash, and end input as three inline subheaders. Only the start
    /// gets the extra 16px left padding.
    /// </summary>
    private void BuildFrequencyRange(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", "overflow:visible;display: inline-block;padding: 0px 5px 0px 16px;");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(start =>
            BuildFrequencyInput(start, Model.FrequencyStart, v => Model.FrequencyStart = v, () => Model.FrequencyStart)));
        builder.CloseComponent();

        builder.OpenComponent<MxSubheader>(3);
        builder.AddComponentParameter(4, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(dash => dash.AddMarkupContent(6, "—")));
        builder.CloseComponent();

        builder.OpenComponent<MxSubheader>(7);
        builder.AddComponentParameter(8, "Style", "overflow:visible;display: inline-block;padding: 0px 5px;");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(end =>
            BuildFrequencyInput(end, Model.FrequencyEnd, v => Model.FrequencyEnd = v, () => Model.FrequencyEnd)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Value, ValueChanged and ValueExpression form the same triple a two-way binding produces;
    /// ValueExpression lets form validation identify the bound field. The input is disabled, so the
    /// user cannot edit the range here.
    /// </summary>
    private void BuildFrequencyInput(RenderTreeBuilder builder, decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
    {
        builder.OpenComponent<MxInput<decimal?>>(0);
        builder.AddComponentParameter(1, "Label", "");
        builder.AddComponentParameter(2, "Type", "number");
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "SingleLine", true);
        builder.AddComponentParameter(5, "Outlined", true);
        builder.AddComponentParameter(6, "Disabled", true);
        builder.AddComponentParameter(7, "Style", "max-width:120px;");
        builder.AddComponentParameter(8, "Value", value);
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
        builder.AddComponentParameter(10, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    /// <summary>
    /// When dense is false, no Label or Dense parameter is passed and the text field keeps its
    /// defaults. Firmware version uses this path.
    /// </summary>
    private void BuildTextField(RenderTreeBuilder builder, bool dense, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        builder.OpenComponent<MxSubheader>(0);
        builder.AddComponentParameter(1, "Style", "overflow:visible");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<MxTextField<string>>(3);
            if (dense)
            {
                field.AddComponentParameter(4, "Label", "");
                field.AddComponentParameter(5, "Dense", true);
            }
            field.AddComponentParameter(6, "Disabled", true);
            field.AddComponentParameter(7, "Value", value);
            field.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            field.AddComponentParameter(9, "ValueExpression", valueExpression);
            field.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Assigned before the first render so the image card never renders with a null Src.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        ProductImage  = "img/spec/PR33.png";
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Runs on every parameter set, including a change of the currentStr segment, so moving between
    /// /PR33/Info/a and /PR33/Info/b reloads Model from the table.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await LoadData();
    }

    private async Task LoadData()
    {
        // The pattern falls to the default branch when the stored value is null or not a
        // SYVENEX_Para.
        if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_ParaData"] is SYVENEX_Para data)
        {
            // Cloning keeps edits to Model out of the table entry until SaveConfig stores a new
            // copy.
            Model = data.TryDeepClone();
            // On load, SaleArea 2 and 3 give PR633. Null and every other value give PR33. Both
            // codes show the same 400–470 range.
            if (Model.SaleArea is 2 or 3)
            {
                Model.MachineCode = "PR633";
                Model.FrequencyStart = 400;
                Model.FrequencyEnd = 470;
            }
            else
            {
                Model.MachineCode = "PR33";
                Model.FrequencyStart = 400;
                Model.FrequencyEnd = 470;
            }
        }
        else
        {
            // Default used when no valid saved entry exists: PR33 with the 400–470 range and
            // SaleArea left unset.
            Model = new SYVENEX_Para()
            {
                MachineCode = "PR33",
                FrequencyStart = 400,
                FrequencyEnd = 470,
            };
        }
        // The comparison is case-sensitive. Example: stored "PR33" with SaleArea 2 gives
        // MachineCode "PR633", which differs, so "PR633" is stored and SpecChanged is dispatched
        // once. A matching name sends no dispatch.
        var spec = await SessionStorageSer.GetItem<string>("SpecName");
        if (string.IsNullOrEmpty(spec) || !spec.Equals(Model.MachineCode))
        {
            await SessionStorageSer.SetItem("SpecName", Model.MachineCode);
            DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new(MsgType.SpecChanged) });
        }
    }

    /// <summary>
    /// Null, zero, negatives, 1 and anything above 3 give PR33; 2 and 3 give PR633. The two
    /// conditions cover every value, so one branch always runs.
    /// </summary>
    private async void SaleAreaOnChange()
    {
        if (Model.SaleArea is null or <= 1 or > 3)
        {
            Model.FrequencyStart = 400;
            Model.FrequencyEnd = 470;
            Model.MachineCode = "PR33";
        }
        else if (Model.SaleArea is 2 or 3)
        {
            Model.FrequencyStart = 400;
            Model.FrequencyEnd = 470;
            Model.MachineCode = "PR633";
        }
    }

    /// <summary>
    /// Steps run in order: take out the old entry, optionally replace channel data by region, fix
    /// MachineCode, add the new entry, update SpecName, then report.
    /// </summary>
    private async void SaveConfig()
    {
        try
        {
            //判空
            SYVENEX_Para savePara = new SYVENEX_Para();
            // savePara starts as a new object so the SaleArea comparisons below still work when no
            // entry exists. Removing the key lets the Add near the end store the new entry without
            // meeting an existing key.
            if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.ContainsKey("SYVENEX_ParaData"))
            {
                savePara = CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_ParaData"] as SYVENEX_Para;
                CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Remove("SYVENEX_ParaData");
            }
            //保存区域
            //是否是全新机
            var IsFactoryNewCps = await SessionStorageSer.GetItem<bool?>("IsFactoryNewCps");
            // With SaleArea null the switch is skipped: channel data is untouched and MachineCode
            // is saved as it stands.
            if (Model != null && Model.SaleArea.HasValue)
            {
                switch (Model.SaleArea)
                {
                    case 2: //EU版本
                    case 3: //UK版本
                        // `is true` treats a null flag as false. Example: stored area 2, Model
                        // area 2, flag null → no copy. With the flag true, the EU list is copied
                        // even though the area did not change.
                        if (!(IsFactoryNewCps is true) && savePara.SaleArea == Model.SaleArea)
                        {
                            //ignore
                        }
                        else
                        {
                            if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.ContainsKey("SYVENEX_EUChannelData"))
                            {
                                if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_EUChannelData"] is List<SYVENEX_Channel> _list)
                                {
                                    // Remove then Add replaces the channel data with a deep clone,
                                    // so later edits to it leave the EU source list unchanged.
                                    CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Remove("SYVENEX_ChannelData");
                                    CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Add("SYVENEX_ChannelData", _list.TryDeepClone());
                                }
                            }
                        }
                        Model.MachineCode = "PR633";
                        break;
                    // Reached for 1, 0, negatives and values above 3, mirroring SaleAreaOnChange.
                    default: //美版和未知类型版本都按照美版对待
                        if (!(IsFactoryNewCps is true) && savePara.SaleArea == Model.SaleArea)
                        {
                            //ignore
                        }
                        else
                        {
                            if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.ContainsKey("SYVENEX_USChannelData"))
                            {
                                if (CpsHelper.Spec.SYVENEXCps.SYVENEX_Table["SYVENEX_USChannelData"] is List<SYVENEX_Channel> _list)
                                {
                                    CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Remove("SYVENEX_ChannelData");
                                    CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Add("SYVENEX_ChannelData", _list.TryDeepClone());
                                }
                            }
                        }
                        Model.MachineCode = "PR33";
                        break;
                }
            }
            // A clone is stored so further edits on the page do not reach the saved entry.
            CpsHelper.Spec.SYVENEXCps.SYVENEX_Table.Add("SYVENEX_ParaData", Model.TryDeepClone());
            // Unlike LoadData, this dispatches SpecChanged on every save with a non-empty
            // MachineCode, even when SpecName already held it.
            if (!string.IsNullOrEmpty(Model.MachineCode))
            {
                await SessionStorageSer.SetItem("SpecName", Model.MachineCode);
                DispatchService.Dispatch(new DispatchEntry<VMMsgData>() { Entry = new(MsgType.SpecChanged) });
            }
            // The success message is shown only after all table and session-storage writes have
            // completed.
            await ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
        }
        catch (Exception e)
        {
            // The exception text goes to the Info log and the user sees the error snackbar.
            LogsUtil.Info(e.ToString());
            await ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
        }
    }

    /// <summary>
    /// Every message uses a 5000 ms snackbar with the given alert type.
    /// </summary>
    private Task ShowMsgInfo(string content, AlertTypes type)
        => PopupService.EnqueueSnackbarAsync(content, type, true, 5000);
}
