// Stand-in for Xamarin.Forms, which NuGet does not serve here: the element tree and the views the app builds.
// No layout and no drawing: stubs/host prints the tree as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Xamarin.Forms;

/// <summary>
/// Mirrors the Xamarin.Forms element tree. Adding a view to a layout's Children, a Content or a
/// Header makes it a logical child. That sets its Parent, passes the binding context down and
/// re-applies ancestor bindings through the subtree. Item lists are rebuilt whole from their source
/// and template, and each item becomes the binding context of its view.
/// </summary>
public enum FontAttributes { None, Bold }
public enum TextType { Text, Html }
public enum LineBreakMode { WordWrap, NoWrap }
public enum StackOrientation { Vertical, Horizontal }
public enum Aspect { AspectFit }
public enum SelectionMode { None }
public enum ItemsLayoutOrientation { Vertical }
public enum GridUnitType { Absolute, Star, Auto }
public enum LayoutOptions { Start, Center, End }

// Sizes and colours are kept by no one: nothing is laid out or drawn here.
public struct Color
{
    public Color(double r, double g, double b, double a) { }

    public static readonly Color White, LightGray, DarkGray;
}

public struct Thickness
{
    public Thickness(double uniformSize) { }

    public Thickness(double left, double top, double right, double bottom) { }
}

public struct GridLength
{
    public GridLength(double value, GridUnitType type) { }

    public static GridLength Auto => default;
}

public class RowDefinition { public GridLength Height { get; set; } }
public class ColumnDefinition { public GridLength Width { get; set; } }

public interface IValueConverter
{
    object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
}

public class Element : BindableObject
{
    readonly List<Element> logicalChildren = new List<Element>();
    Element parent;

    public string StyleId { get; set; }
    public IReadOnlyList<Element> LogicalChildren => logicalChildren;

    public Element Parent
    {
        get => parent;
        set
        {
            parent = value;
            InheritBindingContext(value?.BindingContext);
            RefreshBindings();
        }
    }

    // Ancestor bindings find their source again once the element stands somewhere else in the tree.
    void RefreshBindings()
    {
        ApplyAncestorBindings();
        foreach (var child in logicalChildren)
            child.RefreshBindings();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        foreach (var child in logicalChildren)
            child.InheritBindingContext(BindingContext);
    }

    internal void AddLogicalChild(Element child)
    {
        logicalChildren.Add(child);
        child.Parent = this;
    }

    internal void RemoveLogicalChild(Element child)
    {
        if (child != null && logicalChildren.Remove(child))
            child.Parent = null;
    }

    internal void SetContent<T>(ref T field, T value) where T : Element
    {
        RemoveLogicalChild(field);
        field = value;
        if (value != null)
            AddLogicalChild(value);
    }

    // Looks the key up in the application's resources when it is set.
    public void SetDynamicResource(BindableProperty property, string key)
    {
        // Unlike Xamarin.Forms, only the application's resources are searched, not the element's
        // or its ancestors'. A missing key leaves the property as it was, and later changes to the
        // resource never reach the property.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
            SetValue(property, value);
    }
}

public sealed class ElementCollection<T> : Collection<T> where T : Element
{
    readonly Element owner;

    internal ElementCollection(Element owner) => this.owner = owner;

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        owner.AddLogicalChild(item);
    }

    protected override void RemoveItem(int index)
    {
        owner.RemoveLogicalChild(this[index]);
        base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
        foreach (var item in this)
            owner.RemoveLogicalChild(item);
        base.ClearItems();
    }
}

public class ResourceDictionary : Dictionary<string, object> { }

public class Setter
{
    public BindableProperty Property { get; set; }
    public object Value { get; set; }
}

public class Style
{
    public Style(Type targetType) => TargetType = targetType;

    public Type TargetType { get; }
    public IList<Setter> Setters { get; } = new List<Setter>();
}

public class VisualElement : Element
{
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
    public static readonly BindableProperty StyleProperty = BindableProperty.Create("Style", typeof(Style), typeof(VisualElement),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            // A new style, or null, does not take back the values the previous style's setters
            // gave, whereas Xamarin.Forms removes them when the style changes.
            foreach (var setter in ((Style)newValue)?.Setters ?? Enumerable.Empty<Setter>())
                bindable.SetValue(setter.Property, setter.Value);
        });

    public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
    public Color BackgroundColor { get; set; }
    public double HeightRequest { get; set; }
    public double WidthRequest { get; set; }
}

public class View : VisualElement
{
    public View() => GestureRecognizers = new ElementCollection<GestureRecognizer>(this);

    public LayoutOptions HorizontalOptions { get; set; }
    public LayoutOptions VerticalOptions { get; set; }
    public IList<GestureRecognizer> GestureRecognizers { get; }
}

public class GestureRecognizer : Element { }

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer));

    public ICommand Command => (ICommand)GetValue(CommandProperty);
    public object CommandParameter => GetValue(CommandParameterProperty);
    public int NumberOfTapsRequired { get; set; } = 1;
}

public abstract class Layout : View
{
    protected Layout() => Children = new ElementCollection<View>(this);

    public Thickness Padding { get; set; }
    public IList<View> Children { get; }
}

public class StackLayout : Layout
{
    public double Spacing { get; set; } = 6d;
    public StackOrientation Orientation { get; set; }
}

public class Grid : Layout
{
    public static readonly BindableProperty RowProperty = BindableProperty.Create("Row", typeof(int), typeof(Grid));
    public static readonly BindableProperty ColumnProperty = BindableProperty.Create("Column", typeof(int), typeof(Grid));
    public static readonly BindableProperty RowSpanProperty = BindableProperty.Create("RowSpan", typeof(int), typeof(Grid), 1);

    public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

    public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
    public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
    public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
    public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
}

public class Label : View
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label));
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Label), 14d);
    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Label));

    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
    public TextType TextType { get; set; }
    public LineBreakMode LineBreakMode { get; set; }
    public Thickness Padding { get; set; }
}

public class Image : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(Image));

    public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    public Aspect Aspect { get; set; }
}

// An image by its address or by its embedded resource name: nothing is downloaded or decoded.
public class ImageSource
{
    readonly string description;

    ImageSource(string description) => this.description = description;

    public static ImageSource FromUri(Uri uri) => new ImageSource(uri.AbsoluteUri);

    public static ImageSource FromResource(string resource, Assembly sourceAssembly)
        => new ImageSource(sourceAssembly.GetManifestResourceInfo(resource) != null ? resource : resource + " (no such resource)");

    /// <summary>
    /// A string that is not an absolute URI, such as a plain file name, makes new Uri throw here,
    /// where Xamarin.Forms turns it into a file image source.
    /// </summary>
    public static implicit operator ImageSource(string source) => FromUri(new Uri(source));

    public override string ToString() => description;
}

public class Button : View
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Button));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(Button));

    public string Text { get; set; }
    public ICommand Command => (ICommand)GetValue(CommandProperty);
    public object CommandParameter => GetValue(CommandParameterProperty);
}

public class ScrollView : View
{
    View content;

    public View Content { get => content; set => SetContent(ref content, value); }
}

public class RefreshView : View
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RefreshView));
    public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(RefreshView),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var command = ((RefreshView)bindable).Command;
            if ((bool)newValue && command?.CanExecute(null) == true)
                command.Execute(null);
        });
    View content;

    public ICommand Command => (ICommand)GetValue(CommandProperty);
    public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
    public View Content { get => content; set => SetContent(ref content, value); }
}

public class DataTemplate : Internals.IDataTemplate
{
    public DataTemplate() { }

    public DataTemplate(Func<object> loadTemplate) => LoadTemplate = loadTemplate;

    public DataTemplate(Type type) : this(() => Activator.CreateInstance(type)) { }

    public Func<object> LoadTemplate { get; set; }

    public object CreateContent() => LoadTemplate();

    // One view for one item: the item is its binding context.
    internal View CreateView(object item)
    {
        var view = (View)CreateContent();
        view.BindingContext = item;
        return view;
    }
}

public static class BindableLayout
{
    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(BindableLayout));
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(BindableLayout),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var layout = (Layout)bindable;
            layout.Children.Clear();
            // Unlike Xamarin.Forms, the children are made only when ItemsSource is assigned. Later
            // changes to the collection, or a template set afterwards, are not picked up. With no
            // template, CreateView is called on null and throws, instead of each item showing as a
            // label of its text.
            var template = (DataTemplate)layout.GetValue(ItemTemplateProperty);
            foreach (var item in (IEnumerable)newValue ?? Enumerable.Empty<object>())
                layout.Children.Add(template.CreateView(item));
        });

    public static void SetItemTemplate(BindableObject bindable, DataTemplate value) => bindable.SetValue(ItemTemplateProperty, value);
}

public class ItemsView : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var itemsView = (ItemsView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= itemsView.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += itemsView.OnCollectionChanged;
            itemsView.MakeItemViews();
        });
    readonly List<View> itemViews = new List<View>();
    DataTemplate itemTemplate;

    public IEnumerable ItemsSource => (IEnumerable)GetValue(ItemsSourceProperty);
    public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; MakeItemViews(); } }

    void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MakeItemViews();

    void MakeItemViews()
    {
        itemViews.ForEach(RemoveLogicalChild);
        itemViews.Clear();
        if (ItemsSource != null && itemTemplate != null)
            itemViews.AddRange(ItemsSource.Cast<object>().Select(itemTemplate.CreateView));
        itemViews.ForEach(AddLogicalChild);
    }
}

public class LinearItemsLayout
{
    public LinearItemsLayout(ItemsLayoutOrientation orientation) => Orientation = orientation;

    public ItemsLayoutOrientation Orientation { get; }
    public double ItemSpacing { get; set; }
}

public class CollectionView : ItemsView
{
    View header;

    public SelectionMode SelectionMode { get; set; }
    public View Header { get => header; set => SetContent(ref header, value); }
    public LinearItemsLayout ItemsLayout { get; set; }
}

public class CarouselView : ItemsView
{
    public IndicatorView IndicatorView { get; set; }
}

public class IndicatorView : View
{
    public Color IndicatorColor { get; set; }
    public Color SelectedIndicatorColor { get; set; }
}
