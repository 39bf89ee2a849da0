// Stand-in for the Sharpnado.Shadows package (not served): a plain ContentView holding its
// shades and corner radius (also attachable to other views); drawing shadows is renderer work.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Sharpnado.Shades
{
    public class Shadows : ContentView
    {
        public static readonly BindableProperty ShadesProperty =
            BindableProperty.CreateAttached("Shades", typeof(IEnumerable<Shade>), typeof(Shadows), Enumerable.Empty<Shade>());

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(int), typeof(Shadows), 0);

        public IEnumerable<Shade> Shades
        {
            get => GetShades(this);
            set => SetShades(this, value);
        }

        public int CornerRadius
        {
            get => GetCornerRadius(this);
            set => SetCornerRadius(this, value);
        }

        public static IEnumerable<Shade> GetShades(BindableObject view) => (IEnumerable<Shade>)view.GetValue(ShadesProperty);
        public static void SetShades(BindableObject view, IEnumerable<Shade> value) => view.SetValue(ShadesProperty, value);

        public static int GetCornerRadius(BindableObject view) => (int)view.GetValue(CornerRadiusProperty);
        public static void SetCornerRadius(BindableObject view, int value) => view.SetValue(CornerRadiusProperty, value);
    }

    /// <summary>
    /// Unlike the package's Shade, which also carries a BlurRadius, this stub holds only offset,
    /// opacity and colour.
    /// </summary>
    public class Shade : BindableObject
    {
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(Point), typeof(Shade));
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(Shade));
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(Shade));

        public Point Offset
        {
            get => (Point)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }
}
