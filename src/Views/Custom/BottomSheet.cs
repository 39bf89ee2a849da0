/*
 * A Grid that stacks a main view and a Frame used as the sheet in the same cell. The Frame is
 * added in the constructor, and main content is inserted at child index 0, so the Frame is drawn
 * on top of it. Change callbacks copy corner radius, background and sheet content onto the Frame.
 * ExpandeButton_Clicked moves the Frame down by a share of the Grid's height and shows it;
 * CollapseButton_Clicked only hides it.
 */
using Xamarin.Forms;

namespace CountDown.Views.Custom
{
    /// <summary>
    /// A page's main content with a sheet that slides up over it: expanded, the sheet's top sits at
    /// PercentageExpandBottomSheet of the height; collapsed, it is hidden.
    /// </summary>
    public class BottomSheet : Grid
    {
        /// <summary>
        /// Each percentage is a double defaulting to 1. It is registered under its field name
        /// without the Property suffix, so "PercentageHeightMainPageProperty" becomes
        /// "PercentageHeightMainPage".
        /// </summary>
        public static readonly BindableProperty PercentageHeightMainPageProperty = Percentage(nameof(PercentageHeightMainPageProperty));
        public static readonly BindableProperty PercentageLockMainPageTranslationProperty = Percentage(nameof(PercentageLockMainPageTranslationProperty));
        public static readonly BindableProperty PercentageHideBottomSheetProperty = Percentage(nameof(PercentageHideBottomSheetProperty));
        public static readonly BindableProperty PercentageExpandBottomSheetProperty = Percentage(nameof(PercentageExpandBottomSheetProperty));
        public static readonly BindableProperty MinPercentageBottomSheetSwipeProperty = Percentage(nameof(MinPercentageBottomSheetSwipeProperty));
        public static readonly BindableProperty MaxPercentageBottomSheetSwipeProperty = Percentage(nameof(MaxPercentageBottomSheetSwipeProperty));

        /// <summary>
        /// The change callback runs only when a value is set, not for the default. Until then the
        /// Frame keeps its own corner radius.
        /// </summary>
        public static readonly BindableProperty CornerRadiusBottomSheetProperty =
            BindableProperty.Create("CornerRadiusBottomSheet", typeof(float), typeof(BottomSheet), 0f,
                propertyChanged: (bindable, oldValue, newValue) => ((BottomSheet)bindable).sheet.CornerRadius = (float)newValue);

        /// <summary>
        /// For the same reason, the Frame shows white only if it is white by its own default or the
        /// colour is set explicitly.
        /// </summary>
        public static readonly BindableProperty BackgroundBottomSheetColorProperty =
            BindableProperty.Create("BackgroundBottomSheetColor", typeof(Color), typeof(BottomSheet), Color.White,
                propertyChanged: (bindable, oldValue, newValue) => ((BottomSheet)bindable).sheet.BackgroundColor = (Color)newValue);

        public static readonly BindableProperty IsSwipeIconVisibleProperty =
            BindableProperty.Create("IsSwipeIconVisible", typeof(bool), typeof(BottomSheet), true);

        public static readonly BindableProperty IsBottomButtonEnableProperty =
            BindableProperty.Create("IsBottomButtonEnable", typeof(bool), typeof(BottomSheet), true);

        /// <summary>
        /// Inserting at index 0 puts the main view first in drawing order, underneath the sheet.
        /// </summary>
        public static readonly BindableProperty ContentMainPageProperty =
            BindableProperty.Create("ContentMainPage", typeof(View), typeof(BottomSheet),
                propertyChanged: (bindable, oldValue, newValue) => ((BottomSheet)bindable).Children.Insert(0, (View)newValue));

        public static readonly BindableProperty ContentBottomSheetProperty =
            BindableProperty.Create("ContentBottomSheet", typeof(View), typeof(BottomSheet),
                propertyChanged: (bindable, oldValue, newValue) => ((BottomSheet)bindable).sheet.Content = (View)newValue);

        /// <summary>
        /// Starts hidden, so the sheet appears only after ExpandeButton_Clicked.
        /// </summary>
        readonly Frame sheet = new Frame { IsVisible = false, Padding = new Thickness(0, 16, 0, 0), HasShadow = true };

        public BottomSheet()
        {
            Children.Add(sheet);
        }

        public void ExpandeButton_Clicked()
        {
            // The Frame fills the Grid, so this offset sets where its top lands. With Height 800
            // and a percentage of 0.4, it moves down 320 units. With the default 1, it moves a
            // full height down, out of view. Before the first layout Height is not yet positive,
            // so the offset is not meaningful.
            sheet.TranslationY = Height * (double)GetValue(PercentageExpandBottomSheetProperty);
            sheet.IsVisible = true;
        }

        public void CollapseButton_Clicked()
        {
            // TranslationY keeps its value here; the next expand sets it again from the current
            // Height.
            sheet.IsVisible = false;
        }

        /// <summary>
        /// Strips the eight characters of "Property" from the end of the field name. This is why
        /// every field passed in must end with that suffix.
        /// </summary>
        static BindableProperty Percentage(string fieldName) =>
            BindableProperty.Create(fieldName.Substring(0, fieldName.Length - "Property".Length), typeof(double), typeof(BottomSheet), 1d);
    }
}
