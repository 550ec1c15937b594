// Stand-in for Xamarin.Forms, which NuGet does not serve here: bindable properties and bindings, the members the app calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms;

public enum BindingMode { Default, OneWay, TwoWay }

public sealed class BindableProperty
{
    public string PropertyName { get; private set; }
    public Type ReturnType { get; private set; }
    public object DefaultValue { get; private set; }
    internal BindingMode DefaultBindingMode;
    internal Action<BindableObject, object, object> Changed;

    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
        BindingMode defaultBindingMode = BindingMode.OneWay, Action<BindableObject, object, object> propertyChanged = null)
        => new BindableProperty
        {
            PropertyName = propertyName,
            ReturnType = returnType,
            DefaultValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null),
            DefaultBindingMode = defaultBindingMode,
            Changed = propertyChanged
        };
}

public class BindableObject : INotifyPropertyChanged
{
    public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject),
        propertyChanged: (bindable, oldValue, newValue) => bindable.OnBindingContextChanged());
    readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
    readonly Dictionary<BindableProperty, BindingExpression> bindings = new Dictionary<BindableProperty, BindingExpression>();
    bool contextIsSet;

    public event PropertyChangedEventHandler PropertyChanged;

    public object BindingContext { get => GetValue(BindingContextProperty); set => SetValue(BindingContextProperty, value); }

    public object GetValue(BindableProperty property) => values.TryGetValue(property, out var value) ? value : property.DefaultValue;

    public void SetValue(BindableProperty property, object value)
    {
        contextIsSet |= property == BindingContextProperty;
        if (SetValueCore(property, value) && bindings.TryGetValue(property, out var binding))
            binding.WriteBack(value);
    }

    public void SetBinding(BindableProperty property, string path) => SetBinding(property, new Binding(path));

    public void SetBinding(BindableProperty property, Binding binding)
    {
        contextIsSet |= property == BindingContextProperty;
        if (bindings.TryGetValue(property, out var old))
            old.Detach();
        (bindings[property] = new BindingExpression(this, property, binding)).Apply();
    }

    internal bool SetValueCore(BindableProperty property, object value)
    {
        var oldValue = GetValue(property);
        if (Equals(oldValue, value))
            return false;
        values[property] = value;
        property.Changed?.Invoke(this, oldValue, value);
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.PropertyName));
        return true;
    }

    // An element takes its parent's binding context unless it has one of its own.
    internal void InheritBindingContext(object context)
    {
        if (!contextIsSet)
            SetValueCore(BindingContextProperty, context);
    }

    internal void ApplyAncestorBindings()
    {
        foreach (var binding in bindings.Values.Where(b => b.FindsAncestor).ToList())
            binding.Apply();
    }

    protected virtual void OnBindingContextChanged()
    {
        foreach (var binding in bindings.Values.Where(b => b.Property != BindingContextProperty).ToList())
            binding.Apply();
    }
}

public sealed class Binding
{
    /// <summary>
    /// This Binding has no Converter or ConverterParameter, unlike the Xamarin.Forms Binding.
    /// Values pass only through StringFormat and the type conversion in BindingExpression.
    /// </summary>
    public Binding(string path, BindingMode mode = BindingMode.Default, string stringFormat = null, object source = null)
    {
        Path = path;
        Mode = mode;
        StringFormat = stringFormat;
        Source = source;
    }

    public string Path { get; }
    public BindingMode Mode { get; }
    public string StringFormat { get; }
    public object Source { get; }
}

public enum RelativeBindingSourceMode { FindAncestorBindingContext }

public sealed class RelativeBindingSource
{
    /// <summary>
    /// The mode argument is ignored and there is no ancestor level: Find takes the nearest parent
    /// whose binding context is an AncestorType. Xamarin.Forms does the same at its default level
    /// of 1.
    /// </summary>
    public RelativeBindingSource(RelativeBindingSourceMode mode, Type ancestorType) => AncestorType = ancestorType;

    public Type AncestorType { get; }

    internal object Find(BindableObject target)
    {
        for (var element = (target as Element)?.Parent; element != null; element = element.Parent)
            if (AncestorType.IsInstanceOfType(element.BindingContext))
                return element.BindingContext;
        return null;
    }
}

// A binding applied to one target: follows its path from the source and listens to every object on it.
sealed class BindingExpression
{
    readonly BindableObject target;
    readonly Binding binding;
    readonly string[] parts;
    readonly List<INotifyPropertyChanged> observed = new List<INotifyPropertyChanged>();
    object leaf;
    PropertyInfo leafProperty;

    internal BindingExpression(BindableObject target, BindableProperty property, Binding binding)
    {
        this.target = target;
        this.binding = binding;
        Property = property;
        parts = binding.Path.Split('.').Where(part => part.Length > 0).ToArray();
    }

    internal BindableProperty Property { get; }
    internal bool FindsAncestor => binding.Source is RelativeBindingSource;

    internal void Detach()
    {
        foreach (var source in observed)
            source.PropertyChanged -= OnSourceChanged;
        observed.Clear();
        leafProperty = null;
    }

    internal void Apply()
    {
        Detach();
        var value = binding.Source is RelativeBindingSource relative ? relative.Find(target) : binding.Source ?? target.BindingContext;
        foreach (var part in parts)
        {
            if (value == null)
                break;
            if (value is INotifyPropertyChanged source)
            {
                source.PropertyChanged += OnSourceChanged;
                observed.Add(source);
            }
            leaf = value;
            leafProperty = value.GetType().GetProperty(part);
            value = leafProperty?.GetValue(value);
        }
        if (binding.StringFormat != null)
            value = string.Format(binding.StringFormat, value);
        target.SetValueCore(Property, Convert(value, Property.ReturnType) ?? Property.DefaultValue);
    }

    internal void WriteBack(object value)
    {
        var mode = binding.Mode == BindingMode.Default ? Property.DefaultBindingMode : binding.Mode;
        if (mode == BindingMode.TwoWay && leafProperty?.CanWrite == true)
            leafProperty.SetValue(leaf, value);
    }

    void OnSourceChanged(object sender, PropertyChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(e.PropertyName) || parts.Contains(e.PropertyName))
            Apply();
    }

    static object Convert(object value, Type type)
    {
        if (value == null || type.IsInstanceOfType(value))
            return value;
        if (value is string text && type == typeof(ImageSource))
            return (ImageSource)text;
        return type == typeof(string) ? value.ToString() : System.Convert.ChangeType(value, type);
    }
}
