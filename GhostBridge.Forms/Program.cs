using GhostBridge.Core;
using GhostBridge.Forms;
using GhostBridge.Utils;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        // Must run before any window is created, or WinForms throws.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
#if NET
        Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
    }
}

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        var config = AppConfig.Load();
        Logger.FileLoggingEnabled = config.EnableFileLogging;
        using (var settings = new SettingsForm(config))
            settings.ShowDialog();
        Application.Run(new AboutForm(config));
    }
}
