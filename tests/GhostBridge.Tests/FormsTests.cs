/*
 * Drives the WinForms forms from outside: reads private control fields and calls private click
 * handlers through reflection, then checks the saved settings file, the clipboard and the recorded
 * opened links. One test starts the built executable as a separate process. Every message box a
 * handler opens is closed by a timer and its caption recorded, so a test can assert which dialogs
 * appeared without blocking. The tests share AppConfig.ConfigFilePath with CoreTests.
 */
using System.Diagnostics;
using System.Reflection;
using GhostBridge.Core;
using GhostBridge.Forms;
using GhostBridge.Utils;

namespace GhostBridge.Tests;

public class FormsTests
{
    /// <summary>
    /// If a form renames or removes the field, GetField returns null and this throws when the test
    /// runs.
    /// </summary>
    private static T Field<T>(Form form, string name) =>
        (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(form);

    /// <summary>
    /// Runs a private click handler; a timer closes every message box it opens. Returns their captions.
    /// </summary>
    private static List<string> Click(Form form, string handler)
    {
        var captions = new List<string>();
        // A Windows Forms timer ticks only while a message loop runs, which here is the modal
        // box's own loop. If the handler opens no box, it never ticks and is disposed on return.
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // Any modal form in Application.OpenForms is taken to be a message box. ToList takes a
            // snapshot because Close changes OpenForms during the loop.
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                captions.Add(box.Text);
                box.Close();
            }
        };
        timer.Start();
        // The form is passed as sender and null as the event args, as the handler's two parameters
        // expect.
        form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(form, new object[] { form, null });
        return captions;
    }

    [Fact]
    public void Start_LoadsSettingsAndShowsWindow()
    {
        // Deleting the file means its reappearance shows that the started program loaded and saved
        // defaults.
        File.Delete(AppConfig.ConfigFilePath);
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GhostBridge.exe");
        using var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\"") { UseShellExecute = false })!;
        try
        {
            // Polls up to 300 × 100 ms, 30 s, for the file; the extra second gives the window time
            // to come up or crash.
            for (int i = 0; i < 300 && !File.Exists(AppConfig.ConfigFilePath); i++)
                Thread.Sleep(100);
            Thread.Sleep(1000);

            Assert.Contains("\"UdpListenPort\": 12060", File.ReadAllText(AppConfig.ConfigFilePath));
            // A process still running after startup is taken as the window being open.
            Assert.False(process.HasExited);
        }
        finally
        {
            if (!process.HasExited)
                process.Kill();
        }
    }

    [Fact]
    public void SettingsSave_WritesFieldsAndAppliesFileLogging()
    {
        using var form = new SettingsForm(AppConfig.Load());
        // The padded IP is stored trimmed, as checked below.
        Field<TextBox>(form, "txtUdpIp").Text = " 127.0.0.1 ";
        Field<NumericUpDown>(form, "numUdpPort").Value = 12070;
        Field<TextBox>(form, "txtAgHost").Text = "localhost";
        Field<CheckBox>(form, "chkEnableFileLogging").Checked = true;
        try
        {
            Assert.Empty(Click(form, "BtnSave_Click"));
            // Saving applies file logging to Logger at once, not only to the file; finally resets
            // the static flag.
            Assert.True(Logger.FileLoggingEnabled);
        }
        finally
        {
            Logger.FileLoggingEnabled = false;
        }

        Assert.Equal(DialogResult.OK, form.DialogResult);
        var saved = AppConfig.Load();
        Assert.Equal("127.0.0.1", saved.UdpListenIp);
        Assert.Equal(12070, saved.UdpListenPort);
        Assert.Equal("localhost", saved.AgHost);
        Assert.True(saved.EnableFileLogging);
    }

    [Fact]
    public void SettingsSave_ValidatesFieldsAndSavesNothingOnFailure()
    {
        new AppConfig().Save();
        string before = File.ReadAllText(AppConfig.ConfigFilePath);

        // Each call builds a fresh form from defaults, so only the fields set here differ between
        // cases.
        List<string> Save(string udpIp, string agHost, bool mapping = false, string radio1Ip = "")
        {
            using var form = new SettingsForm(new AppConfig());
            Field<TextBox>(form, "txtUdpIp").Text = udpIp;
            Field<TextBox>(form, "txtAgHost").Text = agHost;
            Field<CheckBox>(form, "chkUseIpMapping").Checked = mapping;
            Field<TextBox>(form, "txtRadio1Ip").Text = radio1Ip;
            return Click(form, "BtnSave_Click");
        }

        // Each invalid case must show exactly one box captioned "Validation Error": a blank IP, an
        // octet over 255, an empty host, and mapping on with a radio IP that is not an IP or is
        // empty.
        Assert.Equal(new[] { "Validation Error" }, Save(" ", "localhost"));
        Assert.Equal(new[] { "Validation Error" }, Save("300.1.1.1", "localhost"));
        Assert.Equal(new[] { "Validation Error" }, Save("0.0.0.0", ""));
        Assert.Equal(new[] { "Validation Error" }, Save("0.0.0.0", "localhost", true, "radio"));
        Assert.Equal(new[] { "Validation Error" }, Save("0.0.0.0", "localhost", true));
        // None of the failed saves may touch the file.
        Assert.Equal(before, File.ReadAllText(AppConfig.ConfigFilePath));

        Assert.Empty(Save("0.0.0.0", "localhost", true, "127.0.0.1"));
        Assert.Contains("\"Radio1Ip\": \"127.0.0.1\"", File.ReadAllText(AppConfig.ConfigFilePath));
    }

    [Fact]
    public void About_ShowsConfigAndPaths()
    {
        using (var form = new AboutForm(new AppConfig { UdpListenIp = "127.0.0.1", UdpListenPort = 12070, AgHost = "localhost", AgPort = 9008 }))
        {
            Assert.Equal("UDP Listen: 127.0.0.1:12070", Field<Label>(form, "lblUdpConfig").Text);
            Assert.Equal("Antenna Genius: localhost:9008", Field<Label>(form, "lblTcpConfig").Text);
            string credits = Field<TextBox>(form, "txtCredits").Text;
            Assert.Contains($"Configuration file: {AppConfig.ConfigFilePath}", credits);
            Assert.Contains($"Log file: {Logger.LogFilePath}", credits);
        }

        // A null config falls back to the default listen values.
        using (var form = new AboutForm(null!))
            Assert.Equal("UDP Listen: 0.0.0.0:12060", Field<Label>(form, "lblUdpConfig").Text);
    }

    [Fact]
    public void CopyInfo_PutsFactsOnClipboard()
    {
        using var form = new AboutForm(new AppConfig { AgHost = "localhost" });

        // Exactly one box, captioned "Success", confirms the copy.
        Assert.Equal(new[] { "Success" }, Click(form, "BtnCopyInfo_Click"));
        string info = Clipboard.GetText();
        Assert.Contains("Version: ", info);
        Assert.Contains("UDP: 0.0.0.0:12060", info);
        Assert.Contains("AG: localhost:9007", info);
        Assert.Contains($"Config: {AppConfig.ConfigFilePath}", info);
        Assert.Contains($"Log: {Logger.LogFilePath}", info);
    }

    [Fact]
    public void Links_OpenAddressesThroughDesktop()
    {
        // The variable names a file where each opened address is expected as one line; without it
        // the test cannot observe the opens and fails at once.
        string opened = Environment.GetEnvironmentVariable("OPENED_URLS")
            ?? throw new InvalidOperationException("run the tests through stubs/desktop");
        File.Delete(opened);
        using var form = new AboutForm(new AppConfig());

        Assert.Empty(Click(form, "LnkProjectPage_LinkClicked"));
        Assert.Empty(Click(form, "LnkEmail_LinkClicked"));
        // Opening can finish after the handlers return, so this polls up to 100 × 100 ms for both
        // lines.
        for (int i = 0; i < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); i++)
            Thread.Sleep(100);
        // Sorting makes the check independent of the order the two lines were written.
        Assert.Equal(
            new[] { "https://www.ham-tools.example/utils", "mailto:support@ham-tools.example" },
            File.ReadAllLines(opened).OrderBy(line => line));
    }
}
