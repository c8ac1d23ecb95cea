using System.Collections;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Utils;

namespace ZentaRo.Pages.H1.Components;

/// <summary>
/// A list page over a list that its model's Cps fills on Read and reads on Write: the page names
/// the Cps table and the key, and every change puts the list back under that key. The pages that
/// H1 and NR40 both have over twin model classes (the same members, other types, e.g. H1_RadioID
/// and NR40_RadioID) are one generic table on this base that reaches a row's members by name.
/// </summary>
public abstract class CpsListBase<TItem> : ProComponentBase where TItem : new()
{
    [Parameter] public Hashtable Table { get; set; }
    [Parameter] public string Key { get; set; }

    protected List<TItem> List_Model = new();

    protected override Task OnInitializedAsync()
    {
        // The table's own list is edited, so Write and Save see each change.
        if (Table?[Key] is List<TItem> list)
        {
            List_Model = list;
        }
        return base.OnInitializedAsync();
    }

    protected object Get(TItem item, string name) => typeof(TItem).GetProperty(name)!.GetValue(item);

    protected void Set(TItem item, string name, object value) => typeof(TItem).GetProperty(name)!.SetValue(item, value);

    /// <summary>A change made on the page: the member is set and the list put back.</summary>
    protected void Edit(TItem item, string name, object value)
    {
        Set(item, name, value);
        SaveConfig();
    }

    /// <summary>Aliases are 16 GB2312 bytes on the radio; longer text is cut as it is typed.</summary>
    protected void SetAlias(TItem item, string name, string value)
    {
        if (value != null && CommUtil.GetGB2312Encoding().GetByteCount(value) > 16)
        {
            value = CommUtil.SubstringByBytes(value, 16);
        }
        Edit(item, name, value);
    }

    protected void DeleteItem(TItem item)
    {
        List_Model.Remove(item);
        SaveConfig();
    }

    protected void SaveConfig()
    {
        // Remove then Add: Add alone throws on a key that is there.
        Table.Remove(Key);
        Table.Add(Key, List_Model);
    }
}
