using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Avalonia.Themes.Fluent;
using Avalonia.Threading;
using ZentaRo.Utils;

namespace ZentaRo.Services
{
    /// <summary>
    /// Open and save dialogs of the desktop (Avalonia's storage provider, X11). Select* and Save*
    /// give the chosen full path, or null when the dialog is cancelled or can't be shown; callers
    /// read and write the files themselves, except SaveBinFileByByte. Avalonia starts on its own
    /// UI thread at the first dialog, so the program starts without a display.
    /// </summary>
    public class AvaloniaFileService
    {
        private static readonly FilePickerFileType Csv = new("CSV") { Patterns = ["*.csv"] };
        private static readonly FilePickerFileType Json = new("JSON") { Patterns = ["*.json"] };
        private static readonly FilePickerFileType Bin = new("BIN") { Patterns = ["*.bin"] };
        private static readonly FilePickerFileType Dpl = new("DPL") { Patterns = ["*.dpl"] };

        /// <summary>
        /// Start runs once, at the first dialog, and every later dialog awaits the same task. If
        /// Start fails, that faulted task is kept, so every later dialog is logged in Show and
        /// returns null.
        /// </summary>
        private static readonly Lazy<Task> Started = new(Start);

        public Task<string> SelectFile() => Open();

        public Task<string> SelectCSVFile() => Open(Csv);

        public Task<string> SelectDplFile() => Open(Dpl);

        public Task<string> SelectImageFile() => Open(FilePickerFileTypes.ImageAll);

        public Task<string> SelectJsonFile() => Open(Json);

        public Task<string> SaveCsvFile(string defaultFileName) => Save(defaultFileName, Csv);

        public Task<string> SaveJsonFile(string defaultName) => Save(defaultName, Json);

        public Task<string> SaveBinFile(string defaultName) => Save(defaultName, Bin);

        public async Task SaveBinFileByByte(string defaultName, byte[] data)
        {
            string path = await Save(defaultName, Bin);
            if (!string.IsNullOrEmpty(path))
            {
                // The file is written only when a path was chosen. Write errors are not caught
                // here and reach the caller, unlike dialog errors.
                await File.WriteAllBytesAsync(path, data);
            }
        }

        private static Task<string> Open(params FilePickerFileType[] types)
        {
            return Show(async storage =>
            {
                // With no types, the filter is null, so SelectFile shows every file.
                var files = await storage.OpenFilePickerAsync(new FilePickerOpenOptions { AllowMultiple = false, FileTypeFilter = types.Length > 0 ? types : null });
                // A cancelled dialog gives an empty list. An item with no local path gives null.
                return files.Count > 0 ? files[0].TryGetLocalPath() : null;
            });
        }

        private static Task<string> Save(string defaultName, FilePickerFileType type)
        {
            return Show(async storage =>
            {
                // The extension is taken from the first pattern: "*.bin" becomes "bin".
                var file = await storage.SaveFilePickerAsync(new FilePickerSaveOptions { SuggestedFileName = defaultName, DefaultExtension = type.Patterns[0].TrimStart('*', '.'), FileTypeChoices = [type] });
                return file?.TryGetLocalPath();
            });
        }

        /// <summary>
        /// Shows a small window of its own as the dialog's owner, and closes it after.
        /// </summary>
        private static async Task<string> Show(Func<IStorageProvider, Task<string>> dialog)
        {
            try
            {
                await Started.Value;
                return await Dispatcher.UIThread.InvokeAsync(async () =>
                {
                    // The dialogs need a top-level window for their storage provider. This 1×1
                    // window stays out of the taskbar.
                    var window = new Window { Title = "ZentaRo", Width = 1, Height = 1, ShowInTaskbar = false };
                    window.Show();
                    try
                    {
                        return await dialog(window.StorageProvider);
                    }
                    finally
                    {
                        // The window is closed even when the dialog is cancelled or throws.
                        window.Close();
                    }
                });
            }
            catch (Exception ex)
            {
                // A missing display or a failed dialog is treated like a cancel.
                LogsUtil.Error(ex.ToString());
                return null;
            }
        }

        private static Task Start()
        {
            var ready = new TaskCompletionSource();
            var thread = new Thread(() =>
            {
                try
                {
                    // The platform is set up without running a lifetime, so this thread must run
                    // the dispatcher loop itself.
                    AppBuilder.Configure<DialogApp>().UsePlatformDetect().SetupWithoutStarting();
                }
                catch (Exception ex)
                {
                    ready.SetException(ex);
                    return;
                }
                ready.SetResult();
                // This loop runs until the process exits. It is a background thread, so it does
                // not keep the process alive.
                Dispatcher.UIThread.MainLoop(CancellationToken.None);
            }) { IsBackground = true, Name = "Avalonia" };
            thread.Start();
            return ready.Task;
        }

        private class DialogApp : Application
        {
            public override void Initialize()
            {
                // Without a theme, the window's controls have no templates.
                Styles.Add(new FluentTheme());
            }
        }
    }
}
