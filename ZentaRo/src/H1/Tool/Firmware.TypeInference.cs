namespace __Blazor.ZentaRo.Pages.H1.Tool.Firmware
{
    /// <summary>
    /// Opens the generic inputs of the page with their type arguments taken from the bound values.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Items and ItemValue fix TItem and TItemValue, and the bound value fixes TValue. Value,
        /// ValueChanged and ValueExpression all share TValue, so the value, its callback and its
        /// expression must name the same type. TItemValue may differ from TValue.
        /// </summary>
        public static void CreateMxSelect_0<TItem, TItemValue, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TItem> __arg0, int __seq1, global::System.Func<TItem, global::System.String> __arg1, int __seq2, global::System.Func<TItem, TItemValue> __arg2, int __seq3, global::System.String __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, TValue __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg6, int __seq7, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg7)
        {
        // AddAttribute is only valid right after OpenComponent and before CloseComponent. All
        // attributes must stay inside this pair.
        __builder.OpenComponent<global::Mxl.Web.Components.MxSelect<TItem, TItemValue, TValue>>(seq);
        __builder.AddAttribute(__seq0, "Items", __arg0);
        __builder.AddAttribute(__seq1, "ItemText", __arg1);
        __builder.AddAttribute(__seq2, "ItemValue", __arg2);
        __builder.AddAttribute(__seq3, "Label", __arg3);
        __builder.AddAttribute(__seq4, "Dense", __arg4);
        // Each attribute keeps the sequence number the caller passed for it. The renderer compares
        // frames by sequence number, so swapping these numbers between attributes breaks the diff.
        __builder.AddAttribute(__seq5, "Value", __arg5);
        __builder.AddAttribute(__seq6, "ValueChanged", __arg6);
        __builder.AddAttribute(__seq7, "ValueExpression", __arg7);
        __builder.CloseComponent();
        }

        /// <summary>
        /// MxInput has no item list, so the bound value is the only source for TValue.
        /// </summary>
        public static void CreateMxInput_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
        __builder.OpenComponent<global::Mxl.Web.Components.MxInput<TValue>>(seq);
        __builder.AddAttribute(__seq0, "Label", __arg0);
        __builder.AddAttribute(__seq1, "Dense", __arg1);
        __builder.AddAttribute(__seq2, "Value", __arg2);
        __builder.AddAttribute(__seq3, "ValueChanged", __arg3);
        __builder.AddAttribute(__seq4, "ValueExpression", __arg4);
        __builder.CloseComponent();
        }

        /// <summary>
        /// This matches CreateMxSelect_0 except that no Label is set.
        /// </summary>
        public static void CreateMxSelect_2<TItem, TItemValue, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TItem> __arg0, int __seq1, global::System.Func<TItem, global::System.String> __arg1, int __seq2, global::System.Func<TItem, TItemValue> __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, TValue __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg6)
        {
        __builder.OpenComponent<global::Mxl.Web.Components.MxSelect<TItem, TItemValue, TValue>>(seq);
        __builder.AddAttribute(__seq0, "Items", __arg0);
        __builder.AddAttribute(__seq1, "ItemText", __arg1);
        __builder.AddAttribute(__seq2, "ItemValue", __arg2);
        __builder.AddAttribute(__seq3, "Dense", __arg3);
        __builder.AddAttribute(__seq4, "Value", __arg4);
        __builder.AddAttribute(__seq5, "ValueChanged", __arg5);
        __builder.AddAttribute(__seq6, "ValueExpression", __arg6);
        __builder.CloseComponent();
        }
    }
}
