/*
 * Downloads image bytes over HTTPS through one HttpClient shared by every call.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace CountDown.Services
{
    static class ImageService
    {
        static readonly HttpClient _client = new HttpClient();

        /**
         * Download external image url and return byte[] as Image source
         */
        public static Task<byte[]> DownloadImage(string imageUrl)
        {
            // Leading whitespace is trimmed and case is ignored, so a URL with leading spaces or
            // an uppercase HTTPS scheme passes. Plain http throws before any request is made.
            if (!imageUrl.Trim().StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("iOS and Android Require Https");
            }

            return _client.GetByteArrayAsync(imageUrl);
        }
    }
}
