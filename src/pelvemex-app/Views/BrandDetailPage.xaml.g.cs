namespace lorrifen.Views {
    using System;
    using System.Reflection;
    using Xamarin.Forms;
    using lorrifen.Extensions;
    using SfGrid = Syncfusion.SfDataGrid.XForms;

    public partial class BrandDetailPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private StackLayout SizesList;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private SfGrid.SfDataGrid dataGrid;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private IndicatorView indicatorView;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery = new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
                resourceLoadingQuery.AssemblyName = typeof(BrandDetailPage).GetTypeInfo().Assembly.GetName();
                resourceLoadingQuery.ResourcePath = "Views/BrandDetailPage.xaml";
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

            double subtitleSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label));

            ScrollView scrollView = new ScrollView();
            StackLayout pageContent = new StackLayout();
            StackLayout sizesList = new StackLayout();
            SfGrid.SfDataGrid sizesGrid = new SfGrid.SfDataGrid();
            IndicatorView indicator = new IndicatorView();

            global::Xamarin.Forms.Internals.INameScope nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this);
            if (nameScope == null) {
                nameScope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("SizesList", sizesList);
            if (sizesList.StyleId == null) {
                sizesList.StyleId = "SizesList";
            }
            nameScope.RegisterName("dataGrid", sizesGrid);
            if (sizesGrid.StyleId == null) {
                sizesGrid.StyleId = "dataGrid";
            }
            nameScope.RegisterName("indicatorView", indicator);
            if (indicator.StyleId == null) {
                indicator.StyleId = "indicatorView";
            }
            this.SizesList = sizesList;
            this.dataGrid = sizesGrid;
            this.indicatorView = indicator;

            this.SetBinding(Page.TitleProperty, new Binding("Title"));
            this.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            pageContent.Spacing = 20d;

            // Header: name, logo and top-brand badge
            StackLayout headerSection = new StackLayout();
            headerSection.BackgroundColor = Color.White;
            headerSection.Padding = new Thickness(20d);
            Grid headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2d, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Label nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            nameLabel.FontSize = 26d;
            nameLabel.FontAttributes = FontAttributes.Bold;
            headerGrid.Children.Add(nameLabel);

            Image logoImage = new Image();
            logoImage.SetBinding(Image.SourceProperty, new Binding("AppLogo"));
            Grid.SetRow(logoImage, 1);
            Grid.SetColumn(logoImage, 0);
            logoImage.HorizontalOptions = LayoutOptions.Start;
            logoImage.WidthRequest = 40d;
            headerGrid.Children.Add(logoImage);

            Image topBrandBadge = new Image();
            topBrandBadge.HorizontalOptions = LayoutOptions.End;
            topBrandBadge.VerticalOptions = LayoutOptions.End;
            Grid.SetRow(topBrandBadge, 0);
            Grid.SetColumn(topBrandBadge, 1);
            Grid.SetRowSpan(topBrandBadge, 2);
            topBrandBadge.WidthRequest = 50d;
            topBrandBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsTopBrand"));
            topBrandBadge.Source = LoadImageResource("pelvemex-app.Images.top_10_brand_badge.png");
            headerGrid.Children.Add(topBrandBadge);
            headerSection.Children.Add(headerGrid);
            pageContent.Children.Add(headerSection);

            // About
            StackLayout aboutSection = new StackLayout();
            aboutSection.BackgroundColor = Color.White;
            aboutSection.Padding = new Thickness(20d);
            Label aboutTitle = new Label();
            aboutTitle.SetBinding(Label.TextProperty, new Binding("Name", stringFormat: "About {0}"));
            aboutTitle.FontSize = subtitleSize;
            aboutTitle.FontAttributes = FontAttributes.Bold;
            aboutSection.Children.Add(aboutTitle);
            Label aboutText = new Label();
            aboutText.SetBinding(Label.TextProperty, new Binding("AppAbout"));
            aboutText.TextType = TextType.Html;
            aboutSection.Children.Add(aboutText);
            pageContent.Children.Add(aboutSection);

            // Company details
            StackLayout detailsSection = new StackLayout();
            detailsSection.BackgroundColor = Color.White;
            Label detailsTitle = new Label();
            detailsTitle.Text = "Company Details";
            detailsTitle.FontSize = subtitleSize;
            detailsTitle.FontAttributes = FontAttributes.Bold;
            detailsTitle.Padding = new Thickness(20d, 20d, 20d, 0d);
            detailsSection.Children.Add(detailsTitle);

            Grid detailsGrid = new Grid();
            detailsGrid.Padding = new Thickness(20d);
            for (int i = 0; i < 12; i++) {
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Label BoundLabel(string path) {
                Label label = new Label();
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }

            StackLayout LocationWithFlag(string flagPath, string locationPath) {
                StackLayout location = new StackLayout();
                location.Orientation = StackOrientation.Horizontal;
                Image flag = new Image();
                flag.SetBinding(Image.SourceProperty, new Binding(flagPath));
                flag.VerticalOptions = LayoutOptions.Start;
                flag.WidthRequest = 20d;
                location.Children.Add(flag);
                location.Children.Add(BoundLabel(locationPath));
                return location;
            }

            void AddDetailRow(int row, string caption, View value) {
                Label captionLabel = new Label();
                Grid.SetRow(captionLabel, row);
                Grid.SetColumn(captionLabel, 0);
                captionLabel.Text = caption;
                captionLabel.FontAttributes = FontAttributes.Bold;
                detailsGrid.Children.Add(captionLabel);
                Grid.SetRow(value, row);
                Grid.SetColumn(value, 1);
                detailsGrid.Children.Add(value);
            }

            AddDetailRow(0, "Company", BoundLabel("Company"));
            AddDetailRow(1, "Year Founded", BoundLabel("YearFounded"));
            AddDetailRow(2, "Founder", BoundLabel("Founder"));
            AddDetailRow(3, "CEO", BoundLabel("Ceo"));
            AddDetailRow(4, "HQ Location", LocationWithFlag("AppHqLocationFlag", "AppHqLocation"));
            AddDetailRow(5, "Manufacturer Location", LocationWithFlag("AppManufacturerLocationFlag", "AppManufacturerLocation"));
            AddDetailRow(6, "FDA Registered", BoundLabel("AppFdaRegistered"));
            AddDetailRow(7, "FDA Cleared", BoundLabel("AppFdaCleared"));
            AddDetailRow(8, "Charity", BoundLabel("Charity"));
            AddDetailRow(9, "Customer Service", BoundLabel("CustomerService"));
            AddDetailRow(10, "Satisfaction Guaranteed", BoundLabel("SatisfactionGuaranteed"));
            AddDetailRow(11, "Company Website", BoundLabel("AppCompanyWebsite"));
            detailsSection.Children.Add(detailsGrid);
            pageContent.Children.Add(detailsSection);

            // Sizes list
            StackLayout sizesSection = new StackLayout();
            sizesSection.BackgroundColor = Color.White;
            sizesSection.Padding = new Thickness(20d);
            Label sizesTitle = new Label();
            sizesTitle.Text = "Sizes";
            sizesTitle.FontSize = subtitleSize;
            sizesTitle.FontAttributes = FontAttributes.Bold;
            sizesSection.Children.Add(sizesTitle);
            sizesList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Sizes"));
            sizesList.BackgroundColor = Color.White;
            sizesList.Padding = new Thickness(20d);
            sizesList.Spacing = 60d;
            DataTemplate sizeItemTemplate = new DataTemplate();
            SizesTemplateLoader sizesTemplateLoader = new SizesTemplateLoader();
            sizesTemplateLoader.parentValues = new object[] {
                sizeItemTemplate,
                sizesList,
                sizesSection,
                pageContent,
                scrollView,
                this };
            sizesTemplateLoader.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)sizeItemTemplate).LoadTemplate = new Func<object>(sizesTemplateLoader.LoadDataTemplate);
            BindableLayout.SetItemTemplate(sizesList, sizeItemTemplate);
            sizesSection.Children.Add(sizesList);
            pageContent.Children.Add(sizesSection);

            // Size table
            StackLayout tableSection = new StackLayout();
            tableSection.BackgroundColor = Color.White;
            tableSection.Padding = new Thickness(20d);
            Label tableTitle = new Label();
            tableTitle.Text = "Menstrual Cup Details";
            tableTitle.FontSize = subtitleSize;
            tableTitle.FontAttributes = FontAttributes.Bold;
            tableSection.Children.Add(tableTitle);

            sizesGrid.SetBinding(SfGrid.SfDataGrid.ItemsSourceProperty, new Binding("Sizes"));
            sizesGrid.SetValue(SfGrid.SfDataGrid.AutoGenerateColumnsProperty, false);
            sizesGrid.SetValue(SfGrid.SfDataGrid.AllowSortingProperty, true);
            sizesGrid.SetValue(SfGrid.SfDataGrid.ColumnSizerProperty, SfGrid.ColumnSizer.Star);
            sizesGrid.SetValue(SfGrid.SfDataGrid.FrozenColumnsCountProperty, 1);
            sizesGrid.SetValue(SfGrid.SfDataGrid.RowHeightProperty, 60d);
            sizesGrid.SetValue(SfGrid.SfDataGrid.HeaderRowHeightProperty, 60d);

            SfGrid.DefaultStyle gridStyle = new SfGrid.DefaultStyle();
            gridStyle.SetValue(SfGrid.DataGridStyle.AlternatingRowColorProperty, new Color(0.9450980424880981D, 0.9450980424880981D, 0.9450980424880981D, 1D));
            gridStyle.SetValue(SfGrid.DataGridStyle.GridLinesVisibilityProperty, SfGrid.GridLinesVisibility.Both);
            gridStyle.HeaderBackgroundColor = (Color)Application.Current.Resources["Primary"];
            gridStyle.SetValue(SfGrid.DataGridStyle.HeaderForegroundColorProperty, Color.White);
            gridStyle.SortDescendingIcon = LoadImageResource("pelvemex-app.Images.arrow_down.png");
            gridStyle.SortAscendingIcon = LoadImageResource("pelvemex-app.Images.arrow_up.png");
            sizesGrid.SetValue(SfGrid.SfDataGrid.GridStyleProperty, gridStyle);

            void AddTextColumn(string headerText, string mappingName) {
                SfGrid.GridTextColumn column = new SfGrid.GridTextColumn();
                column.SetValue(SfGrid.GridColumn.HeaderTextProperty, headerText);
                column.SetValue(SfGrid.GridColumn.MappingNameProperty, mappingName);
                column.SetValue(SfGrid.GridColumn.HeaderCellTextSizeProperty, 13d);
                column.SetValue(SfGrid.GridColumn.HeaderFontAttributeProperty, FontAttributes.Bold);
                sizesGrid.Columns.Add(column);
            }

            AddTextColumn("Menstrual Cup", "Model");
            AddTextColumn("Firmness", "Firmness");
            AddTextColumn("Material", "Material");
            AddTextColumn("Capacity", "TotalCapacity");
            AddTextColumn("Width", "Width");
            AddTextColumn("Length", "Length");
            AddTextColumn("Body Length", "BodyLength");
            AddTextColumn("Stem Length", "StemLength");
            AddTextColumn("Stem Type", "StemType");
            AddTextColumn("Air Holes", "AirHoles");
            AddTextColumn("Measuring Marks", "MeasuringMarks");
            AddTextColumn("Storage", "Storage");

            SfGrid.GridTemplateColumn buyColumn = new SfGrid.GridTemplateColumn();
            buyColumn.SetValue(SfGrid.GridColumn.HeaderTextProperty, "");
            buyColumn.SetValue(SfGrid.GridColumn.MappingNameProperty, "AppBuyUrl");
            DataTemplate buyCellTemplate = new DataTemplate();
            BuyUrlTemplateLoader buyUrlTemplateLoader = new BuyUrlTemplateLoader();
            buyUrlTemplateLoader.parentValues = new object[] {
                buyCellTemplate,
                buyColumn,
                sizesGrid,
                tableSection,
                pageContent,
                scrollView,
                this };
            buyUrlTemplateLoader.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)buyCellTemplate).LoadTemplate = new Func<object>(buyUrlTemplateLoader.LoadDataTemplate);
            buyColumn.CellTemplate = buyCellTemplate;
            sizesGrid.Columns.Add(buyColumn);
            tableSection.Children.Add(sizesGrid);
            pageContent.Children.Add(tableSection);

            // Image gallery
            StackLayout imagesSection = new StackLayout();
            imagesSection.BackgroundColor = Color.White;
            imagesSection.Padding = new Thickness(20d);
            imagesSection.HeightRequest = 300d;
            imagesSection.VerticalOptions = LayoutOptions.End;
            Label imagesTitle = new Label();
            imagesTitle.Text = "Images";
            imagesTitle.FontSize = subtitleSize;
            imagesTitle.FontAttributes = FontAttributes.Bold;
            imagesSection.Children.Add(imagesTitle);

            CarouselView gallery = new CarouselView();
            gallery.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ImageGalleryImages"));
            gallery.IndicatorView = indicator;
            DataTemplate galleryItemTemplate = new DataTemplate();
            ImageGalleryTemplateLoader galleryTemplateLoader = new ImageGalleryTemplateLoader();
            galleryTemplateLoader.parentValues = new object[] {
                galleryItemTemplate,
                gallery,
                imagesSection,
                pageContent,
                scrollView,
                this };
            galleryTemplateLoader.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)galleryItemTemplate).LoadTemplate = new Func<object>(galleryTemplateLoader.LoadDataTemplate);
            gallery.ItemTemplate = galleryItemTemplate;
            imagesSection.Children.Add(gallery);

            indicator.IndicatorColor = Color.LightGray;
            indicator.SelectedIndicatorColor = Color.DarkGray;
            indicator.HorizontalOptions = LayoutOptions.Center;
            imagesSection.Children.Add(indicator);
            pageContent.Children.Add(imagesSection);

            scrollView.Content = pageContent;
            this.Content = scrollView;
        }

        private static ImageSource LoadImageResource(string resourceName) {
            ImageResourceExtension extension = new ImageResourceExtension();
            extension.Source = resourceName;
            return (ImageSource)extension.ProvideValue(new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider());
        }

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
