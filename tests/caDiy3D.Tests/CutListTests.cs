/*
 * Checks the cut-list view of parts: the flat outline PartsPolygon.FromObject draws, how turning,
 * mirroring and angled ends change it, shape comparison, the layout shape class, the name text and
 * how broken size and location strings fail. Helpers build lumber and take its single outline
 * together with the size FromObject reports.
 */
using System;
using System.Linq;
using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    public class CutListTests
    {
        /// <summary>
        /// Stock size shares x and y with the part but is fixed at 1.82 along Z.
        /// </summary>
        private static _2xLumber Lumber(float x, float y, float z)
        {
            var lumber = new _2xLumber();
            lumber.Size = new Vector3(x, y, z);
            lumber.StandardSize = new Vector3(x, y, 1.82f);
            return lumber;
        }

        /// <summary>
        /// rotate and reverseLR go to the second and third flags, the other two stay false, and
        /// exactly one polygon is expected.
        /// </summary>
        private static Vector2 Outline(_2xObject model, bool rotate, bool reverseLR, out PartsPolygon top)
        {
            Vector2 size;
            var polygons = PartsPolygon.FromObject(model, false, rotate, reverseLR, false, out size);
            top = Assert.Single(polygons);
            return size;
        }

        [Fact]
        public void PartOnItsBoardRunsAlongTheLengthAndAcrossTheWidth()
        {
            // 30 x 40 x 600 mm lumber seen from above: 600 along the stock, 30 across it
            PartsPolygon top;
            Vector2 size = Outline(Lumber(0.03f, 0.04f, 0.6f), false, false, out top);
            // The part's 0.6 length becomes X and its 0.03 width becomes Y; the 0.04 depth does
            // not show.
            Assert.Equal(0.6f, size.X, 4);
            Assert.Equal(0.03f, size.Y, 4);
            Assert.Equal(4, top.Vertexes.Count);
            Assert.Equal(0f, top.Vertexes.Min(v => v.X), 4);
            Assert.Equal(0.6f, top.Vertexes.Max(v => v.X), 4);
        }

        [Fact]
        public void TurnedBoardPartSwapsLengthAndWidth()
        {
            var board = new _2xBoard();
            board.Size = new Vector3(0.3f, 0.012f, 0.9f);
            PartsPolygon top;
            // With rotate set, the 0.3 x 0.9 board comes out 0.3 along X and 0.9 along Y.
            Vector2 size = Outline(board, true, false, out top);
            Assert.Equal(0.3f, size.X, 4);
            Assert.Equal(0.9f, size.Y, 4);
            Assert.Equal(0.9f, top.Vertexes.Max(v => v.Y), 4);
        }

        [Fact]
        public void AngledEndMovesToTheOtherSideWhenReversed()
        {
            // a 45° cut across the +Z end takes 30 mm off one corner of the 600 mm part
            var lumber = Lumber(0.03f, 0.04f, 0.6f);
            lumber.SetCutAngle(0, CutType.eCutPlusY, 45);
            PartsPolygon top;
            Outline(lumber, false, false, out top);
            // 45° across the 0.03 width takes tan 45° x 0.03 = 0.03 off the length, so one top
            // corner sits at 0.6 - 0.03 = 0.57.
            Assert.Contains(top.Vertexes, v => Math.Abs(v.X - 0.57f) < 1e-4 && Math.Abs(v.Y - 0.03f) < 1e-4);

            Outline(lumber, false, true, out top);
            // Mirroring moves that corner to 0.03, and no vertex is left between 0.5 and 0.59.
            Assert.Contains(top.Vertexes, v => Math.Abs(v.X - 0.03f) < 1e-4 && Math.Abs(v.Y - 0.03f) < 1e-4);
            Assert.DoesNotContain(top.Vertexes, v => v.X > 0.5f && v.X < 0.59f);
        }

        [Fact]
        public void ShapeComparisonNoticesAResizedPartOnly()
        {
            var lumber = Lumber(0.03f, 0.04f, 0.6f);
            Vector2 size;
            var before = PartsPolygon.FromObject(lumber, false, false, false, false, out size);
            // Two outlines of the unchanged part match; shortening it from 0.6 to 0.55 makes them
            // differ.
            Assert.True(PartsPolygon.SameShape(before, PartsPolygon.FromObject(lumber, false, false, false, false, out size)));

            lumber.Size = new Vector3(0.03f, 0.04f, 0.55f);
            Assert.False(PartsPolygon.SameShape(before, PartsPolygon.FromObject(lumber, false, false, false, false, out size)));
        }

        [Fact]
        public void DiyPlatesAndProcessedPartsAreLaidOutByTheirShape()
        {
            // a wave board is a plate; a processed part keeps the shape of what it was cut from
            Assert.Equal(CutListShapeType.board, new _2xDiyMaterial().GetCutListShapeType());
            Assert.Equal(CutListShapeType.bar, new _2xBoolean { OriginalModelType = ModelType.eModelTypeLumber }.GetCutListShapeType());
        }

        [Fact]
        public void PartTextShowsThePartNameNotTheMaterialName()
        {
            var lumber = Lumber(0.03f, 0.04f, 0.6f);
            lumber.CommentText = "SPF 1x4";
            lumber.LinkedCutPartsText = "Leg";
            lumber.UniqueID = 12;
            // CommentText appears in none of the three forms; the name comes from
            // LinkedCutPartsText, with the ID in brackets after it.
            Assert.Equal("Leg", lumber.GetPartsNameText(PartsNameDisplayType.PartsNameOnly));
            Assert.Equal("Leg(12)", lumber.GetPartsNameText(PartsNameDisplayType.PartsNameAndID));
            Assert.Equal("12", lumber.GetPartsNameText(PartsNameDisplayType.IDOnly));
        }

        [Fact]
        public void BrokenSavedSizeOrLocationFailsToLoad()
        {
            // Two comma-separated values are too few for a size and one too few for a location;
            // letters raise FormatException.
            Assert.Throws<IndexOutOfRangeException>(() => new CutListPartsBase { SizeStr = "0.089,1.82" });
            Assert.Throws<IndexOutOfRangeException>(() => new CutParts { LocationStr = "0.6" });
            Assert.Throws<FormatException>(() => new CutParts { LocationStr = "a,b" });
        }
    }
}
