// Stand-in for Toolbelt.Blazor.HotKeys2 (key combinations for Blazor), not served: a context of
// key combinations (CreateContext().Add(ModCode.Ctrl, Code.O, action)) that fire their callbacks
// while the context lives. The browser side is _content/Stubs/stubs.js (window.stubsHotKeys), which
// the host page loads; the program registers the service with services.AddHotKeys2().
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Toolbelt.Blazor.HotKeys2;

namespace Toolbelt.Blazor.HotKeys2
{
    [Flags]
    public enum ModCode
    {
        None = 0,
        Ctrl = 2,
    }

    /// <summary>A key by its place on the keyboard (KeyboardEvent.code).</summary>
    public readonly struct Code
    {
        public static readonly Code O = new("KeyO");
        public static readonly Code S = new("KeyS");

        public Code(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }

    /// <summary>The key combinations of one browser tab (scoped).</summary>
    public class HotKeys : IAsyncDisposable
    {
        private readonly IJSRuntime _js;
        private readonly Dictionary<string, Func<Task>> _callbacks = new();
        private DotNetObjectReference<HotKeys> _self;

        public HotKeys(IJSRuntime js)
        {
            _js = js;
        }

        public HotKeysContext CreateContext() => new(this);

        internal void Register(string id, ModCode modifiers, Code code, Func<Task> callback)
        {
            lock (_callbacks)
            {
                _callbacks[id] = callback;
            }
            _self ??= DotNetObjectReference.Create(this);
            _ = Call("stubsHotKeys.add", _self, id, (int)modifiers, code.Value);
        }

        internal void Unregister(string id)
        {
            lock (_callbacks)
            {
                _callbacks.Remove(id);
            }
            _ = Call("stubsHotKeys.remove", id);
        }

        /// <summary>Called by the browser when a registered combination was pressed.</summary>
        [JSInvokable]
        public Task OnHotKey(string id)
        {
            Func<Task> callback;
            lock (_callbacks)
            {
                _callbacks.TryGetValue(id, out callback);
            }
            return callback?.Invoke() ?? Task.CompletedTask;
        }

        private async Task Call(string function, params object[] args)
        {
            try
            {
                await _js.InvokeVoidAsync(function, args);
            }
            catch (Exception e) when (e is JSException or JSDisconnectedException or InvalidOperationException or TaskCanceledException)
            {
                // the page is gone or not scripted: no key combinations then
            }
        }

        public ValueTask DisposeAsync()
        {
            _self?.Dispose();
            return ValueTask.CompletedTask;
        }
    }

    /// <summary>Key combinations that fire until Dispose.</summary>
    public class HotKeysContext : IDisposable
    {
        private readonly HotKeys _hotKeys;
        private readonly List<string> _ids = new();

        internal HotKeysContext(HotKeys hotKeys)
        {
            _hotKeys = hotKeys;
        }

        public HotKeysContext Add(ModCode modifiers, Code code, Func<Task> action)
        {
            var id = Guid.NewGuid().ToString("N");
            _ids.Add(id);
            _hotKeys.Register(id, modifiers, code, action);
            return this;
        }

        public void Dispose()
        {
            foreach (var id in _ids)
            {
                _hotKeys.Unregister(id);
            }
            _ids.Clear();
        }
    }
}

namespace Toolbelt.Blazor.Extensions.DependencyInjection
{
    public static class HotKeysServiceCollectionExtensions
    {
        public static IServiceCollection AddHotKeys2(this IServiceCollection services)
        {
            return services.AddScoped<HotKeys>();
        }
    }
}
