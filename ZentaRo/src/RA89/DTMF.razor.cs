/*
 * Holds the state and input rules of the RA89 DTMF page. It loads the DTMF and setting objects
 * from the shared MivaVik_ReadAndWrite.hashTable, fills null text fields, and builds one DtmfRow
 * per code group over the loaded DTMF object. Text for the own ID, the PTT-ID codes and the
 * stun/kill codes passes through setter properties that strip disallowed characters and cap the
 * length before it reaches the model. The selected channel is a 1-based number kept in bits 4–7 of
 * SettingModel.DTMFSelectCh, and typed text for it is buffered until blur. One CurrentRow is in
 * edit mode at a time, and switching rows commits its pending code.
 */
using Avalonia.Controls;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Components;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZentaRo.Pages.RA89
{
    [Route("/RA89/DTMF")]
    [Route("/RA89/DTMF/{DtmfMode}")]
    public partial class DTMF : ProComponentBase
    {
        /// <summary>
        /// Number of code groups: it sets how many rows are built and the upper bound of the
        /// selected channel.
        /// </summary>
        private const int GroupCount = 16;
        /// <summary>
        /// Length cap for group codes and for the PTT-ID begin and end codes.
        /// </summary>
        private const int CodeMaxLength = 24;
        private const int StunKillMaxLength = 15;
        private const int OwnIdMaxLength = 8;
        /// <summary>
        /// Accepted DTMF symbols; NormalizeDtmfText keeps a character only when IndexOf finds it
        /// here.
        /// </summary>
        private const string DtmfCharSet = "0123456789ABCD*#";
        /// <summary>
        /// Code written into a group when a type is chosen on a row that was disabled.
        /// </summary>
        private const string DefaultCode = "123456789";

        [Inject]
        private ZentaRo.Services.UtilService UtilSer { get; set; }

        [Inject]
        private ZentaRo.Services.AvaloniaFileService FileService { get; set; }

        [Inject]
        private Masa.Blazor.IPopupService PopupService { get; set; }

        [Inject]
        private Mxl.Web.Services.IDispatchService<VMMsgData> DispatchService { get; set; }

        [Inject]
        private NavigationManager NavMan { get; set; }

        [Inject]
        private ZentaRo.Services.ISessionStorageService SessionStorageSer { get; set; }

        [Inject]
        private ZentaRo.Services.ILocalStorageService LocalStorageSer { get; set; }

        [CascadingParameter(Name = "CultureName")]
        private string UiCultureName { get; set; }

        [Parameter]
        public string DtmfMode { get; set; }

        /// <summary>
        /// Replaced in OnInitializedAsync by the stored shared object when one exists, so edits
        /// here write straight into that object.
        /// </summary>
        private RA89_Dtmf Model { get; set; } = new RA89_Dtmf();

        private RA89_Setting SettingModel { get; set; } = new RA89_Setting();

        /// <summary>
        /// Each row keeps a reference to Model, so the list must be rebuilt whenever Model is
        /// replaced.
        /// </summary>
        private readonly List<DtmfRow> rows = new List<DtmfRow>();

        /// <summary>
        /// Row currently shown in edit mode; null until the first row click.
        /// </summary>
        private DTMF.DtmfRow CurrentRow;

        protected override Task OnInitializedAsync()
        {
            // Entries are looked up by key in the shared table; a missing key keeps the default
            // objects created with the properties.
            if (MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_DtmfData"))
            {
                // The as cast yields null when the stored entry has another type, and a fresh
                // object is used in that case.
                this.Model = MivaVik_ReadAndWrite.hashTable["RA89_DtmfData"] as RA89_Dtmf ?? new RA89_Dtmf();
            }

            if (MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_SettingData"))
            {
                SettingModel = MivaVik_ReadAndWrite.hashTable["RA89_SettingData"] as RA89_Setting ?? new RA89_Setting();
            }

            // Must run after Model is assigned, since the rows capture the Model instance they
            // write to.
            EnsureLists();
            return base.OnInitializedAsync();
        }

        private void EnsureLists()
        {
            Model.NormalizeGroups();
            // Null strings become empty, so the bound inputs and the normalizing setters start
            // from text.
            Model.OwnId ??= string.Empty;
            Model.PttIdBegin ??= string.Empty;
            Model.PttIdEnd ??= string.Empty;
            Model.StunCode ??= string.Empty;
            Model.KillCode ??= string.Empty;

            // Clearing drops rows tied to any earlier Model. Each new row gets a lambda, so labels
            // follow UiCultureName at render time rather than its value now.
            rows.Clear();
            for (int i = 0; i < GroupCount; i++)
            {
                rows.Add(new DtmfRow(Model, i, () => UiCultureName));
            }
        }

        // Rows are created on demand when the list is shorter than the requested index.
        private DtmfRow Row(int index)
        {
            // The new row's index is rows.Count, so indices stay dense. BuildCodeTable asks for
            // 0..15, which EnsureLists has already built, so normally no row is added.
            while (rows.Count <= index)
            {
                rows.Add(new DtmfRow(Model, rows.Count, () => UiCultureName));
            }
            return rows[index];
        }

        // Commit any pending Code edit of the previously active row, then switch
        // the single active row to this one.
        private void OnClickRow(DtmfRow row)
        {
            // A click inside the row already being edited, such as on its select or input, must
            // not commit and reset that row mid-edit.
            if (row.IsEdit)
            {
                return;
            }

            if (CurrentRow != null)
            {
                // Flushes the previous row's typed code into Model.Code and Model.Enable before it
                // leaves edit mode; without this the buffered text would be dropped.
                CurrentRow.CommitAll();
                CurrentRow.IsEdit = false;
            }

            row.IsEdit = true;
            CurrentRow = row;
            StateHasChanged();
        }

        private string OwnIdValue
        {
            get => Model.OwnId;
            // Example: "a12-34" is stored as "1234".
            set => Model.OwnId = NormalizeOwnId(value);
        }

        private string PttIdBeginValue
        {
            get => Model.PttIdBegin;
            // Uppercased, filtered to DtmfCharSet and kept to at most 24 characters.
            set => Model.PttIdBegin = NormalizeDtmfText(value, CodeMaxLength);
        }

        private string PttIdEndValue
        {
            get => Model.PttIdEnd;
            set => Model.PttIdEnd = NormalizeDtmfText(value, CodeMaxLength);
        }

        private string StunCodeValue
        {
            get => Model.StunCode;
            // Stun and kill codes are capped at 15 characters instead of 24.
            set => Model.StunCode = NormalizeDtmfText(value, StunKillMaxLength);
        }

        private string KillCodeValue
        {
            get => Model.KillCode;
            set => Model.KillCode = NormalizeDtmfText(value, StunKillMaxLength);
        }

        private int DtmfSelectChValue
        {
            // The channel lives in bits 4–7: a DTMFSelectCh of 0x30 gives (3 & 0xF) + 1 = 4.
            get => ((SettingModel.DTMFSelectCh >> 4) & 0xF) + 1;
            // Clamped to 1..16 and shifted back, e.g. 4 gives 3 << 4 = 0x30 and 20 gives 15 << 4 =
            // 0xF0. The whole field is replaced, so its other bits end up zero.
            set => SettingModel.DTMFSelectCh = (Math.Clamp(value, 1, GroupCount) - 1) << 4;
        }

        /// <summary>
        /// Raw text typed into the channel field. Null means nothing is pending, and the field then
        /// shows the stored channel.
        /// </summary>
        private string _selectChText;

        private string SelectChText
        {
            get => _selectChText ?? DtmfSelectChValue.ToString(CultureInfo.InvariantCulture);
            set => _selectChText = value;
        }

        private void SelectChOnBlur()
        {
            var raw = _selectChText;
            if (raw == null) { return; }
            // Non-numeric or out-of-range text falls back to channel 1, e.g. "abc" and "17" both
            // store 1, while " 5 " stores 5.
            DtmfSelectChValue = int.TryParse(raw.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture,
                                             out var v) && v >= 1 && v <= GroupCount ? v : 1;
            // Clearing the buffer makes SelectChText show the normalized stored value again.
            _selectChText = null;
        }

        /// Keep printable DTMF characters only (0-9 A-D * #), uppercased and capped.
        private static string NormalizeDtmfText(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            var sb = new StringBuilder(maxLength);
            // Uppercasing first lets lowercase a–d pass the filter, e.g. "12ab*#x9" becomes
            // "12AB*#9".
            foreach (var c in text.ToUpperInvariant())
            {
                // Checked before appending, so at most maxLength characters are kept and the rest
                // of the input is ignored.
                if (sb.Length >= maxLength) break;
                if (DtmfCharSet.IndexOf(c) >= 0) sb.Append(c);
            }
            return sb.ToString();
        }

        private static string NormalizeOwnId(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            var sb = new StringBuilder(OwnIdMaxLength);
            foreach (var c in text)
            {
                if (sb.Length >= OwnIdMaxLength) break;
                // Only ASCII digits are kept, at most eight of them.
                if (c >= '0' && c <= '9') sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
