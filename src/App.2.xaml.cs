using Akavache;
using CountDown.Services;
using CountDown.ViewModels;
using CountDown.Views;
using TinyMvvm;
using Xamarin.Forms;

namespace CountDown
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App(IBlobCache blobCache)
        {
            // Everything is registered before the shell is built, because constructing AppShell
            // also constructs its pages.
            ServiceProvider.Instance.RegisterSingleton<ImageEditor>();
            ServiceProvider.Instance.RegisterSingleton<IImageSharpnadoManager>();
            ServiceProvider.Instance.RegisterSingleton<IPexelsManager>();
            ServiceProvider.Instance.RegisterSingleton<ISessionManager>();
            ServiceProvider.Instance.RegisterSingleton<IAnalyticsManager>();
            // The cache instance comes from the platform host, and the factory returns that same
            // instance on every resolve.
            ServiceProvider.Instance.RegisterSingleton<IBlobCache>(() => blobCache);

            ServiceProvider.Instance.RegisterSingleton<ICacheManager>();
            ServiceProvider.Instance.RegisterSingleton<ICountdownManager>();

            ServiceProvider.Instance.RegisterSingleton<SettingsViewModel>();

            DependencyService.Register<MockDataStore>();

            this.MainPage = new AppShell();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {
        }

    }
}
