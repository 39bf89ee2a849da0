// Stand-in for the Sharpnado.Shadows package's markup extensions (not served): XAML shorthands
// that give the shades a Shadows view takes.
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sharpnado.Shades
{
    public class SingleShadeExtension : IMarkupExtension<IEnumerable<Shade>>
    {
        public Point Offset { get; set; }
        public double Opacity { get; set; }
        public Color Color { get; set; }

        public IEnumerable<Shade> ProvideValue(IServiceProvider serviceProvider) =>
            new[] { new Shade { Offset = Offset, Opacity = Opacity, Color = Color } };

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    // A light shade up and left, a dark one down and right.
    public class NeumorphismShadesExtension : IMarkupExtension<IEnumerable<Shade>>
    {
        public IEnumerable<Shade> ProvideValue(IServiceProvider serviceProvider) => new[]
        {
            new Shade { Offset = new Point(-10, -10), Opacity = 1, Color = Color.White },
            new Shade { Offset = new Point(10, 10), Opacity = 0.3, Color = Color.Black },
        };

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
