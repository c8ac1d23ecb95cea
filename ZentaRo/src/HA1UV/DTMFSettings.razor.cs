/*
 * Renders a DTMF settings form for the HA1UV model and writes the edited data back to the shared
 * HA1UV_Table. OnInitializedAsync loads the HA1UV_DTMFList stored under the key "HA1UV_DTMFData"
 * (or a new one), fills the auto-reset choices and builds the text validation rules.
 * BuildRenderTree then lays out rows of label/field columns through small helpers, each field
 * bound to a List_Model property by a getter expression and a setter lambda. Every edit writes
 * straight into List_Model, and the Save button stores that object back under the same key and
 * reports the outcome in a snackbar.
 */
using System.Linq.Expressions;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using CpsHelper.Spec;
using ZentaRo.Services;
using ZentaRo.Utils;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.HA1UV
{
    /// <summary>
    /// The page is reached at this route, and List_Model is replaced from the table during
    /// initialization even when a value is passed in as a parameter.
    /// </summary>
    [Route("/HA1UV/DTMF/DTMFSettings")]
    public class DTMFSettings: ProComponentBase
    {
        /// <summary>
        /// Label cells are right-aligned; this style also keeps the translated label on one line.
        /// </summary>
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        /// <summary>
        /// Used for the two checkbox labels, which are allowed to wrap because of the missing
        /// nowrap rule.
        /// </summary>
        private const string WrapLabelStyle = "justify-content: flex-end;";
        private const string FieldHolderStyle = "overflow:visible";
        /// <summary>
        /// Fixes every select and text field at 150px so the columns line up regardless of content.
        /// </summary>
        private const string FieldStyle = "max-width:150px;min-width:150px;";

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
        /// 模型
        /// </summary>
        [Parameter]
        public HA1UV_DTMFList List_Model { get; set; }

        /// <summary>
        /// Filled in OnInitializedAsync rather than here, giving "Close" (Id 0) followed by 1 to
        /// 15, so it holds 16 entries.
        /// </summary>
        private List<ComBoboxType> AutoResetTimeList = new List<ComBoboxType>();

        /// <summary>
        /// Each Name goes through T() for display, and the Id is what is written to the model
        /// property.
        /// </summary>
        private List<ComBoboxType> DigitDelayList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name="300",Id=0 },
            new ComBoboxType{ Name="550",Id=1 },
            new ComBoboxType{ Name="800",Id=2 },
            new ComBoboxType{ Name="1050",Id=3 }
        };

        private List<ComBoboxType> StunModeList = new List<ComBoboxType>()
        {
            new ComBoboxType{  Name="StunMode_StunTx",Id=0},
            new ComBoboxType{  Name="StunMode_StunRx",Id=1}
        };

        private List<ComBoboxType> PTTIDTypeList = new List<ComBoboxType>()
        {
            new ComBoboxType{ Name = "Off", Id =0},
            new ComBoboxType{ Name = "BOT",Id=1},
            new ComBoboxType{ Name="EOT",Id=2},
            new ComBoboxType{ Name="Both",Id=3}
        };


        /// <summary>
        /// Built in OnInitializedAsync and shared by every text field created in AddTextCol.
        /// </summary>
        private IEnumerable<Func<string, StringBoolean>> Rules { get; set; }

        /// <summary>
        /// Builds the component tree by hand, with rows numbered 0 to 6 and columns 0 to 3 inside
        /// each row; the helpers wrap each row and column in a region, so these small sequence
        /// numbers only need to be unique among siblings at the same call site.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
                {
                    // Each select gets the current value, a setter that assigns the chosen Id to
                    // the model, and an expression naming the same property for the form field.
                    AddRow(content, 0, row =>
                    {
                        AddLabelCol(row, 0, "AutoResetTime", LabelStyle);
                        AddSelectCol(row, 1, AutoResetTimeList, "AutoResetTime", List_Model.AutoResetTime,
                            v => List_Model.AutoResetTime = v, () => List_Model.AutoResetTime);
                        AddLabelCol(row, 2, "DigitDelay", LabelStyle);
                        AddSelectCol(row, 3, DigitDelayList, "DigitDelay", List_Model.DigitDelay,
                            v => List_Model.DigitDelay = v, () => List_Model.DigitDelay);
                    });

                    AddRow(content, 1, row =>
                    {
                        AddLabelCol(row, 0, "StunMode", LabelStyle);
                        AddSelectCol(row, 1, StunModeList, "StunMode", List_Model.StunMode,
                            v => List_Model.StunMode = v, () => List_Model.StunMode);
                        AddLabelCol(row, 2, "PTTIDType", LabelStyle);
                        AddSelectCol(row, 3, PTTIDTypeList, "PTTIDType", List_Model.PTTIDType,
                            v => List_Model.PTTIDType = v, () => List_Model.PTTIDType);
                    });

                    AddRow(content, 2, row =>
                    {
                        AddLabelCol(row, 0, "IsShowANIEnable", WrapLabelStyle);
                        AddCheckboxCol(row, 1, List_Model.IsShowANIEnable,
                            v => List_Model.IsShowANIEnable = v, () => List_Model.IsShowANIEnable);
                        AddLabelCol(row, 2, "IsSideToneEnable", WrapLabelStyle);
                        AddCheckboxCol(row, 3, List_Model.IsSideToneEnable,
                            v => List_Model.IsSideToneEnable = v, () => List_Model.IsSideToneEnable);
                    });

                    AddRow(content, 3, row =>
                    {
                        AddLabelCol(row, 0, "CallID", LabelStyle);
                        AddTextCol(row, 1, List_Model.CallID, v => List_Model.CallID = v, () => List_Model.CallID);
                        AddLabelCol(row, 2, "StunID", LabelStyle);
                        AddTextCol(row, 3, List_Model.StunID, v => List_Model.StunID = v, () => List_Model.StunID);
                    });

                    AddRow(content, 4, row =>
                    {
                        AddLabelCol(row, 0, "ReviveID", LabelStyle);
                        AddTextCol(row, 1, List_Model.ReviveID, v => List_Model.ReviveID = v, () => List_Model.ReviveID);
                        AddLabelCol(row, 2, "BOT", LabelStyle);
                        AddTextCol(row, 3, List_Model.BOT, v => List_Model.BOT = v, () => List_Model.BOT);
                    });

                    AddRow(content, 5, row =>
                    {
                        AddLabelCol(row, 0, "EOT", LabelStyle);
                        AddTextCol(row, 1, List_Model.EOT, v => List_Model.EOT = v, () => List_Model.EOT);
                    });

                    // The last row puts an empty Md=6 column first, so the Save button sits in the
                    // right half of the row.
                    AddRow(content, 6, row =>
                    {
                        row.OpenComponent<MxCol>(0);
                        row.AddComponentParameter(1, "Md", (StringNumber)6);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(2);
                        row.AddComponentParameter(3, "Md", (StringNumber)6);
                        row.AddAttribute(4, "ChildContent", (RenderFragment)(col =>
                        {
                            col.OpenComponent<MxSubheader>(0);
                            col.AddComponentParameter(1, "Style", FieldHolderStyle);
                            col.AddAttribute(2, "ChildContent", (RenderFragment)(holder =>
                            {
                                holder.OpenComponent<MxButton>(0);
                                holder.AddComponentParameter(1, "Color", "primary");
                                // The click handler throws away SaveConfig's bool result; the
                                // outcome reaches the user only through the snackbar.
                                holder.AddComponentParameter(2, "OnClick",
                                    EventCallback.Factory.Create<MouseEventArgs>(this, () => { SaveConfig(); }));
                                holder.AddAttribute(3, "ChildContent", (RenderFragment)(button => button.AddContent(0, T("Save"))));
                                holder.CloseComponent();
                            }));
                            col.CloseComponent();
                        }));
                        row.CloseComponent();
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opening a region with the caller's sequence number lets the content inside restart its
        /// numbering at 0 without clashing with sibling rows during diffing.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxRow>(0);
            builder.AddComponentParameter(1, "Align", (StringEnum<AlignTypes>)AlignTypes.Baseline);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Md=3 and Sm=6 on a 12-column grid give four columns per row on medium screens and two on
        /// small ones, so a label and its field fill half a row there.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MxCol>(0);
            builder.AddComponentParameter(1, "Md", (StringNumber)3);
            builder.AddComponentParameter(2, "Sm", (StringNumber)6);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void AddSubheader(RenderTreeBuilder builder, string style, RenderFragment content)
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddComponentParameter(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// The key is translated through T(), so the label text follows the current language.
        /// </summary>
        private void AddLabelCol(RenderTreeBuilder builder, int sequence, string key, string style)
        {
            AddCol(builder, sequence, col =>
                AddSubheader(col, style, label => label.AddContent(0, T(key))));
        }

        /// <summary>
        /// The value is captured when the tree is built; after ValueChanged runs the setter, the
        /// component re-renders and the new value is passed in again.
        /// </summary>
        private void AddSelectCol(RenderTreeBuilder builder, int sequence, List<ComBoboxType> items, string labelKey,
            int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            AddCol(builder, sequence, col =>
            {
                // The item type is ComBoboxType, and the value is a nullable int so the model
                // property can stay empty when nothing is selected.
                col.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
                col.AddComponentParameter(1, "Items", (IList<ComBoboxType>)items);
                col.AddComponentParameter(2, "Outlined", true);
                col.AddComponentParameter(3, "Style", FieldStyle);
                col.AddComponentParameter(4, "Label", T(labelKey));
                // Items are shown by their translated Name but identified by Id, so "Close"
                // appears translated while the model receives 0.
                col.AddComponentParameter(5, "ItemText", new Func<ComBoboxType, string>(r => T(r.Name)));
                col.AddComponentParameter(6, "ItemValue", new Func<ComBoboxType, int?>(r => r.Id));
                col.AddComponentParameter(7, "Value", value);
                // Creating the callback with this as receiver makes this component re-render after
                // the setter updates List_Model.
                col.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
                col.AddComponentParameter(9, "ValueExpression", valueExpression);
                col.CloseComponent();
            });
        }

        /// <summary>
        /// Same binding pattern as AddSelectCol, with a bool value and the checkbox placed inside a
        /// subheader that uses FieldHolderStyle.
        /// </summary>
        private void AddCheckboxCol(RenderTreeBuilder builder, int sequence, bool value, Action<bool> setValue,
            Expression<Func<bool>> valueExpression)
        {
            AddCol(builder, sequence, col =>
                AddSubheader(col, FieldHolderStyle, holder =>
                {
                    holder.OpenComponent<MxCheckbox<bool>>(0);
                    holder.AddComponentParameter(1, "Value", value);
                    holder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
                    holder.AddComponentParameter(3, "ValueExpression", valueExpression);
                    holder.CloseComponent();
                }));
        }

        /// <summary>
        /// Every text field shares the Rules list, so CallID, StunID, ReviveID, BOT and EOT are all
        /// checked the same way.
        /// </summary>
        private void AddTextCol(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue,
            Expression<Func<string>> valueExpression)
        {
            AddCol(builder, sequence, col =>
                AddSubheader(col, FieldHolderStyle, holder =>
                {
                    holder.OpenComponent<MxTextField<string>>(0);
                    holder.AddComponentParameter(1, "Label", "");
                    holder.AddComponentParameter(2, "Type", "string");
                    // Both rules apply to each field; for example "12AB#" passes both, "12E" fails
                    // the first with InputIsWrong, and a 17-character string fails the second.
                    holder.AddComponentParameter(3, "Rules", Rules);
                    holder.AddComponentParameter(4, "Dense", true);
                    holder.AddComponentParameter(5, "SingleLine", true);
                    holder.AddComponentParameter(6, "Outlined", true);
                    holder.AddComponentParameter(7, "Style", FieldStyle);
                    holder.AddComponentParameter(8, "Value", value);
                    holder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                    holder.AddComponentParameter(10, "ValueExpression", valueExpression);
                    holder.CloseComponent();
                }));
        }

        /// <summary>
        /// Runs before the first render, so List_Model, AutoResetTimeList and Rules are ready when
        /// BuildRenderTree reads them.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // The as-cast yields null if the stored entry is not an HA1UV_DTMFList, in which case
            // a fresh model is used.
            List_Model = HA1UVCps.HA1UV_Table["HA1UV_DTMFData"] as HA1UV_DTMFList;
            if (List_Model == null)
            {
                List_Model = new HA1UV_DTMFList();
            }

            // Clearing first stops a repeated initialization from adding the 16 entries a second
            // time.
            AutoResetTimeList.Clear();
            AutoResetTimeList.Add(new ComBoboxType { Name = "Close", Id = 0 });
            for (var i = 1; i <= 15; i++)
            {
                AutoResetTimeList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
            }

            // A rule returns true to pass or a translated message to fail; null fails both rules,
            // while an empty string passes both, because the pattern allows zero characters.
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => value != null && Regex.IsMatch(value, @"^(?:[0-9A-D#*\s]*)$")?true:T("InputIsWrong"),
                value => value != null &&  value.Length <= 16?true:T("InputIsLessThan16")
            };

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Returns true after the model is stored and the success message is queued, or false after
        /// logging any exception and queuing the failure message.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                // Removing before Add keeps Add from failing on an existing key, so a save always
                // replaces the stored entry with the current List_Model.
                HA1UVCps.HA1UV_Table.Remove("HA1UV_DTMFData");
                HA1UVCps.HA1UV_Table.Add("HA1UV_DTMFData", List_Model);

                ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text is logged through LogsUtil.Info before the user sees the
                // generic failure message.
                LogsUtil.Info(ex.ToString());
                ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns the snackbar task without awaiting it, and neither caller in SaveConfig awaits
        /// it, so saving does not wait for the message.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000);
        }
    }

}
