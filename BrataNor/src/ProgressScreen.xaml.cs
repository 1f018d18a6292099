using System.Windows;

namespace BrataNor;

/// <summary>
/// Shows the status text and progress of a cache copy.
/// </summary>
public partial class ProgressScreen : Window
{
    public ProgressScreen()
    {
        InitializeComponent();
    }

    public float Progress
    {
        get => (float)ProgressBar.Value;
        set => ProgressBar.Value = value;
    }

    public string Status
    {
        get => StatusText.Text;
        set => StatusText.Text = value;
    }

    public bool IsIndeterminate
    {
        get => ProgressBar.IsIndeterminate;
        set => ProgressBar.IsIndeterminate = value;
    }

    /// <summary>
    /// Closes the window from any thread.
    /// </summary>
    public void CloseDispatched() => Dispatcher.Invoke(Close);
}
