using Microsoft.AspNetCore.Components;

namespace ZentaRo.Pages.Classic
{
    /// <summary>
    /// The settings form of the classic-protocol models: the fields named in Fields (those the
    /// model's Cps reads and writes) of Model, edited in place.
    /// </summary>
    public partial class ClassicForm<TModel>
    {
        [Parameter] public TModel Model { get; set; }

        [Parameter] public string[] Fields { get; set; }
    }
}
