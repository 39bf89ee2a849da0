// Stand-in for the PexelsDotNetSDK package (not served): searches photos with an HTTP GET to
// $PEXELS_API_URL (default the public Pexels API) and reads the JSON answer into the models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PexelsDotNetSDK.Models;

namespace PexelsDotNetSDK.Api
{
    public class PexelsClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly string _apiKey;

        public PexelsClient(string apiKey)
        {
            _apiKey = apiKey;
        }

        public async Task<PhotoPage> SearchPhotosAsync(string query, string orientation, string size, string color, string locale, int page, int pageSize)
        {
            var parameters = new Dictionary<string, string>
            {
                ["query"] = query, ["orientation"] = orientation, ["size"] = size, ["color"] = color,
                ["locale"] = locale, ["page"] = page.ToString(), ["per_page"] = pageSize.ToString()
            };
            var baseUrl = Environment.GetEnvironmentVariable("PEXELS_API_URL") ?? "https://api.pexels.com/v1/";
            var url = baseUrl.TrimEnd('/') + "/search?" + string.Join("&", parameters
                .Where(p => !string.IsNullOrEmpty(p.Value))
                .Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));

            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.TryAddWithoutValidation("Authorization", _apiKey);
            using var response = await Http.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<PhotoPage>(await response.Content.ReadAsStringAsync());
        }
    }
}
