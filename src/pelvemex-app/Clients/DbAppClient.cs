/*
 * Fetches content from the CMS's REST API and turns the JSON into model objects. Each public
 * method only builds a path and hands it to GetAsync. Content items live under
 * api/content/pelvemex and assets under api/apps/pelvemex/assets. GetAsync resolves the path
 * against the base address, adds the language header when one is given, checks the status and
 * deserializes the body. The two brand queries read a list envelope and return just its Items; the
 * by-id calls return the single item.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using lorrifen.Models;
using Newtonsoft.Json;

namespace lorrifen.Clients
{
    // Reads the app's content from the CMS at CMS_URL (https://cms.example/ when unset).
    public class DbAppClient : IDbAppClient
    {
        private const string APP_NAME = "pelvemex";
        private const string BRAND_SCHEMA = "api/content/" + APP_NAME + "/menstrual-cup-brand";
        /// <summary>
        /// One static HttpClient is shared by every call and every instance of the client.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        public async Task<List<SquidexBrand>> GetMenstrualCupBrandsAsync(string squidexCultureName)
        {
            return (await GetAsync<SquidexItems<SquidexBrand>>(BRAND_SCHEMA, squidexCultureName)).Items;
        }

        public async Task<List<SquidexBrand>> GetMenstrualCupBrandBySlugAsync(string slug, string squidexCultureName)
        {
            // Slug "lily-cup" gives the filter text data/slug/iv eq 'lily-cup', escaped to
            // data%2Fslug%2Fiv%20eq%20%27lily-cup%27 before it is appended as $filter. The result
            // is a list because zero or several items may match.
            string filter = Uri.EscapeDataString($"data/slug/iv eq '{slug}'");
            return (await GetAsync<SquidexItems<SquidexBrand>>($"{BRAND_SCHEMA}?$filter={filter}", squidexCultureName)).Items;
        }

        public Task<SquidexMenstrualCup> GetMenstrualCupByIdAsync(Guid id, string squidexCultureName)
        {
            return GetAsync<SquidexMenstrualCup>($"api/content/{APP_NAME}/menstrual-cup/{id}", squidexCultureName);
        }

        public Task<SquidexImageGalleryFolder> GetImageGalleryFolderByIdAsync(Guid id, string squidexCultureName)
        {
            return GetAsync<SquidexImageGalleryFolder>($"api/content/{APP_NAME}/image-gallery-folder/{id}", squidexCultureName);
        }

        public Task<SquidexGalleryImage> GetGalleryImageByIdAsync(Guid id, string squidexCultureName)
        {
            return GetAsync<SquidexGalleryImage>($"api/content/{APP_NAME}/gallery-image/{id}", squidexCultureName);
        }

        public Task<SquidexAsset> GetAssetAsync(string id)
        {
            // Asset metadata is requested without a language, since a null culture makes GetAsync
            // skip the header.
            return GetAsync<SquidexAsset>($"api/apps/{APP_NAME}/assets/{id}", null);
        }

        private static async Task<T> GetAsync<T>(string path, string squidexCultureName)
        {
            Uri baseAddress = new Uri(Environment.GetEnvironmentVariable("CMS_URL") ?? "https://cms.example/");
            using (var request = new HttpRequestMessage(HttpMethod.Get, new Uri(baseAddress, path)))
            {
                if (squidexCultureName != null)
                {
                    request.Headers.Add("X-Languages", squidexCultureName);
                }
                using (var response = await httpClient.SendAsync(request))
                {
                    // Any non-success status throws HttpRequestException, so callers get an
                    // exception, never a null result.
                    response.EnsureSuccessStatusCode();
                    // JSON properties missing from the body leave the matching members null.
                    // Newtonsoft.Json matches names case-insensitively, so a lowercase items or
                    // data property fills Items or Data.
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                }
            }
        }

        /// <summary>
        /// Envelope of list responses. Only its Items array is read; other properties of the
        /// response are ignored.
        /// </summary>
        private class SquidexItems<T>
        {
            public List<T> Items { get; set; }
        }
    }
}
