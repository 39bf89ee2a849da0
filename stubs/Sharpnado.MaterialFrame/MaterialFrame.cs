// Stand-in for the Sharpnado.MaterialFrame package (not served): a plain Frame holding the
// material settings the app sets; acrylic and blur are renderer work.
using Xamarin.Forms;

namespace Sharpnado.MaterialFrame
{
    /// <summary>
    /// The settings are only stored here. The frame draws as a plain Frame, with none of the
    /// acrylic, blur or elevation shadow that the package's renderers draw.
    /// </summary>
    public class MaterialFrame : Frame
    {
        public enum Theme { Acrylic, AcrylicBlur, Dark }

        public enum BlurStyle { Light, Dark }

        public static readonly BindableProperty MaterialThemeProperty =
            BindableProperty.Create(nameof(MaterialTheme), typeof(Theme), typeof(MaterialFrame), Theme.Acrylic);

        public static readonly BindableProperty LightThemeBackgroundColorProperty =
            BindableProperty.Create(nameof(LightThemeBackgroundColor), typeof(Color), typeof(MaterialFrame), Color.White);

        public static readonly BindableProperty ElevationProperty =
            BindableProperty.Create(nameof(Elevation), typeof(int), typeof(MaterialFrame), 0);

        public static readonly BindableProperty MaterialBlurStyleProperty =
            BindableProperty.Create(nameof(MaterialBlurStyle), typeof(BlurStyle), typeof(MaterialFrame), BlurStyle.Light);

        public Theme MaterialTheme
        {
            get => (Theme)GetValue(MaterialThemeProperty);
            set => SetValue(MaterialThemeProperty, value);
        }

        public Color LightThemeBackgroundColor
        {
            get => (Color)GetValue(LightThemeBackgroundColorProperty);
            set => SetValue(LightThemeBackgroundColorProperty, value);
        }

        public int Elevation
        {
            get => (int)GetValue(ElevationProperty);
            set => SetValue(ElevationProperty, value);
        }

        public BlurStyle MaterialBlurStyle
        {
            get => (BlurStyle)GetValue(MaterialBlurStyleProperty);
            set => SetValue(MaterialBlurStyleProperty, value);
        }
    }
}
