/*
 * Builds a settings page as two cards from a hand-written render tree: one card has a
 * ten-character identification code text box, and the other has on/off selects for the USA, INT
 * and CAN auto-discern switches. Small helpers each emit one widget kind and use a block of
 * consecutive sequence numbers from a start value, so each caller spaces its start values to avoid
 * overlaps. On initialization the page adopts the settings object stored in the shared RM15 table,
 * so every edit changes that object directly. The code box is filtered on input and checked on
 * blur.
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
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;


namespace ZentaRo.Pages.RM15
{
    /// <summary>
    /// Page component reached at /RM15/TransmitterSetting; its markup comes entirely from
    /// BuildRenderTree rather than a template.
    /// </summary>
    [Route("/RM15/TransmitterSetting")]
    public class TransmitterSetting : ProComponentBase
    {
        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        private IPopupService PopupService { get; set; }

        [Inject]
        private IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageSer { get; set; }


        /// <summary>
        /// Starts as a fresh default instance so rendering has a non-null object even when
        /// OnInitializedAsync finds no stored settings.
        /// </summary>
        private ZentaRo.Model.Spec.RM15_Settings Model { get; set; } = new Model.Spec.RM15_Settings();


        /// <summary>
        /// Sequence numbers here must stay fixed per position for Blazor diffing; helper calls
        /// receive start values far enough apart for the block each helper uses.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(actions => actions.AddContent(4, T("Settings"))));
                card.CloseComponent();
                card.AddMarkupContent(5, "\r\n    ");
                card.OpenComponent<MxCardText>(6);
                card.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(8);
                    text.AddComponentParameter(9, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(10, "ChildContent", (RenderFragment)(row =>
                    {
                        // AddColumn takes 11 to 14 for the column, and the subheader starts at 15
                        // and takes 15 to 18, so the next literal must be 19 or higher.
                        AddColumn(row, 11, 2, Subheader(15, "TxAutoDiscernCode"));
                        row.AddMarkupContent(19, "\r\n        ");
                        AddColumn(row, 20, 3, IDCodeInput(24));
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\r\n");
            builder.OpenComponent<MxDivider>(37);
            builder.CloseComponent();
            builder.AddMarkupContent(38, "\r\n\r\n");
            builder.OpenComponent<MxCard>(39);
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(41);
                card.AddAttribute(42, "ChildContent", (RenderFragment)(actions => actions.AddContent(43, T("TxAutoDiscern"))));
                card.CloseComponent();
                card.AddMarkupContent(44, "\r\n    ");
                card.OpenComponent<MxCardText>(45);
                card.AddAttribute(46, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(47);
                    text.AddComponentParameter(48, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
                    text.AddAttribute(49, "ChildContent", (RenderFragment)(row =>
                    {
                        AddColumn(row, 50, 2, Subheader(54, "USA"));
                        row.AddMarkupContent(58, "\r\n        ");
                        // The getter and setter both target the same Model property that the
                        // expression names, so the shown value, updates and binding metadata stay
                        // in step.
                        AddColumn(row, 59, 3, SwitchSelect(63, "USA",
                            () => Model.USATXAutoDiscernSwitch,
                            value => Model.USATXAutoDiscernSwitch = value,
                            () => Model.USATXAutoDiscernSwitch));
                        row.AddMarkupContent(73, "\r\n        ");
                        AddColumn(row, 74, 2, Subheader(78, "INT"));
                        row.AddMarkupContent(82, "\r\n        ");
                        AddColumn(row, 83, 3, SwitchSelect(87, "INT",
                            () => Model.INTTXAutoDiscernSwitch,
                            value => Model.INTTXAutoDiscernSwitch = value,
                            () => Model.INTTXAutoDiscernSwitch));
                    }));
                    text.CloseComponent();
                    text.AddMarkupContent(97, "\r\n        ");
                    text.OpenComponent<MxRow>(98);
                    text.AddAttribute(99, "ChildContent", (RenderFragment)(row =>
                    {
                        AddColumn(row, 100, 2, Subheader(104, "CAN"));
                        row.AddMarkupContent(108, "\r\n             ");
                        AddColumn(row, 109, 3, SwitchSelect(113, "CAN",
                            () => Model.CANTXAutoDiscernSwitch,
                            value => Model.CANTXAutoDiscernSwitch = value,
                            () => Model.CANTXAutoDiscernSwitch));
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps content in a grid column that is md units wide at medium size and half width (6)
        /// at small size; uses sequence through sequence + 3.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, int md, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(sequence);
            builder.AddComponentParameter(sequence + 1, "Md", (StringNumber)md);
            builder.AddComponentParameter(sequence + 2, "Sm", (StringNumber)6);
            builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Right-aligned caption whose text is the translation of key; uses sequence through
        /// sequence + 3.
        /// </summary>
        private RenderFragment Subheader(int sequence, string key) => builder =>
        {
            builder.OpenComponent<MxSubheader>(sequence);
            builder.AddComponentParameter(sequence + 1, "Style", "justify-content: flex-end;");
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(inner => inner.AddContent(sequence + 3, T(key))));
            builder.CloseComponent();
        };

        /// <summary>
        /// Uses sequence through sequence + 11; the value is two-way bound to Model.IDCodeStr, and
        /// OnInput and OnBlur hook in the filtering and validation handlers.
        /// </summary>
        private RenderFragment IDCodeInput(int sequence) => builder =>
        {
            builder.OpenComponent<MxInput<string>>(sequence);
            // The handler takes no argument, so it acts on Model.IDCodeStr as updated through
            // ValueChanged rather than on the raw event value.
            builder.AddComponentParameter(sequence + 1, "OnInput", EventCallback.Factory.Create<string>(this, IDCodeOnInput));
            builder.AddComponentParameter(sequence + 2, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, IDCodeOnBlur));
            builder.AddComponentParameter(sequence + 3, "Label", "");
            builder.AddComponentParameter(sequence + 4, "Type", "string");
            builder.AddComponentParameter(sequence + 5, "Dense", true);
            builder.AddComponentParameter(sequence + 6, "SingleLine", true);
            builder.AddComponentParameter(sequence + 7, "Outlined", true);
            builder.AddComponentParameter(sequence + 8, "Style", "max-width:200px;min-width:150px;");
            builder.AddComponentParameter(sequence + 9, "Value", Model.IDCodeStr);
            builder.AddComponentParameter(sequence + 10, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Model.IDCodeStr = value));
            builder.AddComponentParameter(sequence + 11, "ValueExpression", (Expression<Func<string>>)(() => Model.IDCodeStr));
            builder.CloseComponent();
        };

        /// <summary>
        /// Generic select over OnOffList that shows translated names and stores the item Id (0 or
        /// 1) as a nullable int; uses sequence through sequence + 9.
        /// </summary>
        private RenderFragment SwitchSelect(int sequence, string key, Func<int?> getValue, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxSelect<ComBoboxType, int?, int?>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Items", (IList<ComBoboxType>)OnOffList);
            builder.AddComponentParameter(sequence + 2, "Label", T(key));
            builder.AddComponentParameter(sequence + 3, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
            builder.AddComponentParameter(sequence + 4, "Outlined", true);
            builder.AddComponentParameter(sequence + 5, "Style", "max-width:200px;min-width:150px;");
            builder.AddComponentParameter(sequence + 6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
            // getValue is called on each render, so the select always reflects the current Model
            // value rather than one captured earlier.
            builder.AddComponentParameter(sequence + 7, "Value", getValue());
            // Wrapping setValue in an EventCallback tied to this component makes a change trigger
            // a re-render.
            builder.AddComponentParameter(sequence + 8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentParameter(sequence + 9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };


        /// <summary>
        /// Looks up the shared entry by key; the as-cast yields null if the entry is missing as an
        /// object or has another type, and then the default Model is kept.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            var settings = CpsHelper.Spec.RM15Cps.RM15_Table["RM15_SettingsData"] as ZentaRo.Model.Spec.RM15_Settings;
            if (settings != null)
            {
                // Assigns the stored object itself, so later edits on this page land in the table
                // entry without any copy.
                Model = settings;

            }

            return base.OnInitializedAsync();
        }


        /// <summary>
        /// Rewrites the bound text through CommUtil.GetIntNumStr with 10 after each input; a null
        /// text is left alone.
        /// </summary>
        private void IDCodeOnInput()
        {
            if (Model.IDCodeStr != null)
            {
                Model.IDCodeStr = CommUtil.GetIntNumStr(Model.IDCodeStr, 10);
            }
        }


        /// <summary>
        /// On leaving the box, accepts the text only if it is exactly 10 characters long, for
        /// example "0123456789", and copies it into Model.IDCode as the committed value.
        /// </summary>
        private async void IDCodeOnBlur()
        {
            if (Model.IDCodeStr != null && Model.IDCodeStr.Length == 10)
            {
                Model.IDCode = Model.IDCodeStr;
            }
            else
            {
                // Any other length, or null, reverts the box to the last committed IDCode before
                // the error is shown, so an invalid draft never persists.
                Model.IDCodeStr = Model.IDCode;
                // The method is async void because it is bound as a parameterless event handler;
                // the snackbar call is awaited only to sequence the display.
                await ShowMsgInfo("发射机自动识别系统编码无效：为十位数字", AlertTypes.Error);
            }
        }

        /// <summary>
        /// Queues an alert snackbar of the given type, passing false and a 5000 value to the popup
        /// service.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }


        /// <summary>
        /// Two options shared by all three switch selects; the names are passed through T for
        /// display and the Ids 0 and 1 are the values stored in the model.
        /// </summary>
        private List<ComBoboxType> OnOffList = new List<ComBoboxType>()
        {
            new ComBoboxType(){Name = "关",Id = 0},
            new ComBoboxType(){ Name = "开",Id=1}
        };
    }
}
