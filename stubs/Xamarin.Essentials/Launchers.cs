// Stand-in for Xamarin.Essentials' Email, Share and Browser (they throw off a phone):
// each prints to the console what the phone would open.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only Subject and To exist here, while the Xamarin.Essentials EmailMessage also carries a
    /// body, copy lists and attachments.
    /// </summary>
    public class EmailMessage
    {
        public string Subject { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"Email: to {string.Join(", ", message.To ?? new List<string>())} subject \"{message.Subject}\"");
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }
        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"Share: \"{request.Title}\" {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"Browser: {uri}");
            return Task.CompletedTask;
        }
    }
}
