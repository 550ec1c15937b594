/*
 * Contract for reading CMS content: the brand list, brands matching a slug, and single cups,
 * gallery folders, gallery images and assets by id. Every content call takes the language to
 * request; the asset call takes none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using lorrifen.Models;

namespace lorrifen.Clients
{
    public interface IDbAppClient
    {
        Task<List<SquidexBrand>> GetMenstrualCupBrandsAsync(string squidexCultureName);
        Task<List<SquidexBrand>> GetMenstrualCupBrandBySlugAsync(string slug, string squidexCultureName);
        Task<SquidexMenstrualCup> GetMenstrualCupByIdAsync(Guid id, string squidexCultureName);
        Task<SquidexImageGalleryFolder> GetImageGalleryFolderByIdAsync(Guid id, string squidexCultureName);
        Task<SquidexGalleryImage> GetGalleryImageByIdAsync(Guid id, string squidexCultureName);
        Task<SquidexAsset> GetAssetAsync(string id);
    }
}
