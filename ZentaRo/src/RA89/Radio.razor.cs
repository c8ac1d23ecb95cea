/*
 * Lets the user edit a VFO frequency and 24 channel frequencies held in an RA89_Radio model. On
 * start the model is taken from a shared hash table under "RA89_RadioData", or a new one is made,
 * and its lists are padded. Each RadioRow reads and writes the model's lists at its own index.
 * Typed text stays pending until blur, or until another row is clicked. It is then parsed as
 * invariant-culture MHz and checked against 64–108. If valid, it is stored as a long scaled by
 * 100000.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;

namespace ZentaRo.Pages.RA89;

[Route("/RA89/Radio")]
public partial class Radio : ProComponentBase
{
    private const int ChannelCount = 24;
    private const int ChannelsPerTable = 8;
    private const int TableCount = 3;

    [Inject]
    private UtilService UtilSer { get; set; } = null!;

    [Inject]
    private AvaloniaFileService FileService { get; set; } = null!;

    [Inject]
    private IPopupService PopupService { get; set; } = null!;

    [Inject]
    private IDispatchService<VMMsgData> DispatchService { get; set; } = null!;

    [Inject]
    private NavigationManager NavMan { get; set; } = null!;

    [Inject]
    private ISessionStorageService SessionStorageSer { get; set; } = null!;

    [Inject]
    private ILocalStorageService LocalStorageSer { get; set; } = null!;

    private RA89_Radio Model { get; set; } = new RA89_Radio();
    private readonly List<RadioRow> rows = new();

    private RadioRow? CurrentRow;

    private string VfoText
    {
        // A null _vfoText means there is no pending input, so the stored model value is shown.
        get => _vfoText ?? FormatFrequency(Model.VfoFrequency);
        set => _vfoText = value;
    }

    private string? _vfoText;

    private const double FreqMinMHz = 64.0;
    private const double FreqMaxMHz = 108.0;

    protected override Task OnInitializedAsync()
    {
        // The shared table keeps the same model object, so edits made here are seen by any other
        // code that uses that entry.
        if (CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable.ContainsKey("RA89_RadioData"))
        {
            Model = CpsHelper.Comm.MivaVik_ReadAndWrite.hashTable["RA89_RadioData"] as RA89_Radio
                    ?? new RA89_Radio();
        }

        EnsureLists();
        return base.OnInitializedAsync();
    }

    private void EnsureLists()
    {
        // Padding makes sure indexes 0–23 exist before any RadioRow reads them; longer lists are
        // left as they are.
        while (Model.ChannelFrequencies.Count < ChannelCount)
        {
            Model.ChannelFrequencies.Add(0);
        }

        while (Model.ChannelEnable.Count < ChannelCount)
        {
            Model.ChannelEnable.Add(false);
        }

        // Rows are rebuilt here so that every row points at the Model chosen in
        // OnInitializedAsync, not at the default instance.
        rows.Clear();
        for (var i = 0; i < ChannelCount; i++)
        {
            rows.Add(new RadioRow(Model, i));
        }
    }

    private RadioRow Row(int index)
    {
        while (rows.Count <= index)
        {
            rows.Add(new RadioRow(Model, rows.Count));
        }

        return rows[index];
    }

    private static long ToRawFrequency(double mhz)
    {
        // For example, 88.5 MHz becomes 8850000, and FormatFrequency(8850000) gives "88.50000".
        return (long)Math.Round(mhz * 100000.0);
    }

    private static string FormatFrequency(long rawValue)
    {
        return (rawValue / 100000.0).ToString("F5", CultureInfo.InvariantCulture);
    }

    private static bool TryParseFrequency(string text, out double value)
    {
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static bool IsFrequencyInRange(double mhz)
    {
        return mhz >= FreqMinMHz && mhz <= FreqMaxMHz;
    }

    private void OnClickRow(RadioRow row)
    {
        if (row.IsEdit)
        {
            return;
        }

        // The row being left is committed first so its typed text is not lost. BeginEdit then
        // drops its pending text so it shows the stored value again.
        if (CurrentRow is not null)
        {
            CommitFreq(CurrentRow);
            CurrentRow.IsEdit = false;
            CurrentRow.BeginEdit();
        }

        row.BeginEdit();
        row.IsEdit = true;
        CurrentRow = row;
        StateHasChanged();
    }

    private Task VfoOnInput()
    {
        VfoText = CommUtil.GetNumStr(VfoText, 5);
        return Task.CompletedTask;
    }

    private Task VfoOnBlur()
    {
        // Text that can't be parsed is silently ignored, and an out-of-range value only raises a
        // snackbar. In both cases _vfoText is cleared below, so the field goes back to the stored
        // frequency.
        if (_vfoText is not null && TryParseFrequency(_vfoText, out var value))
        {
            if (IsFrequencyInRange(value))
            {
                Model.VfoFrequency = ToRawFrequency(value);
            }
            else
            {
                PopupService.EnqueueSnackbarAsync(T("RA89_FmFrequencyOutOfRange"),
                    AlertTypes.Error, true, 5000);
            }
        }

        _vfoText = null;
        return Task.CompletedTask;
    }

    private static Task FreqOnInput(RadioRow row)
    {
        row.FreqText = CommUtil.GetNumStr(row.FreqText, 5);
        return Task.CompletedTask;
    }

    private Task FreqOnBlur(RadioRow row)
    {
        CommitFreq(row);
        row.ClearFreqText();
        return Task.CompletedTask;
    }

    private void CommitFreq(RadioRow row)
    {
        var text = row.RawFreqText;
        // Null means nothing was typed in this row since its text was last cleared, so the model
        // is not touched.
        if (text is null)
        {
            return;
        }

        // Blank text turns the channel off but keeps its stored frequency in ChannelFrequencies.
        if (string.IsNullOrWhiteSpace(text))
        {
            row.SetEnabled(false);
            return;
        }

        if (!TryParseFrequency(text, out var mhz))
        {
            return;
        }

        if (!IsFrequencyInRange(mhz))
        {
            PopupService.EnqueueSnackbarAsync(T("RA89_FmFrequencyOutOfRange"),
                AlertTypes.Error, true, 5000);
            return;
        }

        row.SetFrequency(ToRawFrequency(mhz));
    }

    private sealed class RadioRow
    {
        private readonly RA89_Radio model;
        private readonly int index;

        public RadioRow(RA89_Radio model, int index)
        {
            this.model = model;
            this.index = index;
        }

        public bool IsEdit { get; set; }

        public bool IsRowEnabled => model.ChannelEnable[index];

        public string FreqText
        {
            // A disabled channel shows empty text even though a frequency may still be stored for
            // it.
            get => _freqText ?? (IsRowEnabled
                ? FormatFrequency(model.ChannelFrequencies[index])
                : string.Empty);
            set => _freqText = value;
        }

        private string? _freqText;

        public void BeginEdit()
        {
            _freqText = null;
        }

        public void ClearFreqText()
        {
            _freqText = null;
        }

        public string? RawFreqText => _freqText;

        public void SetFrequency(long value)
        {
            model.ChannelFrequencies[index] = value;
            // Storing a frequency always turns the channel on, which undoes a disable made earlier
            // by blank text.
            model.ChannelEnable[index] = true;
        }

        public void SetEnabled(bool enabled)
        {
            model.ChannelEnable[index] = enabled;
        }
    }
}
