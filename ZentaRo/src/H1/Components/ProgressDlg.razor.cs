/*
 * Shows a modal progress dialog: a card with a text tip above a progress bar labelled with a
 * percentage. Callers hold the instance and drive it through ShowDlg, SetProgress, SetProgressTip
 * and Close. All of these except SetProgressTip write a state field and then ask for a re-render
 * through InvokeAsync, so calls made off the UI thread go through the renderer's dispatcher. The
 * progDlg flag decides whether the dialog is visible and is kept in step with the dialog through a
 * two-way binding.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Global;
using ZentaRo.Services;

namespace ZentaRo.Pages.H1.Components;

public class ProgressDlg : ProComponentBase
{
    /// <summary>
    /// Each builder call carries a fixed sequence number, and Blazor compares renders by these
    /// numbers, so each call site must keep a constant, unique number when the tree is edited.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Mxl.Web.Components.MxDialog>(0);
        __builder.AddComponentParameter(1, "Persistent", true);
        __builder.AddComponentParameter(2, "Width", (BlazorComponent.StringNumber)300);
        __builder.AddComponentParameter(3, "Value", progDlg);
        // Writes the visibility that the dialog reports back into progDlg, so the field and the
        // dialog agree when the dialog changes its own state.
        __builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => progDlg = __value, progDlg)));
        __builder.AddAttribute(5, "ChildContent", new RenderFragment(__builder2 =>
        {
            __builder2.OpenComponent<Mxl.Web.Components.MxCard>(6);
            __builder2.AddComponentParameter(7, "Color", "primary");
            __builder2.AddComponentParameter(8, "Dark", true);
            __builder2.AddAttribute(9, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<Mxl.Web.Components.MxCardText>(10);
                __builder3.AddAttribute(11, "ChildContent", (RenderFragment)(__builder4 =>
                {
                    __builder4.AddContent(12, ProgressTip);
                    __builder4.AddMarkupContent(13, "\r\n            ");
                    __builder4.OpenComponent<Mxl.Web.Components.MxProgress>(14);
                    __builder4.AddComponentParameter(15, "Color", "blue-grey");
                    __builder4.AddComponentParameter(16, "Class", "mb-0");
                    __builder4.AddComponentParameter(17, "Height", (BlazorComponent.StringNumber)20);
                    // Uses CSS to block pointer interaction with the bar.
                    __builder4.AddComponentParameter(18, "Style", "pointer-events: none;");
                    __builder4.AddComponentParameter(19, "Value", CurrentProgress);
                    // Uses the same two-way pattern as the dialog, so a value the bar reports
                    // overwrites CurrentProgress.
                    __builder4.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<double>(this, __value => CurrentProgress = __value, CurrentProgress)));
                    __builder4.AddAttribute(21, "ChildContent", (RenderFragment<double>)(context =>
                        (RenderFragment)(__builder5 =>
                        {
                            __builder5.OpenElement(22, "strong");
                            // Renders the double handed to the bar's content with a percent sign,
                            // so 42.5 shows as "42.5%".
                            __builder5.AddContent(23, $"{context}%");
                            __builder5.CloseElement();
                        })));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// True while the dialog is open, and false until ShowDlg runs.
    /// </summary>
    [Parameter] public bool progDlg { get; set; } = false;

    [Parameter] public string ProgressTip { get; set; }

    [Parameter] public double CurrentProgress { get; set; }

    /// <summary>
    /// Sends the re-render through the renderer's context, so a worker thread can call this during
    /// a long task.
    /// </summary>
    public async void ShowDlg()
    {
        progDlg = true;
        await InvokeAsync(StateHasChanged);
    }

    public async void SetProgress(double progress)
    {
        CurrentProgress = progress;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Resets the progress to 0 as well as hiding the dialog, so the next ShowDlg starts from an
    /// empty bar.
    /// </summary>
    public async void Close()
    {
        progDlg = false;
        CurrentProgress = 0;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Only stores the text, which appears at the next render, such as the one that SetProgress or
    /// ShowDlg triggers.
    /// </summary>
    public async void SetProgressTip(string progressTip)
    {
        ProgressTip = progressTip;
    }

    [Inject] private UtilService UtilSer { get; set; } = null!;
    [Inject] private AvaloniaFileService FileService { get; set; } = null!;
    [Inject] private Masa.Blazor.IPopupService PopupService { get; set; } = null!;
    [Inject] private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; } = null!;
    [Inject] private NavigationManager NavMan { get; set; } = null!;
    [Inject] private ISessionStorageService SessionStorageSer { get; set; } = null!;
    [Inject] private ILocalStorageService LocalStorageSer { get; set; } = null!;
}
