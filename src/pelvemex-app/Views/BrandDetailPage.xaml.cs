using Xamarin.Forms;

namespace lorrifen.Views
{
    public partial class BrandDetailPage : ContentPage
    {
        public BrandDetailPage()
        {
            InitializeComponent();
            BindingContext = new ViewModels.BrandDetailViewModel();

            // When being on the BrandDetailPage route control back button behaviour to:
            // a) circumvent fixed Xamarin.FOrms bug where NavigationPage goes blank after rougly 5-8
            // forward/backwards/forwards/backwards transitions, and
            // b) in case of pressing the back button, first jump back to the DefaultPage and only then
            // navigate to the QuestionsPage
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                IsVisible = false,
                Command = new Command(() => Shell.Current.GoToAsync("//BrandsPage/..?direction=-1"))
            });
        }

        // Model item: picture, model name and a price button
        private DataTemplate CreateModelItemTemplate()
        {
            // The generated loaders call this again for every item, so each item gets its own
            // views.
            return new DataTemplate(() =>
            {
                var item = new StackLayout { StyleId = "Item", HeightRequest = 300d };

                var image = new Image();
                image.SetBinding(Image.SourceProperty, "Image");
                item.Children.Add(image);

                var label = new Label { HorizontalOptions = LayoutOptions.Center };
                label.SetBinding(Label.TextProperty, "Model");
                item.Children.Add(label);

                var button = new Button { Text = "Check Price" };
                // The item's context is a size, which has no WebCommand, so the button takes the
                // page view model from SizesList instead.
                button.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SizesList));
                button.SetBinding(Button.CommandProperty, "WebCommand");
                // Because the button's own context was replaced, the size comes from the item's
                // context.
                button.SetBinding(Button.CommandParameterProperty, new Binding("BindingContext", source: item));
                item.Children.Add(button);

                return item;
            });
        }

        // Grid cell with a price button for the row
        private DataTemplate CreatePriceCellTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(4d, 6d, 4d, 6d),
                    WidthRequest = 140d
                };

                var button = new Button { Text = "Check Price" };
                // The cell's context is the row, so the command is taken from the grid's context,
                // which is the page view model.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.WebCommand", source: dataGrid));
                // "." passes the row object itself as the parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(button);

                return grid;
            });
        }

        // Picture item
        private DataTemplate CreateImageTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();

                var image = new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 250d,
                    HorizontalOptions = LayoutOptions.Center
                };
                image.SetBinding(Image.SourceProperty, "Image");
                layout.Children.Add(image);

                return layout;
            });
        }
    }
}
