// Stand-ins for MASA Blazor's stepper (Masa.Blazor.MStepper, MStepperHeader, MStepperStep,
// MStepperItems, MStepperContent), not served: a header of numbered steps (a check mark when
// Complete, highlighted when current) and the content of the step given by MStepper's Value.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Stubs;

namespace Masa.Blazor
{
    public class MStepper : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>The current step.</summary>
        [Parameter] public int Value { get; set; } = 1;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-stepper", Class));
            builder.AddAttribute(2, "style", Style);
            AddHtmlAttributes(builder, 3);
            builder.OpenComponent<CascadingValue<MStepper>>(4);
            builder.AddComponentParameter(5, "Value", this);
            builder.AddComponentParameter(6, "IsFixed", true);
            builder.AddComponentParameter(7, "ChildContent", ChildContent);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    public class MStepperHeader : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-stepper__header", Class));
            builder.AddAttribute(2, "style", "display:flex;align-items:center;" + Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    public class MStepperStep : StubComponentBase
    {
        [CascadingParameter] private MStepper Stepper { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public int Step { get; set; }
        [Parameter] public bool Complete { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var active = Stepper != null && Stepper.Value == Step;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-stepper__step", active ? "m-stepper__step--active" : null, Complete ? "m-stepper__step--complete" : null, Class));
            builder.AddAttribute(2, "style", "display:flex;align-items:center;gap:8px;padding:16px;" + Style);
            AddHtmlAttributes(builder, 3);
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", Join("m-stepper__step__step", active || Complete ? "primary" : "grey"));
            builder.AddContent(6, Complete ? "✓" : Step.ToString());
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "m-stepper__label");
            builder.AddContent(9, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    public class MStepperItems : StubComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-stepper__items", Class));
            builder.AddAttribute(2, "style", Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    /// <summary>Shown while its Step is the stepper's Value (hidden, not removed, otherwise).</summary>
    public class MStepperContent : StubComponentBase
    {
        [CascadingParameter] private MStepper Stepper { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public int Step { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var active = Stepper == null || Stepper.Value == Step;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Join("m-stepper__content", Class));
            builder.AddAttribute(2, "style", (active ? "padding:16px 24px;" : "display:none;") + Style);
            AddHtmlAttributes(builder, 3);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }
}
