/*
 * Shapes the JSON of one cup content item fetched by id through IDbAppClient. Each field maps a
 * language key to its value. CardImage holds a list of strings per language; the rest hold one
 * string each, so sizes and capacities arrive as text. Model, Width, Material and others share
 * names with Cup's properties, though Cup has Length where this has TotalLength.
 */
using System.Collections.Generic;

namespace lorrifen.Models
{
    public class SquidexMenstrualCup : SquidexContent<SquidexMenstrualCupData>
    {
    }

    public class SquidexMenstrualCupData
    {
        public Dictionary<string, List<string>> CardImage { get; set; }
        public Dictionary<string, string> Make { get; set; }
        public Dictionary<string, string> Model { get; set; }
        public Dictionary<string, string> ModelSecondary { get; set; }
        public Dictionary<string, string> Size { get; set; }
        public Dictionary<string, string> TotalCapacity { get; set; }
        public Dictionary<string, string> Width { get; set; }
        public Dictionary<string, string> TotalLength { get; set; }
        public Dictionary<string, string> BodyLength { get; set; }
        public Dictionary<string, string> StemLength { get; set; }
        public Dictionary<string, string> StemType { get; set; }
        public Dictionary<string, string> Material { get; set; }
        public Dictionary<string, string> Firmness { get; set; }
        public Dictionary<string, string> AirHoles { get; set; }
        public Dictionary<string, string> MeasuringMarks { get; set; }
        public Dictionary<string, string> Storage { get; set; }
        public Dictionary<string, string> AppBuyUrl { get; set; }
    }
}
