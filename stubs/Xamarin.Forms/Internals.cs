// Stand-in for Xamarin.Forms, which NuGet does not serve here: what the compiled pages call of the XAML machinery.
// There is no XAML parser: the pages are built by their compiled InitializeComponent.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Xamarin.Forms.Internals
{
    /// <summary>
    /// Declares just the XAML hooks that compiled pages call. Name scopes record names in a
    /// dictionary, and the resource loader and XAML loader offer no XAML at run time.
    /// </summary>
    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }

    public interface INameScope
    {
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        static readonly BindableProperty NameScopeProperty = BindableProperty.Create("NameScope", typeof(INameScope), typeof(NameScope));
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public void RegisterName(string name, object scopedElement) => names.Add(name, scopedElement);

        internal object FindByName(string name) => names.TryGetValue(name, out var scopedElement) ? scopedElement : null;

        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);

        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.SetValue(NameScopeProperty, value);
    }

    public static class ResourceLoader
    {
        // No development host (hot reload) hands XAML to the app at run time here.
        public static bool IsEnabled => false;

        public static bool CanProvideContentFor(ResourceLoadingQuery query) => false;

        public class ResourceLoadingQuery
        {
            public AssemblyName AssemblyName { get; set; }
            public string ResourcePath { get; set; }
            public object Instance { get; set; }
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip, Compile }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
    }

    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
            => throw new NotSupportedException("The Xamarin.Forms stand-in has no XAML parser: " + callingType.Name + " is built by its compiled InitializeComponent.");
    }
}

namespace Xamarin.Forms.Xaml.Internals
{
    public static class XamlLoader
    {
        public static Func<Type, string> XamlFileProvider { get; internal set; }
    }

    public class XamlServiceProvider : IServiceProvider
    {
        /// <summary>
        /// Always null, where Xamarin.Forms hands markup extensions the services they ask for.
        /// </summary>
        public object GetService(Type serviceType) => null;
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.Create("UseSafeArea", typeof(bool), typeof(Page));
    }
}
