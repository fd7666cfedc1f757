using GhostBridge.Forms;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        // Must run before any window is created, or WinForms throws.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.SetHighDpiMode(HighDpiMode.SystemAware);
    }
}
