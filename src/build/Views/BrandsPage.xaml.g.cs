namespace lorrifen.Views {
    using Xamarin.Forms;

    public partial class BrandsPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private CollectionView BrandsListView;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BrandsPage));
            BrandsListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<CollectionView>(this, "BrandsListView");
        }
    }
}
