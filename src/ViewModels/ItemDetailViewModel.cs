using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CountDown.Models;
using CountDown.Services;
using TinyMvvm;

namespace CountDown.ViewModels
{
    /// <summary>
    /// One countdown: opened from the list with ?itemId=, and read again from the store each time
    /// a navigation brings an id back, so an edit shows at once.
    /// </summary>
    public class ItemDetailViewModel : ViewModelBase
    {
        Item _item;
        ICommand editCommand;

        public IDataStore DataStore => IoC.Resolver.Resolve<IDataStore>();

        public Item Item
        {
            get => _item;
            set
            {
                Set(ref _item, value);
                RaisePropertyChanged(nameof(Progress));
            }
        }

        /// <summary>
        /// The share of the time from CreatedAt to ExpirationDate that has passed, from 0 to 1.
        /// </summary>
        public double Progress
        {
            get
            {
                if (Item == null)
                {
                    return 0;
                }
                var total = (Item.ExpirationDate - Item.CreatedAt).TotalSeconds;
                return total <= 0 ? 1 : Math.Min(1, Math.Max(0, (DateTime.Now - Item.CreatedAt).TotalSeconds / total));
            }
        }

        public ICommand EditCommand => editCommand ?? (editCommand = new TinyCommand(async () =>
        {
            await Navigation.NavigateToAsync($"NewItemViewModel?itemId={Item.Id}", Item);
        }));

        public override async Task OnAppearing()
        {
            await base.OnAppearing();

            if (QueryParameters != null)
            {
                Item = await DataStore.GetItemAsync(QueryParameters["itemId"]);
            }
        }
    }
}
