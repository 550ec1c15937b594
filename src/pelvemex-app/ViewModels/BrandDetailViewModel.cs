/*
 * Loads one brand's details for display when Shell navigation sets the Slug query property: the
 * setter starts LoadBrandId, which fetches the brand record through the IDbAppClient from
 * DependencyService and copies its fields into bindable properties. Text fields take the value of
 * the first entry of each field, or an empty string when the field is absent. Image fields become
 * ASSET_URL_PREFIX plus an asset id. After the text fields, GetCups fetches each referenced size
 * one by one to build Sizes. The gallery is then resolved folder, image and asset in turn, with
 * GetImageGalleryImageId picking the narrowest asset for each gallery image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using lorrifen.Clients;
using lorrifen.Models;
using Xamarin.Forms;

namespace lorrifen.ViewModels
{
    /// <summary>
    /// Xamarin.Forms Shell copies the navigation query parameter named "Slug" into the Slug
    /// property, and that assignment is what starts loading.
    /// </summary>
    [QueryProperty(nameof(Slug), nameof(Slug))]
    public class BrandDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Asset ids from the brand, cup and gallery records are appended to this prefix to form
        /// image sources. When the id is missing, concatenating null leaves just the prefix.
        /// </summary>
        private const string ASSET_URL_PREFIX = "https://cms.example/api/assets/";
        /// <summary>
        /// Holds the raw slug set by navigation. It is written directly rather than through
        /// SetProperty.
        /// </summary>
        private string slug;
        private string name;
        private string averageRating;
        private string numberOfReviews;
        private bool isTopBrand;
        private string company;
        private string yearFounded;
        private string founder;
        private string ceo;
        private string hqLocation;
        private string manufacturerLocation;
        private string charity;
        private string customerService;
        private string satisfactionGuaranteed;
        /// <summary>
        /// Fields prefixed "app" back the image, about, location, FDA and website values that
        /// LoadBrandId fills.
        /// </summary>
        private string appLogo;
        private string appAbout;
        private string appHqLocationFlag;
        private string appManufacturerLocationFlag;
        private string appHqLocation;
        private string appManufacturerLocation;
        private string appFdaRegistered;
        private string appFdaCleared;
        private string appCompanyWebsite;
        private List<Cup> sizes;
        private List<ImageGalleryImageViewModel> imageGalleryImages;

        public string Id { get; set; }
        /// <summary>
        /// Like the other bindable properties here, Name is assigned through
        /// BaseViewModel.SetProperty. Slug is the one exception.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                SetProperty(ref name, value);
            }
        }
        public string AverageRating
        {
            get
            {
                return averageRating;
            }
            set
            {
                SetProperty(ref averageRating, value);
            }
        }
        public string NumberOfReviews
        {
            get
            {
                return numberOfReviews;
            }
            set
            {
                SetProperty(ref numberOfReviews, value);
            }
        }
        public bool IsTopBrand
        {
            get
            {
                return isTopBrand;
            }
            set
            {
                SetProperty(ref isTopBrand, value);
            }
        }
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                SetProperty(ref company, value);
            }
        }
        public string YearFounded
        {
            get
            {
                return yearFounded;
            }
            set
            {
                SetProperty(ref yearFounded, value);
            }
        }
        public string Founder
        {
            get
            {
                return founder;
            }
            set
            {
                SetProperty(ref founder, value);
            }
        }
        public string Ceo
        {
            get
            {
                return ceo;
            }
            set
            {
                SetProperty(ref ceo, value);
            }
        }
        public string HqLocation
        {
            get
            {
                return hqLocation;
            }
            set
            {
                SetProperty(ref hqLocation, value);
            }
        }
        public string ManufacturerLocation
        {
            get
            {
                return manufacturerLocation;
            }
            set
            {
                SetProperty(ref manufacturerLocation, value);
            }
        }
        public string Charity
        {
            get
            {
                return charity;
            }
            set
            {
                SetProperty(ref charity, value);
            }
        }
        public string CustomerService
        {
            get
            {
                return customerService;
            }
            set
            {
                SetProperty(ref customerService, value);
            }
        }
        public string SatisfactionGuaranteed
        {
            get
            {
                return satisfactionGuaranteed;
            }
            set
            {
                SetProperty(ref satisfactionGuaranteed, value);
            }
        }
        public string Slug
        {
            get
            {
                return slug;
            }
            // Each assignment, even of the same value, starts a new load without awaiting it. Two
            // loads can overlap, so whichever finishes a property last decides its value.
            set
            {
                slug = value;
                LoadBrandId(value);
            }
        }
        public string AppLogo
        {
            get
            {
                return appLogo;
            }
            set
            {
                SetProperty(ref appLogo, value);
            }
        }
        public string AppAbout
        {
            get
            {
                return appAbout;
            }
            set
            {
                SetProperty(ref appAbout, value);
            }
        }
        public string AppHqLocationFlag
        {
            get
            {
                return appHqLocationFlag;
            }
            set
            {
                SetProperty(ref appHqLocationFlag, value);
            }
        }
        public string AppManufacturerLocationFlag
        {
            get
            {
                return appManufacturerLocationFlag;
            }
            set
            {
                SetProperty(ref appManufacturerLocationFlag, value);
            }
        }
        public string AppHqLocation
        {
            get
            {
                return appHqLocation;
            }
            set
            {
                SetProperty(ref appHqLocation, value);
            }
        }
        public string AppManufacturerLocation
        {
            get
            {
                return appManufacturerLocation;
            }
            set
            {
                SetProperty(ref appManufacturerLocation, value);
            }
        }
        public string AppFdaRegistered
        {
            get
            {
                return appFdaRegistered;
            }
            set
            {
                SetProperty(ref appFdaRegistered, value);
            }
        }
        public string AppFdaCleared
        {
            get
            {
                return appFdaCleared;
            }
            set
            {
                SetProperty(ref appFdaCleared, value);
            }
        }
        public string AppCompanyWebsite
        {
            get
            {
                return appCompanyWebsite;
            }
            set
            {
                SetProperty(ref appCompanyWebsite, value);
            }
        }
        public List<Cup> Sizes
        {
            get
            {
                return sizes;
            }
            set
            {
                SetProperty(ref sizes, value);
            }
        }

        public List<ImageGalleryImageViewModel> ImageGalleryImages
        {
            get
            {
                return imageGalleryImages;
            }
            set
            {
                SetProperty(ref imageGalleryImages, value);
            }
        }

        /// <summary>
        /// Because this is async void, the Slug setter cannot await it or observe errors. Any
        /// exception stops the load at that point, and the catch below discards it. Properties
        /// already assigned keep their new values, and later ones keep their old ones.
        /// </summary>
        public async void LoadBrandId(string slug)
        {
            try
            {
                IDbAppClient dbAppClient = DependencyService.Get<IDbAppClient>();
                // The lookup can return several brands for a slug, but only the first is used
                // below.
                var brandData = await dbAppClient.GetMenstrualCupBrandBySlugAsync(slug, "en-US");
                if (brandData != null && brandData.Any())
                {
                    SquidexBrand squidexBrand = brandData.FirstOrDefault();
                    // The pattern used for the text fields: if the field exists, take the Value of
                    // its first entry; otherwise use "".
                    Name = squidexBrand.Data.Name != null ? squidexBrand.Data.Name.FirstOrDefault().Value : "";
                    // The null-conditional chain takes the first asset id of the first entry. If
                    // any link is null, AppLogo becomes just ASSET_URL_PREFIX, not null.
                    AppLogo = ASSET_URL_PREFIX + squidexBrand.Data?.AppLogo?.FirstOrDefault().Value?.FirstOrDefault();
                    AverageRating = squidexBrand.Data.AverageRating != null ? squidexBrand.Data.AverageRating.FirstOrDefault().Value : "";

                    // When the brand has no review count, NumberOfReviews is left unchanged rather
                    // than cleared.
                    if (squidexBrand.Data.NumberOfReviews != null)
                    {
                        // The count is an int here. For example, 1 becomes "1 review" and 5
                        // becomes "5 reviews".
                        NumberOfReviews = CreateNumberOfReviewsText(squidexBrand.Data.NumberOfReviews.FirstOrDefault().Value);
                    }

                    // The flag is true only if the field exists, its first entry holds a value,
                    // and that value is true. An absent or null entry counts as false.
                    if (squidexBrand.Data.IsTopBrand != null && squidexBrand.Data.IsTopBrand.FirstOrDefault().Value != null && squidexBrand.Data.IsTopBrand.FirstOrDefault().Value.Value)
                    {
                        IsTopBrand = true;
                    }
                    else
                    {
                        IsTopBrand = false;
                    }

                    AppAbout = squidexBrand.Data.AppAbout != null ? squidexBrand.Data.AppAbout.FirstOrDefault().Value : "";
                    Company = squidexBrand.Data.Company != null ? squidexBrand.Data.Company.FirstOrDefault().Value : "";
                    YearFounded = squidexBrand.Data.YearFounded != null ? squidexBrand.Data.YearFounded.FirstOrDefault().Value : "";
                    Founder = squidexBrand.Data.Founder != null ? squidexBrand.Data.Founder.FirstOrDefault().Value : "";
                    Ceo = squidexBrand.Data.Ceo != null ? squidexBrand.Data.Ceo.FirstOrDefault().Value : "";

                    // Flag images follow the same rule as AppLogo: the first asset id of the first
                    // entry, or just the prefix when none exists.
                    AppHqLocationFlag = ASSET_URL_PREFIX + squidexBrand.Data?.AppHqLocationFlag?.FirstOrDefault().Value?.FirstOrDefault();
                    AppHqLocation = squidexBrand.Data.AppHqLocation != null ? squidexBrand.Data.AppHqLocation.FirstOrDefault().Value : "";
                    AppManufacturerLocationFlag = ASSET_URL_PREFIX + squidexBrand.Data?.AppManufacturerLocationFlag?.FirstOrDefault().Value?.FirstOrDefault();
                    AppManufacturerLocation = squidexBrand.Data.AppManufacturerLocation != null ? squidexBrand.Data.AppManufacturerLocation.FirstOrDefault().Value : "";
                    AppFdaRegistered = squidexBrand.Data.AppFdaRegistered != null ? squidexBrand.Data.AppFdaRegistered.FirstOrDefault().Value : "";
                    AppFdaCleared = squidexBrand.Data.AppFdaCleared != null ? squidexBrand.Data.AppFdaCleared.FirstOrDefault().Value : "";
                    Charity = squidexBrand.Data.Charity != null ? squidexBrand.Data.Charity.FirstOrDefault().Value : "";
                    CustomerService = squidexBrand.Data.CustomerService != null ? squidexBrand.Data.CustomerService.FirstOrDefault().Value : "";
                    SatisfactionGuaranteed = squidexBrand.Data.SatisfactionGuaranteed != null ? squidexBrand.Data.SatisfactionGuaranteed.FirstOrDefault().Value : "";
                    AppCompanyWebsite = squidexBrand.Data.AppCompanyWebsite != null ? squidexBrand.Data.AppCompanyWebsite.FirstOrDefault().Value : "";

                    // Sizes is awaited before the gallery work starts, so cup cards can appear
                    // while gallery images are still loading.
                    Sizes = await GetCups(squidexBrand, "en-US");

                    // The list is built locally and assigned once at the end, so bindings never
                    // see a partly filled gallery.
                    List<ImageGalleryImageViewModel> imageGalleryImageViewModels = new List<ImageGalleryImageViewModel>();

                    // The field can list several gallery ids, but only the first folder is loaded.
                    if (squidexBrand.Data.ImageGallery != null && squidexBrand.Data.ImageGallery.FirstOrDefault().Value != null && squidexBrand.Data.ImageGallery.FirstOrDefault().Value.Any())
                    {
                        var imageGalleryId = squidexBrand.Data.ImageGallery.FirstOrDefault().Value.FirstOrDefault();
                        // Guid.Parse throws FormatException for a malformed id, and that ends the
                        // whole load through the outer catch.
                        var imageGallery = await dbAppClient.GetImageGalleryFolderByIdAsync(Guid.Parse(imageGalleryId), "en-US");

                        if (imageGallery.Data.GalleryImages != null &&
                            imageGallery.Data.GalleryImages.FirstOrDefault().Value != null &&
                            imageGallery.Data.GalleryImages.FirstOrDefault().Value.Any())
                        {
                            // Each image in the folder is fetched in turn, awaiting one before
                            // starting the next. The gallery keeps the folder's order.
                            foreach (var galleryImageId in imageGallery.Data.GalleryImages.FirstOrDefault().Value)
                            {
                                var galleryImage = await dbAppClient.GetGalleryImageByIdAsync(Guid.Parse(galleryImageId), "en-US");
                                // A view model is added for every image id, even one whose record
                                // has no image. Its Image is then left unset.
                                ImageGalleryImageViewModel imageGalleryImageViewModel = new ImageGalleryImageViewModel();
                                if (galleryImage.Data.Image != null &&
                                    galleryImage.Data.Image.FirstOrDefault().Value != null &&
                                    galleryImage.Data.Image.FirstOrDefault().Value.Any())
                                {
                                    // The helper repeats the emptiness check done just above, so
                                    // it returns a real asset id on this path.
                                    var appImageId = await GetImageGalleryImageId(galleryImage);
                                    imageGalleryImageViewModel.Image = ASSET_URL_PREFIX + appImageId;
                                }

                                imageGalleryImageViewModels.Add(imageGalleryImageViewModel);
                            }

                            // ImageGalleryImages is assigned only when the folder lists images.
                            // Otherwise it keeps whatever value it had before.
                            ImageGalleryImages = imageGalleryImageViewModels;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fetches every asset listed in the gallery image's first Image entry, records each
        /// asset's id and pixel width, and returns the id of the narrowest one. It returns "" when
        /// no asset ids are listed.
        /// </summary>
        private async Task<string> GetImageGalleryImageId(SquidexGalleryImage galleryImage)
        {
            IDbAppClient dbAppClient = DependencyService.Get<IDbAppClient>();
            List<GalleryImage> galleryImageImages = new List<GalleryImage>();
            if (galleryImage.Data.Image != null &&
                galleryImage.Data.Image.FirstOrDefault().Value != null &&
                galleryImage.Data.Image.FirstOrDefault().Value.Any())
            {
                foreach (var imageId in galleryImage.Data.Image.FirstOrDefault().Value)
                {
                    GalleryImage galleryImageImage = new GalleryImage();
                    // Assets are fetched by their id string directly, with no culture argument and
                    // no Guid parsing.
                    var image = await dbAppClient.GetAssetAsync(imageId);
                    galleryImageImage.ImageId = image.Id.ToString();
                    // A missing pixel width is recorded as "0", so that asset sorts ahead of every
                    // measured one and is the one chosen.
                    galleryImageImage.Width = image.PixelWidth != null ? image.PixelWidth.Value.ToString() : "0";
                    galleryImageImages.Add(galleryImageImage);
                }

                // Example: widths "800", "320" and "1600" sort to 320 first, so that asset's id is
                // returned. OrderBy is stable, so among equal widths the one listed first wins.
                return galleryImageImages.OrderBy(g => int.Parse(g.Width)).FirstOrDefault().ImageId;
            }

            return "";
        }

        /// <summary>
        /// Builds one Cup per size id listed in the brand's first Sizes entry, fetching each cup
        /// record in order. It returns an empty list when the brand lists no sizes.
        /// </summary>
        private async Task<List<Cup>> GetCups(SquidexBrand squidexBrand, string squidexCultureName)
        {
            List<Cup> cups = new List<Cup>();
            if (squidexBrand.Data.Sizes != null && squidexBrand.Data.Sizes.FirstOrDefault().Value != null && squidexBrand.Data.Sizes.FirstOrDefault().Value.Any())
            {
                foreach (var sizeId in squidexBrand.Data.Sizes.FirstOrDefault().Value)
                {
                    Cup newCup = new Cup();
                    // DependencyService is queried on every iteration. The culture name passed in
                    // is "en-US" from LoadBrandId.
                    var size = await DependencyService.Get<IDbAppClient>().GetMenstrualCupByIdAsync(Guid.Parse(sizeId), squidexCultureName);
                    if (size.Data.CardImage != null &&
                        size.Data.CardImage.FirstOrDefault().Value != null &&
                        size.Data.CardImage.FirstOrDefault().Value.Any())
                    {
                        // Only the first card image id is used. When there is none, the cup's
                        // Image is left unset rather than set to the bare prefix.
                        var imageId = size.Data.CardImage.FirstOrDefault().Value.FirstOrDefault();
                        newCup.Image = ASSET_URL_PREFIX + imageId;
                    }
                    var make = size.Data.Make != null ? size.Data.Make.FirstOrDefault().Value : "";
                    var model = size.Data.Model != null ? size.Data.Model.FirstOrDefault().Value : "";
                    var modelSecondary = size.Data.ModelSecondary != null ? size.Data.ModelSecondary.FirstOrDefault().Value : "";
                    var modelSize = size.Data.Size != null ? size.Data.Size.FirstOrDefault().Value : "";

                    // Model text joins make, model, optional secondary model and size with single
                    // spaces. For example, "Make", "Model", "" and "Small" give "Make Model
                    // Small". With an empty model they give "Make Small". An empty size still
                    // leaves a trailing space.
                    if (!String.IsNullOrWhiteSpace(model))
                    {
                        if (!String.IsNullOrWhiteSpace(modelSecondary))
                        {
                            newCup.Model = make + " " + model + " " + modelSecondary + " " + modelSize;
                        }
                        else
                        {
                            newCup.Model = make + " " + model + " " + modelSize;
                        }
                    }
                    else
                    {
                        newCup.Model = make + " " + modelSize;
                    }

                    // Measurement and descriptive values are copied as text exactly as stored,
                    // with "" for any absent field.
                    newCup.TotalCapacity = size.Data.TotalCapacity != null ? size.Data.TotalCapacity.FirstOrDefault().Value : "";
                    newCup.Width = size.Data.Width != null ? size.Data.Width.FirstOrDefault().Value : "";
                    newCup.Length = size.Data.TotalLength != null ? size.Data.TotalLength.FirstOrDefault().Value : "";
                    newCup.BodyLength = size.Data.BodyLength != null ? size.Data.BodyLength.FirstOrDefault().Value : "";
                    newCup.StemLength = size.Data.StemLength != null ? size.Data.StemLength.FirstOrDefault().Value : "";
                    newCup.StemType = size.Data.StemType != null ? size.Data.StemType.FirstOrDefault().Value : "";
                    newCup.Material = size.Data.Material != null ? size.Data.Material.FirstOrDefault().Value : "";
                    newCup.Firmness = size.Data.Firmness != null ? size.Data.Firmness.FirstOrDefault().Value : "";
                    newCup.AirHoles = size.Data.AirHoles != null ? size.Data.AirHoles.FirstOrDefault().Value : "";
                    newCup.MeasuringMarks = size.Data.MeasuringMarks != null ? size.Data.MeasuringMarks.FirstOrDefault().Value : "";
                    newCup.Storage = size.Data.Storage != null ? size.Data.Storage.FirstOrDefault().Value : "";
                    newCup.AppBuyUrl = size.Data.AppBuyUrl != null ? size.Data.AppBuyUrl.FirstOrDefault().Value : "";
                    // Cups are added in the order their ids appear in the brand's Sizes field.
                    cups.Add(newCup);
                }
            }
            return cups;
        }

        /// <summary>
        /// Chooses singular wording only for exactly one review. For example, 0 gives "0 reviews",
        /// 1 gives "1 review" and 12 gives "12 reviews".
        /// </summary>
        private string CreateNumberOfReviewsText(int numberOfReviews)
        {
            if (numberOfReviews == 0)
            {
                return "0 reviews";
            }
            else if (numberOfReviews == 1)
            {
                return "1 review";
            }
            else
            {
                return $"{numberOfReviews} reviews";
            }
        }

        /// <summary>
        /// Every read of this property creates a new Command. The command expects its parameter to
        /// be a Cup, typically the bound size item.
        /// </summary>
        public System.Windows.Input.ICommand WebCommand
            => new Command(e =>
            {
                // Opens the cup's AppBuyUrl through Xamarin.Essentials.Launcher. The returned task
                // is not awaited, so the command returns right away.
                Xamarin.Essentials.Launcher.OpenAsync((e as Cup).AppBuyUrl);
            });
    }
}
