using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    public class ObbTests
    {
        [Fact]
        public void SetStoresHalfExtentsAndRotatedAxes()
        {
            var obb = new OBB();
            obb.Set(new Vector3(1, 2, 3), Quaternion.FromAxisAngle(Vector3.UnitY, (float)System.Math.PI / 2), new Vector3(10, 20, 30), true);

            Assert.Equal(new Vector3(1, 2, 3), obb.Position);
            Assert.Equal((10 + MyDefine_OBB.OFFSET_SIZE) / 2f, obb.lenX, 4);
            Assert.Equal(15f + MyDefine_OBB.OFFSET_SIZE / 2f, obb.lenZ, 4);
            // a quarter turn about Y turns the X axis into -Z
            Assert.Equal(-1f, obb.X.Z, 4);
            Assert.Equal(0f, obb.X.X, 4);
        }
    }
}
