/*
 * Loads the brand list for the brands page and navigates when a brand is tapped. LoadBrandsCommand
 * fetches all brands in en-US through the registered IDbAppClient, sorts them by name and turns
 * each into a Brand with a full logo URL. BrandTapped pushes BrandDetailPage with the brand's slug
 * as a query value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using lorrifen.Clients;
using lorrifen.Models;
using lorrifen.Views;
using Xamarin.Forms;

namespace lorrifen.ViewModels
{
    public class BrandsViewModel : BaseViewModel
    {
        private const string ASSET_URL_PREFIX = "https://cms.example/api/assets/";

        public ObservableCollection<Brand> Brands { get; }
        public Command LoadBrandsCommand { get; }
        public Command<Brand> BrandTapped { get; }

        public BrandsViewModel()
        {
            Title = "Brands";
            Brands = new ObservableCollection<Brand>();
            LoadBrandsCommand = new Command(async () => await ExecuteLoadBrandsCommand());
            BrandTapped = new Command<Brand>(OnBrandTapped);
        }

        public void OnAppearing()
        {
            // Only sets IsBusy; the list itself is filled by LoadBrandsCommand, not here.
            IsBusy = true;
        }

        private async Task ExecuteLoadBrandsCommand()
        {
            IsBusy = true;
            try
            {
                // Clearing first makes a reload replace the list instead of appending. If the
                // request fails, the exception is swallowed and the list stays empty.
                Brands.Clear();
                var brandData = await DependencyService.Get<IDbAppClient>().GetMenstrualCupBrandsAsync("en-US");
                // The sort key is the value of the first language entry. An empty Name dictionary
                // gives a default pair whose Value is null, and null keys sort first.
                foreach (SquidexBrand squidexBrand in brandData.OrderBy(b => b.Data.Name?.FirstOrDefault().Value))
                {
                    Brands.Add(new Brand
                    {
                        Name = squidexBrand.Data.Name?.FirstOrDefault().Value,
                        AppLogo = ASSET_URL_PREFIX + squidexBrand.Data.AppLogo?.FirstOrDefault().Value?.FirstOrDefault(),
                        Slug = squidexBrand.Data.Slug?.FirstOrDefault().Value
                    });
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnBrandTapped(Brand brand)
        {
            if (brand == null)
            {
                return;
            }

            // Slug "lily-cup" navigates to BrandDetailPage?Slug=lily-cup, which sets the detail
            // view model's Slug query property.
            await Shell.Current.GoToAsync($"{nameof(BrandDetailPage)}?{nameof(BrandDetailViewModel.Slug)}={brand.Slug}");
        }
    }
}
