/*
 * Async contract for keeping Item objects by string id: insert, delete, fetch one or all, count,
 * and find an item's index. Loading, widget sync and mock data are also part of it, each defined
 * by the implementation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CountDown.Models;

namespace CountDown.Services
{
    public interface IDataStore
    {
        Task<int> InsertItemAsync(Item item);
        Task<int> DeleteItemAsync(string id);
        Task<Item> GetItemAsync(string id);
        Task<List<Item>> GetItemsAsync();
        Task<List<Item>> LoadDataFromDataStore();
        Task SyncWidgetData();
        Task GetMockDataAsync();
        Task<int> GetItemsCount();
        Task<int> GetItemIndexAsync(Item item);
    }
}
