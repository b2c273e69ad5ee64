/*
 * Checks the manipulator that draws and picks editing handles, and the ring-shaped stump menu.
 * Picking runs PickHit over a selection buffer, then SetHot with the chosen handle and sub-index,
 * which sets Operation, SubIndex and the current handle set's HotIndex and raises hot enter or
 * leave events. Other cases cover mode mapping, hints, screen-constant handle size, position
 * cubes, draw locations, per-handle size-change lists and the menu's slot enabling, visibility and
 * hit testing.
 */
using System;
using System.Collections.Generic;
using caDiy3D;
using OpenTK;
using Xunit;

namespace caDiy3D.Tests
{
    public class ManipulatorTests
    {
        // 選択バッファの 1 件: 名前の数, 最小深度, 最大深度, 名前...
        private static int[] Hits(params int[][] records)
        {
            var buff = new List<int>();
            foreach (int[] r in records) buff.AddRange(r);
            return buff.ToArray();
        }
        /// <summary>
        /// Scales a 0..1 depth to the full unsigned 32-bit range and keeps the bits in an int: 0.2
        /// gives 858993459, while 0.6 gives 2576980377, which reads as -1717986919.
        /// </summary>
        private static int Depth(double d) { return unchecked((int)(uint)(d * uint.MaxValue)); }

        [Fact]
        public void RotationRingWinsOverResetButtonAndGivesItsBand()
        {
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingRotFree };
            int enter = 0;
            mani.HotMouseEnter += (s, e) => enter++;
            // The first record names 13 at depth 0.1; the second names 3 then 2 at depth 0.5.
            int[] buff = Hits(new[] { 1, Depth(0.1), Depth(0.1), 13 }, new[] { 2, Depth(0.5), Depth(0.5), 3, 2 });

            int sub;
            int hot = _2xManipulator.PickHit(mani.Current, buff, 2, out sub);
            Assert.True(mani.SetHot(mani.Current, hot, sub));

            // Ring 3 wins over the nearer 13, its second name 2 becomes the sub-index, and one
            // enter event is raised.
            Assert.Equal(3, mani.Operation);
            Assert.Equal(2, mani.SubIndex);
            Assert.Equal(3, mani.ManipulatorRotFree.HotIndex);
            Assert.Equal(1, enter);
        }

        [Fact]
        public void SizeHandlePicksNearestAndLeavingClearsHot()
        {
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingSize };
            int leave = 0;
            mani.HotMouseLeave += (s, e) => leave++;
            // Handle 2 at 0.6 and handle 3 at 0.2; picking 3 requires the depths to be compared as
            // unsigned, since 0.6 is negative as an int.
            int[] buff = Hits(new[] { 1, Depth(0.6), Depth(0.6), 2 }, new[] { 1, Depth(0.2), Depth(0.2), 3 });
            int sub;
            mani.SetHot(mani.Current, _2xManipulator.PickHit(mani.Current, buff, 2, out sub), sub);
            Assert.Equal(3, mani.Operation);
            Assert.Equal(3, mani.LastHotIndex);

            // 何も当たらなければホットを外し、最後のハンドルは覚えておく
            Assert.False(mani.SetHot(mani.Current, _2xManipulator.PickHit(mani.Current, new int[0], 0, out sub), sub));
            // With no hit Operation drops to 0 and HotIndex to -1, LastHotIndex keeps 3, and one
            // leave event is raised.
            Assert.Equal(0, mani.Operation);
            Assert.Equal(-1, mani.ManipulatorSize.HotIndex);
            Assert.Equal(3, mani.LastHotIndex);
            Assert.Equal(1, leave);
        }

        [Fact]
        public void MoveModeAsTheWindowNamesItUsesTheMoveHandles()
        {
            // 移動中の処理（スナップの確定、ホイール、Shift）は eModelingManipulator で移動モードを見る
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingMove };
            // Setting eModelingMove reads back as eModelingManipulator, and that mode makes
            // ManipulatorMove the current set.
            Assert.Equal(ModelingMode.eModelingManipulator, mani.Mode);
            mani.Mode = ModelingMode.eModelingManipulator;
            Assert.Same(mani.ManipulatorMove, mani.Current);
        }

        [Fact]
        public void CutModeShowsTheCutHint()
        {
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingCut };
            Assert.False(string.IsNullOrEmpty(mani.Hint));
            // Cut mode passes the cut handle set's hint through unchanged, and it is not empty.
            Assert.Equal(mani.ManipulatorCut.Hint, mani.Hint);
        }

        [Fact]
        public void HiddenManipulatorIsNeverHot()
        {
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingMove, Visible = false };
            // With Visible false there is no hit even at a point, and IsHot stays false.
            Assert.False(mani.HotSelection(new _2xCamera(), new System.Drawing.Point(10, 10), false, false));
            Assert.False(mani.IsHot);
        }

        [Fact]
        public void HandleKeepsItsScreenSizeWithCameraDistance()
        {
            var move = new ManipulatorMove();
            var camera = new _2xCamera();
            Vector3 eye = (Vector3)camera.vPosition;
            Vector3 dir = -camera.LookVect();

            // m_Size is private, so it is read by reflection after each SetCameraFixedSize.
            var f = typeof(ManipulatorBase).GetField("m_Size", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            move.SetCameraFixedSize(eye - dir * 2, camera);
            float near = ((Vector3)f.GetValue(move)).X;
            move.SetCameraFixedSize(eye - dir * 4, camera);
            float far = ((Vector3)f.GetValue(move)).X;
            // Points two, then four units ahead along the view direction: doubling the distance
            // doubles the X size, so the handle keeps its size on screen.
            Assert.Equal(2.0f, far / near, 3);

            // 正投影図は距離によらず dist だけで決まる
            camera.viewMode = ViewMode.eViewFront;
            move.SetCameraFixedSize(eye - dir * 9, camera);
            // In the front view the expected size depends only on camera.dist; the 9-unit distance
            // plays no part.
            Assert.Equal(0.4f * (float)(camera.dist / 5.5), ((Vector3)f.GetValue(move)).X, 4);
        }

        [Fact]
        public void PositionCubesOnlyForLongParts()
        {
            var camera = new _2xCamera();
            var move = new ManipulatorMove { ModelSize = new Vector3(0.3f, 0.02f, 1.8f), Location = Vector3.Zero };
            // A part 1.8 long gets position cubes; the same part at 0.1 long does not.
            Assert.True(move.IsDrawMovePositionCube(camera));
            move.ModelSize = new Vector3(0.3f, 0.02f, 0.1f);
            Assert.False(move.IsDrawMovePositionCube(camera));
        }

        [Fact]
        public void DrawLocationFallsBackToHandlePosition()
        {
            var mani = new _2xManipulator { Mode = ModelingMode.eModelingSize };
            mani.Location = new Vector3(1, 2, 3);
            Assert.Equal(new Vector3(1, 2, 3), mani.GetDrawLocation(0));
            // 分度器の角度ハンドル 7 は最後の記録枠（5 番目）
            Assert.Equal(mani.ManipulatorSize.GetDrawLocation(5), mani.GetDrawLocation(7));
            // The slot for handle 7 is not Location, so the handle is drawn away from the centre.
            Assert.NotEqual(mani.Location, mani.GetDrawLocation(7));
            mani.Mode = ModelingMode.eModelingPaint;
            // In paint mode DrawLocation falls back to Location.
            Assert.Equal(new Vector3(1, 2, 3), mani.DrawLocation());
        }

        [Fact]
        public void MultiSizeTargetsAreClearedPerHandle()
        {
            var mani = new _2xManipulator();
            mani.SizeChangeObject[2].Add(new MultiSizeChangeObject(1, 2, 0.3f, ModelType.eModelTypePlyWood));
            mani.SizeChangeObjectClear();
            // Clearing keeps all four per-handle lists and only empties them.
            Assert.Equal(4, mani.SizeChangeObject.Length);
            Assert.Empty(mani.SizeChangeObject[2]);
        }

        [Fact]
        public void StumpRoundItemFollowsObjectType()
        {
            var menu = new _2xStumpMenu_Object();
            // Finds the round-mode slot by its type, so the test does not depend on slot order.
            int round = menu.StumpItemTypes.IndexOf(StumpItemType_Object.RoundMode);

            menu.EditModelType = ModelType.eModelTypePlyWood;
            // Round mode is enabled for plywood and disabled for a screw or when no model type is
            // set.
            Assert.True(menu.StumpItem[round].IsEnabled);
            menu.EditModelType = ModelType.eModelTypeScrew;
            Assert.False(menu.StumpItem[round].IsEnabled);
            menu.EditModelType = null;
            Assert.False(menu.StumpItem[round].IsEnabled);
        }

        [Fact]
        public void StumpMenuOutOfRangeSelection()
        {
            var menu = new _2xStumpMenu_Object();
            Assert.Null(menu.SelectedItem);
            // An index one past the item list gives Non, and a Non item set into the menu is
            // hidden.
            Assert.Equal(StumpItemType_Object.Non, menu.GetItemType(menu.StumpItemTypes.Count));
            menu.SetStumpMenuItem(new[] { StumpItemType_Object.Close, StumpItemType_Object.Non });
            Assert.False(menu.StumpItem[1].IsVisibed);
        }

        [Fact]
        public void StumpMenuSlotUnderMouse()
        {
            var menu = new _2xStumpMenu_Object();
            menu.DrawPoint = new System.Drawing.Point(100, 100);
            int r = _2xStumpMenu_Object.MENU_RADIUS;
            // (105, 95) is 5 px right of and above the centre, inside the close area.
            Assert.Equal(0, menu.HitTest(new System.Drawing.Point(105, 95)));       // 中央は閉じる
            Assert.Equal(1, menu.HitTest(new System.Drawing.Point(100, 100 - r)));  // 真上から時計回り
            Assert.Equal(3, menu.HitTest(new System.Drawing.Point(100 + r, 100)));
            // (60, 60) is 40 px left and up, the upper-left slot 8 going clockwise from 1 at the
            // top and 3 at the right.
            Assert.Equal(8, menu.HitTest(new System.Drawing.Point(60, 60)));       // 左上
            Assert.Equal(10, menu.HitTest(new System.Drawing.Point(100, 100 + 2 * r)));
            Assert.Equal(new System.Drawing.PointF(100 + r, 100), menu.GetItemCenter(3));

            string text = "";
            // A hidden menu selects nothing and leaves SelectItemIndex at -1.
            Assert.False(menu.HotSelection(new System.Drawing.Point(100, 100), ref text));
            Assert.Equal(-1, menu.SelectItemIndex);
            menu.IsVisibled = true;
            Assert.True(menu.HotSelection(new System.Drawing.Point(100 + r, 100), ref text));
            // Once visible, the right-hand slot 3 selects the SizeMode item.
            Assert.Equal(StumpItemType_Object.SizeMode, menu.SelectedItem.ItemType);
            menu.SetStumpMenuItem(new[] { StumpItemType_Object.Close, StumpItemType_Object.Non, StumpItemType_Object.Copy });
            // With Non in slot 1 the top position hits nothing, and Copy answers straight below
            // the centre as slot 2.
            Assert.Equal(-1, menu.HitTest(new System.Drawing.Point(100, 100 - r)));
            Assert.Equal(2, menu.HitTest(new System.Drawing.Point(100, 100 + r)));
        }
    }
}
