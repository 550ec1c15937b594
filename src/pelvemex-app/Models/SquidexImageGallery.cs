/*
 * Models for a gallery folder, whose GalleryImages holds a list of strings per language, and for a
 * gallery image, whose Image does the same. Both reuse the generic content wrapper.
 */
using System.Collections.Generic;

namespace lorrifen.Models
{
    public class SquidexImageGalleryFolder : SquidexContent<SquidexImageGalleryFolderData>
    {
    }

    public class SquidexImageGalleryFolderData
    {
        public Dictionary<string, List<string>> GalleryImages { get; set; }
    }

    public class SquidexGalleryImage : SquidexContent<SquidexGalleryImageData>
    {
    }

    public class SquidexGalleryImageData
    {
        public Dictionary<string, List<string>> Image { get; set; }
    }
}
