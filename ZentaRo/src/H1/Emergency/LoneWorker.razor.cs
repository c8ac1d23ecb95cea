/*
 * Renders a lone-worker settings card with three labelled dropdowns and binds each one to a field
 * of Model. OnInitializedAsync fills the two numeric option lists. When the spec table holds an
 * H1_SingleWorker entry, it also points Model at that object, so later picks write straight into
 * the shared table entry. BuildRenderTree lays out the card by hand: it calls RenderSettingRow
 * once per setting, and ComboField supplies the dropdown fragment that each row places in its
 * field column. The option lists are filled synchronously during initialization, so they are
 * complete before the first render.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using AlignTypes = BlazorComponent.AlignTypes;
using AlignValue = BlazorComponent.StringEnum<BlazorComponent.AlignTypes>;
using StringNumber = BlazorComponent.StringNumber;

namespace ZentaRo.Pages.H1.Emergency
{
    [Route("/H1/LoneWorker")]
    public class LoneWorker : ProComponentBase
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
        /// Replaced in OnInitializedAsync by the table's instance when one exists; this new
        /// instance remains only when the table is null, lacks the key or holds another type.
        /// </summary>
        public H1_SingleWorker Model = new H1_SingleWorker();
        /// <summary>
        /// Filled in OnInitializedAsync: ResponseTimes gets 255 items (Id 0–254) whose text is
        /// Id+1, and RemindTimes gets 256 items (Id 0–255) whose text equals the Id.
        /// </summary>
        private List<ComBoboxType> ResponseTimes = new List<ComBoboxType>();
        private List<ComBoboxType> RemindTimes = new List<ComBoboxType>();
        /// <summary>
        /// Static, so one list is shared by every instance of the page; like all item names these
        /// Names go through T, and Ids 0 and 1 are the values stored in Model.ResponseOperation.
        /// </summary>
        private static List<ComBoboxType> ResponseOperations = new List<ComBoboxType>()
        {
            new ComBoboxType {Name="按键", Id=0},
            new ComBoboxType {Name="语音发射",Id=1 },
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are literal and only need to be unique within one builder; each
            // nested RenderFragment gets its own builder, so numbering restarts at 0 inside it.
            builder.OpenComponent<MxCard>(0);
            builder.AddComponentParameter(1, "Elevation", (StringNumber)0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardActions>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("13700"))));
                card.CloseComponent();
                card.OpenComponent<MxCardText>(2);
                card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MxRow>(0);
                    text.AddComponentParameter(1, "Align", (AlignValue)AlignTypes.Center);
                    text.AddAttribute(2, "ChildContent", (RenderFragment)(outerRow =>
                    {
                        outerRow.OpenComponent<MxCol>(0);
                        outerRow.AddComponentParameter(1, "Md", (StringNumber)12);
                        outerRow.AddComponentParameter(2, "Sm", (StringNumber)12);
                        outerRow.AddAttribute(3, "ChildContent", (RenderFragment)(column =>
                        {
                            // The getter lambda becomes ValueExpression and the setter runs on
                            // ValueChanged, which together give two-way binding to the Model
                            // field.
                            RenderSettingRow(column, 0, "13701",
                                ComboField<MxAutocomplete<ComBoboxType, int?, int>>(ResponseTimes, Model.ResponseTime,
                                    value => Model.ResponseTime = value, () => Model.ResponseTime));
                            RenderSettingRow(column, 1, "13702",
                                ComboField<MxAutocomplete<ComBoboxType, int?, int>>(RemindTimes, Model.RemindTime,
                                    value => Model.RemindTime = value, () => Model.RemindTime));
                            RenderSettingRow(column, 2, "13703",
                                ComboField<MxSelect<ComBoboxType, int?, int>>(ResponseOperations, Model.ResponseOperation,
                                    value => Model.ResponseOperation = value, () => Model.ResponseOperation));
                        }));
                        outerRow.CloseComponent();
                    }));
                    text.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderSettingRow(RenderTreeBuilder builder, int sequence, string labelKey, RenderFragment field)
        {
            // The region scopes the helper's fixed inner sequence numbers, so calling it three
            // times in the same column with region sequences 0, 1 and 2 keeps the diff from
            // confusing the rows.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (AlignValue)AlignTypes.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MxCol>(0);
                // On medium screens the label takes 5 of 12 grid columns and the field takes the
                // other 7; on small screens both span 12 and stack.
                row.AddComponentParameter(1, "Md", (StringNumber)5);
                row.AddComponentParameter(2, "Sm", (StringNumber)12);
                row.AddAttribute(3, "ChildContent", (RenderFragment)(labelColumn =>
                {
                    labelColumn.OpenComponent<MxSubheader>(0);
                    // flex-end pushes the label text toward the field beside it, and nowrap keeps
                    // long translated labels on one line.
                    labelColumn.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
                    labelColumn.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(labelKey))));
                    labelColumn.CloseComponent();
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

        /// <summary>
        /// The value is read each time BuildRenderTree runs, so every re-render passes the current
        /// Model value. Creating the callback with this as receiver makes the page re-render after
        /// setValue, which is what refreshes that value.
        /// </summary>
        private RenderFragment ComboField<TComponent>(IList<ComBoboxType> items, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
            where TComponent : IComponent
        {
            return builder =>
            {
                builder.OpenComponent<TComponent>(0);
                builder.AddComponentParameter(1, "Items", items);
                builder.AddComponentParameter(2, "Outlined", true);
                builder.AddComponentParameter(3, "Style", "max-width:300px;min-width:150px;");
                builder.AddComponentParameter(4, "Label", "");
                // Each item's Name is passed through T; for example, the ResponseTimes entry with
                // Id 4 shows T("5").
                builder.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                builder.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                builder.AddComponentParameter(7, "Value", value);
                builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
                builder.AddComponentParameter(9, "ValueExpression", valueExpression);
                builder.CloseComponent();
            };
        }

        protected override Task OnInitializedAsync()
        {
            // The loop runs i = 0..255. At i = 254, ResponseTimes gets Id 254 shown as "255"; at i
            // = 255, only RemindTimes gets an entry (Id 255 shown as "255").
            for (int i = 0; i <= 255; i++)
            {
                if(i < 255)
                {
                    ResponseTimes.Add(new ComBoboxType { Name = (i + 1).ToString(), Id = i });
                }
                RemindTimes.Add(new ComBoboxType { Name = i.ToString(), Id = i });
            }
            H1_SingleWorker model = null;
            // Checking both the table and the key avoids a null or missing-key failure, and the as
            // cast yields null for an entry of another type, so each of these cases keeps the
            // default Model.
            if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey("H1_SingleWorker"))
            {
                model = CpsHelper.Spec.H1Cps.H1_Table["H1_SingleWorker"] as H1_SingleWorker;
            }
            if (model != null)
            {
                Model = model;
            }
            // All work above is synchronous, so the base task is returned directly rather than
            // awaited.
            return  base.OnInitializedAsync();
        }

        /// <summary>
        /// Any exception is written to the log as text and swallowed, so the returned task always
        /// completes normally; OnPrint and OnHelp follow the same pattern.
        /// </summary>
        private async Task OnClose()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnPrint()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }

        private async Task OnHelp()
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                LogsUtil.Info(ex.ToString());
            }
        }
    }
}
