// Stand-in for the Refractored.Xam.Settings plugin, written from the app's calls alone.
// Values are kept in one JSON file under the local application data folder (XDG_DATA_HOME on
// Linux), read on each get and written on each change, so they survive restarts as Android
// preferences do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Refractored.Xam.Settings.Abstractions;

namespace Refractored.Xam.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Refractored.Xam.Settings
{
    public static class CrossSettings
    {
        static readonly ISettings current = new FileSettings();

        public static ISettings Current
        {
            get { return current; }
        }
    }

    class FileSettings : ISettings
    {
        readonly object gate = new object();

        static string FilePath
        {
            get
            {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                return Path.Combine(folder, "xam-settings.json");
            }
        }

        Dictionary<string, string> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (gate)
            {
                string value;
                if (!Load().TryGetValue(key, out value))
                {
                    return defaultValue;
                }
                return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                return true;
            }
        }
    }
}
