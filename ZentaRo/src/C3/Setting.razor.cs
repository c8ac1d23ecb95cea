using System.Text.RegularExpressions;
using BlazorComponent;
using CpsHelper.Comm;
using Microsoft.AspNetCore.Components;
using Masa.Blazor;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Utils;

namespace ZentaRo.Pages.C3;

/// <summary>
/// C3's settings, after RB58's settings page: the C3_Settings that C3Cps keeps under
/// C3_SettingsData, edited in place. 001 holds no option lists for C3's settings, so each value
/// is an input (a checkbox for a switch).
/// </summary>
public partial class Setting : ProComponentBase
{
    [Inject]
    private IPopupService PopupService { get; set; } = null!;

    private bool show1 { get; set; } = false;
    private bool show2 { get; set; } = false;

    public C3_Settings Model { get; set; } = null!;
    private IEnumerable<Func<string, StringBoolean>> Rules { get; set; } = null!;

    protected override Task OnInitializedAsync()
    {
        // Accepts only digits and whitespace, up to 8 characters, as RB58's password rules do.
        Rules = new List<Func<string, StringBoolean>>() {
            value => value != null && Regex.IsMatch(value, "^(?:[0-9\\s]*)$")?true:T("InputIsNumber"),
            value => value != null && value.Length<= 8 ? true : T("Pwd_IsLessThan8"),
        };
        Model = RDTP_RRCP_ReadAndWrite.hashTable["C3_SettingsData"] as C3_Settings ?? new C3_Settings();
        return base.OnInitializedAsync();
    }

    private bool SaveConfig()
    {
        try
        {
            // Remove before Add replaces the entry. Add alone throws when the key already exists.
            RDTP_RRCP_ReadAndWrite.hashTable.Remove("C3_SettingsData");
            RDTP_RRCP_ReadAndWrite.hashTable.Add("C3_SettingsData", Model);
            PopupService.EnqueueSnackbarAsync(T("SaveSuccessfully"), AlertTypes.Success);
            return true;
        }
        catch (Exception ex)
        {
            LogsUtil.Info(ex.ToString());
            PopupService.EnqueueSnackbarAsync(T("SaveFail"), AlertTypes.Error);
            return false;
        }
    }
}
