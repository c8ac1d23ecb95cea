// Stand-ins for MASA Blazor's basic components (Masa.Blazor), not served: MButton, MCard,
// MCardText, MImage, MAlert, MDivider, MSpacer, MRow, MContainer, MIcon. Each renders plain HTML
// with the parameters the pages pass; other parameters are absorbed (StubComponentBase).
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;
using Stubs;

namespace Masa.Blazor
{
    public class MButton : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Color { get; set; }
        /// <summary>A round button holding an icon.</summary>
        [Parameter] public bool Icon { get; set; }
        [Parameter] public bool Outlined { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", Join("m-btn", Icon ? "m-btn--icon" : null, Outlined ? "m-btn--outlined" : null, ColorClass(Color), Class));
            builder.AddAttribute(3, "style", ColorStyle(Color) + Style);
            builder.AddAttribute(4, "disabled", Disabled);
            if (OnClick.HasDelegate)
            {
                builder.AddAttribute(5, "onclick", OnClick);
            }
            // an @onclick given to the component comes through here
            AddHtmlAttributes(builder, 6);
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "m-btn__content");
            builder.AddContent(9, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class MCard : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Color { get; set; }
        [Parameter] public StringNumber Height { get; set; }
        [Parameter] public StringNumber Elevation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-card", Elevation != null ? "elevation-" + Elevation : null, ColorClass(Color), Class));
            builder.AddAttribute(2, "style", ColorStyle(Color) + (Height != null ? $"height:{Height.ToUnit()};" : null) + Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    public class MCardText : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-card__text", Class));
            builder.AddAttribute(2, "style", Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    /// <summary>An image filling a box of the given width/height or aspect ratio.</summary>
    public class MImage : StubComponentBase
    {
        [Parameter] public string Src { get; set; }
        [Parameter] public StringNumber AspectRatio { get; set; }
        [Parameter] public StringNumber Width { get; set; }
        [Parameter] public StringNumber Height { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-image", Class));
            builder.AddAttribute(2, "style", (Width != null ? $"width:{Width.ToUnit()};" : null) + (Height != null ? $"height:{Height.ToUnit()};" : null)
                + (AspectRatio != null ? $"aspect-ratio:{AspectRatio};" : null) + Style);
            AddHtmlAttributes(builder, 3);
            if (!string.IsNullOrEmpty(Src))
            {
                builder.OpenElement(4, "img");
                builder.AddAttribute(5, "src", Src);
                builder.AddAttribute(6, "alt", "");
                builder.AddAttribute(7, "style", "width:100%;height:100%;object-fit:contain;display:block;");
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }

    public class MAlert : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string Color { get; set; }
        /// <summary>Colored text on a light background instead of a filled box.</summary>
        [Parameter] public bool Text { get; set; }
        [Parameter] public bool Outlined { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "role", "alert");
            builder.AddAttribute(2, "class", Join("m-alert", Text ? "m-alert--text" : null, Outlined ? "m-alert--outlined" : null, ColorClass(Color), Class));
            builder.AddAttribute(3, "style", ColorStyle(Color, Text || Outlined ? "color" : "background-color") + Style);
            AddHtmlAttributes(builder, 4);
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
    }

    public class MDivider : StubComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "hr");
            builder.AddAttribute(1, "class", Join("m-divider", Class));
            builder.AddAttribute(2, "style", Style);
            AddHtmlAttributes(builder, 3);
            builder.CloseElement();
        }
    }

    /// <summary>Takes the free space in a flex row.</summary>
    public class MSpacer : StubComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("spacer", Class));
            builder.AddAttribute(2, "style", "flex-grow:1;" + Style);
            AddHtmlAttributes(builder, 3);
            builder.CloseElement();
        }
    }

    public class MRow : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public StringEnum<JustifyTypes> Justify { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var justify = Justify?.ToString().ToLowerInvariant();
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("row", string.IsNullOrEmpty(justify) ? null : "justify-" + justify, Class));
            // Only end and center get an inline justify-content here, and other values get the
            // class alone. MASA Blazor's MRow applies each JustifyTypes value through its justify-
            // classes.
            builder.AddAttribute(2, "style", "display:flex;flex-wrap:wrap;" + justify switch
            {
                "end" => "justify-content:flex-end;",
                "center" => "justify-content:center;",
                _ => null,
            } + Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    public class MContainer : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("container", Class));
            builder.AddAttribute(2, "style", Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    /// <summary>The child text names the icon ("iconfont mx-more"); it becomes the element's
    /// classes through the icon set's CssFormatter (ConfigureIcons).</summary>
    public class MIcon : StubComponentBase
    {
        [Inject] private IServiceProvider Services { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool Small { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var icons = (Services.GetService(typeof(MasaBlazorOptions)) as MasaBlazorOptions)?.Icons;
            var name = IconName();
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "class", Join("m-icon", icons != null ? icons.Format(name) : name, Small ? "m-icon--small" : null, Class));
            builder.AddAttribute(2, "style", Style);
            builder.AddAttribute(3, "aria-hidden", "true");
            AddHtmlAttributes(builder, 4);
            builder.CloseElement();
        }

        private string IconName()
        {
            if (ChildContent == null)
            {
                return null;
            }
            var text = new RenderTreeBuilder();
            ChildContent(text);
            var frames = text.GetFrames();
            return string.Concat(frames.Array.Take(frames.Count)
                .Where(f => f.FrameType is RenderTreeFrameType.Text or RenderTreeFrameType.Markup)
                .Select(f => f.FrameType == RenderTreeFrameType.Text ? f.TextContent : f.MarkupContent)).Trim();
        }
    }
}
