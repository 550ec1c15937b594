// Stand-in for Xamarin.Forms, which NuGet does not serve here: application, pages, Shell navigation, services and commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms;

public enum NamedSize { Subtitle }

public static class Device
{
    // The phone's font size for a named size; there is one device here.
    public static double GetNamedSize(NamedSize size, Type targetElementType) => 20d;
}

public class Application : Element
{
    public Application() => Current = this;

    public static Application Current { get; set; }
    public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
    public Page MainPage { get; set; }
}

public class Page : VisualElement
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));

    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    protected virtual void OnAppearing() { }

    // What the platform calls when the page comes on screen.
    public virtual void SendAppearing() => OnAppearing();
}

public class ContentPage : Page
{
    View content;

    public View Content { get => content; set => SetContent(ref content, value); }
}

public class BackButtonBehavior
{
    public bool IsVisible { get; set; } = true;
    public ICommand Command { get; set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class QueryPropertyAttribute : Attribute
{
    public QueryPropertyAttribute(string name, string queryId)
    {
        Name = name;
        QueryId = queryId;
    }

    public string Name { get; }
    public string QueryId { get; }
}

public class ShellContent
{
    Page page;

    public string Route { get; set; }
    public DataTemplate ContentTemplate { get; set; }
    internal Page Page => page ?? (page = (Page)ContentTemplate.CreateContent());
}

public static class Routing
{
    static readonly Dictionary<string, Type> routes = new Dictionary<string, Type>();

    public static void RegisterRoute(string route, Type type) => routes[route] = type;

    internal static Page CreatePage(string route) => (Page)Activator.CreateInstance(routes[route]);
}

public class Shell : Page
{
    public static readonly BindableProperty BackButtonBehaviorProperty = BindableProperty.Create("BackButtonBehavior", typeof(BackButtonBehavior), typeof(Shell));
    readonly List<Page> stack = new List<Page>();

    public static Shell Current => Application.Current?.MainPage as Shell;
    public IList<ShellContent> Items { get; } = new List<ShellContent>();
    public Page CurrentPage => stack.LastOrDefault();

    public static void SetBackButtonBehavior(BindableObject obj, BackButtonBehavior behavior) => obj.SetValue(BackButtonBehaviorProperty, behavior);

    public override void SendAppearing()
    {
        if (stack.Count == 0)
            stack.Add(Items[0].Page);
        CurrentPage.SendAppearing();
    }

    // "//Root" starts again from a root route, "Route" pushes a registered page, ".." pops; "?Name=value" sets query properties.
    public Task GoToAsync(string state)
    {
        var shown = CurrentPage;
        var parts = state.Split('?');
        var path = parts[0];
        if (path.StartsWith("//"))
            stack.Clear();
        foreach (var route in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (route != "..")
                stack.Add(stack.Count == 0 ? Items.First(item => item.Route == route).Page : Routing.CreatePage(route));
            else if (stack.Count > 1)
                stack.RemoveAt(stack.Count - 1);
        }
        if (parts.Length > 1)
            ApplyQuery(CurrentPage, parts[1]);
        if (CurrentPage != shown)
            CurrentPage.SendAppearing();
        // Navigation finishes synchronously and returns a completed task; in Xamarin.Forms,
        // GoToAsync can complete later, after the page transition.
        return Task.CompletedTask;
    }

    public bool SendBackButtonPressed()
    {
        var command = ((BackButtonBehavior)CurrentPage.GetValue(BackButtonBehaviorProperty))?.Command;
        if (command != null)
            command.Execute(null);
        else if (stack.Count > 1)
            GoToAsync("..");
        else
            return false;
        return true;
    }

    static void ApplyQuery(Page page, string query)
    {
        foreach (var pair in query.Split('&').Select(p => p.Split('=')))
            foreach (var target in new[] { page, page.BindingContext }.Where(t => t != null))
                foreach (var attribute in target.GetType().GetCustomAttributes<QueryPropertyAttribute>().Where(a => a.QueryId == pair[0]))
                    target.GetType().GetProperty(attribute.Name).SetValue(target, Uri.UnescapeDataString(pair[1]));
    }
}

public static class DependencyService
{
    static readonly List<Type> types = new List<Type>();
    static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

    public static void Register<T>() where T : class
    {
        if (!types.Contains(typeof(T)))
            types.Add(typeof(T));
    }

    // One shared instance of the first registered type that is a T.
    public static T Get<T>() where T : class
    {
        var type = types.FirstOrDefault(typeof(T).IsAssignableFrom);
        if (type == null)
            return null;
        if (!instances.TryGetValue(type, out var instance))
            instances[type] = instance = Activator.CreateInstance(type);
        return (T)instance;
    }
}

public class Command : ICommand
{
    readonly Action<object> execute;

    public Command(Action execute) : this(parameter => execute()) { }

    public Command(Action<object> execute) => this.execute = execute;

    public event EventHandler CanExecuteChanged { add { } remove { } }

    /// <summary>
    /// CanExecute is always true here and CanExecuteChanged keeps no handlers. The Xamarin.Forms
    /// Command can take a canExecute function and raises that event from ChangeCanExecute.
    /// </summary>
    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute(parameter);
}

public sealed class Command<T> : Command
{
    public Command(Action<T> execute) : base(parameter => execute((T)parameter)) { }
}

public static class NameScopeExtensions
{
    public static T FindByName<T>(this Element element, string name)
        => (T)((Internals.NameScope)Internals.NameScope.GetNameScope(element))?.FindByName(name);
}
