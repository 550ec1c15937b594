// Stand-in for Xamarin.Essentials, which NuGet does not serve here: the phone's launcher writes the address it opens.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials;

public static class Launcher
{
    public static Task OpenAsync(string uri)
    {
        Console.WriteLine("Launcher opens " + uri);
        return Task.CompletedTask;
    }
}
