/*
 * Drives the page that creates or edits a countdown item: title with validation, description,
 * date, colour and an optional photo. Initialize sets defaults and the title rule. OnAppearing
 * reads the "itemId" query parameter to tell apart a cropped photo stream, a colour from the
 * picker, or an existing item to edit. Photos from the camera, gallery or a downloaded stock image
 * are written under the app data directory, then the cropping page is opened. That page sends the
 * result back with itemId=stream. SaveCommand validates, builds or updates Item, stores it, may
 * request a store review once, and navigates back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CountDown.Models;
using CountDown.Services;
using CountDown.Validation;
using PexelsDotNetSDK.Api;
using PexelsDotNetSDK.Models;
using TinyMvvm;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Plugin.StoreReview;
using Plugin.ImageEdit;
using AsyncAwaitBestPractices;

namespace CountDown.ViewModels
{
    public class NewItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Null means a new item is being created; set in OnAppearing when an existing item is
        /// being edited.
        /// </summary>
        Item _item;
        string _description;
        string _imgPath;
        DateTime _date;
        Color _color;

        bool _isImage;

        ObservableCollection<Photo> photos;
        string _imgSearch;
        /// <summary>
        /// Holds either a bare file name (stream result, download) or a full path (LoadPhotoAsync);
        /// ImagePath handles both.
        /// </summary>
        string _photoFileName;

        PexelsClient pexelsClient = new PexelsClient("YOUR_PEXELS_API_KEY");

        ICommand cancelCommand;
        ICommand openColorPicker;
        ICommand saveCommand;
        ICommand downloadToCropCommand;
        ICommand takePhotoCommand;
        ICommand colorChanged;

        IMixpanelService Mixpanel = DependencyService.Get<IMixpanelService>();

        public IDataStore DataStore => IoC.Resolver.Resolve<IDataStore>();

        /// <summary>
        /// The title; its rule is added once in Initialize and checked by ValidateFiels.
        /// </summary>
        public ValidatableObject<string> Text { get; set; } = new ValidatableObject<string>();

        public Item Item
        {
            get => _item;
            set => Set(ref _item, value);
        }

        public string Description
        {
            get { return _description; }
            set => Set(ref _description, value);
        }

        public string ImgPath
        {
            get { return _imgPath; }
            set => Set(ref _imgPath, value);
        }

        public DateTime Date
        {
            get
            {
                // An unset date (DateTime.MinValue) reads as today, so the picker never shows year
                // 1.
                return _date != DateTime.MinValue ? _date : DateTime.Today;
            }
            set => Set(ref _date, value);
        }

        public Color Color
        {
            get => _color;
            set => Set(ref _color, value);
        }

        public bool IsImage
        {
            get => _isImage;
            set => Set(ref _isImage, value);
        }

        public ObservableCollection<Photo> Photos
        {
            get => photos;
            set => Set(ref photos, value);
        }

        public string ImgSearch
        {
            get { return _imgSearch; }
            set
            {
                Set(ref _imgSearch, value);
                // Every change to the search text starts a new search without awaiting it.
                ImgSearchChanged();
            }
        }

        public string PhotoFileName
        {
            get { return _photoFileName; }
            set => Set(ref _photoFileName, value);
        }

        public String ImagePath
        {
            get
            {
                // Path.Combine returns the second argument when it is already absolute, so a full
                // path from LoadPhotoAsync passes through unchanged. An empty string means there
                // is no photo.
                if (_photoFileName != null)
                {
                    return Path.Combine(FileSystem.AppDataDirectory, _photoFileName);
                }

                return "";
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new TinyCommand(async () =>
                {
                    await Navigation.NavigateToAsync("..");
                }));
            }

        }

        public ICommand OpenColorPicker
        {
            get
            {
                return openColorPicker ?? (openColorPicker = new TinyCommand(async () =>
                {
                    await Navigation.NavigateToAsync($"CountDownColorPickerViewModel");
                }));
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand = new TinyCommand(async () =>
                {

                    // ValidateFiels also raises the change for Text, so the error message appears
                    // before the save stops.
                    if (!ValidateFiels())
                    {
                        return;
                    }

                    // A null Item means create a new one with a fresh Guid id; otherwise the
                    // edited item is updated in place and keeps its id.
                    if (Item == null)
                    {
                        Item = new Item
                        {
                            Id = Guid.NewGuid().ToString(),
                            Title = Text.ToString(),
                            Description = Description,
                            ExpirationDate = DateTime.SpecifyKind(Date, DateTimeKind.Utc),
                            BgnColor = Color,
                            IsDeleted = false,
                            Image = PhotoFileName
                        };
                    }
                    else
                    {
                        // SpecifyKind below only labels the date as UTC; the clock time is not
                        // shifted.
                        Item.Title = Text.ToString();
                        Item.Description = Description;
                        Item.ExpirationDate = DateTime.SpecifyKind(Date, DateTimeKind.Utc);
                        Item.BgnColor = Color;
                        Item.IsDeleted = false;
                        Item.Image = PhotoFileName;
                    }

                    // The same insert call is used for new and edited items.
                    await DataStore.InsertItemAsync(Item);
                    Mixpanel.Track("NewItem_ItemSaved", new Dictionary<string, string>() { { "Title", Item.Title } });

                    // The review prompt appears only when the store holds exactly 2 items and the
                    // persisted flag is unset. For example, after saving the second item it shows
                    // once; the flag then blocks it for good.
                    if (await DataStore.GetItemsCount() == 2 && !Preferences.Get("review_requested", false))
                    {
                        Mixpanel.Track("NewItem_ReviewRequested");
                        CrossStoreReview.Current.RequestReview(false);
                        Preferences.Set("review_requested", true);
                    }

                    // Returns to the previous page with the item's id in the query and the item
                    // itself as the parameter.
                    await Navigation.NavigateToAsync("..?itemId=" + Item.Id, Item);
                }));
            }
        }

        public ICommand DownloadToCropCommand
        {
            get
            {
                return downloadToCropCommand ?? (downloadToCropCommand = new TinyCommand<string>(async (string url) =>
                {
                    await DownloadAndStoreImg(url);
                }));
            }
        }

        public ICommand TakePhotoCommand
        {
            get
            {
                return takePhotoCommand ?? (takePhotoCommand = new TinyCommand(async () =>
                {
                    var alertService = DependencyService.Resolve<IAlertService>();

                    Mixpanel.Track("NewItem_TakePhotoTapped");

                    // With a photo already set, the user must confirm replacing it; declining ends
                    // the command.
                    if (PhotoFileName != null && PhotoFileName.Length > 0)
                    {
                        var shouldReplace = await alertService.ShowAlertCancel("Do you want to replace the image?", "");

                        if (!shouldReplace)
                        {
                            return;
                        }
                    }

                    // Offers three sources: camera, gallery or the stock photo selector.
                    alertService.ShowImagePicker(
                        TakePicture,
                        OpenImagePicker,
                        OpenStockSelector
                    );

                }));
            }
        }

        public ICommand ColorChanged
        {
            get
            {
                return colorChanged ?? (colorChanged = new TinyCommand<Color>((Color color) =>
                {
                    Color = color; 
                }));
            }
        }

        /// <summary>
        /// AddValidations runs here so the title rule is added once per initialization.
        /// </summary>
        public override Task Initialize()
        {
            Photos = new ObservableCollection<Photo>();
            Color = Color.FromHex("#AF52DE");
            AddValidations();

            return base.Initialize();
        }

        public async override Task OnAppearing()
        {
            Mixpanel.Track("NewItem_Appearing");

            // Raised on each appearance so bindings pick up Date's fallback to today and the
            // current colour.
            RaisePropertyChanged("Color");
            RaisePropertyChanged("Date");

            if (QueryParameters != null)
            {
                var itemId = QueryParameters["itemId"];
                Console.WriteLine(itemId);

                // "stream" means the cropping page returned an edited image as a MemoryStream; it
                // is saved as a new .jpg with a Guid name.
                if (itemId == "stream")
                {
                    MemoryStream memory = (MemoryStream)NavigationParameter;
                    var fileName = $"{Guid.NewGuid()}.jpg";
                    var newFile = Path.Combine(FileSystem.AppDataDirectory, fileName);

                    // Copying ToArray into a new stream starts reading at position 0, whatever
                    // position the passed stream was left at.
                    using (var stream = new MemoryStream(memory.ToArray()))
                    using (var newStream = File.OpenWrite(newFile))
                    {
                        await stream.CopyToAsync(newStream);
                    }

                    IsImage = true;

                    // Only the bare name is stored; ImagePath joins it with the app data
                    // directory.
                    PhotoFileName = fileName;
                    RaisePropertyChanged("ImagePath");
                    Mixpanel.Track("NewItem_PhotoAdded");
                }
                else if (itemId == "color")
                {
                    // "color" means the colour picker returned a Color as the navigation
                    // parameter.
                    Color color = (Color)NavigationParameter;

                    Color = color;
                    RaisePropertyChanged("Color");
                }
                else
                {
                    // Any other id means an existing Item was passed for editing; its values fill
                    // the form.
                    Item = (Item)NavigationParameter;

                    Text.Value = Item.Title;
                    Description = Item.Description;
                    Color = Item.BgnColor;
                    Date = Item.ExpirationDate;
                    PhotoFileName = Item.Image;

                    // Text.Value is set inside the validatable object, so these notifications
                    // refresh the bound views.
                    RaisePropertyChanged("Text");
                    RaisePropertyChanged("PhotoFileName");
                    RaisePropertyChanged("ImagePath");
                    RaisePropertyChanged("Description");
                    RaisePropertyChanged("Color");
                    RaisePropertyChanged("Date");
                }
            }
        }

        void AddValidations()
        {
            Text.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Title is required."
            });
        }

        /// <summary>
        /// Runs a stock photo search for the current text. Fewer than 3 characters does nothing,
        /// e.g. "ca" is skipped and "cat" fetches page 1 with 15 photos. IsBusy covers the request
        /// and is cleared in finally even when the search throws; errors are only logged.
        /// </summary>
        public async void ImgSearchChanged()
        {
            IsImage = false;
            if (ImgSearch == null || ImgSearch.Length < 3)
            {
                return;
            }

            IsBusy = true;
            var query = ImgSearch;
            try
            {
                PhotoPage photo = await pexelsClient.SearchPhotosAsync(query, "", "", "", "", 1, 15);
                // A reply that comes after the search text has changed again is dropped.
                if (query != ImgSearch)
                {
                    return;
                }
                // A fresh collection replaces the previous results rather than adding to them.
                Photos = new ObservableCollection<Photo>();
                foreach (var p in photo.photos)
                {
                    Console.WriteLine(p.source.tiny);
                    Photos.Add(p);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"SearchPhotosAsync THREW: {ex.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs every rule on Text and returns whether the title passed.
        /// </summary>
        public bool ValidateFiels()
        {
            Text.Validate();
            RaisePropertyChanged("Text");

            return Text.IsValid;
        }

        /// <summary>
        /// Once the user confirms replacing an existing photo, the file name is cleared; the search
        /// then reruns with the current text.
        /// </summary>
        public async Task OnAddPhoto()
        {
            Mixpanel.Track("NewItem_AddPhotoTapped");

            if (PhotoFileName != null && PhotoFileName.Length > 0)
            {
                var shouldReplace = await DependencyService.Resolve<IAlertService>().ShowAlertCancel("Do you want to replace the image?", "");

                if (!shouldReplace)
                {
                    return;
                }

                PhotoFileName = "";
            }

            ImgSearchChanged();
        }

        private void OpenStockSelector()
        {
            // Only sends a message; the stock selector opens in whatever subscribes to
            // "open_stock_msg".
            MessagingCenter.Send<NewItemViewModel>(this, "open_stock_msg");
        }

        /// <summary>
        /// Captures a camera photo, saves it rotated, then opens the cropping page without awaiting
        /// it. Being async void, any failure is caught and logged here; a cancelled capture leaves
        /// the current photo.
        /// </summary>
        async void TakePicture()
        {
            try
            {
                this.IsImage = true;
                var photo = await MediaPicker.CapturePhotoAsync();

                if (photo != null)
                {
                    await this.LoadPhotoAsync(photo, true);
                    Console.WriteLine($"CapturePhotoAsync COMPLETED: {PhotoFileName}");
                    this.OpenImgEditorAsync().SafeFireAndForget();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: {ex.Message}");
            }
        }

        /// <summary>
        /// Same flow as TakePicture but picks from the gallery and saves the image resized instead
        /// of rotated.
        /// </summary>
        async void OpenImagePicker()
        {
            try
            {
                this.IsImage = true;
                var photo = await MediaPicker.PickPhotoAsync();

                if (photo != null)
                {
                    await this.LoadPhotoAsync(photo, false);
                    Console.WriteLine($"CapturePhotoAsync COMPLETED: {PhotoFileName}");
                    this.OpenImgEditorAsync().SafeFireAndForget();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: {ex.Message}");
            }
        }

        public async Task OpenImgEditorAsync()
        {
            await Navigation.NavigateToAsync($"PhotoCroppingViewModel?photoPath=" + PhotoFileName);
        }

        /// <summary>
        /// Writes the photo as a PNG with a Guid name under the app data directory. Camera shots
        /// are rotated 90 degrees and gallery images are resized to 1024. Returns and stores the
        /// full path, or null when the photo is null.
        /// </summary>
        async Task<string> LoadPhotoAsync(FileResult photo, bool shouldRotate)
        {
            // canceled
            if (photo == null)
            {
                PhotoFileName = null;
                return PhotoFileName;
            }
            // save the file into local storage
            var newFile = Path.Combine(FileSystem.AppDataDirectory, $"{Guid.NewGuid()}.png");

            using (var stream = await photo.OpenReadAsync())
            using (var newStream = File.OpenWrite(newFile))
            {
                var image = await CrossImageEdit.Current.CreateImageAsync(stream);
                if (shouldRotate)
                {
                    // Image processing runs on a worker thread so the UI thread stays responsive.
                    byte[] res = await Task.Run(() =>
                    {
                        return image.Rotate(90).ToPng();
                    });
                    newStream.Write(res, 0, res.Length);
                }
                else
                {
                    // resize the image to save space
                    byte[] res = await Task.Run(() =>
                    {
                        return image.Resize(1024).ToPng();
                    });
                    newStream.Write(res, 0, res.Length);
                }


                // flush the buffer to actually write the stream before using it!
                newStream.Flush();
                newStream.Close();

                // The full path is stored here, unlike the bare names used elsewhere.
                PhotoFileName = newFile;
                return PhotoFileName;
            }
        }

        /// <summary>
        /// Downloads the image into "photo.jpg"; File.Create truncates, so each download overwrites
        /// the previous one. Then it opens the cropping page with that name.
        /// </summary>
        public async Task DownloadAndStoreImg(string url)
        {
            var results = await ImageService.DownloadImage(url);
            var fileName = "photo.jpg";
            var newFile = Path.Combine(FileSystem.AppDataDirectory, fileName);

            using (var stream = new MemoryStream(results))
            using (var newStream = File.Create(newFile))
            {
                await stream.CopyToAsync(newStream);
            }

            PhotoFileName = fileName;
            OpenImgEditorAsync();
        }
    }
}
