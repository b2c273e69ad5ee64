/*
 * Holds the padding OBB.Set adds to each edge when snap_offset is true.
 */
using OpenTK;

namespace caDiy3D
{
    abstract class MyDefine_OBB 
    {
        public const float OFFSET_SIZE = 0.2f;
    }
}
