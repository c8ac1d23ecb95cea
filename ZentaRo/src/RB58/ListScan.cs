using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.RB58;

/// <summary>
/// The RB58 scan page over the first scan of a model whose Cps keeps a list of its own scan class
/// (C3, HA1G, HA1UV). The fields the page shows have RB58_Scan's names in those classes, so the
/// page edits an RB58_Scan copy of that scan and Save copies it back; as on RB58's VFO scan page,
/// the scan is made when the list is empty, and the scans after the first stay as they are.
/// </summary>
public abstract class ListScan<TScan> : Scan where TScan : new()
{
    protected abstract Hashtable Table { get; }
    protected abstract string ScanKey { get; }

    protected override RB58_Scan StoredScan =>
        Table[ScanKey] is List<TScan> { Count: > 0 } list ? JObject.FromObject(list[0]).ToObject<RB58_Scan>() : null;

    protected override void StoreScan(RB58_Scan model)
    {
        if (Table[ScanKey] is not List<TScan> list)
        {
            Table[ScanKey] = list = new List<TScan>();
        }
        if (list.Count == 0)
        {
            list.Add(new TScan());
        }
        // Replace: the scan's channel list is the page's, not the page's added to the old one.
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(model), list[0], new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
    }
}
