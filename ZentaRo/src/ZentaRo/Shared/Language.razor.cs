/*
 * Renders one link per culture the injected I18n service supports and hands the clicked culture to
 * the parent through OnLanguageChanged. It does not change the culture itself; whoever binds the
 * callback decides what happens.
 */
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using System.Globalization;

namespace ZentaRo.Shared;

public partial class Language : ComponentBase
{
}

/// <summary>
/// 语言切换
/// </summary>
public partial class Language
{
    /// <summary>
    /// If no parent binds this, the default EventCallback has no delegate, so invoking it does
    /// nothing.
    /// </summary>
    [Parameter]
    public EventCallback<System.Globalization.CultureInfo> OnLanguageChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        foreach (var culture in I18n.SupportedCultures)
        {
            // Sequence numbers 1–4 repeat on every loop pass, so the diff matches anchors by their
            // position in the list.
            builder.OpenElement(1, "a");
            builder.AddAttribute(2, "href", "#;");
            // Each foreach pass gets its own culture variable, so every anchor's lambda switches
            // to its own culture and not to the last one.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchLanguage(culture)));
            builder.AddContent(4, culture.Name);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task SwitchLanguage(CultureInfo culture)
    {
        await OnLanguageChanged.InvokeAsync(culture);
    }

    #region DI
    [Inject]
    private GlobalConfig GlobalConfig { get; set; } = default!;
    [Inject]
    private BlazorComponent.I18n.I18n I18n { get; set; } = default!;
    [Inject]
    private UtilService UtilSer { get; set; } = default!;
    [Inject]
    private AvaloniaFileService FileService { get; set; } = default!;
    [Inject]
    private IPopupService PopupService { get; set; } = default!;
    [Inject]
    private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; } = default!;
    [Inject]
    private NavigationManager NavMan { get; set; } = default!;
    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = default!;
    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = default!;
    #endregion
}
