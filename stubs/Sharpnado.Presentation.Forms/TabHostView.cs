// Stand-in for Sharpnado.Presentation.Forms' TabHostView (package not served):
// a row of tabs; tapping one sets SelectedIndex, which marks that tab selected.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.CustomViews.Tabs
{
    public enum TabType
    {
        Fixed,
        Scrollable,
    }

    [ContentProperty(nameof(Tabs))]
    public class TabHostView : Grid
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(TabHostView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((TabHostView)b).MarkSelected());

        /// <summary>
        /// TabType and IsSegmented are only stored. LayOutTabs always gives each tab an equal star
        /// column, so there is no scrolling row or segmented look as the package draws them.
        /// </summary>
        public static readonly BindableProperty TabTypeProperty = BindableProperty.Create(
            nameof(TabType), typeof(TabType), typeof(TabHostView), TabType.Fixed);

        public static readonly BindableProperty IsSegmentedProperty = BindableProperty.Create(
            nameof(IsSegmented), typeof(bool), typeof(TabHostView), false);

        public TabHostView()
        {
            ColumnSpacing = 0;
            Tabs.CollectionChanged += (s, e) =>
            {
                foreach (TabItem tab in e.NewItems ?? new TabItem[0])
                {
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (_, __) => SelectedIndex = Tabs.IndexOf(tab);
                    tab.GestureRecognizers.Add(tap);
                }

                LayOutTabs();
            };
        }

        public ObservableCollection<TabItem> Tabs { get; } = new ObservableCollection<TabItem>();

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public TabType TabType
        {
            get => (TabType)GetValue(TabTypeProperty);
            set => SetValue(TabTypeProperty, value);
        }

        public bool IsSegmented
        {
            get => (bool)GetValue(IsSegmentedProperty);
            set => SetValue(IsSegmentedProperty, value);
        }

        private void LayOutTabs()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            for (int i = 0; i < Tabs.Count; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Children.Add(Tabs[i], i, 0);
            }

            MarkSelected();
        }

        private void MarkSelected()
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                Tabs[i].IsSelected = i == SelectedIndex;
            }
        }
    }
}
