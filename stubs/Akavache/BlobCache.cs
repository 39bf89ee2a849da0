// Stand-in for the Akavache package (not served): a key/value store kept in phone storage,
// at $PHONE_STORAGE/cache/<application name>.json; values are JSON strings, written by Flush.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<T> GetObject<T>(string key);
        IObservable<Unit> InsertObject<T>(string key, T value);
        IObservable<Unit> InvalidateObject<T>(string key);
        IObservable<Unit> Flush();
    }

    public static class Registrations
    {
        // Opens the store of this application name, reading what an earlier Flush saved.
        public static void Start(string applicationName)
        {
            var storage = Environment.GetEnvironmentVariable("PHONE_STORAGE") ?? Directory.GetCurrentDirectory();
            BlobCache.LocalMachine = new FileBlobCache(Path.Combine(storage, "cache", applicationName + ".json"));
        }
    }

    public static class BlobCache
    {
        public static IBlobCache LocalMachine { get; internal set; }
    }

    // The work runs at once (the app does not subscribe to Flush), and the result is replayed.
    class FileBlobCache : IBlobCache
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        public FileBlobCache(string path)
        {
            this.path = path;
            values = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public IObservable<T> GetObject<T>(string key) => Run(() =>
        {
            if (!values.TryGetValue(key, out var json))
                throw new KeyNotFoundException($"The given key '{key}' was not present in the cache.");
            return JsonConvert.DeserializeObject<T>(json);
        });

        public IObservable<Unit> InsertObject<T>(string key, T value) => Run(() =>
        {
            values[key] = JsonConvert.SerializeObject(value);
            return Unit.Default;
        });

        public IObservable<Unit> InvalidateObject<T>(string key) => Run(() =>
        {
            values.Remove(key);
            return Unit.Default;
        });

        public IObservable<Unit> Flush() => Run(() =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
            return Unit.Default;
        });

        IObservable<T> Run<T>(Func<T> work)
        {
            try
            {
                lock (values)
                    return Observable.Return(work());
            }
            catch (Exception e)
            {
                return Observable.Throw<T>(e);
            }
        }
    }
}
