// Stand-in for the Microsoft.AppCenter, .Analytics and .Crashes packages (not served): an
// analytics service that only prints that it started.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) =>
            Console.WriteLine($"AppCenter started: {string.Join(", ", services.Select(s => s.Name))}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
