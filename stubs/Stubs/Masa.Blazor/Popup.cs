// Stand-in for MASA Blazor's popup service (Masa.Blazor.IPopupService), not served: snackbar
// messages (EnqueueSnackbarAsync(content, type, closeable, duration)) and a yes/no confirm
// (ConfirmAsync). The service keeps what is showing and raises Changed; PopupProvider, rendered
// once in the app's root (MxApp), shows it.
using BlazorComponent;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Masa.Blazor
{
    public interface IPopupService
    {
        /// <summary>The snackbars showing now, oldest first.</summary>
        IReadOnlyList<Snackbar> Snackbars { get; }

        /// <summary>The confirm waiting for an answer, or null.</summary>
        Confirm PendingConfirm { get; }

        /// <summary>Raised when a snackbar or a confirm comes or goes.</summary>
        event Action Changed;

        /// <summary>Shows a snackbar; completes once it is shown (not when it goes).</summary>
        Task EnqueueSnackbarAsync(Snackbar snackbar);

        /// <summary>Asks a yes/no question; true when the user says OK.</summary>
        Task<bool> ConfirmAsync(string title, string content, AlertTypes type);

        void CloseSnackbar(Snackbar snackbar);

        void Answer(Confirm confirm, bool ok);
    }

    public static class PopupServiceExtensions
    {
        /// <summary>A message of the given type; it goes after duration ms (never when duration is
        /// 0 or less), and a closeable one has a close mark.</summary>
        public static Task EnqueueSnackbarAsync(this IPopupService service, string content, AlertTypes type = AlertTypes.Info, bool closeable = false, int duration = 4000)
        {
            return service.EnqueueSnackbarAsync(new Snackbar(content, type, closeable, duration));
        }
    }

    public class Snackbar
    {
        public Snackbar(string content, AlertTypes type, bool closeable, int duration)
        {
            Content = content;
            Type = type;
            Closeable = closeable;
            Duration = duration;
        }

        public string Content { get; }
        public AlertTypes Type { get; }
        public bool Closeable { get; }
        public int Duration { get; }
    }

    public class Confirm
    {
        internal Confirm(string title, string content, AlertTypes type)
        {
            Title = title;
            Content = content;
            Type = type;
        }

        public string Title { get; }
        public string Content { get; }
        public AlertTypes Type { get; }
        internal TaskCompletionSource<bool> Answer { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    public class PopupService : IPopupService
    {
        private readonly List<Snackbar> _snackbars = new();
        private readonly Queue<Confirm> _confirms = new();

        public IReadOnlyList<Snackbar> Snackbars
        {
            get
            {
                lock (_snackbars)
                {
                    return _snackbars.ToList();
                }
            }
        }

        public Confirm PendingConfirm
        {
            get
            {
                lock (_confirms)
                {
                    return _confirms.Count > 0 ? _confirms.Peek() : null;
                }
            }
        }

        public event Action Changed;

        public Task EnqueueSnackbarAsync(Snackbar snackbar)
        {
            lock (_snackbars)
            {
                _snackbars.Add(snackbar);
            }
            Changed?.Invoke();
            if (snackbar.Duration > 0)
            {
                _ = Task.Delay(snackbar.Duration).ContinueWith(_ => CloseSnackbar(snackbar), TaskScheduler.Default);
            }
            return Task.CompletedTask;
        }

        public void CloseSnackbar(Snackbar snackbar)
        {
            bool removed;
            lock (_snackbars)
            {
                removed = _snackbars.Remove(snackbar);
            }
            if (removed)
            {
                Changed?.Invoke();
            }
        }

        public Task<bool> ConfirmAsync(string title, string content, AlertTypes type)
        {
            var confirm = new Confirm(title, content, type);
            lock (_confirms)
            {
                _confirms.Enqueue(confirm);
            }
            Changed?.Invoke();
            return confirm.Answer.Task;
        }

        public void Answer(Confirm confirm, bool ok)
        {
            lock (_confirms)
            {
                if (_confirms.Count == 0 || _confirms.Peek() != confirm)
                {
                    return;
                }
                _confirms.Dequeue();
            }
            confirm.Answer.TrySetResult(ok);
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// Shows the popup service's snackbars (a column at the bottom) and its confirm (a dialog with
    /// Cancel and OK). Render it once, e.g. inside the app's root component.
    /// </summary>
    public class PopupProvider : ComponentBase, IDisposable
    {
        [Inject] private IPopupService PopupService { get; set; }
        [Inject] private BlazorComponent.I18n.I18n I18n { get; set; }

        protected override void OnInitialized()
        {
            PopupService.Changed += OnChanged;
        }

        private void OnChanged() => _ = InvokeAsync(StateHasChanged);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "m-snack__wrapper");
            foreach (var snackbar in PopupService.Snackbars)
            {
                builder.OpenElement(2, "div");
                builder.SetKey(snackbar);
                builder.AddAttribute(3, "class", "m-snack " + TypeClass(snackbar.Type));
                builder.AddAttribute(4, "role", "status");
                builder.OpenElement(5, "span");
                builder.AddAttribute(6, "class", "m-snack__content");
                builder.AddContent(7, snackbar.Content);
                builder.CloseElement();
                if (snackbar.Closeable)
                {
                    builder.OpenElement(8, "button");
                    builder.AddAttribute(9, "type", "button");
                    builder.AddAttribute(10, "class", "m-btn m-btn--text m-snack__close");
                    builder.AddAttribute(11, "onclick", EventCallback.Factory.Create(this, () => PopupService.CloseSnackbar(snackbar)));
                    builder.AddContent(12, "✕");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            var confirm = PopupService.PendingConfirm;
            if (confirm != null)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "m-overlay");
                builder.CloseElement();
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "m-dialog__container");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "m-dialog m-confirm " + TypeClass(confirm.Type));
                builder.AddAttribute(26, "role", "alertdialog");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "m-card__title");
                builder.AddContent(29, confirm.Title);
                builder.CloseElement();
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "m-card__text");
                builder.AddContent(32, confirm.Content);
                builder.CloseElement();
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "m-card__actions");
                builder.OpenElement(35, "button");
                builder.AddAttribute(36, "type", "button");
                builder.AddAttribute(37, "class", "m-btn m-btn--text");
                builder.AddAttribute(38, "onclick", EventCallback.Factory.Create(this, () => PopupService.Answer(confirm, false)));
                builder.AddContent(39, I18n.T("Cancel"));
                builder.CloseElement();
                builder.OpenElement(40, "button");
                builder.AddAttribute(41, "type", "button");
                builder.AddAttribute(42, "class", "m-btn primary");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create(this, () => PopupService.Answer(confirm, true)));
                builder.AddContent(44, I18n.T("OK"));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        internal static string TypeClass(AlertTypes type) => type.ToString().ToLowerInvariant();

        public void Dispose()
        {
            PopupService.Changed -= OnChanged;
        }
    }
}
