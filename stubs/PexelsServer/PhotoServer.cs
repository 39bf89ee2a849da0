// Stand-in for the Pexels photo API on this machine: an HTTPS server on localhost (the local
// development certificate) whose search answers with the photos of a folder, and serves them.
using System.Net;
using Microsoft.AspNetCore.StaticFiles;

namespace PexelsServer;

public static class PhotoServer
{
    // Usage: PexelsServer <photoFolder> [port]
    public static void Main(string[] args)
    {
        using var app = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 7443);
        Console.WriteLine($"Pexels stand-in: https://localhost:{new Uri(app.Urls.First()).Port}/v1/");
        app.WaitForShutdown();
    }

    // Starts serving the folder on https://localhost:<port> (0: any free port, then
    // new Uri(app.Urls.First()).Port is the one taken); dispose the returned app to stop it.
    public static WebApplication Start(string photoFolder, int port)
    {
        var folder = Path.GetFullPath(photoFolder);
        var builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps()));
        var app = builder.Build();

        app.MapGet("/v1/search", (HttpContext ctx, string query, int? page, int? per_page) =>
        {
            int p = page ?? 1, n = per_page ?? 15;
            var names = Directory.GetFiles(folder).Select(Path.GetFileName).OfType<string>()
                .Where(f => f.Contains(query, StringComparison.OrdinalIgnoreCase))
                .Order(StringComparer.Ordinal).ToList();
            var root = $"https://localhost:{ctx.Request.Host.Port}/photos/";
            return new
            {
                page = p,
                per_page = n,
                total_results = names.Count,
                photos = names.Skip((p - 1) * n).Take(n).Select(f => new
                {
                    id = names.IndexOf(f) + 1,
                    source = new { tiny = root + Uri.EscapeDataString(f), large = root + Uri.EscapeDataString(f) }
                })
            };
        });
        app.MapGet("/photos/{name}", (string name) =>
        {
            var path = Path.Combine(folder, Path.GetFileName(name));
            if (!File.Exists(path))
                return Results.NotFound();
            new FileExtensionContentTypeProvider().TryGetContentType(path, out var type);
            return Results.File(path, type ?? "application/octet-stream");
        });

        app.Start();
        return app;
    }
}
