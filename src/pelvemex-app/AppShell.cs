/*
 * Makes BrandsPage the shell's single root item and registers BrandDetailPage as a named route, so
 * it can be pushed by name with query values.
 */
using lorrifen.Views;
using Xamarin.Forms;

namespace lorrifen
{
    public class AppShell : Shell
    {
        public AppShell()
        {
            Items.Add(new ShellContent { Route = nameof(BrandsPage), ContentTemplate = new DataTemplate(typeof(BrandsPage)) });
            Routing.RegisterRoute(nameof(BrandDetailPage), typeof(BrandDetailPage));
        }
    }
}
