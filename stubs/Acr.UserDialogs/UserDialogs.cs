// Stand-in for the Acr.UserDialogs package (not served): hands dialogs on to Xamarin.Forms' own
// DisplayAlert / DisplayActionSheet on the main page, and runs the chosen option's action.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(AlertConfig config);
        Task<bool> ConfirmAsync(ConfirmConfig config);
        IDisposable ActionSheet(ActionSheetConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new FormsUserDialogs();
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
    }

    public class ActionSheetOption
    {
        /// <summary>
        /// The icon argument is dropped in this stub, while the library's option keeps it and shows
        /// it.
        /// </summary>
        public ActionSheetOption(string text, Action action = null, string icon = null)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; }
        public Action Action { get; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public ActionSheetOption Cancel { get; set; }
        public IList<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();

        public ActionSheetConfig Add(string text, Action action = null, string icon = null)
        {
            Options.Add(new ActionSheetOption(text, action, icon));
            return this;
        }
    }

    class FormsUserDialogs : IUserDialogs
    {
        static Page Page => Application.Current.MainPage;

        public Task AlertAsync(AlertConfig config) =>
            Device.InvokeOnMainThreadAsync(() => Page.DisplayAlert(config.Title, config.Message, config.OkText));

        public Task<bool> ConfirmAsync(ConfirmConfig config) =>
            Device.InvokeOnMainThreadAsync(() => Page.DisplayAlert(config.Title, config.Message, config.OkText, config.CancelText));

        // Returns at once; the chosen option's action runs when the user's choice comes back.
        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var buttons = config.Options.Select(o => o.Text).ToArray();
                var chosen = await Page.DisplayActionSheet(config.Title, config.Cancel?.Text, null, buttons);
                var option = config.Options.FirstOrDefault(o => o.Text == chosen) ?? config.Cancel;
                option?.Action?.Invoke();
            });
            // Disposing this handle does nothing here, whereas the library's handle dismisses the
            // open sheet.
            return new NothingToDispose();
        }

        class NothingToDispose : IDisposable
        {
            public void Dispose() { }
        }
    }
}
