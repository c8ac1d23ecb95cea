using CpsHelper.Spec;
using Microsoft.AspNetCore.Components;
using Mxl.Web.Global;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;

namespace ZentaRo.Pages.H1.Common.Aprs
{
    /// <summary>
    /// The H1 APRS settings, the H1_AprsParams that H1Cps keeps under "H1_AprsParams" (edited in
    /// place, so Write and Save see each change): the NR40 page's fields and choices, with H1's
    /// transmit power and display units.
    /// </summary>
    [Route("/H1/AprsParams")]
    public partial class AprsParams : ProComponentBase
    {
        public H1_AprsParams Model = new H1_AprsParams();

        private static List<ComBoboxType> Options(params string[] names) => names.Select((n, i) => new ComBoboxType { Name = n, Id = i }).ToList();

        private List<ComBoboxType> AprsModenList = Options("关闭", "模拟APRS", "数字APRS");
        private List<ComBoboxType> BeaconTxModeList = Options("自动", "手动", "智能");
        private List<ComBoboxType> SelectList = Options("关闭", "类型 1", "类型 2", "类型 3");
        /// <summary>The Id is the index of the delay in milliseconds shown.</summary>
        private List<ComBoboxType> TxDelayList = Options("100", "150", "200", "250", "300", "400", "500", "750", "1000");
        private List<ComBoboxType> AutoIntervalList = Options("0", "1", "2", "3", "5", "10", "15", "20", "30", "60");
        /// <summary>The hemisphere is stored as its letter's code.</summary>
        private List<ComBoboxType> LatList = new() { new() { Name = "N", Id = 'N' }, new() { Name = "S", Id = 'S' } };
        private List<ComBoboxType> LonList = new() { new() { Name = "E", Id = 'E' }, new() { Name = "W", Id = 'W' } };
        private List<ComBoboxType> ManualIntervalList = new();
        private List<ComBoboxType> AprsScreenHoldList = new();

        /// <summary>The display units and the largest value each takes (its bits on the radio).</summary>
        private static readonly (string, int)[] Units =
        {
            ("AprsUnit_Position", 1), ("AprsUnit_Distance", 1), ("AprsUnit_Speed", 3), ("AprsUnit_Altitude", 1),
            ("AprsUnit_Baro", 3), ("AprsUnit_Temp", 1), ("AprsUnit_Rain", 1), ("AprsUnit_Wind", 3),
        };

        /// <summary>A smart beaconing type's fields (SmartBeaconing{type}_{field}) and their ranges.</summary>
        private static readonly (string, string, int, int)[] Beaconing =
        {
            ("低速", "LowSpeed", 2, 30), ("高速", "HighSpeed", 3, 90), ("慢速率", "SlowRate", 1, 100), ("快速率", "FastRate", 10, 180),
            ("转角", "TurnAngle", 5, 90), ("转弯坡度", "TurnSlope", 1, 255), ("转弯时间", "TurnTime", 5, 180),
        };

        protected override Task OnInitializedAsync()
        {
            if (H1Cps.H1_Table?["H1_AprsParams"] is H1_AprsParams aprsParams)
            {
                Model = aprsParams;
            }
            // 0 is off, else seconds.
            ManualIntervalList.Add(new ComBoboxType { Name = "关闭", Id = 0 });
            ManualIntervalList.AddRange(Enumerable.Range(1, 255).Select(i => new ComBoboxType { Name = $"{i} {T("秒")}", Id = i }));
            // 3 to 15 seconds, 0 is no limit.
            AprsScreenHoldList.AddRange(Enumerable.Range(3, 13).Select(i => new ComBoboxType { Name = $"{i} {T("秒")}", Id = i }));
            AprsScreenHoldList.Add(new ComBoboxType { Name = "无限制", Id = 0 });
            return base.OnInitializedAsync();
        }

        private object Get(string name) => typeof(H1_AprsParams).GetProperty(name)!.GetValue(Model);

        /// <summary>Sets a member by name; an int member takes an empty number as 0.</summary>
        private void Set(string name, object value)
        {
            var property = typeof(H1_AprsParams).GetProperty(name)!;
            property.SetValue(Model, property.PropertyType == typeof(int) ? value ?? 0 : value);
        }

        /// <summary>Degrees and minutes are digits of a fixed width: others are dropped, short input is padded with zeros.</summary>
        private static string OnlyDigits(string text, int len)
        {
            var digits = new string((text ?? "").Where(char.IsDigit).ToArray());
            return digits.Length < len ? digits.PadLeft(len, '0') : digits[..len];
        }
    }
}
