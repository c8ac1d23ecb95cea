using System.Text.Json;
using System.Text.Json.Nodes;

namespace ZentaRo.Services
{
    public interface ILocalStorageService
    {
        Task<T> GetItem<T>(string key);

        Task SetItem<T>(string key, T value);
    }

    /// <summary>
    /// Values kept across starts of the program (recent devices, an accepted agreement): one JSON
    /// file in the user's application data folder, key → value. Fields are written too, so a
    /// value tuple keeps its items. A missing key reads as default(T).
    /// </summary>
    public class LocalStorageService : ILocalStorageService
    {
        private static readonly object FileLock = new();
        private static readonly JsonSerializerOptions Options = new() { IncludeFields = true };

        private static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZentaRo", "localStorage.json");

        public Task<T> GetItem<T>(string key)
        {
            lock (FileLock)
            {
                var node = Load()[key];
                return Task.FromResult(node == null ? default : node.Deserialize<T>(Options));
            }
        }

        public Task SetItem<T>(string key, T value)
        {
            lock (FileLock)
            {
                var items = Load();
                items[key] = JsonSerializer.SerializeToNode(value, Options);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, items.ToJsonString());
            }
            return Task.CompletedTask;
        }

        private static JsonObject Load()
        {
            return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject() : new JsonObject();
        }
    }
}
