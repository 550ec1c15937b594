/*
 * Shows a Xamarin.Forms page bound to a view model that is built once in the constructor and told
 * each time the page appears.
 */
using lorrifen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lorrifen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrandsPage : ContentPage
    {
        private BrandsViewModel _viewModel;

        public BrandsPage()
        {
            InitializeComponent();

            // The field keeps this same instance so OnAppearing reaches the object the XAML
            // bindings use.
            BindingContext = _viewModel = new BrandsViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();
        }
    }
}
