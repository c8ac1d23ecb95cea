using System.Collections.Concurrent;

namespace ZentaRo.Services
{
    public interface ISessionStorageService
    {
        Task<T> GetItem<T>(string key);

        Task SetItem<T>(string key, T value);
    }

    /// <summary>
    /// The shell's state between pages of one browser tab (scoped: one circuit): "Spec", "Com",
    /// "IsConnected", "IsNeedPwd", "Pwd_FreqRead"… Workers off the renderer call it too, so it
    /// keeps the values in a concurrent map. A missing key, or a value of another type, reads as
    /// default(T); a bool reads back as bool? and the other way round.
    /// </summary>
    public class SessionStorageService : ISessionStorageService
    {
        private readonly ConcurrentDictionary<string, object> _items = new();

        public Task<T> GetItem<T>(string key)
        {
            return Task.FromResult(_items.TryGetValue(key, out var value) && value is T item ? item : default);
        }

        public Task SetItem<T>(string key, T value)
        {
            _items[key] = value;
            return Task.CompletedTask;
        }
    }
}
