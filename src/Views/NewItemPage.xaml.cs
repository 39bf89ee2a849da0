/*
 * Shows a new-item page bound to NewItemViewModel; when it appears with an itemId query parameter
 * of "stream", it broadcasts a "stream" message, and on each layout it pads MainTab by the iOS
 * safe-area insets except the bottom.
 */
using CountDown.Models;
using CountDown.ViewModels;
using System;
using TinyMvvm.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CountDown.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItemPage : ShellViewBase<NewItemViewModel>
    {
        public Item Item { get; set; }

        public NewItemPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
			base.OnAppearing();
			
			if (QueryParameters != null)
			{
				var id = QueryParameters["itemId"];
				Console.WriteLine(id);
				if(id == "stream")
				{
					// The page itself is the sender, so only subscribers registered for
					// NewItemPage messages receive it.
					MessagingCenter.Send(this, "stream");
				}
			}
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			var safeInsets = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
			// The bottom inset is dropped so content reaches the screen's bottom edge while top
			// and side insets still apply.
			safeInsets.Bottom = 0;

			MainTab.Padding = safeInsets;
		}
	}
}
