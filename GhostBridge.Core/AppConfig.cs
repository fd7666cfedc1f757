/*
 * Holds the bridge's UDP listen address, switch host and port, log limits and radio addresses, and
 * persists them as indented JSON in a per-user application data folder. Load reads and validates
 * the file; if the file is missing, unreadable, null or invalid, it falls back to defaults. Save
 * validates first, writes a temporary file and moves it over the target while holding a lock
 * shared by the whole process. Clone copies an instance through a JSON round trip.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using GhostBridge.Utils;

namespace GhostBridge.Core
{
    /// <summary>
    /// Application configuration manager with JSON serialization
    /// Handles loading, saving, and validating configuration settings
    /// </summary>
    public class AppConfig
    {
        private const string CONFIG_FILENAME = "AG_Bridge.json";
        private const string APP_FOLDER_NAME = "AGBridge";
        /// <summary>
        /// The lock is static, so it is shared by every instance: saves from different AppConfig
        /// objects in one process run one at a time, not just repeated saves on the same object.
        /// </summary>
        private static readonly object _saveLock = new object();

        public string UdpListenIp { get; set; } = "0.0.0.0";
        public int UdpListenPort { get; set; } = 12060;
        public string AgHost { get; set; } = "192.168.1.50";
        public int AgPort { get; set; } = 9007;
        public bool UseIpRadioMapping { get; set; } = false;
        public int LogMaxLines { get; set; } = 200;
        public bool EnableFileLogging { get; set; } = false;
        public string Radio1Ip { get; set; } = "";
        public string Radio2Ip { get; set; } = "";

        /// <summary>
        /// Get the configuration file path in user's AppData folder
        /// </summary>
        public static string ConfigFilePath
        {
            get
            {
                // Every read of this property creates the folder if it is missing, so Load and
                // Save can write without checking first.
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string appFolderPath = Path.Combine(appDataPath, APP_FOLDER_NAME);
                
                if (!Directory.Exists(appFolderPath))
                {
                    Directory.CreateDirectory(appFolderPath);
                }
                
                return Path.Combine(appFolderPath, CONFIG_FILENAME);
            }
        }

        /// <summary>
        /// Validate configuration settings
        /// </summary>
        /// <returns>Error message if invalid, null if valid</returns>
        public string? Validate()
        {
            // Checks run in order and only the first failure is returned: with UdpListenPort 0 and
            // AgHost empty, only the UDP port message comes back. Radio1Ip, Radio2Ip and the
            // boolean flags are not checked.
            if (string.IsNullOrWhiteSpace(UdpListenIp))
                return "UDP Listen IP cannot be empty";
                
            if (UdpListenPort < 1 || UdpListenPort > 65535)
                return "UDP Port must be between 1 and 65535";
                
            if (string.IsNullOrWhiteSpace(AgHost))
                return "Antenna Genius Host cannot be empty";
                
            if (AgPort < 1 || AgPort > 65535)
                return "Antenna Genius Port must be between 1 and 65535";
                
            // Both bounds are inclusive: 50 and 10000 pass, while 49 and 10001 fail.
            if (LogMaxLines < 50 || LogMaxLines > 10000)
                return "Max Log Lines must be between 50 and 10000";

            return null; // Valid configuration
        }

        /// <summary>
        /// Load configuration from file or create defaults
        /// </summary>
        public static AppConfig Load()
        {
            try
            {
                string configPath = ConfigFilePath;
                
                // A missing file, or JSON that deserializes to null such as the literal null,
                // falls through to the default-creation path below.
                if (File.Exists(configPath))
                {
                    string json = File.ReadAllText(configPath);
                    // The object is built with its constructor, so properties absent from the JSON
                    // keep their initializer defaults.
                    var config = JsonConvert.DeserializeObject<AppConfig>(json);
                    
                    if (config != null)
                    {
                        // Validate loaded configuration
                        string? validationError = config.Validate();
                        if (validationError != null)
                        {
                            Logger.Log($"Configuration validation warning: {validationError}. Using defaults.", LogLevel.WARN);
                            // The defaults are returned without saving. The invalid file stays on
                            // disk, and the same warning appears on the next Load.
                            return new AppConfig(); // Return defaults instead of invalid config
                        }
                        
                        return config;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read and parse errors are logged and swallowed, and the defaults below are then
                // written over the file.
                Logger.Log($"Error loading config: {ex.Message}. Using defaults.", LogLevel.WARN);
            }

            // Create and save default configuration
            var defaultConfig = new AppConfig();
            try
            {
                // If saving the defaults fails, for example because the folder is not writable,
                // the error is only logged. Load still returns usable defaults.
                defaultConfig.Save();
            }
            catch (Exception ex)
            {
                Logger.Log($"Warning: Could not save default config: {ex.Message}", LogLevel.WARN);
            }
            return defaultConfig;
        }

        /// <summary>
        /// Save configuration to file
        /// Thread-safe and atomic operation
        /// </summary>
        public void Save()
        {
            lock (_saveLock) // Ensure thread-safe saving
            {
                try
                {
                    // Validate before saving
                    string? validationError = Validate();
                    if (validationError != null)
                    {
                        // This is thrown inside the try so the catch logs it before rethrowing.
                        // The file on disk is not touched.
                        throw new InvalidOperationException($"Cannot save invalid configuration: {validationError}");
                    }

                    string configPath = ConfigFilePath;
                    string json = JsonConvert.SerializeObject(this, Formatting.Indented);
                    
                    // Atomic save using temporary file
                    string tempPath = configPath + ".tmp";
                    // Writing to a sibling .tmp file first means a failure mid-write leaves the
                    // previous config file intact; the move then replaces the target. A leftover
                    // .tmp file from an earlier failure is simply overwritten.
                    File.WriteAllText(tempPath, json);
                    File.Move(tempPath, configPath, overwrite: true);
                    
                    Logger.Log($"Configuration saved to: {configPath}", LogLevel.WARN);
                }
                catch (Exception ex)
                {
                    Logger.Log($"Error saving config: {ex.Message}", LogLevel.WARN);
                    // Unlike Load, Save passes every failure, including a validation failure, on
                    // to its caller.
                    throw; // Re-throw to let caller handle save failures
                }
            }
        }

        /// <summary>
        /// Create a copy of this configuration
        /// </summary>
        public AppConfig Clone()
        {
            // The round trip gives an independent copy of every serialized property. If
            // deserialization yields null, a default instance is returned instead.
            var json = JsonConvert.SerializeObject(this);
            return JsonConvert.DeserializeObject<AppConfig>(json) ?? new AppConfig();
        }
    }
}
