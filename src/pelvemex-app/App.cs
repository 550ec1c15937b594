/*
 * Builds the application. It registers DbAppClient with the dependency service so view models can
 * fetch it through IDbAppClient. It fills the app-wide resources with a primary colour and four
 * Label styles. It then shows AppShell as the main page.
 */
using lorrifen.Clients;
using Xamarin.Forms;

namespace lorrifen
{
    public class App : Application
    {
        public App()
        {
            // Registered before MainPage is set, so any page AppShell builds that asks
            // DependencyService for IDbAppClient finds this type.
            DependencyService.Register<DbAppClient>();

            Resources = new ResourceDictionary
            {
                ["Primary"] = new Color(0.76, 0.2, 0.42, 1),
                ["AppTitleStyle"] = LabelStyle(28d, FontAttributes.Bold),
                ["AppBodyStyle"] = LabelStyle(16d, FontAttributes.None),
                ["AppSmallStyle"] = LabelStyle(12d, FontAttributes.None),
                ["ListItemTextStyle"] = LabelStyle(16d, FontAttributes.Bold)
            };

            MainPage = new AppShell();
        }

        /// <summary>
        /// Each style targets Label and sets only font size and attributes; for example,
        /// AppTitleStyle gives size 28, bold.
        /// </summary>
        private static Style LabelStyle(double fontSize, FontAttributes fontAttributes)
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = fontSize },
                    new Setter { Property = Label.FontAttributesProperty, Value = fontAttributes }
                }
            };
        }
    }
}
