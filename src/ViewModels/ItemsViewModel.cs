/*
 * Backs the list screen of countdown items, plus a settings list whose entries trigger rating,
 * feedback email, sharing or opening the privacy page. On appearing it may first seed mock data
 * and open onboarding, then reloads the list from the data store in the background. Opening,
 * adding or deleting an item sets ScrollTo first, and each reload then broadcasts a "ScrollTo"
 * message once the new collection is in place. Initialize must run before any command, since the
 * tracking service is only fetched there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using TinyMvvm;
using CountDown.Views;
using CountDown.Services;
using Plugin.StoreReview;
using CountDown.Models;
using AsyncAwaitBestPractices;
using Xamarin.Essentials;

namespace CountDown.ViewModels
{

    public class ItemsViewModel : ViewModelBase
    {
        private ObservableCollection<Item> _items = new ObservableCollection<Item>();
        /// <summary>
        /// Null until Initialize runs; the Settings, Add and SwipeDelete commands call it
        /// unguarded.
        /// </summary>
        IMixpanelService Mixpanel;

        /// <summary>
        /// Index the view can scroll to after a reload: the tapped item's index, the current count
        /// when adding, or the value returned by a delete.
        /// </summary>
        public int ScrollTo = 0;

        /// <summary>
        /// Resolved anew on each access rather than cached.
        /// </summary>
        public IDataStore DataStore => IoC.Resolver.Resolve<IDataStore>();

        int _selectedViewModelIndex;
        public int SelectedViewModelIndex
        {
            get { return _selectedViewModelIndex; }
            set { Set(ref _selectedViewModelIndex, value); }
        }
        ObservableCollection<string> _settingsItems;
        public ObservableCollection<string> SettingsItems
        {
            get { return _settingsItems; }
            set { Set(ref _settingsItems, value); }
        }
        public ObservableCollection<Item> Items
        {
            get { return _items; }
            set { Set(ref _items, value); }
        }

        Item selectedItem;
        public Item SelectedItem
        {
            get { return selectedItem; }
            set { Set(ref selectedItem, value); }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Mixpanel = DependencyService.Get<IMixpanelService>();
            // These strings double as the keys matched in SettingsCommand, so renaming one here
            // means its tap is only tracked and does nothing else.
            SettingsItems = new ObservableCollection<string>
            {
                "Feedback", "Rate", "Share", "Terms and Privacy Policy"
            };
        }

        public override async Task OnAppearing()
        {
            // The flag is set before navigating, so later appearances, even on a first launch,
            // skip the mock-data seeding.
            bool firstSetup = Preferences.Get("onboarded_init", false);
            if (VersionTracking.IsFirstLaunchEver && !firstSetup)
            {
                await DataStore.GetMockDataAsync();
                Preferences.Set("onboarded_init", true);
                await Navigation.NavigateToAsync("OnboardingViewModel");
            }
            // Not awaited, so OnAppearing returns before the list is loaded.
            UpdateCountDownList().SafeFireAndForget();
        }

        private async Task UpdateCountDownList() {
            var items = await DataStore.GetItemsAsync();
            // The whole collection is replaced, not edited in place, so bindings are refreshed
            // through the Items property change.
            Items = new ObservableCollection<Item>(items);
            // Sent after Items is replaced, so a receiver reading ScrollTo sees the refreshed
            // list.
            MessagingCenter.Send(this, "ScrollTo");
        }

        ICommand details;
        /// <summary>
        /// Each command is built on first access and cached in its backing field.
        /// </summary>
        public ICommand Details => details ?? (details = new TinyCommand<Item>(async item =>
        {
            SelectedItem = item;
            ScrollTo = await DataStore.GetItemIndexAsync(item);
            await Navigation.NavigateToAsync($"ItemDetailViewModel?itemId={item.Id}", item);
        }));

        ICommand settingsCommand;
        public ICommand SettingsCommand => settingsCommand ?? (settingsCommand = new TinyCommand<string>(async item =>
        {
            Mixpanel.Track("Settings_ItemTapped", new Dictionary<string, string> {
                    { "command", item }
                });
            switch (item)
            {
                case "Rate":
                    CrossStoreReview.Current.RequestReview(false);
                    break;
                case "Feedback":
                    await SendEmail("CountDown Feedback", new List<string> { "feedback@countdown.example" });
                    break;
                case "Share":
                    // Only iOS and Android get a store link; on other platforms Share does
                    // nothing.
                    if (DeviceInfo.Platform == DevicePlatform.iOS) {
                        await Share.RequestAsync(new ShareTextRequest
                        {
                            Uri = "https://apps.apple.com/us/app/idYOUR_APP_STORE_ID",
                            Title = "CountDown"
                        });
                    }
                    else if (DeviceInfo.Platform == DevicePlatform.Android) {
                        await Share.RequestAsync(new ShareTextRequest
                        {
                            Uri = "https://play.google.com/store/apps/details?id=" + AppInfo.PackageName,
                            Title = "CountDown"
                        });
                    }
                    break;
                case "Terms and Privacy Policy":
                    await Browser.OpenAsync("https://countdown.example/pages/privacy#countdown_privacy_policy");
                    break;
                default:
                    break;
            }
        }));

        ICommand add;
        public ICommand Add => add ?? (add = new TinyCommand(async () =>
        {
            Mixpanel.Track("Items_AddTapped", null);
            ScrollTo = Items.Count;
            await Navigation.NavigateToAsync("NewItemViewModel");
        }));

        ICommand _swipeDeleteCommand;
        public ICommand SwipeDeleteCommand => _swipeDeleteCommand ?? (_swipeDeleteCommand = new TinyCommand<string>(async id => {
            Mixpanel.Track("Items_DeleteSwiped", null);
            // The list reload starts only after the delete has finished, so the deleted item is
            // not fetched again.
            ScrollTo = await DataStore.DeleteItemAsync(id);
            UpdateCountDownList().SafeFireAndForget();
        }));


        //SendEmail
        public async Task SendEmail(string subject, List<string> recipients)
        {
            // Any failure, including a device without email support, is swallowed, so the Feedback
            // command completes quietly.
            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    To = recipients
                };
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (Exception)
            {
                // Some other exception occurred
            }
        }


    }

}
