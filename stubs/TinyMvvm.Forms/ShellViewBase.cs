// Stand-in for the TinyMvvm.Forms package (not served): a page bound to its resolved view model.
using System.Collections.Generic;
using System.Threading.Tasks;
using TinyMvvm.IoC;
using Xamarin.Forms;

namespace TinyMvvm.Forms
{
    public abstract class ShellViewBase<TViewModel> : ContentPage where TViewModel : ViewModelBase
    {
        bool initialized;

        protected ShellViewBase()
        {
            BindingContext = Resolver.Resolve<TViewModel>();
        }

        public Dictionary<string, string> QueryParameters { get; set; }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var viewModel = (TViewModel)BindingContext;
            // A navigation hands its query and parameter to the page that appears next.
            if (ShellNavigationHelper.TakeArrival(out var query, out var parameter))
            {
                QueryParameters = viewModel.QueryParameters = query;
                viewModel.NavigationParameter = parameter;
            }
            // The view model hears of it once the call that showed the page has returned.
            await Task.Yield();

            if (!initialized)
            {
                initialized = true;
                await viewModel.Initialize();
            }
            await viewModel.OnAppearing();
        }
    }
}
