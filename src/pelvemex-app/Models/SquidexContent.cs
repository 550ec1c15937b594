namespace lorrifen.Models
{
    // A CMS content item; each field of its data maps a language ("iv" when invariant) to the value.
    public class SquidexContent<TData>
    {
        public string Id { get; set; }
        public TData Data { get; set; }
    }
}
