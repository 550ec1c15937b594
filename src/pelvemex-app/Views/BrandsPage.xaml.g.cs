namespace lorrifen.Views {
    using System;
    using System.Reflection;
    using Xamarin.Forms;
    using lorrifen.ViewModels;

    public partial class BrandsPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private CollectionView BrandsListView;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery = new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
                resourceLoadingQuery.AssemblyName = typeof(BrandsPage).GetTypeInfo().Assembly.GetName();
                resourceLoadingQuery.ResourcePath = "Views/BrandsPage.xaml";
                resourceLoadingQuery.Instance = this;
                if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(resourceLoadingQuery)) {
                    this.__InitComponentRuntime();
                    return;
                }
            }
            if ((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null)) {
                if ((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null)) {
                    this.__InitComponentRuntime();
                    return;
                }
            }

            RefreshView refreshView = new RefreshView();
            CollectionView brandsList = new CollectionView();

            global::Xamarin.Forms.Internals.INameScope nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this);
            if (nameScope == null) {
                nameScope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("BrowseItemsPage", this);
            if (this.StyleId == null) {
                this.StyleId = "BrowseItemsPage";
            }
            nameScope.RegisterName("BrandsListView", brandsList);
            if (brandsList.StyleId == null) {
                brandsList.StyleId = "BrandsListView";
            }
            this.BrandsListView = brandsList;

            this.SetBinding(Page.TitleProperty, new Binding("Title"));
            this.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            refreshView.SetBinding(RefreshView.CommandProperty, new Binding("LoadBrandsCommand"));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.TwoWay));
            brandsList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Brands"));
            brandsList.SelectionMode = SelectionMode.None;

            // Header
            StackLayout header = new StackLayout();
            header.Spacing = 20d;

            void AddHeaderLabel(string text, string styleKey) {
                Label label = new Label();
                label.Text = text;
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                header.Children.Add(label);
            }

            AddHeaderLabel("Menstrual Cup Brands", "AppTitleStyle");
            AddHeaderLabel("The following is an extensive list of reputable menstrual cup brands from all over the world organized in alphabetical order.", "AppBodyStyle");
            AddHeaderLabel("The brands that you see on this page have been carefully hand-picked — Counterfeit-, knock-off-, or copycat-cups circulating on the internet — You won't be seeing any of those brands here.", "AppSmallStyle");
            brandsList.Header = header;

            // Brand item: logo and name; a tap opens the brand
            object LoadBrandItem() {
                StackLayout item = new StackLayout();
                item.Padding = new Thickness(30d);
                item.BackgroundColor = Color.White;

                Image logo = new Image();
                logo.SetBinding(Image.SourceProperty, new Binding("AppLogo"));
                item.Children.Add(logo);

                Label name = new Label();
                name.SetBinding(Label.TextProperty, new Binding("Name"));
                name.LineBreakMode = LineBreakMode.NoWrap;
                name.SetDynamicResource(VisualElement.StyleProperty, "ListItemTextStyle");
                name.FontSize = 16d;
                name.HorizontalOptions = LayoutOptions.Center;
                item.Children.Add(name);

                TapGestureRecognizer tap = new TapGestureRecognizer();
                tap.NumberOfTapsRequired = 1;
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BrandTapped",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(BrandsViewModel))));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                item.GestureRecognizers.Add(tap);
                return item;
            }

            brandsList.ItemTemplate = new DataTemplate(LoadBrandItem);
            LinearItemsLayout itemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
            itemsLayout.ItemSpacing = 20d;
            brandsList.ItemsLayout = itemsLayout;

            refreshView.Content = brandsList;
            this.Content = refreshView;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BrandsPage));
            BrandsListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<CollectionView>(this, "BrandsListView");
        }
    }
}
