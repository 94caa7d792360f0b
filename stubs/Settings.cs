// Stand-in for Xam.Plugins.Settings (Plugin.Settings, not served here): key/value settings kept as
// JSON in a file under ALSAVEX_DATA.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;
using Stubs;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();

        class FileSettings : ISettings
        {
            static string FilePath { get { return Path.Combine(Phone.DataFolder, "settings.json"); } }

            Dictionary<string, string> Read()
            {
                return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
            }

            public string GetValueOrDefault(string key, string defaultValue)
            {
                return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                var values = Read();
                values[key] = value;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
                return true;
            }
        }
    }
}
