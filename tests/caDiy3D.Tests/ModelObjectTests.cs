using System;
using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    public class ModelObjectTests
    {
        private static _2xLumber Lumber(float x, float y, float z)
        {
            var lumber = new _2xLumber();
            lumber.Size = new Vector3(x, y, z);
            lumber.StandardSize = new Vector3(x, y, z);
            return lumber;
        }

        [Fact]
        public void LumberPlacedAndTurnedGivesWorldVerticesObbWeightAndPrice()
        {
            var lumber = Lumber(0.03f, 0.04f, 1.82f);
            lumber.Location = new Vector3(1, 0, 0);
            lumber.Quaternion = Quaternion.FromAxisAngle(Vector3.UnitY, (float)Math.PI / 2);
            lumber.SpecificGravity = 0.5f;
            lumber.UnitPrice = 398;
            lumber.SetWeightPrice();

            // corner 0 is +X+Y+Z; a quarter turn about Y sends local +Z to world +X
            Vector3 v = lumber.GetWorldVertex(0);
            Assert.Equal(1 + 0.91f, v.X, 4);
            Assert.Equal(0.02f, v.Y, 4);
            Assert.Equal(1.82f, lumber.GetWorldVertexMax(AxisType.eAxisX).X - lumber.GetWorldVertexMin(AxisType.eAxisX).X, 4);
            Assert.Equal(new Vector3(1, 0, 0), lumber.GetOBB().Position);
            Assert.Equal(1, lumber.GetOBB().Z.X, 4);
            // 3 x 4 x 182 cm = 2184 cm³ at 0.5 g/cm³; the price keeps whole 10s
            Assert.Equal(1092f, lumber.Weight, 0);
            Assert.Equal(390f, lumber.Price);
        }

        [Fact]
        public void QuarterTurnAboutYGivesANinetyDegreeYAngle()
        {
            Vector3 euler = _2xMath.QuaternionToEuler(Quaternion.FromAxisAngle(Vector3.UnitY, (float)Math.PI / 2));
            Assert.Equal((float)Math.PI / 2, euler.Y, 4);
        }

        [Fact]
        public void BoardPriceFollowsAreaAndLumberPriceLength()
        {
            var board = new _2xBoard();
            board.Size = new Vector3(0.5f, 0.012f, 2.0f);
            board.StandardSize = new Vector3(1.0f, 0.012f, 2.0f);
            board.UnitPrice = 2000;
            board.SetWeightPrice();
            Assert.Equal(1000f, board.Price);

            var lumber = Lumber(0.03f, 0.04f, 1.82f);
            lumber.UnitPrice = 1000;
            lumber.SetLength(0.91f, 2);
            Assert.Equal(500f, lumber.Price);
        }

        [Fact]
        public void PriceWithoutStandardSizeIsTheUnitPrice()
        {
            var lumber = Lumber(0.03f, 0.04f, 1.82f);
            lumber.StandardSize = new Vector3();
            lumber.UnitPrice = 398;
            lumber.SetWeightPrice();
            Assert.Equal(390f, lumber.Price);
        }

        [Fact]
        public void SetLengthKeepsTheOppositeEnd()
        {
            var lumber = Lumber(0.03f, 0.04f, 1.0f);
            lumber.SetLength(1.2f, 2);
            Assert.Equal(1.2f, lumber.Size.Z, 5);
            Assert.Equal(-0.5f, lumber.GetWorldVertexMin(AxisType.eAxisZ).Z, 5);
            Assert.Equal(0.7f, lumber.GetWorldVertexMax(AxisType.eAxisZ).Z, 5);
        }

        [Fact]
        public void CutAngleSlantsTheEndAndShortensTheVolume()
        {
            var lumber = Lumber(0.1f, 0.04f, 1.0f);
            float before = lumber.SurfaceArea;
            lumber.SpecificGravity = 1;
            lumber.SetCutAngle((int)CuttingMode.eCutFront, CutType.eCutPlusY, 45);
            lumber.SetWeightPrice();

            Assert.Equal(45f, lumber.GetCutAngle(0, CutType.eCutPlusY));
            // at 45 degrees the +X corner of the front end is 0.1 shorter, the -X corner stays
            Assert.Equal(0.4f, lumber.GetWorldVertex(0).Z, 4);
            Assert.Equal(0.5f, lumber.GetWorldVertex(1).Z, 4);
            // the cut triangle (0.1 x 0.1 / 2) x 0.04 is gone: 4000 - 200 cm³
            Assert.Equal(3800f, lumber.Weight, 0);
            Assert.NotEqual(before, lumber.SurfaceArea);
            Assert.Equal("45,0,0,0,0,0,0,0", lumber.CutValueStr);
        }

        [Fact]
        public void CutAngleIsLimitedAndReplacesTheOtherCutOfThatEnd()
        {
            var lumber = Lumber(0.1f, 0.04f, 0.05f);
            lumber.SetCutAngle(0, CutType.eCutPlusXZ, 10);
            lumber.SetCutAngle(0, CutType.eCutPlusY, 80);

            // the slope may not run past the back end: atan(0.05 / 0.1)
            Assert.Equal(26.565f - 0.01f, lumber.GetCutAngle(0, CutType.eCutPlusY), 2);
            Assert.Equal(0f, lumber.GetCutAngle(0, CutType.eCutPlusXZ));
        }

        [Fact]
        public void RoundCornerTakesAreaAndKeepsTheBox()
        {
            var board = new _2xBoard();
            board.Size = new Vector3(0.4f, 0.02f, 0.4f);
            float square = board.SurfaceArea;
            board.SetRoundSize(0, 0.1f);

            Assert.Equal(0.1f, board.GetRoundSize(0));
            // top and bottom lose (1 - pi / 4) r² each, the sides trade 2r of edge for the arc
            float lost = 2 * (1 - (float)Math.PI / 4) * 0.01f + (0.2f - (float)Math.PI * 0.05f) * 0.02f;
            Assert.InRange(square - board.SurfaceArea, lost * 0.9f, lost * 1.1f);
            Assert.Equal(0.2f, board.GetWorldVertex(0).X, 5);

            board.SetRoundMode(0, 1);
            Assert.Equal(1, board.RoundModes[0]);
        }

        [Fact]
        public void RoundCornerLargerThanTheEdgeIsIgnored()
        {
            var board = new _2xBoard();
            board.Size = new Vector3(0.4f, 0.02f, 0.4f);
            board.SetRoundSize(1, 0.3f);
            board.SetRoundSize(0, 0.2f);
            Assert.Equal(0.3f, board.GetRoundSize(1));
            Assert.Equal(0f, board.GetRoundSize(0));
        }

        [Fact]
        public void CopyKeepsSizeCutsAndPlacement()
        {
            var lumber = Lumber(0.1f, 0.04f, 1.0f);
            lumber.Location = new Vector3(0, 2, 0);
            lumber.UniqueID = 7;
            lumber.SetCutAngle(0, CutType.eCutMinusY, -30);

            _2xObject copy = null;
            lumber.Clone(ref copy);

            Assert.IsType<_2xLumber>(copy);
            Assert.Equal(7, copy.UniqueID);
            Assert.Equal(lumber.GetWorldVertex(6), copy.GetWorldVertex(6));
            Assert.Equal(-30f, copy.GetCutAngle(0, CutType.eCutMinusY));
        }

        [Fact]
        public void VertexOutOfRangeIsTheOrigin()
        {
            var lumber = Lumber(0.03f, 0.04f, 1.82f);
            lumber.Location = new Vector3(5, 5, 5);
            Assert.Equal(new Vector3(), lumber.GetWorldVertex(8));
            Assert.Equal(new Vector3(), lumber.GetWorldVertex(-1));
            Assert.Empty(lumber.GetVerticesSelectFace());
        }

        [Fact]
        public void SelectFaceOfAWireMeshIsItsBoxFace()
        {
            // a wire mesh has only two mesh faces; the face index is one of the box's six
            var mesh = new _2xWireMesh();
            Vector3[] left = mesh.GetVerticesSelectFace((int)FaceIndex.Left);
            Assert.Equal(4, left.Length);
            Assert.All(left, v => Assert.Equal(-mesh.Size.X / 2, v.X, 5));
        }
    }
}
