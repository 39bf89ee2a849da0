/*
 * Hosts the photo cropping page. Initialize reads the image path from the "photoPath" query
 * parameter. SetImageResutls sends the cropped image back to the previous page as a MemoryStream
 * with itemId=stream, which NewItemViewModel handles on appearing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using TinyMvvm;

namespace CountDown.ViewModels
{
    public class PhotoCroppingViewModel : ViewModelBase
    {
        ICommand home;
        string _imagePath;

        public ICommand Home
        {
            get
            {
                return home ?? new TinyCommand(async () =>
                {
                    // "//home" is an absolute route, so it leaves the whole editing stack instead
                    // of going back one page.
                    await Navigation.NavigateToAsync("//home");
                });
            }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            set => Set(ref _imagePath, value);
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            if (QueryParameters != null)
            {
                // The value is the PhotoFileName passed by NewItemViewModel, either a bare name or
                // a full path.
                ImagePath = QueryParameters["photoPath"];
            }
        }

        public async void SetImageResutls(System.IO.MemoryStream stream)
        {
            // The stream becomes the navigation parameter; the receiver copies it to a file.
            await Navigation.NavigateToAsync("..?itemId=stream", stream);
        }
    }
}
