/*
 * Shows a modal firmware-upgrade dialog with a serial-port picker and a specification picker.
 * Below the pickers it hosts one firmware child: H1Firmware for specs "H1" and "NR40",
 * CommonFirmware for any other non-empty spec. Port and spec choices are saved to session storage
 * and passed to whichever child reference has been captured. ShowDlg opens the dialog and must run
 * first, because it fills the port list and restores both saved values. The dialog stays open, and
 * spec changes are undone, while the matching child reports a download in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Pages.Firmware;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Shared;
public class FirmwareUpgrade : ProComponentBase
{
    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] private IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] private NavigationManager NavMan { get; set; }
    [Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Inject] private ILocalStorageService LocalStorageSer { get; set; }
    /// <summary>
    /// Two-way bound to the modal's Value. It is set true by ShowDlg and false by CancelDownLoad or
    /// by the modal through ValueChanged.
    /// </summary>
    private bool FirmWareDialog { get; set; }
     public string Com { get; set; }
     /// <summary>
     /// Live value of the spec autocomplete, holding the selected SpecModel Id. It can differ from
     /// SpecStr until SpecOnChange commits or reverts it.
     /// </summary>
     private string Spec { get; set; }
     /// <summary>
     /// Last committed spec. BuildDialogContent reads this to choose which firmware child to
     /// render.
     /// </summary>
     public string SpecStr { get; set; }
    /// <summary>
    /// Created on the first GetPortList call and kept afterwards.
    /// </summary>
    private SerialOperationStreamUtil serial;
    /// <summary>
    /// Cleared and refilled in place by GetPortList, and passed to the port select as its Items.
    /// </summary>
    private IList<VMItem> comList = new List<VMItem>();
    private List<SpecModel> SpecList = SpecData.SpecList;


    /// <summary>
    /// Filled by the reference capture when H1Firmware renders, and null until then. Null
    /// references make ComOnChange, SpecOnChange and CancelDownLoad skip that child.
    /// </summary>
    private H1Firmware h1Firmware { get; set; }

    private CommonFirmware commonFirmware { get; set; }

    /// <summary>
    /// Renders an outer div holding a PModal. The sequence numbers are fixed literals so Blazor's
    /// diff can match frames across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "text-center");
        builder.OpenComponent<PModal>(2);
        builder.AddComponentParameter(3, "Width", (StringNumber)800);
        builder.AddComponentParameter(4, "Title", T("FirmwareUpgrade"));
        builder.AddComponentParameter(5, "SaveText", "OK");
        builder.AddComponentParameter(6, "OnSave", EventCallback.Factory.Create<ModalActionEventArgs>(this, FirmWareOnSave));
        builder.AddComponentParameter(7, "OnCancel", EventCallback.Factory.Create<ModalActionEventArgs>(this, FirmWareOnCancel));
        builder.AddComponentParameter(8, "HideCancelAction", true);
        builder.AddComponentParameter(9, "Value", FirmWareDialog);
        // Keeps FirmWareDialog in step when the modal changes its own visibility.
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => FirmWareDialog = value));
        builder.AddAttribute(11, "ChildContent", (RenderFragment)BuildDialogContent);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the card with both picker rows, then at most one firmware child. When SpecStr is
    /// null or empty, no child is rendered.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder content)
    {
        content.OpenComponent<MxCard>(12);
        content.AddComponentParameter(13, "Style", "padding:0px 24px");
        content.AddAttribute(14, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCardText>(15);
            card.AddComponentParameter(16, "Style", "padding:0px 24px");
            card.AddAttribute(17, "ChildContent", (RenderFragment)(cardText =>
            {
                cardText.OpenComponent<MxContainer>(18);
                cardText.AddAttribute(19, "ChildContent", (RenderFragment)BuildRows);
                cardText.CloseComponent();
            }));
            card.CloseComponent();
        }));
        content.CloseComponent();

        if (!string.IsNullOrEmpty(SpecStr))
        {
            // Both "H1" and "NR40" use H1Firmware, so SpecStr "NR40" renders H1Firmware while "X2"
            // renders CommonFirmware.
            if (SpecStr == "H1" || SpecStr == "NR40")
            {
                content.OpenComponent<H1Firmware>(77);
                content.AddComponentReferenceCapture(78, value => h1Firmware = (H1Firmware)value);
                content.CloseComponent();
            }
            else
            {
                content.OpenComponent<CommonFirmware>(79);
                content.AddComponentReferenceCapture(80, value => commonFirmware = (CommonFirmware)value);
                content.CloseComponent();
            }
        }
    }

    /// <summary>
    /// Lays out two full-width rows, the port picker first and the spec picker below it with a top
    /// margin.
    /// </summary>
    private void BuildRows(RenderTreeBuilder rows)
    {
        rows.OpenComponent<MxRow>(20);
        rows.AddAttribute(21, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(22);
            row.AddComponentParameter(23, "Sm", (StringNumber)12);
            row.AddComponentParameter(24, "Md", (StringNumber)12);
            row.AddAttribute(25, "ChildContent", (RenderFragment)BuildPortSelect);
            row.CloseComponent();
        }));
        rows.CloseComponent();
        rows.AddMarkupContent(48, "\r\n          ");
        rows.OpenComponent<MxRow>(49);
        rows.AddComponentParameter(50, "Class", "mt-5");
        rows.AddAttribute(51, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<MxCol>(52);
            row.AddComponentParameter(53, "Sm", (StringNumber)12);
            row.AddComponentParameter(54, "Md", (StringNumber)12);
            row.AddAttribute(55, "ChildContent", (RenderFragment)BuildSpecSelect);
            row.CloseComponent();
        }));
        rows.CloseComponent();
    }

    /// <summary>
    /// Builds the port select, bound to Com, next to a refresh button. Each VMItem uses the port
    /// name as both label and value.
    /// </summary>
    private void BuildPortSelect(RenderTreeBuilder col)
    {
        col.OpenElement(26, "div");
        col.AddAttribute(27, "class", "d-flex flex-row");
        col.OpenComponent<MxSelect<VMItem, string, string>>(28);
        col.AddComponentParameter(29, "Items", comList);
        col.AddComponentParameter(30, "ItemText", new Func<VMItem, string>(u => u.Label));
        col.AddComponentParameter(31, "ItemValue", new Func<VMItem, string>(u => u.Value));
        col.AddComponentParameter(32, "Label", T("Port"));
        col.AddComponentParameter(33, "OnChange", EventCallback.Factory.Create<string>(this, ComOnChange));
        col.AddComponentParameter(34, "Outlined", true);
        col.AddComponentParameter(35, "Style", "width:200px");
        col.AddComponentParameter(36, "Value", Com);
        col.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Com = value));
        // Identifies Com as the bound field for the select's form binding.
        col.AddComponentParameter(38, "ValueExpression", (Expression<Func<string>>)(() => Com));
        col.CloseComponent();
        col.AddMarkupContent(39, "\r\n                    ");
        col.OpenComponent<MButton>(40);
        col.AddComponentParameter(41, "Icon", true);
        col.AddComponentParameter(42, "Color", "green");
        col.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
        col.AddAttribute(44, "ChildContent", (RenderFragment)(button =>
        {
            button.OpenComponent<MxIcon>(45);
            button.AddAttribute(46, "ChildContent", (RenderFragment)(icon => icon.AddContent(47, "iconfont mx-refresh")));
            button.CloseComponent();
        }));
        col.CloseComponent();
        col.CloseElement();
    }

    /// <summary>
    /// Builds the spec autocomplete, which shows each SpecModel's Name but stores its Id in Spec.
    /// That Id is what gets compared with "H1" and "NR40".
    /// </summary>
    private void BuildSpecSelect(RenderTreeBuilder col)
    {
        col.OpenElement(56, "div");
        col.AddAttribute(57, "class", "d-flex flex-row");
        col.OpenComponent<MxAutocomplete<SpecModel, string, string>>(58);
        col.AddComponentParameter(59, "Items", SpecList);
        col.AddComponentParameter(60, "Label", T("Specification"));
        col.AddComponentParameter(61, "ItemText", new Func<SpecModel, string>(r => r.Name));
        col.AddComponentParameter(62, "OnChange", EventCallback.Factory.Create<string>(this, SpecOnChange));
        col.AddComponentParameter(63, "ItemValue", new Func<SpecModel, string>(r => r.Id));
        col.AddComponentParameter(64, "Style", "width:200px");
        col.AddComponentParameter(65, "Value", Spec);
        col.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Spec = value));
        col.AddComponentParameter(67, "ValueExpression", (Expression<Func<string>>)(() => Spec));
        col.CloseComponent();
        col.AddMarkupContent(68, "\r\n                   ");
        col.OpenComponent<MButton>(69);
        col.AddComponentParameter(70, "Icon", true);
        col.AddComponentParameter(71, "Color", "light-blue");
        col.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshPort));
        col.AddAttribute(73, "ChildContent", (RenderFragment)(button =>
        {
            button.OpenComponent<MxIcon>(74);
            button.AddAttribute(75, "ChildContent", (RenderFragment)(icon => icon.AddContent(76, "iconfont mx-recognition")));
            button.CloseComponent();
        }));
        col.CloseComponent();
        col.CloseElement();
    }

    /// <summary>
    /// Opens the dialog and rebuilds the port list, then reads the saved Spec and Com back from
    /// session storage. Copying Spec into SpecStr lets the next render pick the matching child. For
    /// example, a saved "H1" renders H1Firmware.
    /// </summary>
    public async Task ShowDlg()
    {
         FirmWareDialog = true;
         GetPortList();
         Spec = await SessionStorageSer.GetItem<string>("Spec");
         Com= await SessionStorageSer.GetItem<string>("Com");
         SpecStr = Spec;
        // Re-renders through InvokeAsync, so calling ShowDlg from outside the component's render
        // context is handled.
        await InvokeAsync(StateHasChanged);
    }
    
    private void RefreshPort()
    {
        GetPortList();
    }
    /// <summary>
    /// Saves a non-empty Com, then sends it to one child. When Spec is "H1" or "NR40" and the H1
    /// reference exists, H1Firmware gets it and the method returns. Otherwise it goes to
    /// CommonFirmware if that reference exists, including when Spec is "H1" but the H1 reference is
    /// still null. An empty Spec sends it to neither child.
    /// </summary>
    public async Task ComOnChange()
    {
           if (!string.IsNullOrEmpty(Com))
           {
               await SessionStorageSer.SetItem<string>("Com", Com!);
           }
           if (!string.IsNullOrEmpty(Spec))
           {
               if (Spec == "H1" || Spec == "NR40")
               {
                   if(h1Firmware != null)
                   {
                       await h1Firmware.SetCom(Com!);
                       return;
                   }
               }
           }
           if (!string.IsNullOrEmpty(Spec))
           {
               if (commonFirmware != null)
               {
               
                   await commonFirmware.SetCom(Com!);
               }
           }
           
    }
    /// <summary>
    /// First checks whether the current child is downloading, and if so restores Spec to SpecStr
    /// and stops, which undoes the user's selection. Otherwise it commits Spec to SpecStr and
    /// session storage, then calls SetSpec on the child that matches the new Spec.
    /// </summary>
    public async Task SpecOnChange()
    {
        if (!string.IsNullOrEmpty(SpecStr))
        {
            if (commonFirmware != null)
            {
                if (SpecStr != "H1" || SpecStr != "NR40")
                {
                    if (commonFirmware.GetIsDownloading())
                    {
                        Spec = SpecStr;
                        return;
                    }
                }
            }
        }

        // The H1 check only applies when the committed spec is "H1" or "NR40" and the H1 reference
        // exists.
        if (!string.IsNullOrEmpty(SpecStr))
        {
            if (h1Firmware != null)
            {
                if (SpecStr == "H1" || SpecStr == "NR40")
                {
                    if (h1Firmware.GetIsDownloading())
                    {
                        Spec = SpecStr;
                        return;
                    }
                }
            }
        }
        // An empty Spec is not committed, so SpecStr and the stored value keep their previous
        // contents.
        if (!string.IsNullOrEmpty(Spec))
        {
               SpecStr = Spec;
               await SessionStorageSer.SetItem<string>("Spec", Spec!);
        }

        // Only a spec other than "H1" or "NR40" is sent to CommonFirmware. The block below sends
        // those two to H1Firmware.
        if (!string.IsNullOrEmpty(Spec))
        {
            if (commonFirmware != null)
            {
                if (Spec != "H1" && Spec != "NR40")
                {
                    await commonFirmware.SetSpec(Spec!);
                }
            }
        }

        if (!string.IsNullOrEmpty(Spec))
        {
            if (h1Firmware != null)
            {
                if (Spec == "H1" || Spec == "NR40")
                {
                     await h1Firmware.SetSpec(Spec!);
                }
            }
        }
    }
    /// <summary>
    /// Replaces every entry with the ports returned by SerialOperationStreamUtil.SerialCheck. If no
    /// ports are found, the select ends up empty.
    /// </summary>
    public void GetPortList()
    {
        comList.Clear();
        if (serial == null)
        {
            serial = new SerialOperationStreamUtil();
        }
        var list = SerialOperationStreamUtil.SerialCheck();
        foreach (var item in list)
        {
            comList.Add(new VMItem(item, item));
        }
    }
 
    /// <summary>
    /// OK and cancel both go through CancelDownLoad, so neither button closes the dialog while a
    /// download is running.
    /// </summary>
    private async void FirmWareOnSave()
    {
        await CancelDownLoad();
    }
    private async void FirmWareOnCancel()
    {
        await CancelDownLoad();
    }

    /// <summary>
    /// Closes the dialog only when no relevant child is downloading. The H1 check runs only for
    /// spec "H1" or "NR40". The common check runs for any non-empty Spec whenever the
    /// CommonFirmware reference exists.
    /// </summary>
    private async Task CancelDownLoad()
    {
        if (!string.IsNullOrEmpty(Spec))
        {
            if (Spec == "H1" || Spec == "NR40")
            {
                if (h1Firmware != null)
                {
                    if (h1Firmware.GetIsDownloading())
                    {
                        return;
                    }
                }
            }
        }
        
        if (!string.IsNullOrEmpty(Spec))
        {
            if (commonFirmware != null)
            {
                if (commonFirmware.GetIsDownloading())
                {
                    return;
                }
            }
        }

        // Reached when Spec is empty or neither child is downloading. The following call
        // re-renders so the modal actually hides.
        FirmWareDialog = false;
        await InvokeAsync(StateHasChanged);
    }
}
