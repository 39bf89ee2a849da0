using System;
using System.IO;
using System.Linq;
using CountDown;
using CountDown.Services;
using Newtonsoft.Json.Linq;
using PhoneHost;
using TinyMvvm.IoC;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CountDown.Tests
{
    // Starts the app on the phone host on a new, empty phone, and reads what the phone shows.
    public abstract class TestPhone : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        readonly TextWriter console = Console.Out;

        protected TestPhone()
        {
            Directory.CreateDirectory(Storage);
            Environment.SetEnvironmentVariable("PHONE_STORAGE", Storage);
            Environment.SetEnvironmentVariable("PHONE_PHOTO", null);
            Console.SetOut(Output);
            Answer();
        }

        public void Dispose() => Console.SetOut(console);

        protected readonly string Storage = Path.Combine(Path.GetTempPath(), "countdown-phone-" + Guid.NewGuid());

        protected static IDataStore Store => Resolver.Resolve<IDataStore>();

        protected static string AppData => FileSystem.AppDataDirectory;

        // The picture bytes the home-screen widget holds for an item, or null.
        protected byte[] WidgetPicture(string id) =>
            JObject.Parse(File.ReadAllText(Path.Combine(Storage, "widget-images.json")))[id]?.ToObject<byte[]>();

        // The second start on the phone: the introduction is over and the list shows.
        protected static App StartOnList()
        {
            var first = Phone.Start();
            Phone.Run(first.SendSleep);
            return Phone.Start();
        }

        // The buttons the user will press in the dialogs to come, one a line.
        protected static void Answer(params string[] choices) => Console.SetIn(new StringReader(string.Join("\n", choices)));

        protected static T Find<T>(Element root = null, Func<T, bool> match = null) where T : Element =>
            All<T>(root ?? Phone.Shown).First(e => match == null || match(e));

        static System.Collections.Generic.IEnumerable<T> All<T>(Element root) where T : Element =>
            ((IElementController)root).LogicalChildren.SelectMany(All<T>).Prepend(root).OfType<T>();

        // Adds a countdown through the list's + and the form.
        protected static void Add(string title)
        {
            Tap("+");
            Phone.Run(() => Find<Entry>().Text = title);
            Tap("Save");
        }

        // The list's row for an item, as the list would realize it.
        protected static View Row(CollectionView list, int index)
        {
            var row = (View)list.ItemTemplate.CreateContent();
            row.BindingContext = list.ItemsSource.Cast<object>().ElementAt(index);
            row.Parent = list;
            return row;
        }

        protected static void Tap(Button button) => Phone.Run(((IButtonController)button).SendClicked);

        // Taps the shown button with this text.
        protected static void Tap(string text) => Tap(Find<Button>(match: b => b.Text == text));

        protected static string Shown()
        {
            var writer = new StringWriter();
            Phone.Print(writer);
            return writer.ToString();
        }
    }
}
