// Stand-in for Sharpnado.Presentation.Forms' ViewSwitcher (package not served):
// shows only the child at SelectedIndex, loading it first if it is a LazyView.
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public class ViewSwitcher : Grid
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(ViewSwitcher), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ViewSwitcher)b).ShowSelected());

        // Switching is not animated here; the property is kept for the XAML that sets it.
        public static readonly BindableProperty AnimateProperty = BindableProperty.Create(
            nameof(Animate), typeof(bool), typeof(ViewSwitcher), false);

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool Animate
        {
            get => (bool)GetValue(AnimateProperty);
            set => SetValue(AnimateProperty, value);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            ShowSelected();
        }

        private void ShowSelected()
        {
            for (int i = 0; i < Children.Count; i++)
            {
                View child = Children[i];
                bool selected = i == SelectedIndex;
                if (selected && child is ILazyView lazy)
                {
                    lazy.LoadView();
                }

                child.IsVisible = selected;
            }
        }
    }
}
