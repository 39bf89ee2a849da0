/*
 * Tests the stock photo search on the new item form. OpenStockSearch reaches it by tapping +,
 * queuing the "Add Stock Image" dialog answer and running the photo command. One test serves
 * generated JPEGs from a local server, searches, taps a result and crops it. The others point the
 * search at a dead port or download an http address.
 */
using System;
using System.IO;
using System.Linq;
using CountDown.ViewModels;
using CountDown.Views;
using CountDown.Views.Custom;
using PhoneHost;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class StockTests : TestPhone
    {
        NewItemViewModel OpenStockSearch()
        {
            StartOnList();
            Tap("+");
            var form = (NewItemViewModel)Phone.Shown.BindingContext;
            Answer("Add Stock Image");
            Phone.Run(() => form.TakePhotoCommand.Execute(null));
            return form;
        }

        [Fact]
        public void ASearchListsMatchingPhotosAndTheTappedOneIsCropped()
        {
            // Writes three blank 300 by 200 JPEGs, and only two of the names contain "balloon",
            // which the count of two below relies on.
            var folder = Directory.CreateDirectory(Path.Combine(Storage, "stock")).FullName;
            foreach (var name in new[] { "red-balloon.jpg", "blue-balloon.jpg", "sea.jpg" })
                using (var bitmap = new SKBitmap(300, 200))
                using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90))
                    File.WriteAllBytes(Path.Combine(folder, name), data.ToArray());
            // Port 0 lets the system choose a free port, so the real port is read back from the
            // server's URL for the environment variable the search uses.
            using var server = PexelsServer.PhotoServer.Start(folder, 0);
            Environment.SetEnvironmentVariable("PEXELS_API_URL", $"https://localhost:{new Uri(server.Urls.First()).Port}/v1/");
            var form = OpenStockSearch();

            var search = Find<Editor>(match: e => e.Placeholder == "Type here to search image");
            // The sheet's last child shows while searching and is hidden again after Done on the
            // cropping page.
            Assert.True(Find<BottomSheet>().Children.Last().IsVisible);
            // The reply to "sea" comes after the text has changed again, and is dropped.
            Phone.Run(() => { search.Text = "sea"; search.Text = "se"; });
            Assert.Empty(form.Photos);
            Phone.Run(() => search.Text = "balloon");

            var photos = Find<CollectionView>(match: c => c.ItemsSource == form.Photos);
            Assert.Equal(2, form.Photos.Count);
            var first = Find<ImageButton>(Row(photos, 0));
            // Each result row's image is the photo's tiny source URL.
            Assert.Equal(form.Photos[0].source.tiny, ((UriImageSource)first.Source).Uri.ToString());
            Phone.Run(() => first.Command.Execute(first.CommandParameter));

            Assert.IsType<PhotoCroppingPage>(Phone.Shown);
            // Tapping a result leaves photo.jpg in app data and opens the cropping page.
            Assert.True(File.Exists(Path.Combine(AppData, "photo.jpg")));
            Tap("Done");
            Assert.IsType<NewItemPage>(Phone.Shown);
            Assert.EndsWith(".jpg", form.ImagePath);
            Assert.False(Find<BottomSheet>().Children.Last().IsVisible);
        }

        [Fact]
        public void FewerThanThreeLettersOrAFailedSearchShowNothing()
        {
            Environment.SetEnvironmentVariable("PEXELS_API_URL", "https://localhost:1/v1/");
            var form = OpenStockSearch();

            // Two letters stay under the three-letter minimum, so the photo list stays empty.
            Phone.Run(() => form.ImgSearch = "ba");
            Assert.Empty(form.Photos);

            // Nothing answers on port 1: the search fails without a crash and is no longer busy.
            Phone.Run(() => form.ImgSearch = "balloon");
            Assert.Empty(form.Photos);
            Assert.False(form.IsBusy);
        }

        [Fact]
        public void OnlyHttpsPicturesAreDownloaded()
        {
            var form = OpenStockSearch();

            // The http address is refused with an exception that Phone.Run passes on to the
            // caller.
            var error = Assert.ThrowsAny<Exception>(() => Phone.Run(() => form.DownloadToCropCommand.Execute("http://localhost/sea.jpg")));

            Assert.Equal("iOS and Android Require Https", error.Message);
        }
    }
}
