/*
 * Shows a settings page of checkboxes that each switch one option on or off. On initialization it
 * takes its two models from the shared H1 table when that table holds entries of the right types,
 * otherwise it keeps fresh instances. The render tree is built by hand: cards hold rows, and each
 * row holds options pairing a label column with a checkbox that reads and writes one boolean
 * property through delegates.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Mxl.Web.Components;
using ZentaRo.Model.Spec;


namespace ZentaRo.Pages.H1.Common;

[Route("/H1/SetUI")]
public class SetUI : Mxl.Web.Global.ProComponentBase
{

	[Inject]
	private ZentaRo.Services.UtilService UtilSer { get; set; }

	[Inject]
	private ZentaRo.Services.AvaloniaFileService FileService { get; set; }

	[Inject]
	private Masa.Blazor.IPopupService PopupService { get; set; }

	[Inject]
	private Mxl.Web.Services.IDispatchService<ZentaRo.Model.VM.VMMsgData> DispatchService { get; set; }

	[Inject]
	private NavigationManager NavMan { get; set; }

	[Inject]
	private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }

	[Inject]
	private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }


	public ZentaRo.Model.Spec.H1_KeyOpt Model { get; set; }
	/// <summary>
	/// Starts as a default instance so rendering always has an object even when the table has no
	/// matching entry.
	/// </summary>
	public ZentaRo.Model.Spec.H1_SetRadio SetRadioModel { get; set; } = new ZentaRo.Model.Spec.H1_SetRadio();

	protected override Task OnInitializedAsync()
	{
        ZentaRo.Model.Spec.H1_KeyOpt memory  = null;
	
        // A missing table, a missing "H1_KeyOpt" key, or an entry of another type all fall through
        // to a fresh default model.
        if (CpsHelper.Spec.H1Cps.H1_Table != null
            && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_KeyOpt"))
        {
            object cfg = CpsHelper.Spec.H1Cps.H1_Table["H1_KeyOpt"];
            memory = cfg as ZentaRo.Model.Spec.H1_KeyOpt;
        }

        // The cast keeps the reference, so Model is then the very object stored in the table, and
        // checkbox changes update that entry in place with no copy back.
        if (memory != null)
        {
            Model = memory;
        }
        else
        {
            Model = new ZentaRo.Model.Spec.H1_KeyOpt();
        }
        // When the table is null the null-conditional yields null and the type pattern fails, so
        // the initializer's instance stays; an entry of another type is ignored the same way.
        if (CpsHelper.Spec.H1Cps.H1_Table?["H1_SetRadio"] is ZentaRo.Model.Spec.H1_SetRadio setRadio) SetRadioModel = setRadio;

        return base.OnInitializedAsync();
	}

	/// <summary>
	/// Top-level sequence numbers 0, 1 and 2 mark the first card, the divider and the second card;
	/// each helper opens a region, so numbering inside it can restart at 0 without clashing.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
        RenderCard(builder, 0, "隐蔽模式", rows =>
        {
            RenderRow(rows, 0, options =>
            {
                RenderOption(options, 0, "隐蔽模式", () => SetRadioModel.CovertMode, value => SetRadioModel.CovertMode = value, () => SetRadioModel.CovertMode);
            });
        });

        builder.OpenComponent<MxDivider>(1);
        builder.CloseComponent();

        RenderCard(builder, 2, "可选键锁", rows =>
        {
            RenderRow(rows, 0, options =>
            {
                // Getter, setter and expression must all name the same property, or the box would
                // show one key and change another.
                RenderOption(options, 0, "SK1", () => Model.PF1Key, value => Model.PF1Key = value, () => Model.PF1Key);
                RenderOption(options, 1, "SK2", () => Model.PF2Key, value => Model.PF2Key = value, () => Model.PF2Key);
            });
            RenderRow(rows, 1, options =>
            {
                RenderOption(options, 0, "P1/接听键", () => Model.P1key, value => Model.P1key = value, () => Model.P1key);
                RenderOption(options, 1, "P2/挂机键", () => Model.P2key, value => Model.P2key = value, () => Model.P2key);
            });
            RenderRow(rows, 2, options =>
            {
                RenderOption(options, 0, "PTT 键", () => Model.PTTKey, value => Model.PTTKey = value, () => Model.PTTKey);
                RenderOption(options, 1, "TOP 键", () => Model.TopKey, value => Model.TopKey = value, () => Model.TopKey);
            });
            RenderRow(rows, 3, options =>
            {
                RenderOption(options, 0, "信道/组旋钮", () => Model.Dial, value => Model.Dial = value, () => Model.Dial);
            });
        });
	}

	private void RenderCard(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
	{
        // The region scopes the sequence numbers below, letting every call of this helper reuse 0
        // through 2 while the diff still matches frames by position.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxCard>(0);
        builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MxCardActions>(0);
            cardBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(0, T(title))));
            cardBuilder.CloseComponent();

            cardBuilder.OpenComponent<MxCardText>(2);
            cardBuilder.AddAttribute(3, "ChildContent", content);
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
	}

	private void RenderRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
	{
        builder.OpenRegion(sequence);
        builder.OpenComponent<MxRow>(0);
        builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
	}

	/// <summary>
	/// Each option adds two columns, so a row with two options holds four: a right-aligned label
	/// that does not wrap and a narrow checkbox.
	/// </summary>
	private void RenderOption(RenderTreeBuilder builder, int sequence, string label, Func<bool> getValue, Action<bool> setValue, Expression<Func<bool>> valueExpression)
	{
        builder.OpenRegion(sequence);

        builder.OpenComponent<MxCol>(0);
        builder.AddComponentParameter(1, "Md", (StringNumber)3);
        builder.AddComponentParameter(2, "Sm", (StringNumber)6);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.OpenComponent<MxSubheader>(0);
            labelBuilder.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
            labelBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, T(label))));
            labelBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MxCol>(4);
        builder.AddComponentParameter(5, "Md", (StringNumber)3);
        builder.AddComponentParameter(6, "Sm", (StringNumber)6);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(checkBuilder =>
        {
            checkBuilder.OpenComponent<MxCheckbox<bool>>(0);
            checkBuilder.AddComponentParameter(1, "Style", "min-width: 24px; width: 24px;");
            checkBuilder.AddComponentParameter(2, "Label", "");
            // Read once per render; after a click the box only shows the new state once setValue
            // has updated the model and the page renders again.
            checkBuilder.AddComponentParameter(3, "Value", getValue());
            // With this page as receiver, the callback runs setValue and lets the page re-render
            // with the new value.
            checkBuilder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            // Blazor's two-way binding convention pairs Value and ValueChanged with this
            // expression to identify the bound property.
            checkBuilder.AddComponentParameter(5, "ValueExpression", valueExpression);
            checkBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseRegion();
	}

}
