// Stand-in for Sharpnado.Presentation.Forms' tab items (package not served): a tab shows its
// label and icon, coloured by whether TabHostView has it selected.
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public abstract class TabItem : ContentView
    {
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(
            nameof(SelectedTabColor), typeof(Color), typeof(TabItem), Color.Accent, propertyChanged: Refresh);

        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            nameof(IsSelected), typeof(bool), typeof(TabItem), false, propertyChanged: Refresh);

        public Color SelectedTabColor
        {
            get => (Color)GetValue(SelectedTabColorProperty);
            set => SetValue(SelectedTabColorProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        protected static void Refresh(BindableObject bindable, object oldValue, object newValue) =>
            ((TabItem)bindable).UpdateLook();

        protected abstract void UpdateLook();
    }

    public class TabTextItem : TabItem
    {
        public static readonly BindableProperty UnselectedLabelColorProperty = BindableProperty.Create(
            nameof(UnselectedLabelColor), typeof(Color), typeof(TabTextItem), Color.Gray, propertyChanged: Refresh);

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
            nameof(FontFamily), typeof(string), typeof(TabTextItem), null, propertyChanged: Refresh);

        public static readonly BindableProperty LabelSizeProperty = BindableProperty.Create(
            nameof(LabelSize), typeof(double), typeof(TabTextItem), 14d, propertyChanged: Refresh);

        public static readonly BindableProperty LabelProperty = BindableProperty.Create(
            nameof(Label), typeof(string), typeof(TabTextItem), null, propertyChanged: Refresh);

        public TabTextItem()
        {
            Content = TextLabel;
            UpdateLook();
        }

        public Color UnselectedLabelColor
        {
            get => (Color)GetValue(UnselectedLabelColorProperty);
            set => SetValue(UnselectedLabelColorProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public double LabelSize
        {
            get => (double)GetValue(LabelSizeProperty);
            set => SetValue(LabelSizeProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        protected Label TextLabel { get; } = new Label { HorizontalTextAlignment = TextAlignment.Center };

        protected override void UpdateLook()
        {
            TextLabel.Text = Label;
            TextLabel.FontFamily = FontFamily;
            TextLabel.FontSize = LabelSize;
            TextLabel.TextColor = IsSelected ? SelectedTabColor : UnselectedLabelColor;
        }
    }

    public class BottomTabItem : TabTextItem
    {
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(
            nameof(IconImageSource), typeof(ImageSource), typeof(BottomTabItem), null, propertyChanged: Refresh);

        public static readonly BindableProperty UnselectedIconColorProperty = BindableProperty.Create(
            nameof(UnselectedIconColor), typeof(Color), typeof(BottomTabItem), Color.Gray, propertyChanged: Refresh);

        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(
            nameof(IconSize), typeof(double), typeof(BottomTabItem), 30d, propertyChanged: Refresh);

        public static readonly BindableProperty IsTextVisibleProperty = BindableProperty.Create(
            nameof(IsTextVisible), typeof(bool), typeof(BottomTabItem), true, propertyChanged: Refresh);

        private readonly Image icon = new Image();

        public BottomTabItem()
        {
            Content = new StackLayout { Spacing = 2, VerticalOptions = LayoutOptions.Center, Children = { icon, TextLabel } };
        }

        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }

        // Tinting the icon is renderer work: the colour is only kept.
        public Color UnselectedIconColor
        {
            get => (Color)GetValue(UnselectedIconColorProperty);
            set => SetValue(UnselectedIconColorProperty, value);
        }

        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }

        public bool IsTextVisible
        {
            get => (bool)GetValue(IsTextVisibleProperty);
            set => SetValue(IsTextVisibleProperty, value);
        }

        protected override void UpdateLook()
        {
            base.UpdateLook();
            icon.Source = IconImageSource;
            icon.HeightRequest = IconSize;
            TextLabel.IsVisible = IsTextVisible;
        }
    }
}
