/*
 * Tests band lookup, the Logger file switch, and how AppConfig loads, saves, validates and clones,
 * all against the real settings file at AppConfig.ConfigFilePath rather than a temporary copy.
 * Several tests delete or overwrite that file and flip the static Logger.FileLoggingEnabled flag,
 * so the assembly attribute below makes every test in the assembly run one after another,
 * including those in other classes.
 */
using GhostBridge.Core;
using GhostBridge.Utils;

// One settings file and a static Logger: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GhostBridge.Tests;

public class CoreTests
{
    /// <summary>
    /// Read once, so each test deletes and rewrites the same file.
    /// </summary>
    private static readonly string ConfigPath = AppConfig.ConfigFilePath;

    [Fact]
    public void BandMapper_MapsFrequencyInsideBand()
    {
        var mapper = new BandMapper();

        Assert.Equal(20, mapper.ComputeBandMeters(14_200_000));
        Assert.True(mapper.TryGetBandName(14_200_000, out var band));
        Assert.Equal("5", band);
        Assert.Equal("20m", mapper.GetBandDescription(14_200_000));
        Assert.True(mapper.IsValidAmateurBand(14_200_000));
    }

    [Fact]
    public void BandMapper_IncludesStartExcludesEndAndMissesGaps()
    {
        var mapper = new BandMapper();

        // The band start, 14_000_000, counts as inside the band. The end, 14_350_000, and a gap
        // frequency such as 5_000_000 both give 0.
        Assert.Equal(20, mapper.ComputeBandMeters(14_000_000));
        Assert.Equal(0, mapper.ComputeBandMeters(14_350_000));
        Assert.Equal(0, mapper.ComputeBandMeters(5_000_000));
        // A miss returns false and also sets the out value to null.
        Assert.False(mapper.TryGetBandName(5_000_000, out var band));
        Assert.Null(band);
        Assert.Equal("Unknown", mapper.GetBandDescription(5_000_000));
        Assert.False(mapper.IsValidAmateurBand(5_000_000));
    }

    [Fact]
    public void Logger_WritesLogFileOnlyWhenFileLoggingIsOn()
    {
        // The GUIDs make each run's lines unique, so text left in the log file by earlier runs
        // cannot satisfy or break the assertions.
        string on = "line with file logging " + Guid.NewGuid();
        string off = "line without file logging " + Guid.NewGuid();
        try
        {
            Logger.FileLoggingEnabled = true;
            Logger.Log(on, LogLevel.Info);
            Logger.FileLoggingEnabled = false;
            Logger.Log(off, LogLevel.Info);
        }
        finally
        {
            // Resetting the flag in finally stops later tests from appending to the log file.
            Logger.FileLoggingEnabled = false;
        }

        string log = File.ReadAllText(Logger.LogFilePath);
        // The file keeps its content across runs, so the check is Contains, not equality; the line
        // must hold the level tag in brackets before the message.
        Assert.Contains($"[Info] {on}", log);
        Assert.DoesNotContain(off, log);
    }

    [Fact]
    public void Load_FallsBackToDefaults()
    {
        // Missing: defaults, written to the file.
        File.Delete(ConfigPath);
        // With no file, Load returns defaults and writes them out, as the next line checks.
        Assert.Equal(12060, AppConfig.Load().UdpListenPort);
        Assert.Contains("\"AgHost\": \"192.168.1.50\"", File.ReadAllText(ConfigPath));

        // Out of range: defaults, the file left as it was.
        string invalid = "{ \"UdpListenPort\": 0, \"AgHost\": \"localhost\" }";
        File.WriteAllText(ConfigPath, invalid);
        // Port 0 is out of range, so the whole file is ignored: AgHost comes back as the default,
        // not "localhost", and the file bytes are unchanged.
        Assert.Equal("192.168.1.50", AppConfig.Load().AgHost);
        Assert.Equal(invalid, File.ReadAllText(ConfigPath));

        // Corrupt: defaults, written over the file.
        File.WriteAllText(ConfigPath, "{ not json");
        Assert.Equal(9007, AppConfig.Load().AgPort);
        Assert.Contains("\"AgPort\": 9007", File.ReadAllText(ConfigPath));
    }

    [Fact]
    public void Save_RejectsInvalidConfigAndLeavesFile()
    {
        // A valid save first gives a known file to compare against after the failed save.
        new AppConfig { AgHost = "localhost" }.Save();
        string before = File.ReadAllText(ConfigPath);

        // A whitespace-only host makes Save throw before anything is written.
        Assert.Throws<InvalidOperationException>(() => new AppConfig { AgHost = " " }.Save());
        Assert.Equal(before, File.ReadAllText(ConfigPath));
    }

    [Fact]
    public void Validate_ChecksBoundsAndReturnsFirstFailure()
    {
        // The bounds are inclusive: ports 1 to 65535, LogMaxLines 50 to 10000.
        Assert.Null(new AppConfig { UdpListenPort = 1, AgPort = 65535, LogMaxLines = 50 }.Validate());
        Assert.Null(new AppConfig { LogMaxLines = 10000 }.Validate());
        Assert.Equal("Antenna Genius Port must be between 1 and 65535", new AppConfig { AgPort = 65536 }.Validate());
        Assert.Equal("Max Log Lines must be between 50 and 10000", new AppConfig { LogMaxLines = 49 }.Validate());
        Assert.Equal("Max Log Lines must be between 50 and 10000", new AppConfig { LogMaxLines = 10001 }.Validate());
        // Both the UDP port and the host are invalid here; only the UDP message comes back, so the
        // UDP port is checked first.
        Assert.Equal("UDP Port must be between 1 and 65535", new AppConfig { UdpListenPort = 0, AgHost = "" }.Validate());
    }

    [Fact]
    public void Clone_GivesIndependentCopy()
    {
        var original = new AppConfig { AgHost = "localhost", Radio1Ip = "127.0.0.1" };
        var copy = original.Clone();

        Assert.Equal("127.0.0.1", copy.Radio1Ip);
        // Changing the copy must leave the original's AgHost as it was.
        copy.AgHost = "changed";
        Assert.Equal("localhost", original.AgHost);
    }
}
