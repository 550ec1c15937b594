/*
 * Holds a gallery image's asset id and its width, both as text.
 */
namespace lorrifen.Models
{
    public class GalleryImage
    {
        public string ImageId { get; set; }
        public string Width { get; set; }
    }
}
