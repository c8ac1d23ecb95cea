/*
 * Renders a persistent 400-wide modal with an autocomplete over SpecList. ShowDlg opens it, OnSave
 * confirms it and OnCancel dismisses it. The chosen Id is kept in Spec and the open state in
 * dialog, and both are bound two-way, so user edits are already written back when the save handler
 * runs. On save, a found spec with IsSupportNewCps set initialises CPS data, fills session
 * storage, navigates and dispatches a ChgRadio message, while any other found spec gets an error
 * snackbar. HandleOK then always closes the dialog and stores Spec, plus the spec's flags when it
 * is found, in session storage.
 */
using System.Linq.Expressions;
using BlazorComponent;
using CpsHelper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Masa.Blazor.Presets;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Core;
using ZentaRo.Model;
using ZentaRo.Model.VM;
using ZentaRo.Services;

namespace ZentaRo.Shared;

public class SelectSpec : ProComponentBase
{

    [Inject] private UtilService UtilSer { get; set; }
    [Inject] private AvaloniaFileService FileService { get; set; }
    [Inject] private IPopupService PopupService { get; set; }
    [Inject] IDispatchService<VMMsgData> DispatchService { get; set; }
    [Inject] NavigationManager NavMan { get; set; }
    [Inject] ISessionStorageService SessionStorageSer { get; set; }
    [Inject] ILocalStorageService LocalStorageSer { get; set; }

    private List<SpecModel> SpecList = SpecData.SpecList;
    /// <summary>
    /// Read by the modal's Value parameter, so setting it to true and re-rendering is what opens
    /// the dialog.
    /// </summary>
    public bool dialog { get; set; }
    /// <summary>
    /// Holds the Id of the selected SpecModel, not its Name, because the autocomplete's ItemValue
    /// maps items to Id.
    /// </summary>
    private string Spec { get; set; }

    /// <summary>
    /// The root is an end-justified row whose only content is the modal.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Justify", (StringEnum<JustifyTypes>)JustifyTypes.End);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderModal);
        builder.CloseComponent();
    }

    private void RenderModal(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PModal>(0);
        builder.AddComponentParameter(1, "Title", T("SelectSpecification"));
        builder.AddComponentParameter(2, "Persistent", true);
        builder.AddComponentParameter(3, "OnSave",
            EventCallback.Factory.Create<ModalActionEventArgs>(this, new Func<Task>(OnSave)));
        builder.AddComponentParameter(4, "CancelText", T("Cancel"));
        builder.AddComponentParameter(5, "SaveText", T("OK"));
        builder.AddComponentParameter(6, "OnCancel",
            EventCallback.Factory.Create<ModalActionEventArgs>(this, new Action(OnCancel)));
        builder.AddComponentParameter(7, "MaxWidth", (StringNumber)400);
        // Value plus ValueChanged bind dialog two-way, so when the modal closes itself the flag is
        // cleared too and a later render does not reopen it.
        builder.AddComponentParameter(8, "Value", dialog);
        builder.AddComponentParameter(9, "ValueChanged",
            EventCallback.Factory.Create<bool>(this, (bool value) => { dialog = value; }));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MxCard>(0);
            card.AddComponentParameter(1, "Elevation", (StringNumber)0);
            card.AddAttribute(2, "ChildContent", (RenderFragment)(cardText =>
            {
                cardText.OpenComponent<MxCardText>(0);
                cardText.AddAttribute(1, "ChildContent", (RenderFragment)(container =>
                {
                    container.OpenComponent<MxContainer>(0);
                    container.AddAttribute(1, "ChildContent", (RenderFragment)RenderSpecRow);
                    container.CloseComponent();
                }));
                cardText.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderSpecRow(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Class", "mt-5");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(col =>
        {
            col.OpenComponent<MxCol>(0);
            col.AddComponentParameter(1, "Sm", (StringNumber)12);
            col.AddComponentParameter(2, "Md", (StringNumber)12);
            col.AddAttribute(3, "ChildContent", (RenderFragment)(select =>
            {
                // The item type is SpecModel but the value is a string: the list displays Name and
                // writes the matching Id into Spec.
                select.OpenComponent<MxAutocomplete<SpecModel, string, string>>(0);
                select.AddComponentParameter(1, "Items", SpecList);
                select.AddComponentParameter(2, "Label", T("Specification"));
                select.AddComponentParameter(3, "ItemText", new Func<SpecModel, string>(r => r.Name));
                select.AddComponentParameter(4, "ItemValue", new Func<SpecModel, string>(r => r.Id));
                select.AddComponentParameter(5, "Value", Spec);
                select.AddComponentParameter(6, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, (string value) => { Spec = value; }));
                // ValueExpression names Spec as the bound field, which Blazor's input components
                // use to identify the field.
                select.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => Spec));
                select.CloseComponent();
            }));
            col.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void OnCancel()
    {
        dialog = false;
    }

    private async Task OnSave()
    {
        // A null or empty Spec, or one matching no Id, skips this branch with no message, but the
        // dialog still closes and HandleOK still runs.
        if (!string.IsNullOrEmpty(Spec) &&
            SpecList.Any(l => l.Id.Equals(Spec)))
        {
            // Cannot return null here, because the Any check just proved a match exists.
            var specItem = SpecList.Find(l => l.Id.Equals(Spec));

            if (specItem.IsSupportNewCps)
            {
                CpsService.InitFactoryDataByNewCps(Spec);
                // Com is reset to an empty string before the new spec's values are stored.
                await SessionStorageSer.SetItem("Com", "");
                await SessionStorageSer.SetItem("Spec", Spec);
                // IsNeedPwd and IsConnected are stored as nullable bools, whereas HandleOK later
                // writes IsNeedPwd as a plain bool under the same key.
                await SessionStorageSer.SetItem<bool?>("IsNeedPwd", specItem.IsNeedPwd);
                await SessionStorageSer.SetItem<bool?>("IsConnected", true);
                await SessionStorageSer.SetItem("GenerateBinFileNeedSelTest", specItem.GenerateBinFileNeedSelTest); // 是否需要测频才能生成 bin file
                
                // The route is built from the Id. For example, Spec "abc" gives "/abc/Info" (H1's is
                // "/H1/RedioInfo").
                NavMan.NavigateTo(Spec == "H1" ? "/H1/RedioInfo" : $"/{Spec}/Info");
                
                // Dispatched after navigation starts, carrying a ChgRadio message.
                DispatchService.Dispatch(new()
                {
                    Entry = new VMMsgData(MsgType.ChgRadio)
                });
            }
            else
            {
                // An unsupported spec only shows this snackbar, yet HandleOK below still stores it
                // as the session's Spec.
                await ShowMsgInfo(T("TypeNotSupported"), AlertTypes.Error);
            }
        }

        dialog = false;

        await HandleOK();
    }

    /// <summary>
    /// Passing null keeps the previous Spec, so the autocomplete shows the last choice;
    /// ShowDlg("H1") preselects H1 when that Id is in the list.
    /// </summary>
    public void ShowDlg(string spec = null)
    {
        dialog = true;

        if (spec != null)
        {
            Spec = spec;
        }

        // Calls StateHasChanged directly, so callers must already be on the component's
        // dispatcher, unlike HandleOK, which goes through InvokeAsync.
        StateHasChanged();
    }

    /// <summary>
    /// Re-renders the closed dialog, then stores Spec even when it is null or empty. When Spec
    /// matches an entry, it also stores IsNeedPwd and IsSupportNewCps, and sets IsFactoryNewCps to
    /// true unconditionally.
    /// </summary>
    async Task HandleOK()
    {
        dialog = false;

        await InvokeAsync(StateHasChanged);

        await SessionStorageSer.SetItem("Spec", Spec);

        var specItem = SpecList.Find(l => l.Id.Equals(Spec));
        if (specItem != null)
        {
            await SessionStorageSer.SetItem("IsNeedPwd", specItem.IsNeedPwd);
            await SessionStorageSer.SetItem("IsSupportNewCps", specItem.IsSupportNewCps);
            await SessionStorageSer.SetItem("IsFactoryNewCps", true);
        }
    }

    Task ShowMsgInfo(string content, AlertTypes type)
    {
        // Passed to the snackbar call as its timeout, with false before it.
        var times = 5000;
        return PopupService.EnqueueSnackbarAsync(content, type, false, times);
    }
}
