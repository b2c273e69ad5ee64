/*
 * Checks part-side geometry used while editing: resizing from a size handle, vertex snapping,
 * consuming a snap offset, a face's vertices and area, and placing a distance-measure line. Most
 * cases start from a 0.4 x 0.018 x 0.3 board at (1, 0.5, 0) turned 90° about Y, and vectors are
 * compared within 1e-4.
 */
using System;
using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    // ドラッグの計算（マウス量→移動量・角度・長さ、スナップ探索、距離線の配置）は MainWindow にあり
    // Mono では読み込めない。ここでは MainWindow がその結果を渡す部品側の計算を確かめる。
    public class EditModelTests
    {
        private static _2xBoard TurnedBoard()
        {
            var board = new _2xBoard();
            board.Size = new Vector3(0.4f, 0.018f, 0.3f);
            board.Location = new Vector3(1, 0.5f, 0);
            board.Quaternion = Quaternion.FromAxisAngle(Vector3.UnitY, (float)Math.PI / 2);
            return board;
        }

        private static Vector3 FaceCentre(_2xObject model, int mode)
        {
            bool ok;
            // Asks for the world point of handle mode; ok reports whether one was found, and every
            // use here expects it was.
            Vector3 v = model.GetWorldSizeChangeVertex(mode, 8, 0, out ok);
            Assert.True(ok);
            return v;
        }

        private static void Near(Vector3 expected, Vector3 actual)
        {
            // Compares by distance so small float error passes, and the message shows both vectors
            // on failure.
            Assert.True((expected - actual).Length < 1e-4f, expected + " != " + actual);
        }

        [Theory]
        [InlineData(1, 2)]     // サイズのハンドル 1（+X）
        [InlineData(2, 1)]     // ハンドル 2（-X）
        public void SizeHandleMovesOnlyItsOwnFace(int operation, int oppositeMode)
        {
            var board = TurnedBoard();
            Vector3 own = FaceCentre(board, operation);
            Vector3 opposite = FaceCentre(board, oppositeMode);

            // SizeChange: m_SelectedModels[0].SetLength(width, m_Manipulator.Operation - 1)
            board.SetLength(0.5f, operation - 1);

            // Handle 1 or 2 minus one gives length index 0, the X size, which grows from 0.4 to
            // 0.5.
            Assert.Equal(0.5f, board.Size.X, 4);
            // The opposite face must not move, so all 0.1 of the growth lands on the dragged face.
            Near(opposite, FaceCentre(board, oppositeMode));
            // 板の +X は Y 軸まわり 90° で世界の -Z
            Vector3 outward = (operation == 1) ? -Vector3.UnitZ : Vector3.UnitZ;
            Near(own + outward * 0.1f, FaceCentre(board, operation));
            // After the resize the OBB centre follows the updated Location.
            Near(board.Location, board.GetOBB().Position);
        }

        [Fact]
        public void VertexSnapMovesThePartOntoTheOtherCorner()
        {
            var moving = TurnedBoard();
            var other = new _2xBoard();
            other.Size = new Vector3(0.6f, 0.018f, 0.2f);
            other.Location = new Vector3(1.4f, 0.52f, 0.05f);
            other.SetOBB();

            // SearchMoveSnap が見つけた組、ExecuteMoveSnap が差だけ動かす
            var snap = new _2xSnap();
            // Vertex 0 of the moving board is the source, vertex 5 of the other board the
            // destination.
            snap.SetVertex(moving.GetWorldVertex(0), other.GetWorldVertex(5));
            Vector3 src = new Vector3(), dst = new Vector3();
            Assert.True(snap.GetVertex(ref src, ref dst));
            Vector3 before = moving.Location;
            // Moving by dst - src puts vertex 0 on the target vertex, and the OBB moves by the
            // same amount.
            moving.LocationMove(dst - src);

            Near(other.GetWorldVertex(5), moving.GetWorldVertex(0));
            Near(before + (dst - src), moving.GetOBB().Position);

            snap.ClearVertex();
            Assert.False(snap.GetVertex(ref src, ref dst));
            // After ClearVertex the call returns false and overwrites the target left from the
            // earlier call with zero.
            Assert.Equal(new Vector3(), dst);
        }

        [Fact]
        public void SnappedMoveUsesUpItsOffset()
        {
            var board = TurnedBoard();
            Vector3 start = board.Location;
            board.SnapVector = new Vector3(0.01f, 0, 0);     // SearchMoveSnap

            // 移動モードのマウスアップは毎回 LocationMove(SnapVector)
            board.LocationMove(board.SnapVector);
            board.LocationMove(board.SnapVector);

            // Two moves with the same SnapVector add up to one 0.01, so the first move uses the
            // offset up.
            Near(start + new Vector3(0.01f, 0, 0), board.Location);
            Near(board.Location, board.VirtualLocation);     // 描画・ピック位置
        }

        [Fact]
        public void TopFaceOfATurnedBoardLiesOnItsTop()
        {
            var board = TurnedBoard();
            // 寸法・ビス・写真は当たった面の頂点から置く
            Vector3[] top = board.GetVerticesSelectFace((int)FaceIndex.Top);
            Assert.Equal(4, top.Length);
            foreach (Vector3 v in top)
            {
                // Centre height 0.5 plus half the 0.018 thickness gives 0.509.
                Assert.Equal(0.5f + 0.009f, v.Y, 4);
            }
            // The top face of the 0.4 x 0.3 board has area 0.12.
            Assert.Equal(0.4f * 0.3f, board.GetAreaSelectFace(FaceIndex.Top), 4);
            Assert.Empty(board.GetVerticesSelectFace());     // ホットな面なし
        }

        [Theory]
        [InlineData(0.1f, 0.2f, 0.3f, 0.5f, 0.2f, -0.4f)]
        [InlineData(0f, 0f, 0f, 0f, 0f, 0.7f)]       // 回転軸が 0 になる向き
        [InlineData(0.2f, 0f, 0.1f, 0.2f, 0.9f, 0.1f)]
        public void DistanceLineSpansTheTwoPoints(float sx, float sy, float sz, float ex, float ey, float ez)
        {
            // In the second row the line runs from the origin along -Z, so the cross product with
            // UnitZ is zero and the angle is π.
            Vector3 start = new Vector3(sx, sy, sz), end = new Vector3(ex, ey, ez);

            // MakeViewMeasureDistance と同じ置き方
            var dim = new _2xDimension();
            dim.Quaternion = new Quaternion(0, 0, 0, 1);
            Vector3 distance = start - end;
            dim.Size = new Vector3(0.3f, 0, distance.Length);
            // start - (start - end) / 2 is the midpoint, the centre of the line.
            dim.Location = start - distance / 2;
            distance.Normalize();
            // Turns the dimension's Z axis onto the unit direction: the axis is UnitZ × direction
            // and the angle the arccos of their dot product.
            Quaternion q = Quaternion.FromAxisAngle(Vector3.Cross(Vector3.UnitZ, distance), (float)Math.Acos(Vector3.Dot(Vector3.UnitZ, distance)));
            dim.Quaternion = q * dim.Quaternion;

            // GetDistanceXYZValue は頂点 1 と 5 の差の絶対値を X/Y/Z に出す
            Vector3 d = dim.GetWorldVertex(1) - dim.GetWorldVertex(5);
            Assert.Equal(Math.Abs(ex - sx), Math.Abs(d.X), 4);
            Assert.Equal(Math.Abs(ey - sy), Math.Abs(d.Y), 4);
            Assert.Equal(Math.Abs(ez - sz), Math.Abs(d.Z), 4);
            // The Z size holds the full point-to-point length.
            Assert.Equal((end - start).Length, dim.Size.Z, 4);
        }
    }
}
