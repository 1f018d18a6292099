using System.Windows;

namespace BrataNor;

public partial class App : Application
{
    public App(MainWindow mainWindow)
    {
        // MainWindow is set here so that OnStartup can show this injected window.
        InitializeComponent();
        MainWindow = mainWindow;
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        MainWindow.Show();
    }
}
