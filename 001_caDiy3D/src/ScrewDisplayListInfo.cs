/*
 * A plain record of settable properties pairing a list ID and a unique ID with a screw's colour,
 * type, length and diameter.
 */
using OpenTK.Graphics;

namespace caDiy3D
{
    public class ScrewDisplayListInfo
    {
        public float Length { get; set; }
        public int ListID { get; set; }
        public int UniqueID { get; set; }
        public Color4 ScrewColor { get; set; }
        
        public ScrewType ScrewType { get; set; }
        public float ScrewDiameter { get; set; }

        public ScrewDisplayListInfo()
        {
        }
    }
}
