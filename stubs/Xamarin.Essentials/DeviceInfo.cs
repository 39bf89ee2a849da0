// Stand-in for Xamarin.Essentials' DeviceInfo, DevicePlatform, AppInfo and FeatureNotSupportedException:
// the phone reports Android and a fixed package name.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class AppInfo
    {
        public static string PackageName => "com.example.countdown";
        /// <summary>
        /// In this stub it is internal and fixed at "1.0", whereas Xamarin.Essentials exposes it
        /// publicly and reads the app's own version.
        /// </summary>
        internal static string VersionString => "1.0";
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
