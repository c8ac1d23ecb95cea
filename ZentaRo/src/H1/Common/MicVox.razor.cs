/*
 * A routed settings page, with a hand-built render tree, that shows one card of voice-activation
 * controls: two switches and two number inputs, bound to an H1_SetRadio model. OnInitializedAsync
 * first fills three option lists, then looks up the H1_SetRadio held in
 * CpsHelper.Spec.H1Cps.H1_Table and uses it as Model, or a fresh one if none is found. Each
 * control's value changes are written straight into Model's properties, so edits land on whatever
 * instance the table held. AddCol, LabelContent, SwitchContent and NumberContent build the
 * repeated grid cells and controls that BuildRenderTree places.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Masa.Blazor;
using ZentaRo.Model.Spec;
using ZentaRo.Model.VM;
using ZentaRo.Services;
using ZentaRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using VM = ZentaRo.Model.VM;
using Mx = Mxl.Web.Components;
using BC = BlazorComponent;

namespace ZentaRo.Pages.H1.Common;


[Microsoft.AspNetCore.Components.Route("/H1/MicVox")]
public class MicVox : Mxl.Web.Global.ProComponentBase
{


    #region 页面参数
    [Microsoft.AspNetCore.Components.Inject]
    private IPopupService PopupService { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    private UtilService UtilSer { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    private AvaloniaFileService FileService { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    Mxl.Web.Services.IDispatchService<VM.VMMsgData> DispatchService { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    private Microsoft.AspNetCore.Components.NavigationManager NavMan { get; set; }

    [Microsoft.AspNetCore.Components.Inject] private ISessionStorageService SessionStorageSer { get; set; }
    [Microsoft.AspNetCore.Components.Inject] private ILocalStorageService LocalStorageSer { get; set; }

    /// <summary>
    /// 附属页面
    /// </summary>
    public H1_SetRadio Model = new H1_SetRadio();

    /// <summary>
    /// 全局开关列表
    /// </summary>
    List<VM.ComBoboxType> CloseOpenList = new List<ComBoboxType>
    {
      new ComBoboxType(){Name="关闭",Id=0},
      new ComBoboxType(){Name="开启",Id=1},
    };

    /// <summary>
    /// 增益列表
    /// </summary>
    List<VM.ComBoboxType> Gain_List = new List<ComBoboxType>();

    /// <summary>
    /// 线性中继保持时间列表
    /// </summary>
    List<VM.ComBoboxType> LinkHoldList = new List<ComBoboxType>();

    /// <summary>
    /// 线性中继延迟时间列表
    /// </summary>
    List<VM.ComBoboxType> LinkLatencyList = new List<ComBoboxType>();
    #endregion

    #region 页面布局
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<Mx.MxCard>(0);
      // Elevation 0 renders the card without a shadow.
      builder.AddComponentParameter(1, "Elevation", (BC.StringNumber)0);
      builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
      {
        card.OpenComponent<Mx.MxCardActions>(0);
        card.AddAttribute(1, "ChildContent", (RenderFragment)(actions => actions.AddContent(0, T("声控"))));
        card.CloseComponent();

        card.OpenComponent<Mx.MxCardText>(2);
        card.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
        {
          //声控开关
          text.OpenComponent<Mx.MxRow>(0);
          text.AddComponentParameter(1, "Align", (BC.StringEnum<BC.AlignTypes>)BC.AlignTypes.Baseline);
          text.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
          {
            // Column widths in each row add up to 12 at md size: 2+1+3+2+1+3 here and 2+4+2+4 in
            // the second row. The null-content columns act as empty spacers.
            AddCol(row, 0, 2, LabelContent("Tk_VOX"));
            AddCol(row, 1, 1, SwitchContent(Model.IsOpenVox, value => Model.IsOpenVox = value, () => Model.IsOpenVox));
            AddCol(row, 2, 3, null);
            AddCol(row, 3, 2, LabelContent("插耳机开VOX"));
            AddCol(row, 4, 1, SwitchContent(Model.IsMicInOpenVox, value => Model.IsMicInOpenVox = value, () => Model.IsMicInOpenVox));
            AddCol(row, 5, 3, null);
          }));
          text.CloseComponent();

          //声控级别与保持时间
          text.OpenComponent<Mx.MxRow>(3);
          text.AddAttribute(4, "ChildContent", (RenderFragment)(row =>
          {
            AddCol(row, 0, 2, LabelContent("声控增益级别"));
            // The gain level input is limited to whole steps from 1 to 9. The hold-time input
            // below allows 1.0 to 5.0 in steps of 0.1.
            AddCol(row, 1, 4, NumberContent(Model.VoxLevel, value => Model.VoxLevel = value, () => Model.VoxLevel, 1m, 9m, 1m));
            AddCol(row, 2, 2, LabelContent("声控保持时间[秒]"));
            AddCol(row, 3, 4, NumberContent(Model.VoxHoldTime, value => Model.VoxHoldTime = value, () => Model.VoxHoldTime, 1.0m, 5.0m, 0.1m));
          }));
          text.CloseComponent();
        }));
        card.CloseComponent();
      }));
      builder.CloseComponent();
    }

    /// <summary>
    /// 添加一列
    /// </summary>
    private static void AddCol(RenderTreeBuilder builder, int sequence, int md, RenderFragment? content)
    {
      // Wrapping each column in a region gives its inner sequence numbers their own scope, so
      // every call can reuse 0 to 3. Distinct outer sequence values per call keep the cells apart
      // when the tree is diffed.
      builder.OpenRegion(sequence);
      builder.OpenComponent<Mx.MxCol>(0);
      builder.AddComponentParameter(1, "Md", (BC.StringNumber)md);
      // Sm 12 makes each column take the full row width on small screens, so the cells stack.
      builder.AddComponentParameter(2, "Sm", (BC.StringNumber)12);
      // Without content the column is rendered empty and only takes up grid space.
      if (content != null)
      {
        builder.AddAttribute(3, "ChildContent", content);
      }
      builder.CloseComponent();
      builder.CloseRegion();
    }

    /// <summary>
    /// 标签
    /// </summary>
    private RenderFragment LabelContent(string key) => builder =>
    {
      builder.OpenComponent<Mx.MxSubheader>(0);
      builder.AddComponentParameter(1, "Style", "justify-content: flex-end;white-space:nowrap");
      // The key is passed through T before display, so the label shows T's result for that key.
      builder.AddAttribute(2, "ChildContent", (RenderFragment)(header => header.AddContent(0, T(key))));
      builder.CloseComponent();
    };

    /// <summary>
    /// 开关
    /// </summary>
    private RenderFragment SwitchContent(bool value, Action<bool> setter, Expression<Func<bool>> expression) => builder =>
    {
      builder.OpenComponent<Mx.MxSwitch<bool>>(0);
      builder.AddComponentParameter(1, "Color", "blue darken-4");
      builder.AddComponentParameter(2, "TrackColor", "#E5E6EB");
      builder.AddComponentParameter(3, "Value", value);
      // The value, callback and expression triples give the switch a two-way binding. The setter
      // runs with this component as the callback's receiver.
      builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create(this, setter));
      builder.AddComponentParameter(5, "ValueExpression", expression);
      builder.CloseComponent();
    };

    /// <summary>
    /// 数字输入框
    /// </summary>
    private RenderFragment NumberContent<TValue>(TValue value, Action<TValue> setter, Expression<Func<TValue>> expression, decimal min, decimal max, decimal step) => builder =>
    {
      builder.OpenComponent<Mx.MxInput<TValue>>(0);
      builder.AddComponentParameter(1, "Label", "");
      builder.AddComponentParameter(2, "Type", "number");
      builder.AddComponentParameter(3, "Dense", true);
      builder.AddComponentParameter(4, "SingleLine", true);
      // Min, max and step are applied through a callback on the field's number settings rather
      // than as separate parameters.
      builder.AddComponentParameter(5, "NumberProps", new Action<BC.TextFieldNumberProperty>(prop =>
      {
        prop.Min = min;
        prop.Max = max;
        prop.Step = step;
      }));
      builder.AddComponentParameter(6, "Outlined", true);
      builder.AddComponentParameter(7, "Style", "max-width:300px;min-width:150px;");
      builder.AddComponentParameter(8, "Value", value);
      builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create(this, setter));
      builder.AddComponentParameter(10, "ValueExpression", expression);
      builder.CloseComponent();
    };
    #endregion

    protected override Task OnInitializedAsync()
    {
      // Each list is cleared before it is filled, so running initialization again does not
      // duplicate entries.
      Gain_List.Clear();
      for (int i = 1; i <= 16; i++)
      {
        Gain_List.Add(new ComBoboxType { Name = i.ToString(), Id = i });
      }

      LinkHoldList.Clear();
      LinkHoldList.Add(new ComBoboxType { Name = "关闭", Id = 0 });
      // Hold options are off (Id 0), 1 to 30, then 60, 120 and an unlimited entry with Id 999, 34
      // entries in all.
      for (int i = 1; i <= 30; i++)
      {
        LinkHoldList.Add(new ComBoboxType { Name = i.ToString(), Id = i });
      }
      LinkHoldList.Add(new ComBoboxType { Name = "60", Id = 60 });
      LinkHoldList.Add(new ComBoboxType { Name = "120", Id = 120 });
      LinkHoldList.Add(new ComBoboxType { Name = T("无限"), Id = 999 });

      LinkLatencyList.Clear();
      LinkLatencyList.Add(new ComBoboxType { Name = T("关闭"), Id = 0 });
      LinkLatencyList.Add(new ComBoboxType { Name = "30 " + T("毫秒"), Id = 30 });
      int i2 = 1;
      // The 0.5 increments are exact in double, so the loop reaches 5 inclusive and yields nine
      // entries. The Ids count 1 to 9 instead of matching the time: 1 gets Id 1, 1.5 gets Id 2,
      // and 2.5 gets Id 4.
      for (double time = 1; time <= 5; time += 0.5)
      {
        LinkLatencyList.Add(new ComBoboxType { Name = time.ToString(), Id = i2 });
        i2++;
      }

      //读取数据实例
      H1_SetRadio? instance = null;
      // Checks both for a null table and for a missing key before indexing, so the indexer is
      // never reached without the key.
      if (CpsHelper.Spec.H1Cps.H1_Table != null && CpsHelper.Spec.H1Cps.H1_Table.ContainsKey(nameof(H1_SetRadio)))
      {
        // The as cast gives null when the stored object is not an H1_SetRadio, which sends it to
        // the fallback below.
        instance = CpsHelper.Spec.H1Cps.H1_Table[nameof(H1_SetRadio)] as H1_SetRadio;
      }

      if (instance != null)
      {
        Model = instance;
      }
      else
      {
        // The fallback instance is only held by this page and is not put into the table.
        Model = new H1_SetRadio();
      }


      return base.OnInitializedAsync();
    }

  }
