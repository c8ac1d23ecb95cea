/*
 * Renders a card of DTMF settings and saves them back into the shared
 * CpsHelper.Spec.HA1GCps.HA1G_Table entry keyed "HA1G_DTMFComm". On initialization the component
 * copies that entry into an HA1G_DTMFList model, or starts from a blank one, and also fills the
 * auto-reset option list and builds the text-field rules. BuildRenderTree then lays out rows of
 * caption and input pairs, each bound two-way to a model property through small RenderFragment
 * helpers. Pressing Save replaces the table entry with a new HA1G_DTMFComm built from the model
 * and shows a snackbar with the result. The table is read only during initialization, so later
 * changes to it are not shown until the component is created again.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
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
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.HA1G
{
    /// <summary>
    /// The page is reached at this route; the component builds its markup in code rather than from
    /// a .razor template.
    /// </summary>
    [Route("/HA1G/DTMF/DTMFSettings")]
    public class DTMFSettings : ProComponentBase
    {
        /// <summary>
        /// The label styles right-align captions next to their inputs, and LabelStyle also stops
        /// long captions from wrapping.
        /// </summary>
        private const string LabelStyle = "justify-content: flex-end;white-space:nowrap";
        private const string CheckLabelStyle = "justify-content: flex-end;";
        private const string InputStyle = "overflow:visible";
        /// <summary>
        /// A fixed 150px width keeps every autocomplete and text field the same size in the grid.
        /// </summary>
        private const string FieldStyle = "max-width:150px;min-width:150px;";

        /// <summary>
        /// Although this is a parameter, OnInitializedAsync always overwrites it, so a value passed
        /// in by a parent is not kept.
        /// </summary>
        [Parameter]
        public HA1G_DTMFList List_Model { get; set; }

        #region
        [Inject]
        private UtilService UtilSer { get; set; }

        [Inject]
        private AvaloniaFileService FileService { get; set; }

        [Inject]
        IPopupService PopupService { get; set; }

        [Inject]
        IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        NavigationManager NavMan { get; set; }

        [Inject]
        ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        ILocalStorageService LocalStorageSer { get; set; }
        #endregion

        /// <summary>
        /// Stays null until OnInitializedAsync assigns it; each TextField passes the same rule set.
        /// </summary>
        IEnumerable<Func<string, StringBoolean>> Rules { get; set; }
        /// <summary>
        /// Starts empty and is filled in OnInitializedAsync with "Close" (Id 0) followed by 1 to
        /// 15.
        /// </summary>
        List<ComBoboxType> AutoResetTimeList = new List<ComBoboxType>();
        /// <summary>
        /// Ids 0 to 3 are stored in the model; the names are the captions shown. For example,
        /// choosing "800" stores DigitDelay = 2.
        /// </summary>
        List<ComBoboxType> DigitDelayList = new List<ComBoboxType>() { new ComBoboxType() { Name = "300", Id = 0 }, new ComBoboxType() { Name = "550", Id = 1 }, new ComBoboxType() { Name = "800", Id = 2 }, new ComBoboxType() { Name = "1050", Id = 3 } };
        List<ComBoboxType> StunModeList = new List<ComBoboxType>() { new ComBoboxType() { Name = "StunMode_StunTx", Id = 0 },  new ComBoboxType() { Name = "StunMode_StunRx", Id = 1 } };
        /// <summary>
        /// Names go through T before display; the stored value is the Id, from 0 (Off) to 3 (Both).
        /// </summary>
        List<ComBoboxType> PTTIDTypeList = new List<ComBoboxType>() { new ComBoboxType() { Name = "Off", Id = 0 }, new ComBoboxType() { Name = "BOT", Id = 1 }, new ComBoboxType() { Name = "EOT", Id = 2 }, new ComBoboxType() { Name = "Both", Id = 3 }};

        /// <summary>
        /// Each row holds up to two caption and input pairs. Sequence numbers step by 10 between
        /// rows and between columns so the helpers can use seq + 1 to seq + 3 without two frames
        /// sharing a number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MxCard>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MxCardText>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
                {
                    // Rows pass seq 0, 10, 20 and so on. AddRow uses seq to seq + 2 inside the
                    // content frame, so consecutive rows never overlap.
                    AddRow(content, 0, row =>
                    {
                        AddCol(row, 0, Subheader(LabelStyle, Caption("AutoResetTime")));
                        AddCol(row, 10, Autocomplete(AutoResetTimeList, "AutoResetTime", List_Model.AutoResetTime, v => List_Model.AutoResetTime = v, () => List_Model.AutoResetTime));
                        AddCol(row, 20, Subheader(LabelStyle, Caption("DigitDelay")));
                        AddCol(row, 30, Autocomplete(DigitDelayList, "DigitDelay", List_Model.DigitDelay, v => List_Model.DigitDelay = v, () => List_Model.DigitDelay));
                    });

                    AddRow(content, 10, row =>
                    {
                        AddCol(row, 0, Subheader(LabelStyle, Caption("StunMode")));
                        AddCol(row, 10, Autocomplete(StunModeList, "StunMode", List_Model.StunMode, v => List_Model.StunMode = v, () => List_Model.StunMode));
                        AddCol(row, 20, Subheader(LabelStyle, Caption("PTTIDType")));
                        AddCol(row, 30, Autocomplete(PTTIDTypeList, "PTTIDType", List_Model.PTTIDType, v => List_Model.PTTIDType = v, () => List_Model.PTTIDType));
                    });

                    // The checkbox columns use CheckLabelStyle, which right-aligns without nowrap,
                    // and InputStyle lets the narrow checkbox overflow its subheader.
                    AddRow(content, 20, row =>
                    {
                        AddCol(row, 0, Subheader(CheckLabelStyle, Caption("IsShowANIEnable")));
                        AddCol(row, 10, Subheader(InputStyle, Checkbox(List_Model.IsShowANIEnable, v => List_Model.IsShowANIEnable = v, () => List_Model.IsShowANIEnable)));
                        AddCol(row, 20, Subheader(CheckLabelStyle, Caption("IsSideToneEnable")));
                        AddCol(row, 30, Subheader(InputStyle, Checkbox(List_Model.IsSideToneEnable, v => List_Model.IsSideToneEnable = v, () => List_Model.IsSideToneEnable)));
                    });

                    AddRow(content, 30, row =>
                    {
                        AddCol(row, 0, Subheader(LabelStyle, Caption("CallID")));
                        AddCol(row, 10, Subheader(InputStyle, TextField(List_Model.CallID, v => List_Model.CallID = v, () => List_Model.CallID)));
                        AddCol(row, 20, Subheader(LabelStyle, Caption("StunID")));
                        AddCol(row, 30, Subheader(InputStyle, TextField(List_Model.StunID, v => List_Model.StunID = v, () => List_Model.StunID)));
                    });

                    AddRow(content, 40, row =>
                    {
                        AddCol(row, 0, Subheader(LabelStyle, Caption("ReviveID")));
                        AddCol(row, 10, Subheader(InputStyle, TextField(List_Model.ReviveID, v => List_Model.ReviveID = v, () => List_Model.ReviveID)));
                        AddCol(row, 20, Subheader(LabelStyle, Caption("BOT")));
                        AddCol(row, 30, Subheader(InputStyle, TextField(List_Model.BOT, v => List_Model.BOT = v, () => List_Model.BOT)));
                    });

                    AddRow(content, 50, row =>
                    {
                        AddCol(row, 0, Subheader(LabelStyle, Caption("EOT")));
                        AddCol(row, 10, Subheader(InputStyle, TextField(List_Model.EOT, v => List_Model.EOT = v, () => List_Model.EOT)));
                    });

                    // The last row leaves an empty half-width column first, which pushes the Save
                    // button into the right half.
                    AddRow(content, 60, row =>
                    {
                        // This row writes its columns directly with sequence numbers 0 to 4
                        // instead of using AddCol, because it needs Md 6 rather than the 3/6
                        // split.
                        row.OpenComponent<MxCol>(0);
                        row.AddAttribute(1, "Md", (StringNumber)6);
                        row.CloseComponent();

                        row.OpenComponent<MxCol>(2);
                        row.AddAttribute(3, "Md", (StringNumber)6);
                        row.AddAttribute(4, "ChildContent", Subheader(InputStyle, button =>
                        {
                            button.OpenComponent<MxButton>(0);
                            button.AddAttribute(1, "Color", "primary");
                            // The lambda ignores SaveConfig's bool result. The callback is created
                            // with this as receiver, so the component re-renders after a click.
                            button.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SaveConfig()));
                            button.AddAttribute(3, "ChildContent", Caption("Save"));
                            button.CloseComponent();
                        }));
                        row.CloseComponent();
                    });
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps a row's fragment in a centre-aligned MxRow. It takes the sequence numbers seq, seq
        /// + 1 and seq + 2.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int seq, RenderFragment content)
        {
            builder.OpenComponent<MxRow>(seq);
            builder.AddAttribute(seq + 1, "Align", (StringEnum<AlignTypes>)AlignTypes.Center);
            builder.AddAttribute(seq + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each column is a quarter of the width at Md and half at Sm, so a row of four columns
        /// wraps into two lines on small screens. It takes seq to seq + 3.
        /// </summary>
        private static void AddCol(RenderTreeBuilder builder, int seq, RenderFragment content)
        {
            builder.OpenComponent<MxCol>(seq);
            builder.AddAttribute(seq + 1, "Md", (StringNumber)3);
            builder.AddAttribute(seq + 2, "Sm", (StringNumber)6);
            builder.AddAttribute(seq + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a fragment rather than writing directly, so callers can nest it in AddCol or in
        /// a column's ChildContent.
        /// </summary>
        private static RenderFragment Subheader(string style, RenderFragment content) => builder =>
        {
            builder.OpenComponent<MxSubheader>(0);
            builder.AddAttribute(1, "Style", style);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        };

        /// <summary>
        /// The key goes through T when the fragment renders, not when it is created.
        /// </summary>
        private RenderFragment Caption(string key) => builder => builder.AddContent(0, T(key));

        /// <summary>
        /// Value, ValueChanged and ValueExpression together form a two-way binding. The setter
        /// lambda writes into List_Model, and the getter expression names the bound property.
        /// </summary>
        private RenderFragment Autocomplete(List<ComBoboxType> items, string label, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxAutocomplete<ComBoboxType, int?, int?>>(0);
            builder.AddAttribute(1, "Items", (IList<ComBoboxType>)items);
            builder.AddAttribute(2, "Outlined", true);
            builder.AddAttribute(3, "Style", FieldStyle);
            builder.AddAttribute(4, "Label", T(label));
            // Items show T of their Name but bind by Id. For example, the StunModeList entry with
            // Id 1 displays T("StunMode_StunRx").
            builder.AddAttribute(5, "ItemText", (Func<ComBoboxType, string>)(r => T(r.Name)));
            builder.AddAttribute(6, "ItemValue", (Func<ComBoboxType, int?>)(r => r.Id));
            builder.AddAttribute(7, "Value", value);
            // Creating the callback with this as receiver makes the page re-render after the model
            // changes.
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// The checkbox width is fixed at 24px, so it lines up under the right-aligned caption
        /// column.
        /// </summary>
        private RenderFragment Checkbox(bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxCheckbox<bool>>(0);
            builder.AddAttribute(1, "Style", "min-width: 24px; width: 24px;");
            builder.AddAttribute(2, "Value", value);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddAttribute(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// A dense, single-line outlined field with an empty label; the caption comes from the
        /// neighbouring column.
        /// </summary>
        private RenderFragment TextField(string value, Action<string> setValue, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<MxTextField<string>>(0);
            builder.AddAttribute(1, "Label", "");
            builder.AddAttribute(2, "Type", "string");
            // Every text field gets the same three rules built in OnInitializedAsync. The field
            // shows the text of the first rule that does not return true.
            builder.AddAttribute(3, "Rules", Rules);
            builder.AddAttribute(4, "Dense", true);
            builder.AddAttribute(5, "SingleLine", true);
            builder.AddAttribute(6, "Outlined", true);
            builder.AddAttribute(7, "Style", FieldStyle);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Runs before the first render, so List_Model, AutoResetTimeList and Rules are all set
        /// before BuildRenderTree reads them.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            // Only an entry of type HA1G_DTMFComm is mapped. Some names differ between the two
            // types: CodeDelayTime becomes DigitDelay, ShowAni becomes IsShowANIEnable and
            // SideTone becomes IsSideToneEnable. Any other value gives null.
            var list = CpsHelper.Spec.HA1GCps.HA1G_Table["HA1G_DTMFComm"] is HA1G_DTMFComm comm ? new HA1G_DTMFList { AutoResetTime = comm.AutoResetTime, DigitDelay = comm.CodeDelayTime, StunMode = comm.StunMode, IsShowANIEnable = comm.ShowAni, IsSideToneEnable = comm.SideTone, PTTIDType = comm.PTTIdType, CallID = comm.CallId, StunID = comm.StunId, ReviveID = comm.ReviveId, BOT = comm.BOT, EOT = comm.EOT } : null;
            // Without a stored entry the page starts from a new HA1G_DTMFList, so the fields show
            // that type's default values.
            if(list != null)
            {
                List_Model = list;
            }
            else
            {
                List_Model = new HA1G_DTMFList();
            }

            // Clearing first means a repeated initialization rebuilds the 16 entries rather than
            // appending another copy.
            AutoResetTimeList.Clear();
            AutoResetTimeList.Add(new ComBoboxType() { Name = "Close", Id = 0 });
            // For i from 1 to 15, Name is the number's text and Id is the same number, so choosing
            // "7" stores AutoResetTime = 7.
            for (int i = 1; i <= 15; i++)
            {
                AutoResetTimeList.Add(new ComBoboxType() { Name = i.ToString(), Id = i });
            }

            // The rules run in order: the value must be non-null, use only the characters 0-9,
            // A-D, # and *, and have at most 16 characters. For example, "12A#" passes, "12E"
            // fails the character check and a 17-digit string fails the length check.
            Rules = new List<Func<string, StringBoolean>>()
            {
                value => value is not null ? true : T("Required"),
                value => value is not null && Regex.IsMatch(value, @"^[0-9A-D\#\*]+$") ? true : T("InputIsWrong"),
                value => value is not null && value.Length <= 16 ? true : T("InputIsLessThan16")
            };

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// Writes the model back to the table and reports the outcome in a snackbar. It returns
        /// true on success and false if any step throws.
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                // Removing the key first means the Add below is never given a key that is still
                // present, even when an entry was loaded earlier.
                CpsHelper.Spec.HA1GCps.HA1G_Table.Remove("HA1G_DTMFComm");
                // The page's fields are copied into the HA1G_DTMFComm entry the Cps writes, so
                // later edits reach the table only when saved again.
                CpsHelper.Spec.HA1GCps.HA1G_Table.Add("HA1G_DTMFComm", new HA1G_DTMFComm { AutoResetTime = List_Model.AutoResetTime, CodeDelayTime = List_Model.DigitDelay, StunMode = List_Model.StunMode, ShowAni = List_Model.IsShowANIEnable, SideTone = List_Model.IsSideToneEnable, PTTIdType = List_Model.PTTIDType, CallId = List_Model.CallID, StunId = List_Model.StunID, ReviveId = List_Model.ReviveID, BOT = List_Model.BOT, EOT = List_Model.EOT });
                // The success message follows the Add, so it appears only after the new entry is
                // in the table.
                this.ShowMsgInfo(T("SaveSuccessfully"), AlertTypes.Success);
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text is logged, while the user sees only the generic SaveFail
                // message.
                LogsUtil.Info(ex.ToString());
                this.ShowMsgInfo(T("SaveFail"), AlertTypes.Error);
                return false;
            }
        }

        /// <summary>
        /// Queues a snackbar of the given alert type that shows for 5000 ms; callers do not await
        /// the returned task.
        /// </summary>
        private Task ShowMsgInfo(string content, AlertTypes type)
        {
            return PopupService.EnqueueSnackbarAsync(content, type, false, 5000); //添加弹出窗口
        }
    }
}
