/*
 * Persists the list of countdown items under one Akavache key and keeps the most recently loaded
 * or written list in memory. Every public operation goes through LoadDataFromDataStore and reads
 * or edits that shared list. Changes are written back through WriteItemsToDataStore, which stores
 * the list and then pushes it, with image bytes attached, to the platform widget. The in-memory
 * list is handed out by reference, so callers and GetItemsAsync change the same objects that are
 * stored next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using CountDown.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CountDown.Services
{
    public class DataStore : IDataStore
    {
        /// <summary>
        /// Null until the first load or write. After that it is the single list every read hands
        /// out.
        /// </summary>
        List<Item> Items;

        public async Task<int> InsertItemAsync(Item item)
        {
            // The edits below change the cached list itself, so they are visible to other readers
            // even if the later write fails.
            var items = await LoadDataFromDataStore();
            var oldItem = items.Where((Item arg) => arg.Id == item.Id).FirstOrDefault();
            var oldItemIndex = items.IndexOf(oldItem);

            // An existing item keeps its position, and its CreatedAt is whatever the incoming
            // object carries. For example, replacing Id "3" found at index 2 puts the new object
            // back at index 2 and returns 2.
            if (oldItem != null)
            {
                items.Remove(oldItem);
                item.UpdatedAt = DateTime.Now;
                items.Insert(oldItemIndex, item);
            }
            else
            {
                item.CreatedAt = DateTime.Now;
                item.UpdatedAt = DateTime.Now;
                items.Add(item);
            }

            await WriteItemsToDataStore(items);

            // Gives the replaced position. For a new item it gives IndexOf of null, which is -1
            // unless the list holds a null entry.
            return oldItemIndex;
        }

        

        public async Task<int> DeleteItemAsync(string id)
        {
            var items = await LoadDataFromDataStore();
            var oldItem = items.Where((Item arg) => arg.Id == id).FirstOrDefault();
            var oldItemIndex = items.IndexOf(oldItem);

            // An unknown id removes nothing, but the list is still written and the IndexOf result
            // for null is returned.
            items.Remove(oldItem);

            await WriteItemsToDataStore(items);

            return oldItemIndex;
        }

        public async Task<Item> GetItemAsync(string id)
        {
            return await Task.FromResult((await GetItemsAsync()).FirstOrDefault(s => s.Id == id));
        }

        public async Task<List<Item>> GetItemsAsync()
        {
            var i = await LoadDataFromDataStore();

            foreach (Item item in i)
            {
                // Every read rebuilds each item's Shades as a single shade tinted with its
                // background color, overwriting the shared cached objects.
                item.Shades = new System.Collections.ObjectModel.ObservableCollection<Sharpnado.Shades.Shade>
                {
                    new Sharpnado.Shades.Shade
                        {
                            Offset = new Xamarin.Forms.Point(0, 10),
                            Opacity = 0.7,
                            Color = item.BgnColor
                        }
                    
                };
            }
            

            return i;
        }
        async Task WriteItemsToDataStore(List<Item> items)
        {
            // Set first so that the load inside SyncWidgetData sees the list just written.
            Items = items;

            await BlobCache.LocalMachine.InvalidateObject<List<Item>>("items");

            await BlobCache.LocalMachine.InsertObject<List<Item>>("items", items);

            await SyncWidgetData();
            
        }

        public async Task<List<Item>> LoadDataFromDataStore()
        {
            // A missing key or failed read yields an empty list. Once Items is set, the fetched
            // value is discarded and the in-memory list is returned instead.
            var items = await BlobCache.LocalMachine.GetObject<List<Item>>("items").Catch(Observable.Return(new List<Item>()));

            if (Items == null)
            {
                Items = items;
            }
            return Items;
        }

        //load image bytes into the items and update Widget 
        public async Task SyncWidgetData()
        {
            // Any failure in the widget call below is swallowed, including the case where no
            // implementation is registered.
            var widgetUpdate = DependencyService.Get<IUpdateWidget>();

            var items = await LoadDataFromDataStore();
            // Image bytes are attached to the shared in-memory items, so they are also stored
            // on the next write. An item without a readable picture is skipped, not the rest.
            foreach (Item item in items)
            {
                try
                {
                    using (FileStream f = File.OpenRead(item.ImagePath))
                    {
                        byte[] buffer = new byte[f.Length];
                        f.Read(buffer, 0, Convert.ToInt32(f.Length));
                        item.ImgByte = buffer;
                    }
                    
                }
                catch (Exception) { }
            }

            try
            {
                widgetUpdate.UpdateWidgetData(JsonConvert.SerializeObject(items), items);

            }
            catch (Exception) { }


        }

        public async Task GetMockDataAsync()
        {
            // Copies the embedded sample picture into the app data folder before building the
            // item.
            string name = "CountDown.Media.books.jpg";
            var assembly = GetType().GetTypeInfo().Assembly;
            string path = Path.Combine(FileSystem.AppDataDirectory, "books.jpg");


            using (Stream stream = assembly.GetManifestResourceStream(name))
            using (var newStream = File.OpenWrite(path))
                await stream.CopyToAsync(newStream);

            
            Item item = new Item
            {
                Id = "0",
                Title = "Your first CountDown",
                ExpirationDate = DateTime.Now.AddDays(7),
                Emoji = Application.Current.Resources["Emoji"].ToString(),
                BgnColor = Color.FromHex("#ff2d55"),
                Image = "books.jpg",
                Shades = new System.Collections.ObjectModel.ObservableCollection<Sharpnado.Shades.Shade>
                {
                    new Sharpnado.Shades.Shade
                        {
                            Offset = new Xamarin.Forms.Point(0, 10),
                            Opacity = 0.7,
                            Color = Color.FromHex("#ff2d55")
                        }

                    }

            };

            // Replaces the whole stored list with this single item rather than appending it.
            await WriteItemsToDataStore(new List<Item> { item });
        }

        public async Task<int> GetItemsCount()
        {
            var items = await LoadDataFromDataStore();

            return items.Count;
        }

        public async Task<int> GetItemIndexAsync(Item item)
        {
            var items = await LoadDataFromDataStore();

            var oldItem = items.Where((Item arg) => arg.Id == item.Id).FirstOrDefault();

            // Gives -1 when no item has a matching Id and the list holds no null entry.
            return items.IndexOf(oldItem);
        }
    }
}
