/*
 * Flat set of display strings for one cup: its image, model name, each measurement and feature,
 * and a buy link. Measurements are kept as text, not numbers.
 */
namespace lorrifen.Models
{
    public class Cup
    {
        public string Image { get; set; }
        public string Model { get; set; }
        public string TotalCapacity { get; set; }
        public string Width { get; set; }
        public string Length { get; set; }
        public string BodyLength { get; set; }
        public string StemLength { get; set; }
        public string StemType { get; set; }
        public string Material { get; set; }
        public string Firmness { get; set; }
        public string AirHoles { get; set; }
        public string MeasuringMarks { get; set; }
        public string Storage { get; set; }
        public string AppBuyUrl { get; set; }
    }
}
