// Stand-ins for MASA Blazor's splitter (Masa.Blazor.MSplitter/MSplitterPane), not served: two
// panes side by side with a bar between them. The first pane has Size percent of the width (kept
// within Min..Max); dragging the bar resizes it in the browser (_content/Stubs/stubs.js).
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Stubs;

namespace Masa.Blazor
{
    public class MSplitter : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>Shown on the bar.</summary>
        [Parameter] public RenderFragment BarContent { get; set; }
        /// <summary>Width of the bar in px.</summary>
        [Parameter] public int BarSize { get; set; } = 4;

        private int _panes;

        internal int Register() => _panes++;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-splitter", Class));
            builder.AddAttribute(2, "style", "display:flex;flex-direction:row;width:100%;" + Style);
            builder.AddAttribute(3, "data-m-splitter", "");
            AddHtmlAttributes(builder, 4);
            builder.OpenComponent<CascadingValue<MSplitter>>(5);
            builder.AddComponentParameter(6, "Value", this);
            builder.AddComponentParameter(7, "IsFixed", true);
            builder.AddComponentParameter(8, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>The bar, rendered by the first pane right after itself.</summary>
        internal void BuildBar(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "m-splitter__bar");
            builder.AddAttribute(2, "data-m-splitter-bar", "");
            builder.AddAttribute(3, "style", $"flex:0 0 {BarSize}px;cursor:col-resize;display:flex;align-items:center;justify-content:center;user-select:none;");
            builder.AddContent(4, BarContent);
            builder.CloseElement();
        }
    }

    public class MSplitterPane : StubComponentBase
    {
        [CascadingParameter] private MSplitter Splitter { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>Start width in percent (first pane); the rest goes to the second pane.</summary>
        [Parameter] public double? Size { get; set; }
        [Parameter] public double Min { get; set; }
        [Parameter] public double Max { get; set; } = 100;

        private int _index;

        protected override void OnInitialized()
        {
            _index = Splitter?.Register() ?? 1;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string flex;
            if (_index == 0)
            {
                var size = Math.Clamp(Size ?? 50, Min, Math.Max(Min, Max));
                flex = FormattableString.Invariant($"flex:0 0 {size}%;min-width:0;");
            }
            else
            {
                flex = "flex:1 1 0;min-width:0;";
            }
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-splitter__pane", Class));
            builder.AddAttribute(2, "style", flex + Style);
            if (_index == 0)
            {
                builder.AddAttribute(3, "data-min", Min.ToString(CultureInfo.InvariantCulture));
                builder.AddAttribute(4, "data-max", Max.ToString(CultureInfo.InvariantCulture));
            }
            AddHtmlAttributes(builder, 5);
            builder.AddContent(6, ChildContent);
            builder.CloseElement();
            if (_index == 0 && Splitter != null)
            {
                builder.AddContent(7, Splitter.BuildBar);
            }
        }
    }
}
