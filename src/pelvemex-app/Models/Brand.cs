/*
 * Flattened brand row for the list page: display name, full logo URL and the slug used for
 * navigation.
 */
namespace lorrifen.Models
{
    public class Brand
    {
        public string Name { get; set; }
        public string AppLogo { get; set; }
        public string Slug { get; set; }
    }
}
