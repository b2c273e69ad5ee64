/*
 * Mutable record of one entry's attributes (type, name, texture number, color channels, opacity,
 * specular, dimensions, pitch, price, weight, remarks), whose constructor fills in starting
 * values.
 */
namespace caDiy3D
{
    public class CsvLoadPropety
    {
        /// <summary>
        /// Nullable, so null can mean no type has been assigned; the constructor leaves it null.
        /// </summary>
        public CsvTypeID? TypeID { get; set; }
        public string Name { get; set; }
        public int TextureID { get; set; }
        public byte ColorRed { get; set; }
        public byte ColorBlue { get; set; }
        public byte ColorGreen { get; set; }
        public float ColorOpacity { get; set; }
        public float Speculer { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
        public float Length { get; set; }
        public float Thickness { get; set; }
        public float Pitch { get; set; }
        public int Price { get; set; }
        public int Weight { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Strings start empty rather than null, so Name and Remarks can be read without null
        /// checks until a caller assigns null.
        /// </summary>
        public CsvLoadPropety()
        {
            TypeID = null;
            Name = "";
            TextureID = 0;
            ColorRed = 0;
            ColorBlue = 0;
            ColorGreen = 0;
            // Opacity starts at 1.0, unlike every other numeric default, which is zero.
            ColorOpacity = 1.0f;
            Speculer = 0.0f;
            Height = 0.0f;
            Width = 0.0f;
            Length = 0.0f;
            Thickness = 0.0f;
            Pitch = 0.0f;
            Price = 0;
            Weight = 0;
            Remarks = "";
        }
    }
}
