/*
 * Checks choosing a picture for a countdown. Each test writes a blank 300×200 PNG and points
 * PHONE_PHOTO at it, so the stub camera and gallery hand that file back. It then opens the form
 * and answers the dialogs that TakePhotoCommand raises. The tests measure the saved files,
 * covering rotating a camera photo, resizing a gallery photo and cropping by dragging a corner.
 * They also check that a missing or cancelled pick changes nothing and that replacing a picture
 * asks first.
 */
using System;
using System.IO;
using System.Linq;
using CountDown.ViewModels;
using CountDown.Views;
using CountDown.Views.Custom;
using PhoneHost;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class PhotoTests : TestPhone
    {
        NewItemViewModel OpenForm(params string[] added)
        {
            // The picture the camera takes or the gallery picks: 300×200.
            var photo = Path.Combine(Storage, "camera.png");
            using (var bitmap = new SKBitmap(300, 200))
            using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(photo, data.ToArray());
            // MediaPicker's CapturePhotoAsync and PickPhotoAsync both read this variable and
            // return the file it names.
            Environment.SetEnvironmentVariable("PHONE_PHOTO", photo);
            StartOnList();
            foreach (var title in added)
                Add(title);
            Tap("+");
            return (NewItemViewModel)Phone.Shown.BindingContext;
        }

        static void PickPhoto(NewItemViewModel form, params string[] answers)
        {
            // The answers are queued before the command runs, so each dialog it raises takes the
            // next one.
            Answer(answers);
            Phone.Run(() => form.TakePhotoCommand.Execute(null));
        }

        static SKSizeI SizeOf(string path)
        {
            using var bitmap = SKBitmap.Decode(path);
            return new SKSizeI(bitmap.Width, bitmap.Height);
        }

        [Fact]
        public void TheCameraPhotoIsRotatedCroppedAndSaved()
        {
            var form = OpenForm("No picture");

            PickPhoto(form, "Take Picture");

            Assert.Contains("Action sheet: Take Picture or Open Camera roll [Take Picture] [Open Camera Roll] [Add Stock Image] [Cancel]", Output.ToString());
            Assert.IsType<PhotoCroppingPage>(Phone.Shown);
            // The 300×200 camera photo is stored in the app data folder turned to 200×300.
            Assert.Equal(new SKSizeI(200, 300), SizeOf(Directory.GetFiles(AppData, "*.png").Single()));
            Tap("Done");

            Assert.IsType<NewItemPage>(Phone.Shown);
            // After Done, the form's picture is 100×150, half of the rotated photo on each side.
            Assert.Equal(new SKSizeI(100, 150), SizeOf(form.ImagePath));
            Phone.Run(() => Find<Entry>().Text = "Photo");
            Tap("Save");

            // Index 2 follows the sample and "No picture".
            var item = Store.GetItemsAsync().Result[2];
            Assert.Equal(Path.GetFileName(form.ImagePath), item.Image);
            // The item stores the file name, and its row's image shows the full path.
            Assert.Equal(item.ImagePath, ((FileImageSource)Find<Image>(Row(Find<CollectionView>(), 2)).Source).File);
            // The widget gets the picture, though an item without one comes before it.
            Assert.Equal(File.ReadAllBytes(item.ImagePath), WidgetPicture(item.Id));
        }

        [Fact]
        public void TheGalleryPhotoIsResizedAndADraggedCornerChangesTheCrop()
        {
            var form = OpenForm();

            PickPhoto(form, "Open Camera Roll");

            // The 300×200 gallery photo is scaled to a width of 1024, which makes it 683 high (200
            // × 1024 / 300 = 682.7, rounded up).
            Assert.Equal(new SKSizeI(1024, 683), SizeOf(Directory.GetFiles(AppData, "*.png").Single()));
            // Drags the crop's bottom-right corner, at three quarters of the photo, 40 units out.
            var cropper = Find<PhotoCropperCanvasView>();
            // The photo is fitted into the view by the smaller of the two ratios and centred. A
            // photo point becomes the centring margin plus the point times scale; the corner is at
            // (768, 512.25), three quarters of 1024 and 683.
            var scale = Math.Min(cropper.Width / 1024, cropper.Height / 683);
            var corner = new SKPoint((float)((cropper.Width - 1024 * scale) / 2 + 768 * scale), (float)((cropper.Height - 683 * scale) / 2 + 512.25 * scale));
            foreach (var (action, offset) in new[] { (SKTouchAction.Pressed, 0), (SKTouchAction.Moved, 40), (SKTouchAction.Released, 40) })
                ((ISKCanvasViewController)cropper).OnTouch(new SKTouchEventArgs(1, action, corner + new SKPoint(offset, offset), true));
            Tap("Done");

            // The crop is about 512 wide before the drag, and the 40-unit drag adds 40 / scale
            // photo pixels. For a view 512 wide and 800 tall, scale is 0.5, the drag adds 80 and
            // the width must fall in 591..593.
            Assert.InRange(SizeOf(form.ImagePath).Width, 511 + 40 / scale, 513 + 40 / scale);
        }

        [Fact]
        public void CancelOrNoPhotoFromTheCameraChangesNothing()
        {
            var form = OpenForm();
            // Cancelling the action sheet stops before any picker is called.
            PickPhoto(form, "Cancel");
            // With PHONE_PHOTO unset the camera returns null, which the form treats as no photo.
            Environment.SetEnvironmentVariable("PHONE_PHOTO", null);
            PickPhoto(form, "Take Picture");

            Assert.IsType<NewItemPage>(Phone.Shown);
            // Neither attempt set a path or wrote a PNG.
            Assert.Equal("", form.ImagePath);
            Assert.Empty(Directory.GetFiles(AppData, "*.png"));
        }

        [Fact]
        public void ReplacingAPictureIsAskedFirst()
        {
            var form = OpenForm();
            // Setting a file name gives the form a picture, so picking another triggers the
            // replace question.
            form.PhotoFileName = "books.jpg";

            PickPhoto(form, "Nope");
            Assert.Contains("Alert: Do you want to replace the image?  [Yep] [Nope]", Output.ToString());
            // "Nope" ends the command before the action sheet appears.
            Assert.DoesNotContain("Action sheet", Output.ToString());

            // "Yep" answers the alert and "Cancel" answers the action sheet, so the old file name
            // stays.
            PickPhoto(form, "Yep", "Cancel");
            Assert.Contains("Action sheet", Output.ToString());
            Assert.Equal("books.jpg", form.PhotoFileName);
        }
    }
}
