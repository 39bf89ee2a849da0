/*
 * Builds its layout in code as a two-column, two-row Grid, with the labels on the left and the
 * button on the right. Title, Subtitle and ForegroundColor are bindable properties on the Toolbar
 * itself. The child views bind to them with the Toolbar as source, so setting one of them on the
 * Toolbar updates the children. The button's command is the exception: it resolves through the
 * BindingContext the Toolbar inherits.
 */
using Xamarin.Forms;

namespace CountDown.CustomViews
{
    /// <summary>
    /// The list's header: title, subtitle and the "+" that runs the page's Add command.
    /// </summary>
    public class Toolbar : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(Toolbar), "");

        public static readonly BindableProperty SubtitleProperty =
            BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(Toolbar), "");

        /// <summary>
        /// White is the default, so the text and the "+" are white until a page sets another
        /// colour.
        /// </summary>
        public static readonly BindableProperty ForegroundColorProperty =
            BindableProperty.Create(nameof(ForegroundColor), typeof(Color), typeof(Toolbar), Color.White);

        public Toolbar()
        {
            var title = new Label { FontSize = 32, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.End };
            // Because the source is this, the label follows the Toolbar's Title whatever
            // BindingContext it inherits.
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            title.SetBinding(Label.TextColorProperty, new Binding(nameof(ForegroundColor), source: this));

            var subtitle = new Label { FontSize = 14 };
            subtitle.SetBinding(Label.TextProperty, new Binding(nameof(Subtitle), source: this));
            subtitle.SetBinding(Label.TextColorProperty, new Binding(nameof(ForegroundColor), source: this));

            var addButton = new Button { Text = "+", FontSize = 32, BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            addButton.SetBinding(Button.TextColorProperty, new Binding(nameof(ForegroundColor), source: this));
            // With no source, the path "Add" resolves against the inherited BindingContext. If
            // that object has no Add property, the button gets no command and does nothing when
            // tapped.
            addButton.SetBinding(Button.CommandProperty, "Add");
            // Column 1 is Auto-sized and the button spans both rows, so it sits vertically centred
            // beside the title and subtitle.
            Grid.SetColumn(addButton, 1);
            Grid.SetRowSpan(addButton, 2);

            Grid.SetRow(subtitle, 1);

            // Row 0 takes the remaining height and the title aligns to its bottom edge, so the
            // title sits directly above the Auto-height subtitle row.
            Content = new Grid
            {
                Padding = new Thickness(16, 8),
                ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition { Width = GridLength.Auto } },
                RowDefinitions = { new RowDefinition(), new RowDefinition { Height = GridLength.Auto } },
                Children = { title, subtitle, addButton }
            };
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Subtitle
        {
            get => (string)GetValue(SubtitleProperty);
            set => SetValue(SubtitleProperty, value);
        }

        public Color ForegroundColor
        {
            get => (Color)GetValue(ForegroundColorProperty);
            set => SetValue(ForegroundColorProperty, value);
        }
    }
}
