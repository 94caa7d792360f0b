// Stand-in for Xamarin.Forms (not served here): the views, layouts, lists and cells the app builds.
// They keep their values and raise their events; the host (stubs/Host) shows them as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace Xamarin.Forms
{
    public enum TextAlignment { Start, Center, End }
    public enum FontAttributes { None, Bold, Italic }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum StackOrientation { Vertical, Horizontal }
    public enum SeparatorVisibility { Default, None }
    public enum ListViewCachingStrategy { RetainElement, RecycleElement }
    public enum TableIntent { Menu, Settings, Form, Data }
    [Flags] public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = 15 }

    public class VisualElement : Element
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Transparent);

        public Color BackgroundColor { get { return (Color)GetValue(BackgroundColorProperty); } set { SetValue(BackgroundColorProperty, value); } }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public double Scale { get; set; } = 1;
        public double HeightRequest { get; set; } = -1;
        public double WidthRequest { get; set; } = -1;
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public interface IGestureRecognizer { }

    public class TapGestureRecognizer : IGestureRecognizer
    {
        public event EventHandler Tapped;
        /// <summary>Raised by the host when the user taps the view that holds it.</summary>
        public void SendTapped(View sender) { Tapped?.Invoke(sender, EventArgs.Empty); }
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label));

        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public string FontFamily { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ImageSource), typeof(Image));

        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View
    {
        public Color Color { get; set; }
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public string FontFamily { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public event EventHandler Clicked;
        /// <summary>Raised by the host when the user clicks the button.</summary>
        public void SendClicked() { if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty); }
    }

    public class InputView : View
    {
        string text;

        public string Text
        {
            get { return text; }
            set
            {
                var changed = text != value;
                text = value;
                if (changed) TextChanged?.Invoke(this, new TextChangedEventArgs(value));
            }
        }
        public string Placeholder { get; set; }
        public Color PlaceholderColor { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public string FontFamily { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public Keyboard Keyboard { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class Entry : InputView { }
    public class SearchBar : InputView { }

    public class WebView : View
    {
        public string Source { get; set; }
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    public class Layout<T> : Layout where T : View
    {
        public Layout() { Children = new ElementCollection<T>(this); }
        public IList<T> Children { get; protected set; }
        public override IEnumerable<BindableObject> LogicalChildren { get { return Children; } }
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; }
    }

    public class AbsoluteLayout : Layout<View>
    {
        public const double AutoSize = -1;
        /// <summary>
        /// Both are empty here, so layout flags and bounds set by the app are not kept;
        /// Xamarin.Forms stores them as attached properties.
        /// </summary>
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) { }
        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) { }
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.Create("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.Create("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.Create("RowSpan", typeof(int), typeof(Grid), 1);

        public Grid() { base.Children = new GridChildren(this); }

        public new GridChildren Children { get { return (GridChildren)base.Children; } }
        public IList<RowDefinition> RowDefinitions { get; set; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; set; } = new List<ColumnDefinition>();
        public double RowSpacing { get; set; }
        public double ColumnSpacing { get; set; }

        public static void SetRow(BindableObject bindable, int value) { bindable.SetValue(RowProperty, value); }
        public static void SetColumn(BindableObject bindable, int value) { bindable.SetValue(ColumnProperty, value); }

        public class GridChildren : ElementCollection<View>
        {
            public GridChildren(Element owner) : base(owner) { }

            public void Add(View view, int column, int row)
            {
                SetColumn(view, column);
                SetRow(view, row);
                Add(view);
            }
        }
    }

    public class ContentView : Layout
    {
        View content;
        public View Content { get { return content; } set { content = value; Adopt(value); } }
        public override IEnumerable<BindableObject> LogicalChildren { get { return Only(content); } }
    }

    public class Frame : ContentView
    {
        public bool HasShadow { get; set; }
        public Color OutlineColor { get; set; }
    }

    public class ScrollView : ContentView { }

    public abstract class ItemsView : View
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;

        public IEnumerable ItemsSource { get { return itemsSource; } set { itemsSource = value; MakeItems(); } }
        public DataTemplate ItemTemplate { get { return itemTemplate; } set { itemTemplate = value; MakeItems(); } }

        /// <summary>The content made from the template for each item, with the item as binding context.</summary>
        public IList<BindableObject> Items { get; } = new List<BindableObject>();
        public override IEnumerable<BindableObject> LogicalChildren { get { return Items; } }

        /// <summary>
        /// Items are rebuilt only when ItemsSource or ItemTemplate is set, and every item's content
        /// is made at once; unlike Xamarin.Forms, later adds or removes in an ObservableCollection
        /// are not picked up.
        /// </summary>
        protected virtual void MakeItems()
        {
            Items.Clear();
            if (itemsSource == null || itemTemplate == null) return;
            foreach (var item in itemsSource) Items.Add(Make(itemTemplate, item));
        }

        protected BindableObject Make(DataTemplate template, object item)
        {
            var content = (BindableObject)template.CreateContent();
            if (content is Element element) element.Parent = this;
            content.BindingContext = item;
            return content;
        }
    }

    public class CarouselView : ItemsView { }

    public class ListView : ItemsView
    {
        object selectedItem;

        public ListView() { }
        /// <summary>
        /// The caching strategy is ignored here; in Xamarin.Forms it decides whether cells are
        /// reused.
        /// </summary>
        public ListView(ListViewCachingStrategy cachingStrategy) { }

        public bool IsGroupingEnabled { get; set; }
        public BindingBase GroupDisplayBinding { get; set; }
        public DataTemplate GroupHeaderTemplate { get; set; }
        public bool IsPullToRefreshEnabled { get; set; }
        public bool IsRefreshing { get; set; }
        public bool HasUnevenRows { get; set; }
        public int RowHeight { get; set; }
        public SeparatorVisibility SeparatorVisibility { get; set; }
        public Color SeparatorColor { get; set; }

        /// <summary>
        /// The host's pull raises this without setting IsRefreshing; Xamarin.Forms sets
        /// IsRefreshing to true before raising it.
        /// </summary>
        public event EventHandler Refreshing;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value)) return;
                selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
            }
        }

        /// <summary>Raised by the host when the user pulls the list down.</summary>
        public void SendRefreshing() { if (IsPullToRefreshEnabled) Refreshing?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// Group headers come only from GroupHeaderTemplate here; GroupDisplayBinding, which
        /// Xamarin.Forms uses for a text header when no header template is set, is never read.
        /// </summary>
        protected override void MakeItems()
        {
            if (!IsGroupingEnabled) { base.MakeItems(); return; }
            Items.Clear();
            if (ItemsSource == null || ItemTemplate == null) return;
            foreach (IEnumerable group in ItemsSource)
            {
                Items.Add(Make(GroupHeaderTemplate, group));
                foreach (var item in group) Items.Add(Make(ItemTemplate, item));
            }
        }
    }

    public class Cell : Element
    {
        public double Height { get; set; }
        public event EventHandler Tapped;
        /// <summary>Raised by the host when the user taps the cell.</summary>
        public void SendTapped() { Tapped?.Invoke(this, EventArgs.Empty); }
    }

    public class ViewCell : Cell
    {
        View view;
        public View View { get { return view; } set { view = value; Adopt(value); } }
        public override IEnumerable<BindableObject> LogicalChildren { get { return Only(view); } }
    }

    public class TextCell : Cell
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
    }

    public class ImageCell : TextCell
    {
        public ImageSource ImageSource { get; set; }
    }

    public class TableSection : List<Cell>
    {
        public string Title { get; private set; }
        public TableSection(string title) { Title = title; }
    }

    public class TableRoot : List<TableSection> { }

    public class TableView : View
    {
        public TableRoot Root { get; set; }
        public TableIntent Intent { get; set; }
    }
}
