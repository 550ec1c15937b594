/*
 * Shapes the JSON of a brand content item; SquidexBrand only fixes the data type of the generic
 * content wrapper. Every field in SquidexBrandData maps a language key to a value, so a caller
 * must pick one entry, as BrandsViewModel does by taking the first. Fields typed as List<string>
 * hold several strings per language, such as the logo asset ids that the list page turns into
 * URLs.
 */
using System.Collections.Generic;

namespace lorrifen.Models
{
    public class SquidexBrand : SquidexContent<SquidexBrandData>
    {
    }

    public class SquidexBrandData
    {
        public Dictionary<string, string> Name { get; set; }
        public Dictionary<string, string> Slug { get; set; }
        public Dictionary<string, List<string>> AppLogo { get; set; }
        public Dictionary<string, string> AverageRating { get; set; }
        /// <summary>
        /// Values here must be JSON integers for Newtonsoft.Json to read them. IsTopBrand below
        /// uses bool?, so a null value deserializes there.
        /// </summary>
        public Dictionary<string, int> NumberOfReviews { get; set; }
        public Dictionary<string, bool?> IsTopBrand { get; set; }
        public Dictionary<string, string> AppAbout { get; set; }
        public Dictionary<string, string> Company { get; set; }
        public Dictionary<string, string> YearFounded { get; set; }
        public Dictionary<string, string> Founder { get; set; }
        public Dictionary<string, string> Ceo { get; set; }
        public Dictionary<string, List<string>> AppHqLocationFlag { get; set; }
        public Dictionary<string, string> AppHqLocation { get; set; }
        public Dictionary<string, List<string>> AppManufacturerLocationFlag { get; set; }
        public Dictionary<string, string> AppManufacturerLocation { get; set; }
        public Dictionary<string, string> AppFdaRegistered { get; set; }
        public Dictionary<string, string> AppFdaCleared { get; set; }
        public Dictionary<string, string> Charity { get; set; }
        public Dictionary<string, string> CustomerService { get; set; }
        public Dictionary<string, string> SatisfactionGuaranteed { get; set; }
        public Dictionary<string, string> AppCompanyWebsite { get; set; }
        public Dictionary<string, List<string>> Sizes { get; set; }
        public Dictionary<string, List<string>> ImageGallery { get; set; }
    }
}
