/*
 * Builds this new-item view in code as a bottom sheet. Its main page is a scrolling form with
 * title, description, date, colour, image and cancel/save controls, all bound to the binding
 * context by path. Its sheet holds a stock-image search with a three-column result grid. Local
 * converters and the button style are registered before any FindResource lookup that needs them.
 */
using CountDown.Validation;
using CountDown.ViewModels;
using CountDown.Views.Custom;
using Sharpnado.MaterialFrame;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Views.Tabs
{
    public partial class NewItem : ContentView
    {
        BottomSheet CustomBottomSheet;
        Editor SearchField;
        CollectionView Items;

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("InverseBoolConverter", new InverseBoolConverter());
            resources.Add("FirstValidationErrorConverter", new FirstValidationErrorConverter());

            var plusIcon = new FontImageSource
            {
                FontFamily = "FontAwesomeSolid",
                Size = PlatformValue(30d, 44d),
                Color = Color.White
            };
            plusIcon.SetDynamicResource(FontImageSource.GlyphProperty, "Plus");
            var buttonStyle = new Style(typeof(ImageButton));
            buttonStyle.Setters.Add(new Setter { Property = ImageButton.SourceProperty, Value = plusIcon });
            resources.Add("ButtonWithFontImageSource", buttonStyle);

            var bottomSheet = new BottomSheet();
            bottomSheet.SetValue(BottomSheet.PercentageHeightMainPageProperty, 1d);
            bottomSheet.SetValue(BottomSheet.PercentageLockMainPageTranslationProperty, 1d);
            bottomSheet.SetValue(BottomSheet.PercentageHideBottomSheetProperty, 1d);
            bottomSheet.SetValue(BottomSheet.PercentageExpandBottomSheetProperty, 0.35);
            bottomSheet.SetValue(BottomSheet.MinPercentageBottomSheetSwipeProperty, 1d);
            bottomSheet.SetValue(BottomSheet.MaxPercentageBottomSheetSwipeProperty, 0.1);
            bottomSheet.SetValue(BottomSheet.CornerRadiusBottomSheetProperty, 25);
            bottomSheet.SetAppThemeColor(BottomSheet.BackgroundBottomSheetColorProperty,
                (Color)FindResource("AppBackgroundLight"),
                (Color)FindResource("AppBackgroundDark"));
            bottomSheet.SetValue(BottomSheet.IsSwipeIconVisibleProperty, true);
            bottomSheet.SetValue(BottomSheet.IsBottomButtonEnableProperty, false);

            var mainStack = new StackLayout { Margin = new Thickness(16, 32, 16, 16) };

            // Title
            var titleEntry = new Entry
            {
                Placeholder = "Title",
                PlaceholderColor = Color.Gray,
                FontSize = MediumSize(typeof(Entry)),
                BackgroundColor = Color.Transparent
            };
            titleEntry.SetBinding(Entry.TextProperty, "Text.Value");
            titleEntry.TextChanged += Entry_TextChanged;
            var validation = new EntryLineValidationBehaviour();
            validation.SetBinding(EntryLineValidationBehaviour.IsValidProperty, "Text.IsValid");
            titleEntry.Behaviors.Add(validation);

            var errorLabel = new Label();
            errorLabel.SetBinding(Label.TextProperty,
                new Binding("Text.Errors", converter: (IValueConverter)FindResource("FirstValidationErrorConverter")));
            errorLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Text.IsValid", converter: (IValueConverter)FindResource("InverseBoolConverter")));
            errorLabel.Style = (Style)FindResource("ErrorTextStyle");

            var titleCard = CreateCard();
            titleCard.Content = new StackLayout
            {
                Margin = new Thickness(16),
                Children = { titleEntry, errorLabel }
            };
            mainStack.Children.Add(titleCard);

            // Description
            var descriptionEditor = new Editor
            {
                Placeholder = "Description",
                PlaceholderColor = Color.Gray,
                AutoSize = EditorAutoSizeOption.TextChanges,
                FontSize = MediumSize(typeof(Editor)),
                Margin = new Thickness(0),
                BackgroundColor = Color.Transparent
            };
            descriptionEditor.SetBinding(Editor.TextProperty, new Binding("Description", BindingMode.TwoWay));

            var descriptionCard = CreateCard();
            descriptionCard.Content = new StackLayout
            {
                Margin = new Thickness(16),
                Children = { descriptionEditor }
            };
            mainStack.Children.Add(descriptionCard);

            // Date and color
            var dateAndColorRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var dateLabel = new Label
            {
                Text = "Date",
                FontSize = MediumSize(typeof(Label)),
                TextColor = Color.Gray
            };
            var datePicker = new DatePicker { BackgroundColor = Color.Transparent };
            datePicker.SetAppThemeColor(DatePicker.TextColorProperty,
                (Color)FindResource("TextPrimaryLightColor"),
                (Color)FindResource("TextPrimaryDarkColor"));
            datePicker.SetBinding(DatePicker.MinimumDateProperty, new Binding("Date", BindingMode.OneTime));
            datePicker.MaximumDate = new DateTime(2100, 12, 31);
            datePicker.Visual = VisualMarker.Material;
            datePicker.SetBinding(DatePicker.DateProperty, "Date");

            var dateCard = CreateCard();
            dateCard.Content = new StackLayout
            {
                Margin = new Thickness(16),
                Children = { dateLabel, datePicker }
            };
            dateAndColorRow.Children.Add(dateCard);

            var colorLabel = new Label
            {
                Text = "Color",
                FontSize = MediumSize(typeof(Label)),
                TextColor = Color.Gray
            };

            var paletteIcon = new FontImageSource
            {
                FontFamily = "FontAwesomeSolid",
                Size = PlatformValue(30d, 44d),
                Color = Color.White
            };
            paletteIcon.SetDynamicResource(FontImageSource.GlyphProperty, "Palette");
            var colorButton = new ImageButton
            {
                IsVisible = PlatformValue(false, true),
                Margin = new Thickness(24, 8, 24, 0),
                Padding = new Thickness(0, 8, 0, 8),
                Source = paletteIcon
            };
            colorButton.SetBinding(VisualElement.BackgroundColorProperty, "Color");
            colorButton.SetBinding(ImageButton.CommandProperty, "OpenColorPicker");

            var colorWell = new ColorWell
            {
                IsVisible = PlatformValue(true, false),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            colorWell.SetBinding(ColorWell.SelectedColorProperty, "Color");
            colorWell.SetBinding(ColorWell.CommandProperty, "ColorChanged");

            var colorCard = CreateCard();
            colorCard.WidthRequest = 300;
            colorCard.HeightRequest = PlatformValue(100d, 140d);
            colorCard.Content = new StackLayout
            {
                Margin = new Thickness(16),
                Children = { colorLabel, colorButton, colorWell }
            };
            dateAndColorRow.Children.Add(colorCard);
            mainStack.Children.Add(dateAndColorRow);

            // Image
            var imageLabel = new Label
            {
                Text = "Image",
                FontSize = MediumSize(typeof(Label)),
                TextColor = Color.Gray,
                WidthRequest = 150
            };

            var imageGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) }
                }
            };

            var takePhotoButton = new ImageButton
            {
                Padding = new Thickness(8),
                CornerRadius = 20,
                WidthRequest = 40,
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("ButtonWithFontImageSource"),
                BackgroundColor = (Color)FindResource("iOSPinkSecondary")
            };
            Grid.SetColumn(takePhotoButton, 0);
            takePhotoButton.SetBinding(ImageButton.CommandProperty, "TakePhotoCommand");
            imageGrid.Children.Add(takePhotoButton);

            var image = new Image
            {
                HeightRequest = 100,
                Aspect = Aspect.AspectFit
            };
            image.SetBinding(Image.SourceProperty, "ImagePath");
            Grid.SetColumn(image, 1);
            imageGrid.Children.Add(image);

            var imageCard = CreateCard();
            imageCard.WidthRequest = 300;
            imageCard.SetBinding(VisualElement.BackgroundProperty, "ImagePath");
            imageCard.Content = new StackLayout
            {
                Margin = new Thickness(16),
                Children = { imageLabel, imageGrid }
            };
            mainStack.Children.Add(imageCard);

            // Buttons
            var cancelButton = new Button
            {
                Text = "Cancel",
                TextColor = (Color)FindResource("iOSPink"),
                BackgroundColor = Color.Transparent,
                BorderWidth = 1,
                BorderColor = Color.FromRgb(200, 165, 215),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");

            var saveButton = new Button
            {
                Text = "Save",
                TextColor = Color.White,
                BackgroundColor = (Color)FindResource("iOSPink"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            saveButton.SetBinding(Button.CommandProperty, "SaveCommand");

            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(16, 16, 16, 64),
                Children = { cancelButton, saveButton }
            });

            bottomSheet.SetValue(BottomSheet.ContentMainPageProperty, new ScrollView { Content = mainStack });

            // Stock image search
            var sheetStack = new StackLayout { VerticalOptions = LayoutOptions.StartAndExpand };

            sheetStack.Children.Add(new Label
            {
                Text = "Search stock image",
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)FindResource("iOSPink"),
                FontSize = 18,
                HorizontalTextAlignment = TextAlignment.Center
            });

            var searchField = new Editor
            {
                Margin = new Thickness(16),
                BackgroundColor = Color.Transparent,
                Placeholder = "Type here to search image",
                PlaceholderColor = Color.Gray,
                AutoSize = EditorAutoSizeOption.TextChanges,
                FontSize = MediumSize(typeof(Editor))
            };
            searchField.SetBinding(Editor.TextProperty, new Binding("ImgSearch", BindingMode.TwoWay));

            var searchCard = CreateCard();
            searchCard.HeightRequest = 100;
            searchCard.Content = searchField;
            sheetStack.Children.Add(searchCard);

            var busyIndicator = new ActivityIndicator { IsRunning = true };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            sheetStack.Children.Add(busyIndicator);

            var items = new CollectionView
            {
                Margin = new Thickness(16, 16, 16, 128),
                ItemsLayout = new GridItemsLayout(3, ItemsLayoutOrientation.Vertical),
                SelectionMode = SelectionMode.None,
                ItemTemplate = new DataTemplate(LoadPhotoTemplate)
            };
            items.SetBinding(ItemsView.ItemsSourceProperty, "Photos");
            sheetStack.Children.Add(items);

            bottomSheet.SetValue(BottomSheet.ContentBottomSheetProperty, sheetStack);

            CustomBottomSheet = bottomSheet;
            SearchField = searchField;
            Items = items;

            Content = bottomSheet;
        }

        private MaterialFrame CreateCard()
        {
            var card = new MaterialFrame
            {
                Padding = new Thickness(0),
                IsClippedToBounds = true,
                Elevation = 16,
                LightThemeBackgroundColor = Color.FromRgb(241, 241, 241),
                CornerRadius = 16f,
                Margin = new Thickness(8)
            };
            // Acrylic is used in the light theme and Dark in the dark theme.
            card.SetOnAppTheme(MaterialFrame.MaterialThemeProperty, MaterialFrame.Theme.Acrylic, MaterialFrame.Theme.Dark);
            return card;
        }

        /// <summary>
        /// Checks the view's own dictionary first, then falls back to the application's; a key
        /// missing from both makes the indexer throw.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private static double MediumSize(Type elementType)
        {
            return Device.GetNamedSize(NamedSize.Medium, elementType);
        }

        /// <summary>
        /// Returns default(T) on any platform other than iOS or Android, e.g. PlatformValue(false,
        /// true) yields false there, hiding both colour controls.
        /// </summary>
        private static T PlatformValue<T>(T iOS, T android)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return iOS;
                case Device.Android:
                    return android;
                default:
                    return default(T);
            }
        }
    }
}
