using ZentaRo.Utils;

namespace Mxl.Web.Services
{
    /// <summary>
    /// Hands each entry to every subscriber at once, without waiting for their tasks; dispatches
    /// come from worker and serial threads too, so the list is locked. A subscriber's failure is
    /// logged and does not reach the sender.
    /// </summary>
    public class DefaultDispatchService<T> : IDispatchService<T>
    {
        private readonly List<Func<DispatchEntry<T>, Task>> _callbacks = new();

        public void Dispatch(DispatchEntry<T> entry)
        {
            Func<DispatchEntry<T>, Task>[] callbacks;
            lock (_callbacks)
            {
                callbacks = _callbacks.ToArray();
            }
            foreach (var callback in callbacks)
            {
                _ = Run(callback, entry);
            }
        }

        private static async Task Run(Func<DispatchEntry<T>, Task> callback, DispatchEntry<T> entry)
        {
            try
            {
                await callback(entry);
            }
            catch (Exception ex)
            {
                LogsUtil.Error(ex.ToString());
            }
        }

        public void Subscribe(Func<DispatchEntry<T>, Task> callback)
        {
            lock (_callbacks)
            {
                _callbacks.Add(callback);
            }
        }
    }
}
