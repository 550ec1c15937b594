/*
 * One gallery image on a brand's detail page, held as an asset URL string.
 */
namespace lorrifen.ViewModels
{
    public class ImageGalleryImageViewModel
    {
        public string Image { get; set; }
    }
}
