/*
 * Backs an APRS settings page: on initialization it takes the NR40_AprsParams entry from the
 * shared spec table as its Model, when that entry has that type, and builds two dropdown lists
 * whose contents come from numeric ranges. The fixed-position latitude and longitude text fields
 * are cleaned in two steps. On input they are reduced to digits only, and on blur they are padded
 * or cut to a fixed width. All other members are fixed option lists that pair a display name with
 * an Id.
 */
using Masa.Blazor;
using Mxl.Web.Global;
using Mxl.Web.Services;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using Microsoft.AspNetCore.Components;
using System.Text.RegularExpressions;

namespace ZentaRo.Pages.NR40.Common.Aprs;


public partial class AprsParams : ProComponentBase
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
    /// Starts as a default instance and keeps its default values unless the spec table holds an
    /// NR40_AprsParams under the "NR40_AprsParams" key.
    /// </summary>
    public NR40_AprsParams Model = new NR40_AprsParams();
    public string aaa = string.Empty;
    /// <summary>
    /// Fills the manual-interval and screen-hold lists before the base initialization runs, so both
    /// lists are complete by the time the page first renders.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The type pattern skips the assignment when the table entry is null or of another type,
        // leaving the default Model in place.
        if (CpsHelper.Spec.NR40Cps.NR40_Table["NR40_AprsParams"] is NR40_AprsParams aprsParams)
        {
            Model = aprsParams;
        }


        // Clearing first keeps a repeated initialization from appending a second copy of the 256
        // entries.
        ManualIntervalList.Clear();
        // Id 0 is the "off" entry and goes first, so Ids 0 to 255 line up with list positions 0 to
        // 255.
        ManualIntervalList.Add(new ComBoboxType()
        {

            Name = "关闭",
            Id = 0
        });
        // Each entry is a number of seconds with a matching Id; for example, i = 30 gives the Name
        // "30 " plus the translated word for seconds, and the Id 30.
        for (int i = 1; i <= 255; i++)
        {
            ManualIntervalList.Add(new ComBoboxType()
            {

                Name = i + " " + T("秒"),
                Id = i
            });
        }

        AprsScreenHoldList.Clear();
        // Adds 13 entries, one for each second from 3 to 15, each with an Id equal to its second
        // count.
        for (int i = 3; i <= 15; i++)
        {
            AprsScreenHoldList.Add(new ComBoboxType()
            {

                Name = i + " " + T("秒"),
                Id = i
            });
        }
        // The "unlimited" entry is added last with Id 0, so here Id 0 is at position 13 rather
        // than 0, and list positions do not match Ids.
        AprsScreenHoldList.Add(new ComBoboxType()
        {

            Name = T("无限制"),
            Id = 0
        });

        await base.OnInitializedAsync();
    }
    /// <summary>
    /// The OnInput handlers send each fixed-position field through NumVer as the user types, so
    /// only digits stay in the model.
    /// </summary>
    private void FixedLatDDOnInput()
    {
        Model.MyPosition_FixedLatDD = NumVer(Model.MyPosition_FixedLatDD);
    }
    private void FixedLatMM1OnInput()
    {
        Model.MyPosition_FixedLatMM1 = NumVer(Model.MyPosition_FixedLatMM1);
    }
    private void FixedLatMM2OnInput()
    {
        Model.MyPosition_FixedLatMM2 = NumVer(Model.MyPosition_FixedLatMM2);
    }

    private void FixedLonDDOnInput()
    {
        Model.MyPosition_FixedLonDD = NumVer(Model.MyPosition_FixedLonDD);
    }

    private void FixedLonMM1OnInput()
    {
        Model.MyPosition_FixedLonMM1 = NumVer(Model.MyPosition_FixedLonMM1);
    }

    private void FixedLonMM2OnInput()
    {
        Model.MyPosition_FixedLonMM2 = NumVer(Model.MyPosition_FixedLonMM2);
    }



    /// <summary>
    /// The OnBlur handlers fix the width of each field; latitude degrees and all minute parts use 2
    /// digits, while longitude degrees use 3 because longitude degrees go up to 180.
    /// </summary>
    private void FixedLatDDOnBlur()
    {
        Model.MyPosition_FixedLatDD = GetNumStr(Model.MyPosition_FixedLatDD, 2);
    }
    private void FixedLatMM1OnBlur()
    {
        Model.MyPosition_FixedLatMM1 = GetNumStr(Model.MyPosition_FixedLatMM1, 2);
    }
    private void FixedLatMM2OnBlur()
    {
        Model.MyPosition_FixedLatMM2 = GetNumStr(Model.MyPosition_FixedLatMM2, 2);
    }

    private void FixedLonDDOnBlur()
    {
        Model.MyPosition_FixedLonDD = GetNumStr(Model.MyPosition_FixedLonDD, 3);
    }

    private void FixedLonMM1OnBlur()
    {
        Model.MyPosition_FixedLonMM1 = GetNumStr(Model.MyPosition_FixedLonMM1, 2);
    }

    private void FixedLonMM2OnBlur()
    {
        Model.MyPosition_FixedLonMM2 = GetNumStr(Model.MyPosition_FixedLonMM2, 2);
    }



    /// <summary>
    /// Pads short input on the left with zeros and keeps only the first len characters of long
    /// input. For example, "7" with len 2 gives "07", "1234" with len 3 gives "123", and an empty
    /// string with len 2 gives "00". A null num throws on .Length.
    /// </summary>
    private string GetNumStr(string num, int len)
    {
        if (num.Length < len)
        {
            return num.PadLeft(len, '0');
        }
        else
        {
            return num.Substring(0, len);
        }
    }

    /// <summary>
    /// Returns an all-digit string unchanged; otherwise it joins every run of digits in order, so
    /// "12a3" gives "123", and a string with no digits, including an empty one, gives "". A null
    /// code throws from Regex.IsMatch.
    /// </summary>
    private string NumVer(string code)
    {
        if (Regex.IsMatch(code, @"^[0-9]+$"))
        {
            return code;
        }
        else
        {
            var collMatch = Regex.Matches(code, @"[0-9]+");
            if (collMatch.Any())
            {
                return string.Join("", collMatch.Select(l => l.ToString()).ToList());
            }
            else
            {
                return "";
            }
        }

    }

    /// <summary>
    /// Both lists start empty and are filled only in OnInitializedAsync.
    /// </summary>
    private List<ComBoboxType> ManualIntervalList = new List<ComBoboxType>();
    private List<ComBoboxType> AprsScreenHoldList = new List<ComBoboxType>();

    /// <summary>
    /// A two-state off/on choice with Ids 0 and 1.
    /// </summary>
    private List<ComBoboxType> IsOpenList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "关闭",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "开启",
            Id = 1
        }

    };
    /// <summary>
    /// The three entries are off, analog APRS and digital APRS, with Ids 0 to 2.
    /// </summary>
    private List<ComBoboxType> AprsModenList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "关闭",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "模拟APRS",
            Id = 1
        },
        new ComBoboxType()
        {

            Name = "数字APRS",
            Id = 2
        }

    };
    /// <summary>
    /// The three entries are automatic, manual and smart, with Ids 0 to 2.
    /// </summary>
    private List<ComBoboxType> BeaconTxModeList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "自动",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "手动",
            Id = 1
        },
        new ComBoboxType()
        {

            Name = "智能",
            Id = 2
        }

    };
    /// <summary>
    /// Id 0 is off, and Ids 1 to 3 are types 1 to 3.
    /// </summary>
    private List<ComBoboxType> SelectList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "关闭",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "类型 1",
            Id = 1
        },
        new ComBoboxType()
        {

            Name = "类型 2",
            Id = 2
        },
        new ComBoboxType()
        {

            Name = "类型 3",
            Id = 3
        },

    };

    /// <summary>
    /// Each Id is a position index, not the delay shown; for example, Id 5 shows "400" and Id 8
    /// shows "1000", because the steps between names are uneven.
    /// </summary>
    private List<ComBoboxType> TxDelayList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "100",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "150",
            Id = 1
        },        new ComBoboxType()
        {

            Name = "200",
            Id = 2
        },        new ComBoboxType()
        {

            Name = "250",
            Id = 3
        },        new ComBoboxType()
        {

            Name = "300",
            Id = 4
        },        new ComBoboxType()
        {

            Name = "400",
            Id = 5
        },        new ComBoboxType()
        {

            Name = "500",
            Id = 6
        },        new ComBoboxType()
        {

            Name = "750",
            Id = 7
        },        new ComBoboxType()
        {

            Name = "1000",
            Id = 8
        }

    };


    /// <summary>
    /// Ids and names agree only up to Id 3; from Id 4 onward the Id is a position index, so Id 4
    /// shows "5" and Id 9 shows "60".
    /// </summary>
    private List<ComBoboxType> AutoIntervalList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "0",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "1",
            Id = 1
        },
        new ComBoboxType()
        {

            Name = "2",
            Id = 2
        },
        new ComBoboxType()
        {

            Name = "3",
            Id = 3
        },new ComBoboxType()
        {

            Name = "5",
            Id = 4
        },new ComBoboxType()
        {

            Name = "10",
            Id = 5
        },new ComBoboxType()
        {

            Name = "15",
            Id = 6
        },new ComBoboxType()
        {

            Name = "20",
            Id = 7
        },new ComBoboxType()
        {

            Name = "30",
            Id = 8
        },new ComBoboxType()
        {

            Name = "60",
            Id = 9
        },

    };

    /// <summary>
    /// Id 0 takes the position from GPS, and Id 1 is the manually entered position.
    /// </summary>
    private List<ComBoboxType> LocalType = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "GPS",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "手动",
            Id = 1
        }

    };








    /// <summary>
    /// Each Id is the ASCII code of its letter ('N' is 78, 'S' is 83), not a position index.
    /// </summary>
    private List<ComBoboxType> LatList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "N",
            Id = 78
        },
        new ComBoboxType()
        {

            Name = "S",
            Id = 83
        }

    };
    /// <summary>
    /// The Ids follow the same rule as LatList: 'E' is 69 and 'W' is 87.
    /// </summary>
    private List<ComBoboxType> LonList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "E",
            Id = 69
        },
        new ComBoboxType()
        {

            Name = "W",
            Id = 87
        }

    };

    /// <summary>
    /// Wind speed units are meters per second, miles per hour and knots, with Ids 0 to 2.
    /// </summary>
    private List<ComBoboxType> WindList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "米/秒",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "英里/小时",
            Id = 1
        },        new ComBoboxType()
        {

            Name = "节",
            Id = 2
        }

    };
    /// <summary>
    /// Rainfall units are millimeters and inches.
    /// </summary>
    private List<ComBoboxType> RainList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "毫米",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "英寸",
            Id = 1
        },
    };
    /// <summary>
    /// Id 0 is Celsius, and Id 1 is Fahrenheit.
    /// </summary>
    private List<ComBoboxType> TempList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "℃",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "F",
            Id = 1
        }

    };
    /// <summary>
    /// Pressure units are hectopascals, millibars, millimeters of mercury and inches of mercury,
    /// with Ids 0 to 3.
    /// </summary>
    private List<ComBoboxType> BaroList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "百帕",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "毫巴",
            Id = 1
        },        new ComBoboxType()
        {

            Name = "毫米汞柱",
            Id = 2
        },        new ComBoboxType()
        {

            Name = "英寸汞柱",
            Id = 3
        }

    };
    /// <summary>
    /// Id 0 is meters, and Id 1 is feet.
    /// </summary>
    private List<ComBoboxType> AltitudeList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "米",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "英尺",
            Id = 1
        }

    };
    /// <summary>
    /// Speed units are kilometers per hour, miles per hour and knots, with Ids 0 to 2.
    /// </summary>
    private List<ComBoboxType> SpeedList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "公里/小时",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "英里/小时",
            Id = 1
        },        new ComBoboxType()
        {

            Name = "节",
            Id = 2
        }

    };


    /// <summary>
    /// Id 0 is kilometers, and Id 1 is miles.
    /// </summary>
    private List<ComBoboxType> DistanceList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "公里",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "mi英里le",
            Id = 1
        }

    };





    /// <summary>
    /// Id 0 is degrees, minutes and seconds, and Id 1 is degrees with decimal minutes as the names
    /// show them.
    /// </summary>
    private List<ComBoboxType> PositionList = new List<ComBoboxType>() {
        new ComBoboxType()
        {

            Name = "度°分'秒\"",
            Id = 0
        },
        new ComBoboxType()
        {

            Name = "度°分.秒'",
            Id = 1
        }

    };


}
