using System.Collections;
using Newtonsoft.Json.Linq;
using ZentaRo.Model.Spec;

namespace ZentaRo.Pages.RB58;

/// <summary>
/// The RB58 VFO scan page over the first VFO scan of a model whose Cps keeps a list of its own
/// VFO scan class (C3, HA1G, HA1UV): the page edits an RB58_VFOScan copy of it, Names giving the
/// model's name of each RB58_VFOScan field that is named otherwise there, and Save copies it back.
/// As for RB58, the scan is made when the list is empty and the scans after the first stay as
/// they are.
/// </summary>
public abstract class ListVFOScan<TScan> : VFOScan where TScan : new()
{
    protected abstract Hashtable Table { get; }
    protected abstract string ScanKey { get; }

    protected virtual Dictionary<string, string> Names { get; } = new()
    {
        ["DesignatedTransmissionChannel"] = "SpecifyTransmitChannel",
        ["ScanConditions"] = "ScanStayConditions",
        ["StartCondition"] = "ScanStartCondition",
        ["FrequencyStart"] = "VHFFreq_Start",
        ["FrequencyEnd"] = "VHFFreq_End",
    };

    protected override object StoredVFOScans =>
        Table[ScanKey] is List<TScan> { Count: > 0 } list
            ? new RB58_VFOScanList { VFOScanSheetList = { Renamed(JObject.FromObject(list[0]), Names.ToDictionary(n => n.Value, n => n.Key)).ToObject<RB58_VFOScan>() } }
            : null;

    protected override void StoreVFOScans(RB58_VFOScanList scans)
    {
        if (Table[ScanKey] is not List<TScan> list)
        {
            Table[ScanKey] = list = new List<TScan>();
        }
        if (list.Count == 0)
        {
            list.Add(new TScan());
        }
        JObject edited = Renamed(JObject.FromObject(scans.VFOScanSheetList[0]), Names);
        using var reader = edited.CreateReader();
        Newtonsoft.Json.JsonSerializer.CreateDefault().Populate(reader, list[0]);
    }

    private static JObject Renamed(JObject fields, Dictionary<string, string> names) =>
        new(fields.Properties().Select(p => new JProperty(names.GetValueOrDefault(p.Name, p.Name), p.Value)));
}
