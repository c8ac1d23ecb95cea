namespace Mxl.Web.Services
{
    /// <summary>
    /// The app's message bus within one browser tab: toolbar, dialogs and pages Dispatch, MainLayout
    /// Subscribes.
    /// </summary>
    public interface IDispatchService<T>
    {
        void Dispatch(DispatchEntry<T> entry);

        void Subscribe(Func<DispatchEntry<T>, Task> callback);
    }

    public class DispatchEntry<T>
    {
        public T Entry { get; set; }
    }
}
