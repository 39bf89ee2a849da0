// Stand-in for the Plugin.SharedTransitions package (not served): a plain Shell plus the
// transition properties the XAML sets; the transitions themselves are renderer work.
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    /// <summary>
    /// Navigation here is plain Shell navigation. No shared-element animation runs, and the
    /// attached properties are only stored.
    /// </summary>
    public class SharedTransitionShell : Shell
    {
        public static readonly BindableProperty TransitionSelectedGroupProperty =
            BindableProperty.CreateAttached("TransitionSelectedGroup", typeof(string), typeof(SharedTransitionShell), null);

        public static string GetTransitionSelectedGroup(BindableObject page) => (string)page.GetValue(TransitionSelectedGroupProperty);
        public static void SetTransitionSelectedGroup(BindableObject page, string value) => page.SetValue(TransitionSelectedGroupProperty, value);
    }

    public static class Transition
    {
        public static readonly BindableProperty NameProperty =
            BindableProperty.CreateAttached("Name", typeof(string), typeof(Transition), null);

        public static readonly BindableProperty GroupProperty =
            BindableProperty.CreateAttached("Group", typeof(string), typeof(Transition), null);

        public static string GetName(BindableObject view) => (string)view.GetValue(NameProperty);
        public static void SetName(BindableObject view, string value) => view.SetValue(NameProperty, value);

        public static string GetGroup(BindableObject view) => (string)view.GetValue(GroupProperty);
        public static void SetGroup(BindableObject view, string value) => view.SetValue(GroupProperty, value);
    }
}
