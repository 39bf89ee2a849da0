// The phone: what an Android head does for the app (platform services, dialogs answered from
// standard input, the home-screen widget, Mixpanel), and the start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CountDown;
using CountDown.Models;
using CountDown.Services;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public static class Phone
    {
        public const double ScreenWidth = 411;
        public const double ScreenHeight = 823;

        internal static readonly MainThread MainThread = new MainThread();
        static bool initialized;
        static Page shown;

        public static void Init()
        {
            if (initialized)
                return;
            initialized = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new ScreenInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IUpdateWidget, Widget>();
            DependencyService.Register<IMixpanelService, Mixpanel>();
            // A real Android head shows a dialog here. This stub prints the alert and reads the
            // answer from standard input instead. Only a line equal to Accept accepts, so an alert
            // without an Accept button always gives false.
            MessagingCenter.Subscribe<Page, AlertArguments>(MainThread, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"Alert: {alert.Title} {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
                alert.SetResult(alert.Accept != null && Console.In.ReadLine() == alert.Accept);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(MainThread, Page.ActionSheetSignalName, (page, sheet) =>
            {
                Console.WriteLine($"Action sheet: {sheet.Title} {string.Join(" ", sheet.Buttons.Select(b => $"[{b}]"))} [{sheet.Cancel}]");
                // A line that matches no button, end of input included, picks Cancel rather than a
                // tapped button.
                var choice = Console.In.ReadLine();
                sheet.SetResult(sheet.Buttons.Contains(choice) ? choice : sheet.Cancel);
            });
        }

        // Starts the app as the head does, shows its main page and runs until it is idle.
        public static App Start()
        {
            Init();
            App app = null;
            Run(() =>
            {
                app = new App();
                Application.Current = app;
                app.SendStart();
                shown = null;
            });
            return app;
        }

        public static void Run(Action action) => MainThread.Run(action, Show);

        // The page on top: the last modal page, else the shell's current page.
        public static Page Shown => shown;

        // Shows the page on top when it changed, as the head does after a navigation.
        static bool Show()
        {
            var shell = Shell.Current;
            var top = shell.Navigation.ModalStack.LastOrDefault() ?? shell.CurrentPage;
            if (top == shown)
                return false;
            shown?.SendDisappearing();
            shown = top;
            Enable(shell);
            Enable(top);
            // Every page is laid out at the fixed 411 by 823 size here, rather than at the size of
            // the device's window.
            top.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
            top.SendAppearing();
            return true;
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }

        // Prints what the shown page displays: its texts, and the rows of its lists.
        public static void Print(TextWriter writer)
        {
            Print(shown, writer);
        }

        static void Print(Element element, TextWriter writer)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    writer.WriteLine(label.Text);
                    break;
                case Button button:
                    writer.WriteLine($"[{button.Text}]");
                    break;
                case InputView input:
                    writer.WriteLine($"{input.Placeholder}: {(input as Entry)?.Text ?? (input as Editor)?.Text}");
                    break;
                case CarouselView carousel:
                    PrintRow(carousel, carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position), writer);
                    return;
                case ItemsView items:
                    var rows = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    if (rows.Count == 0 && items.EmptyView is string empty)
                        writer.WriteLine(empty);
                    foreach (var row in rows)
                        PrintRow(items, row, writer);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Print(child, writer);
        }

        static void PrintRow(ItemsView items, object row, TextWriter writer)
        {
            if (row == null)
                return;
            var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(row, items) : items.ItemTemplate;
            var view = (View)template.CreateContent();
            view.BindingContext = row;
            Print(view, writer);
            writer.WriteLine("--");
        }
    }

    // The home-screen widget: keeps the list it is sent in phone storage.
    class Widget : IUpdateWidget
    {
        public void UpdateWidgetData(string json, List<Item> items)
        {
            var storage = Environment.GetEnvironmentVariable("PHONE_STORAGE");
            File.WriteAllText(Path.Combine(storage, "widget.json"), json);
            // An item without a picture keeps the one-byte ImgByte it was made with.
            File.WriteAllText(Path.Combine(storage, "widget-images.json"),
                JsonConvert.SerializeObject(items.Where(i => i.ImgByte.Length > 1).ToDictionary(i => i.Id, i => i.ImgByte)));
        }
    }

    class Mixpanel : IMixpanelService
    {
        public void Track(string eventName, Dictionary<string, string> properties = null)
        {
            Console.WriteLine($"Mixpanel: {eventName} {JsonConvert.SerializeObject(properties)}");
        }
    }
}
