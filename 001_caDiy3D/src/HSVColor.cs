/*
 * Plain holder for one color as hue, saturation and value components.
 */
namespace caDiy3D
{
    /// <summary>
    /// HSV色（H:0～360[°]、S・V:0～1）
    /// </summary>
    public class HSVColor
    {
        public float H { get; set; }
        public float S { get; set; }
        public float V { get; set; }
    }
}
