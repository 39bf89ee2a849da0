// Stand-in for Sharpnado.Presentation.Forms' LazyView (package not served):
// a ContentView that builds its TView content the first time it is shown.
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews
{
    public interface ILazyView
    {
        bool IsLoaded { get; }

        void LoadView();
    }

    public class LazyView<TView> : ContentView, ILazyView
        where TView : View, new()
    {
        public bool IsLoaded { get; private set; }

        // Builds the view once; it inherits this view's BindingContext as its Content.
        public void LoadView()
        {
            if (IsLoaded)
            {
                return;
            }

            IsLoaded = true;
            Content = new TView();
        }
    }
}
