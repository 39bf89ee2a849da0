// Stand-in for Xamarin.Essentials' Preferences, VersionTracking and FileSystem (they throw off a phone):
// preferences and the version history live in $PHONE_STORAGE/preferences.json, app data in $PHONE_STORAGE/files.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        public static bool Get(string key, bool defaultValue) =>
            Load().TryGetValue(key, out var value) ? value.Value<bool>() : defaultValue;

        public static void Set(string key, bool value) => Store(key, value);

        internal static string Storage =>
            Environment.GetEnvironmentVariable("PHONE_STORAGE") ?? throw new InvalidOperationException("PHONE_STORAGE is not set");

        static string FilePath => Path.Combine(Storage, "preferences.json");

        internal static JObject Load() =>
            File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

        internal static void Store(string key, JToken value)
        {
            var all = Load();
            all[key] = value;
            Directory.CreateDirectory(Storage);
            File.WriteAllText(FilePath, all.ToString());
        }
    }

    public static class VersionTracking
    {
        const string Key = "VersionTracking.Versions";
        // What the last Track() found, and for which storage folder (tests switch folders in one process).
        static string trackedStorage;
        static bool trackedFirstLaunch;

        public static void Track()
        {
            trackedFirstLaunch = !Preferences.Load().ContainsKey(Key);
            trackedStorage = Preferences.Storage;
            Preferences.Store(Key, AppInfo.VersionString);
        }

        public static bool IsFirstLaunchEver =>
            trackedStorage == Preferences.Storage ? trackedFirstLaunch : !Preferences.Load().ContainsKey(Key);
    }

    public static class FileSystem
    {
        public static string AppDataDirectory =>
            Directory.CreateDirectory(Path.Combine(Preferences.Storage, "files")).FullName;
    }
}
