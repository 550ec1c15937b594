/*
 * Asset metadata from the CMS: its id and its pixel width, which is null when the response omits
 * it.
 */
namespace lorrifen.Models
{
    public class SquidexAsset
    {
        public string Id { get; set; }
        public int? PixelWidth { get; set; }
    }
}
