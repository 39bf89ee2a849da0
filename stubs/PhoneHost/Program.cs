// The start: the app on the phone host, its main page printed, then sent to sleep.
using System;

namespace PhoneHost
{
    static class Program
    {
        static void Main()
        {
            var app = Phone.Start();
            Phone.Print(Console.Out);
            Phone.Run(app.SendSleep);
        }
    }
}
