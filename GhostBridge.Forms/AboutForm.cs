/*
 * Fills an About dialog once, in the constructor, with assembly metadata, runtime and OS details,
 * and the endpoints from the AppConfig passed in. Each metadata helper catches its own errors and
 * returns a fallback string, while LoadInformation wraps the whole fill in one try that only logs.
 * The link handlers hand a URI to the shell, and the copy button rebuilds the same details as
 * clipboard text; these handlers log failures and report them in a message box.
 */
using System.Reflection;
using GhostBridge.Core;

namespace GhostBridge.Forms;

public partial class AboutForm : Form
{
    private readonly AppConfig _config;

    public AboutForm(AppConfig config)
    {
        Icon = Properties.Resources.GhostBridgeIcon;
        // A null argument yields a default AppConfig, so later reads of _config need no null
        // checks.
        _config = config ?? new AppConfig();
        // Creates the labels and text box; LoadInformation must run after it, or every control it
        // writes is still null.
        InitializeComponent();
        LoadInformation();
    }

    private void LoadInformation()
    {
        // One try covers every assignment: if a step throws, the controls after it keep their
        // empty designer text and the error is only logged.
        try
        {
            lblTitle.Text = GetProductName();
            lblVersion.Text = $"Version: {GetProductVersion()}";
            lblBuild.Text = $"Build: {GetBuildTimeString()}";
            lblFramework.Text = $".NET: {Environment.Version}";
            lblOs.Text = $"OS: {Environment.OSVersion.VersionString}";

            lblUdpConfig.Text = $"UDP Listen: {_config.UdpListenIp}:{_config.UdpListenPort}";
            lblTcpConfig.Text = $"Antenna Genius: {_config.AgHost}:{_config.AgPort}";

            txtCredits.Text = GetCreditsText();
        }
        catch (Exception ex)
        {
            GhostBridge.Utils.Logger.LogException("Error loading about information", ex);
        }
    }

    private static string GetProductName()
    {
        try
        {
            var asm = Assembly.GetExecutingAssembly();
            // The product attribute wins; without it the name is the assembly file name minus
            // extension, e.g. a path ending in Bridge.exe gives Bridge.
            var attr = asm.GetCustomAttribute<AssemblyProductAttribute>();
            // Fallback to assembly name
            return attr?.Product ?? Path.GetFileNameWithoutExtension(asm.Location);
        }
        catch
        {
            return "DxAG Bridge";
        }
    }

    private static string GetProductVersion()
    {
        try
        {
            var asm = Assembly.GetExecutingAssembly();
            var version = asm.GetName().Version;
            return version?.ToString() ?? "2.0.0.0";
        }
        catch
        {
            return "2.0.0.0";
        }
    }

    private static string GetBuildTimeString()
    {
        try
        {
            var exePath = Assembly.GetExecutingAssembly().Location;
            // The assembly file's local last-write time stands in as the build time, so copying or
            // rewriting the file changes what is shown.
            var timestamp = new FileInfo(exePath).LastWriteTime;
            return timestamp.ToString("yyyy-MM-dd HH:mm:ss");
        }
        catch
        {
            return "Unknown";
        }
    }

    private string GetCreditsText()
    {
        // Verbatim interpolated string: line breaks are kept as written, and only the two path
        // values are filled in at runtime.
        return $@"DXLog / N1MM → Antenna Genius Bridge
© 2025 Example Author

Built with .NET 8

Description:
This utility acts as a lightweight companion between 
contest loggers (DXLog or N1MM+) and the Antenna Genius 
switcher. It listens for UDP 'Radio Info' broadcasts from 
the logger, extracts the radio number and operating 
frequency, determines the active amateur band, and sends 
a corresponding TCP command to the Antenna Genius to 
select the proper antenna port automatically.

NOTE! - For this utility to function at least version 
4.x is required for the Antenna Genius firmware to be 
installed.

Key features:
• Full compatibility with DXLog and N1MM+ RadioInfo packets
• Automatic band detection for both radios (including WARC)
• Optional IP-based Radio 1 / Radio 2 mapping
• Duplicate suppression – commands sent only on band change
• Automatic TCP reconnect
• Visual LED indicators
• JSON configuration in AppData\Roaming
• File-based logging
• Modern .NET 8 implementation

Configuration file: {AppConfig.ConfigFilePath}
Log file: {GhostBridge.Utils.Logger.LogFilePath}

Disclaimer:
This software is provided 'as is', FREE OF ANY CHARGE and 
without warranty of any kind. The author assumes no 
responsibility for damage to equipment, software, or data 
resulting from its use.";
    }

    private void LnkProjectPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            // UseShellExecute = true lets the shell open the URI with its default handler; with
            // false, Process.Start would try to run it as an executable and fail.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = "https://www.ham-tools.example/utils",
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            GhostBridge.Utils.Logger.LogException("Error opening project page", ex);
            MessageBox.Show("Could not open the project page.", "Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void LnkEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = "mailto:support@ham-tools.example",
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            GhostBridge.Utils.Logger.LogException("Error opening email client", ex);
            MessageBox.Show("Could not open email client.", "Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void BtnCopyInfo_Click(object sender, EventArgs e)
    {
        try
        {
            // Built from the helpers and config rather than the labels, so it works even if
            // LoadInformation stopped early.
            var infoText = $@"DXLog → Antenna Genius Bridge
Version: {GetProductVersion()}
Build: {GetBuildTimeString()}
.NET: {Environment.Version}
OS: {Environment.OSVersion.VersionString}
UDP: {_config.UdpListenIp}:{_config.UdpListenPort}
AG: {_config.AgHost}:{_config.AgPort}
Config: {AppConfig.ConfigFilePath}
Log: {GhostBridge.Utils.Logger.LogFilePath}";

            // Clipboard access needs the STA thread that Main declares, and can throw while
            // another process holds the clipboard.
            Clipboard.SetText(infoText);
            MessageBox.Show("Information copied to clipboard!", "Success", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            GhostBridge.Utils.Logger.LogException("Error copying info to clipboard", ex);
            MessageBox.Show("Could not copy to clipboard.", "Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void AboutForm_Load(object sender, EventArgs e)
    {
    }
}
