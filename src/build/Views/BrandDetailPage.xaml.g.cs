namespace lorrifen.Views {
    using Xamarin.Forms;
    using SfGrid = Syncfusion.SfDataGrid.XForms;

    public partial class BrandDetailPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private StackLayout SizesList;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private SfGrid.SfDataGrid dataGrid;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private IndicatorView indicatorView;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BrandDetailPage));
            SizesList = global::Xamarin.Forms.NameScopeExtensions.FindByName<StackLayout>(this, "SizesList");
            dataGrid = global::Xamarin.Forms.NameScopeExtensions.FindByName<SfGrid.SfDataGrid>(this, "dataGrid");
            indicatorView = global::Xamarin.Forms.NameScopeExtensions.FindByName<IndicatorView>(this, "indicatorView");
        }

        // XamlC's template loaders: each makes one item of its DataTemplate through the page's own template.
        private abstract class TemplateLoader {
            internal object[] parentValues;
            internal BrandDetailPage root;
        }

        private sealed class SizesTemplateLoader : TemplateLoader {
            internal object LoadDataTemplate() => root.CreateModelItemTemplate().CreateContent();
        }

        private sealed class BuyUrlTemplateLoader : TemplateLoader {
            internal object LoadDataTemplate() => root.CreatePriceCellTemplate().CreateContent();
        }

        private sealed class ImageGalleryTemplateLoader : TemplateLoader {
            internal object LoadDataTemplate() => root.CreateImageTemplate().CreateContent();
        }
    }
}
