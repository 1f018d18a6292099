/*
 * Runs a supplied async process on the thread pool and shows a modal progress window while it
 * works. Progress reports are copied onto the window through its dispatcher. Each Show call
 * creates a new window in the shared _progressScreen field. The window is shown only if the
 * process has not finished after one second. When the process finishes, a continuation logs and
 * displays any error or warning and then asks the window to close.
 */
using BrataNor.Model;
using System.Windows;
using System.Windows.Threading;
using Root.Tools.Standard;
using Serilog;

namespace BrataNor.Logic;
public class ProgressScreenManager<T>
{
    private readonly Func<T, IProgress<ProgressStatus>, Task<CacheCopyResult>> _startProcess;
    private ProgressScreen _progressScreen = new();
    /// <summary>
    /// Progress&lt;T&gt; captures the synchronization context of the thread that constructs this
    /// manager, and ProgressChanged is raised there.
    /// </summary>
    private readonly Progress<ProgressStatus> _progress = new();

    public ProgressScreenManager(Func<T, IProgress<ProgressStatus>, Task<CacheCopyResult>> startProcess)
    {
        _startProcess = startProcess;
        _progress.ProgressChanged += ProgressChanged;
    }

    public void Show(T param)
    {
        try
        {
            // Uses a new window on every call, because a closed WPF window cannot be shown again.
            _progressScreen = new ProgressScreen();

            bool isCompleted = false;
            // The continuation runs on a pool thread, not the UI thread. The error box below is
            // therefore a desktop-only box with no owner, while the warning box is shown through
            // the window's dispatcher.
            Task.Run(() => _startProcess(param, _progress)).ContinueWith(x =>
            {
                if (x.IsFaulted)
                {
                    Log.Error(x.Exception.ToString());
                    _ = MessageBox.Show(x.Exception.ToString(), LabelError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
                else
                {
                    if (!string.IsNullOrEmpty(x.Result.Warning))
                    {
                        Log.Warning(x.Result.Warning);
                        _ = _progressScreen.Dispatcher.Invoke(() => MessageBox.Show(_progressScreen, x.Result.Warning, LabelWarning, MessageBoxButton.OK, MessageBoxImage.Warning));
                    }
                }
                isCompleted = true;
                _progressScreen.CloseDispatched();
            });
            // Blocks the calling thread for one second, so a process that finishes quickly never
            // shows the dialog. ShowDialog then blocks until the window is closed.
            Thread.Sleep(1000);
            if (!isCompleted) _progressScreen.ShowDialog();
        }
        catch (Exception ex)
        {
            Log.Error(ex.ToString());
            _ = MessageBox.Show(ex.ToString(), LabelError, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void ProgressChanged(object? sender, ProgressStatus progress)
    {
        // Invoke runs synchronously on the window's thread, and a null status becomes an empty
        // string.
        _progressScreen.Dispatcher.Invoke(() =>
        {
            _progressScreen.Progress = progress.Progress;
            _progressScreen.Status = progress.Status ?? string.Empty;
            _progressScreen.IsIndeterminate = progress.IsProgressIndeterminate;
        });
    }

    public static string LabelWarning => _rm.GetString("LabelWarning") ?? "";

    public static string LabelError => _rm.GetString("LabelError") ?? "";

    /// <summary>
    /// Static, so each closed generic type T gets its own resource manager. A missing resource
    /// string yields an empty label.
    /// </summary>
    private static readonly RootResourceManager _rm = new(typeof(ProgressScreenManager<T>).FullName, typeof(ProgressScreenManager<T>).Assembly);
}
