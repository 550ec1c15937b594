using System.Collections.Specialized;
using lorrifen;
using lorrifen.Models;
using lorrifen.ViewModels;
using lorrifen.Views;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The CMS stand-in on loopback with its sample data; the app finds it through CMS_URL.
public sealed class Cms : IDisposable
{
    /// <summary>
    /// Port 0 asks the system for any free port, so the real address is only known after
    /// StartAsync, which is why the constructor reads server.Urls.
    /// </summary>
    readonly WebApplication server = CmsServer.Create(Path.Combine(AppContext.BaseDirectory, "sample.json"), "http://127.0.0.1:0");

    public Cms()
    {
        server.StartAsync().Wait();
        Environment.SetEnvironmentVariable("CMS_URL", server.Urls.First());
    }

    public void Dispose() => server.StopAsync().Wait();
}

public class AppTests : IClassFixture<Cms>
{
    const string Assets = "https://cms.example/api/assets/";

    /// <summary>
    /// Depth-first walk that yields the element itself first if it is a T, then every match under
    /// each logical child in order.
    /// </summary>
    static IEnumerable<T> All<T>(Element element) => new[] { element }.OfType<T>().Concat(element.LogicalChildren.SelectMany(All<T>));

    static BrandDetailViewModel Open(Phone phone, string brandName)
    {
        // Single throws unless exactly one tap recognizer carries the named brand, so a missing or
        // duplicated name fails the test here.
        var tap = All<TapGestureRecognizer>(phone.Page).Single(t => ((Brand)t.CommandParameter).Name == brandName);
        // The tap runs inside phone.Run, and afterwards the shown page must be a BrandDetailPage
        // bound to a BrandDetailViewModel, or the IsType checks fail.
        phone.Run(() => tap.Command.Execute(tap.CommandParameter));
        return Assert.IsType<BrandDetailViewModel>(Assert.IsType<BrandDetailPage>(phone.Page).BindingContext);
    }

    [Fact]
    public void BrandsPageListsEveryBrandAlphabeticallyWithItsLogo()
    {
        var phone = new Phone();

        var shown = All<TapGestureRecognizer>(phone.Page).Select(t => (Brand)t.CommandParameter).ToList();
        Assert.Equal(new[] { "Aster Cup", "Mira", "Rosa Cup" }, shown.Select(b => b.Name));
        // shown[1] is Mira, whose logo is the CMS asset base followed by its asset id.
        Assert.Equal(Assets + "a0000000-0000-0000-0000-000000000002", shown[1].AppLogo);
        Assert.False(((BrandsViewModel)phone.Page.BindingContext).IsBusy);
    }

    [Fact]
    public void UnreachableCmsLeavesTheListEmptyAndNotBusy()
    {
        var cmsUrl = Environment.GetEnvironmentVariable("CMS_URL");
        // Nothing is expected to listen on loopback port 1, so loading fails. The finally block
        // restores the fixture's address for later tests.
        Environment.SetEnvironmentVariable("CMS_URL", "http://127.0.0.1:1/");
        try
        {
            var brands = (BrandsViewModel)new Phone().Page.BindingContext;
            Assert.Empty(brands.Brands);
            Assert.False(brands.IsBusy);
        }
        finally
        {
            Environment.SetEnvironmentVariable("CMS_URL", cmsUrl);
        }
    }

    [Fact]
    public void TappingABrandShowsItsDetailPage()
    {
        var rosa = Open(new Phone(), "Rosa Cup");

        Assert.Equal("Rosa Cup", rosa.Name);
        Assert.Equal("1234 reviews", rosa.NumberOfReviews);
        Assert.True(rosa.IsTopBrand);
        Assert.Equal("Helsinki, Finland", rosa.AppHqLocation);
        Assert.Equal("<p>Rosa Cup makes soft medical-grade silicone cups.</p>", rosa.AppAbout);
        Assert.Equal(new[] { "Rosa Cup Classic Soft S", "Rosa Cup Classic L" }, rosa.Sizes.Select(c => c.Model));
        Assert.Equal(Assets + "a0000000-0000-0000-0000-000000000032", rosa.ImageGalleryImages[0].Image);
    }

    [Theory]
    [InlineData("Aster Cup", "0 reviews")]
    [InlineData("Mira", "1 review")]
    public void ReviewsTextAndTopBrandBadge(string brandName, string reviews)
    {
        var phone = new Phone();

        Assert.Equal(reviews, Open(phone, brandName).NumberOfReviews);
        // The badge is found by the text of its resource source, and both of these brands must
        // keep it hidden.
        var badge = All<Image>(phone.Page).Single(i => $"{i.Source}" == "pelvemex-app.Images.top_10_brand_badge.png");
        Assert.False(badge.IsVisible);
    }

    [Fact]
    public void UnknownSlugLeavesTheDetailPageEmpty()
    {
        var phone = new Phone();

        // Navigates by query string directly, skipping the list, to reach a slug that no brand
        // has.
        phone.Run(() => Shell.Current.GoToAsync("BrandDetailPage?Slug=no-such-brand"));

        var detail = (BrandDetailViewModel)phone.Page.BindingContext;
        Assert.Equal("no-such-brand", detail.Slug);
        Assert.Null(detail.Name);
        Assert.Null(detail.Sizes);
    }

    [Fact]
    public void CheckPriceOpensTheCupsShopPage()
    {
        var phone = new Phone();
        Open(phone, "Mira");
        var checkPrice = All<Button>(phone.Page).First(b => b.Text == "Check Price");
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            phone.Run(() => checkPrice.Command.Execute(checkPrice.CommandParameter));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("https://shop.example/mira-one-size", output.ToString());
    }

    [Fact]
    public void BackReturnsToTheBrandsListLoadedAgain()
    {
        var phone = new Phone();
        var brandsPage = phone.Page;
        var brands = (BrandsViewModel)brandsPage.BindingContext;
        Open(phone, "Mira");
        var reloaded = false;
        // Subscribes only after the first load, so only the reload on Back, signalled by a Reset,
        // sets the flag.
        brands.Brands.CollectionChanged += (sender, e) => reloaded |= e.Action == NotifyCollectionChangedAction.Reset;

        phone.Back();

        Assert.Same(brandsPage, phone.Page);
        Assert.True(reloaded);
        // Three brands after the reload shows the list was replaced rather than appended to, which
        // would give six.
        Assert.Equal(3, brands.Brands.Count);
    }
}

public class ExtensionsTests
{
    [Fact]
    public void EnumToStringConverterNamesADefinedValueWhenTheParameterIsAString()
    {
        var converter = new EnumToStringConverter();

        Assert.Equal("SortDate", converter.Convert(GroupOptions.SortDate, typeof(string), "name", null));
        // A non-string parameter gives null, and so does the undefined value 42.
        Assert.Null(converter.Convert(GroupOptions.SortDate, typeof(string), 1, null));
        Assert.Null(converter.Convert((GroupOptions)42, typeof(string), "name", null));
        Assert.Empty(new DataManager().GetData<Cup>(GroupOptions.GroupPackage));
    }
}
