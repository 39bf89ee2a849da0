/*
 * Sets up the app: turns on experimental Xamarin.Forms features, builds an Autofac container
 * holding the navigation helper, data store, pages and view models, installs it as the TinyMvvm
 * resolver, names the Akavache store and shows the shell. Starting the app turns on App Center
 * analytics and crash reporting plus version tracking, and sleeping flushes the local cache.
 */
using System.Reflection;
using Akavache;
using Autofac;
using CountDown.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using TinyMvvm;
using TinyMvvm.Autofac;
using TinyMvvm.Forms;
using TinyMvvm.IoC;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CountDown
{
    public partial class App : Application
    {
        public App()
        {
            // Flags go in before InitializeComponent, because XAML that uses an experimental
            // control throws if its flag is not set.
            Device.SetFlags(new[]
            {
                "Shapes_Experimental",
                "Brush_Experimental",
                "SwipeView_Experimental",
                "IndicatorView_Experimental"
            });

            InitializeComponent();

            var assembly = Assembly.GetExecutingAssembly();

            var mvvmShellNavigationHelper = new ShellNavigationHelper();

            mvvmShellNavigationHelper.RegisterViewsInAssembly(assembly);

            var builder = new ContainerBuilder();

            builder.RegisterInstance((INavigationHelper) mvvmShellNavigationHelper);

            var dataStore = new DataStore();
            builder.RegisterInstance((IDataStore) dataStore);

            DependencyService.Register<IAlertService, AlertService>();

            var mainAssembly = typeof(App).GetTypeInfo().Assembly;

            // Pages and view models are registered by concrete type, so the resolver can build
            // them and inject the registered instances.
            builder.RegisterAssemblyTypes(mainAssembly)
                .Where(x => x.IsSubclassOf(typeof(Page)));
            builder.RegisterAssemblyTypes(mainAssembly)
                .Where(x => x.IsSubclassOf(typeof(ViewModelBase)));

            // The resolver is set only after every registration, because Build freezes the
            // container.
            Resolver.SetResolver(new AutofacResolver(builder.Build()));

            // Akavache needs its application name before BlobCache is first used.
            Registrations.Start("MyPlan");

            MainPage = new AppShell();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start(
                "ios={Your iOS App secret here};" +
                "uwp={Your UWP App secret here};" +
                "android={Your Android App secret here}",
                typeof(Analytics), typeof(Crashes));

            VersionTracking.Track();
        }

        protected override void OnSleep()
        {
            // Writes pending cache entries to disk before the OS may suspend or end the process.
            BlobCache.LocalMachine.Flush();
            // Handle when your app sleeps
        }
    }
}
