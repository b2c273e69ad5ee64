/*
 * Arranges the selected models in the 3D scene and handles several menu, toolbar and drag-and-drop
 * events of the main window. The arrange methods read m_SelectedModels and store one move per
 * model in an array that follows the list's order. They apply the moves with LocationMove and
 * redraw through RenderScene; when m_Settings.Animation is on, this runs over five frames. Models
 * that share a positive GroupID move as one unit, placed by GroupModelsLocaion or the group vertex
 * helpers. The other handlers reset rotations, apply colours from ColorPickerWindow, toggle
 * NoAggregated, open manuals and accept dropped .cadiy files, pushing undo states where models
 * change.
 */
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Shapes;
using Path = System.IO.Path;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Lines up the X of every selected model, or the centroid X of every selected group, with
        /// the X of a reference model; only X changes.
        /// </summary>
        private void SelectModelsArrangesCenterLR()
        {
            float fTargetPosX = 0.0f;
            Vector3 vecLocation = new Vector3();
            int GroupID = 0;
            bool bGot = false;

            // 基準を決める
            foreach (_2xObject model in m_SelectedModels)
            {
                // The reference is the first selected model whose Criteria is true, and the target
                // is that model's own Location.X, not its group's centroid; if it belongs to a
                // group, that GroupID is kept so the whole group stays where it is.
                if (model.Criteria == true)
                {
                    if (model.GroupID > 0)
                    {
                        GroupID = model.GroupID;
                    }
                    vecLocation = model.Location;
                    fTargetPosX = vecLocation.X;
                    bGot = true;
                    break;
                }
            }
            // When no model has Criteria set, the first entry of m_SelectedModels sets the target
            // and GroupID stays 0, so no group counts as the reference.
            if (bGot == false)
            {
                fTargetPosX = m_SelectedModels[0].Location.X;
            }

            // Holds one move per selected model, in the same order as m_SelectedModels, so the
            // move loop below can pair moves and models by position.
            var fModelMoveVec = new float[m_SelectedModels.Count];
            // With animation the frames run 4, 3, 2, 1, 0; each of the first four closes half of
            // the remaining gap and frame 0 closes the rest, so a 16-unit gap moves 8, 4, 2, 1 and
            // then the last 1. Without animation only frame 0 runs and the whole move happens at
            // once. Locations are read again every frame, so each half is taken from what is left.
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                int i = 0;
                foreach (_2xObject model in m_SelectedModels)
                {
                    if (model.GroupID > 0)
                    {
                        // Members of the reference group are given the target as their own X,
                        // which makes their move zero.
                        if (model.GroupID == GroupID)
                        {
                            vecLocation.X = fTargetPosX;
                        }
                        else
                        {
                            // Any other group is placed by its centroid, so every member of that
                            // group gets the same move and keeps its spacing inside the group.
                            vecLocation = GroupModelsLocaion(model);
                        }
                    }
                    else
                    {
                        vecLocation = model.Location;
                    }
                    if (nFrameNo > 0)
                    {
                        fModelMoveVec[i++] = (fTargetPosX - vecLocation.X) / 2;
                    }
                    else
                    {
                        fModelMoveVec[i++] = fTargetPosX - vecLocation.X;
                    }
                }
                // 移動実行
                int j = 0;
                // MoveVec starts with Y and Z at zero and only X is set, so the move is purely
                // horizontal.
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    // X方向に　- モデル.位置X
                    MoveVec.X = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                // Each frame is drawn as soon as it is made, with the extra argument true; the
                // call after the loop draws the final state with the default argument.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Orders models by Location.X for List.Sort. The difference is scaled by 1000 and cut to
        /// an int, so X values within 0.001 of each other compare as equal (0.0005 becomes 0.5 and
        /// then 0).
        /// </summary>
        private static int CompareX(_2xObject a, _2xObject b)
        {
            return (int)((a.Location.X - b.Location.X) * 1000);
        }

        // 選択物を左右に隙間なく並べる
        private void SelectModelsArrangesPitchLR()
        {
            // Spreads the selected units evenly along X between the leftmost and rightmost unit
            // positions, which stay where they are; a unit is a single model or a whole group. The
            // minimum and maximum start at opposite sentinels, so the first position replaces
            // both.
            float fMinOfXpos = 99999.9f;
            float fMaxOfXpos = -99999.9f;
            float fPitch = 0.0f;
            float fTargetPosX = 0.0f;

            // 2個以下なら何もしない
            if (m_SelectedModels.Count < 3)
            {
                return;
            }
            // ソートする
            m_SelectedModels.Sort(CompareX);

            // The sort above reorders the shared selection list itself, and that sorted order
            // decides which slot each unit gets.
            Vector3 vecLocation;
            int j = 0;
            // listGroup holds one entry per unit, in order of first appearance. A group adds its
            // positive GroupID once, when its first member is met; an ungrouped model adds minus
            // its index. Index 0 is stored as 0, which is not positive, so it still reads back as
            // a single model at index 0.
            List<int> listGroup = new List<int>();
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupID > 0)
                {
                    bool bBlock = false;
                    // Checking for the ID before adding it gives each group a single slot, however
                    // many of its members are selected.
                    foreach (int nID in listGroup)
                    {
                        if (nID == model.GroupID)
                        {
                            bBlock = true;
                        }
                    }
                    if (bBlock == false)
                    {
                        listGroup.Add(model.GroupID);
                    }
                    // グループ
                    vecLocation = GroupModelsLocaion(model);
                }
                else
                {
                    // 単独モデル
                    vecLocation = model.Location;
                    listGroup.Add(-j);      // 単独の場合はマイナスのインデックスにする
                }
                // The extremes are taken over unit positions; a group adds its centroid once for
                // each member, and that value is the same every time.
                if (fMaxOfXpos < vecLocation.X)
                {
                    fMaxOfXpos = vecLocation.X;
                }
                if (fMinOfXpos > vecLocation.X)
                {
                    fMinOfXpos = vecLocation.X;
                }
                j++;
            }
            // Several selected models can collapse into fewer units; for example, five models in
            // two groups give only two entries, and then nothing moves.
            if (listGroup.Count < 3)
            {
                // 結局２個以下
                return;
            }
            // 基準位置からピッチを求める
            fPitch = (fMaxOfXpos - fMinOfXpos) / (listGroup.Count - 1);

            // The pitch divides the span by the number of gaps. Units at X 0, 3 and 10 give a
            // pitch of (10 - 0) / 2 = 5 and targets 0, 5 and 10 for slots 0, 1 and 2, so only the
            // middle unit moves, by 2.
            var fModelMoveVec = new float[m_SelectedModels.Count];
            // Frames work as in SelectModelsArrangesCenterLR: each halves the remaining gap, and
            // frame 0 closes it.
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                for (int i = 0; i < listGroup.Count; i++)
                {
                    // A group slot gives the same target to every selected member of that group; j
                    // walks the whole selection, so each move lands at the member's own index.
                    if (listGroup[i] > 0)
                    {
                        // グループの場合
                        j = 0;
                        foreach (_2xObject model in m_SelectedModels)
                        {
                            if (model.GroupID == listGroup[i])
                            {
                                vecLocation = GroupModelsLocaion(model);
                                fTargetPosX = fMinOfXpos + fPitch * i;
                                if (nFrameNo > 0)
                                {
                                    fModelMoveVec[j] = (fTargetPosX - vecLocation.X) / 2;
                                }
                                else
                                {
                                    fModelMoveVec[j] = fTargetPosX - vecLocation.X;
                                }
                            }
                            j++;
                        }
                    }
                    else
                    {
                        // 単独モデル
                        int index = Math.Abs(listGroup[i]);
                        // A non-positive entry is a negated index into the sorted selection, so
                        // Math.Abs gives back the position of that single model.
                        vecLocation = m_SelectedModels[index].Location;
                        fTargetPosX = fMinOfXpos + fPitch * i;
                        if (nFrameNo > 0)
                        {
                            fModelMoveVec[index] = (fTargetPosX - vecLocation.X) / 2;
                        }
                        else
                        {
                            fModelMoveVec[index] = fTargetPosX - vecLocation.X;
                        }
                    }
                }
                // 移動実行
                j = 0;
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Only X is set on MoveVec, so Y and Z positions are untouched.
                    MoveVec.X = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        // 上辺を合わせる
        private void SelectModelsArrangesUpper()
        {
            // Moves each unit up or down so that its highest world vertex meets the highest top
            // found among all selected units. The sentinel starts below any expected Y, so the
            // first unit sets the target.
            float fTargetPosY = -99999.9f;

            // 最大値を求める
            Vector3 vecVertex;
            // A group's top is the highest world vertex of any of its selected members, so every
            // member gets the same move and the group shifts as one block.
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupID > 0)
                {
                    // グループ
                    vecVertex = GroupModelsWorldVertexMax(model, AxisType.eAxisY);
                }
                else
                {
                    // 単独モデル
                    vecVertex = model.GetWorldVertexMax(AxisType.eAxisY);
                }
                if (fTargetPosY < vecVertex.Y)
                {
                    fTargetPosY = vecVertex.Y;
                }
            }

            // Tops are measured again from the current geometry each frame. With animation, a unit
            // 6 below the target moves 3, 1.5, 0.75, 0.375 and finally 0.375.
            var fModelMoveVec = new float[m_SelectedModels.Count];
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                int i = 0;
                foreach (_2xObject model in m_SelectedModels)
                {
                    if (model.GroupID > 0)
                    {
                        // グループ
                        vecVertex = GroupModelsWorldVertexMax(model, AxisType.eAxisY);
                    }
                    else
                    {
                        // 単独モデル
                        vecVertex = model.GetWorldVertexMax(AxisType.eAxisY);
                    }
                    if (nFrameNo > 0)
                    {
                        fModelMoveVec[i++] = (fTargetPosY - vecVertex.Y) / 2;
                    }
                    else
                    {
                        fModelMoveVec[i++] = fTargetPosY - vecVertex.Y;
                    }
                }
                // 移動実行
                int j = 0;
                // Only Y is set, so the models slide vertically.
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Y方向に　-　ワールドの最大Y
                    MoveVec.Y = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        // 下辺を合わせる
        private void SelectModelsArrangesLower()
        {
            // Works like the top alignment, but the target is the lowest world Y among all units;
            // every unit moves until its lowest vertex sits on that level, and the unit that
            // defines the level does not move.
            float fTargetPosY = 99999.9f;
            // 最小値を求める
            Vector3 vecVertex;
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupID > 0)
                {
                    // グループ
                    vecVertex = GroupModelsWorldVertexMin(model, AxisType.eAxisY);
                }
                else
                {
                    // 単独モデル
                    vecVertex = model.GetWorldVertexMin(AxisType.eAxisY);
                }
                if (fTargetPosY > vecVertex.Y)
                {
                    fTargetPosY = vecVertex.Y;
                }
            }
            
            // Uses the same five-frame halving as the other arrange methods, measured from each
            // unit's current lowest vertex.
            var fModelMoveVec = new float[m_SelectedModels.Count];
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                int i = 0;
                foreach (_2xObject model in m_SelectedModels)
                {
                    if (model.GroupID > 0)
                    {
                        // グループ
                        vecVertex = GroupModelsWorldVertexMin(model, AxisType.eAxisY);
                    }
                    else
                    {
                        // 単独モデル
                        vecVertex = model.GetWorldVertexMin(AxisType.eAxisY);
                    }
                    if (nFrameNo > 0)
                    {
                        fModelMoveVec[i++] = (fTargetPosY - vecVertex.Y) / 2;
                    }
                    else
                    {
                        fModelMoveVec[i++] = fTargetPosY - vecVertex.Y;
                    }
                }
                // 移動実行
                int j = 0;
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Y方向に　-　ワールドの最小Y
                    MoveVec.Y = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        // 上下左右の中心を合わせる
        private void SelectModelsArrangesCenterUL()
        {
            // Works like the X centring, but on Location.Y only: every model or group centroid is
            // brought to the Y of a reference model.
            float fTargetPosY = 0.0f;
            Vector3 vecLocation = new Vector3();
            int GroupID = 0;
            bool bGot = false;

            // 基準を決める
            foreach (_2xObject model in m_SelectedModels)
            {
                // The reference is the first model with Criteria true; if it belongs to a group,
                // that group stays in place because its members take the target as their own Y.
                if (model.Criteria == true)
                {
                    if (model.GroupID > 0)
                    {
                        GroupID = model.GroupID;
                    }
                    vecLocation = model.Location;
                    fTargetPosY = vecLocation.Y;
                    bGot = true;
                    break;
                }
            }
            if (bGot == false)
            {
                // Falls back to the first selected model's Y when no model has Criteria set.
                fTargetPosY = m_SelectedModels[0].Location.Y;
            }

            var fModelMoveVec = new float[m_SelectedModels.Count];
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                int i = 0;
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Groups other than the reference group move by their centroid Y, so their
                    // members keep their heights relative to each other.
                    if (model.GroupID > 0)
                    {
                        if (model.GroupID == GroupID)
                        {
                            vecLocation.Y = fTargetPosY;
                        }
                        else
                        {
                            vecLocation = GroupModelsLocaion(model);
                        }
                    }
                    else
                    {
                        vecLocation = model.Location;
                    }
                    if (nFrameNo > 0)
                    {
                        fModelMoveVec[i++] = (fTargetPosY - vecLocation.Y) / 2;
                    }
                    else
                    {
                        fModelMoveVec[i++] = fTargetPosY - vecLocation.Y;
                    }
                }
                // 移動実行
                int j = 0;
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    MoveVec.Y = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Orders by Location.Y with the same 1000 scale and truncation as CompareX, so Y values
        /// closer than 0.001 compare as equal.
        /// </summary>
        private static int CompareY(_2xObject a, _2xObject b)
        {
            return (int)((a.Location.Y - b.Location.Y) * 1000);
        }

        // 選択物を上下に隙間なく並べる
        private void SelectModelsArrangesPitchUL()
        {
            // Spaces the selected units evenly along Y between the lowest and highest unit
            // positions, which stay fixed. Groups count as one unit at their centroid, and single
            // models are stored in listGroup as negated indexes into the Y-sorted selection.
            float fMinOfYpos = 99999.9f;
            float fMaxOfYpos = -99999.9f;
            float fPitch = 0.0f;
            float fTargetPosY = 0.0f;

            // 2個以下なら何もしない
            if (m_SelectedModels.Count < 3)
            {
                return;
            }
            // ソートする
            m_SelectedModels.Sort(CompareY);

            // The sort above reorders m_SelectedModels in place by Y, and that order sets the slot
            // each unit gets.
            Vector3 vecLocation;
            int j = 0;
            List<int> listGroup = new List<int>();
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupID > 0)
                {
                    bool bBlock = false;
                    foreach (int nID in listGroup)
                    {
                        if (nID == model.GroupID)
                        {
                            bBlock = true;
                        }
                    }
                    if (bBlock == false)
                    {
                        listGroup.Add(model.GroupID);
                    }
                    // グループ
                    vecLocation = GroupModelsLocaion(model);
                }
                else
                {
                    // 単独モデル
                    vecLocation = model.Location;
                    listGroup.Add(-j);      // 単独の場合はマイナスのインデックスにする
                }
                if (fMaxOfYpos < vecLocation.Y)
                {
                    fMaxOfYpos = vecLocation.Y;
                }
                if (fMinOfYpos > vecLocation.Y)
                {
                    fMinOfYpos = vecLocation.Y;
                }
                j++;
            }
            // Fewer than three units leaves no middle unit to move.
            if (listGroup.Count < 3)
            {
                // 結局２個以下
                return;
            }
            // 基準位置からピッチを求める
            fPitch = (fMaxOfYpos - fMinOfYpos) / (listGroup.Count - 1);

            // Units at Y 2, 4 and 14 give a pitch of 6 and targets 2, 8 and 14. The middle unit
            // rises by 4; when animated, it moves 2, 1, 0.5, 0.25 and then the final 0.25.
            var fModelMoveVec = new float[m_SelectedModels.Count];
            for (int nFrameNo = (m_Settings.Animation ? 4 : 0); nFrameNo >= 0; nFrameNo--)
            {
                for (int i = 0; i < listGroup.Count; i++)
                {
                    if (listGroup[i] > 0)
                    {
                        j = 0;
                        foreach (_2xObject model in m_SelectedModels)
                        {
                            // j counts over the whole selection, so each group member gets its
                            // move at its own index.
                            if (model.GroupID == listGroup[i])
                            {
                                vecLocation = GroupModelsLocaion(model);
                                fTargetPosY = fMinOfYpos + fPitch * i;
                                if (nFrameNo > 0)
                                {
                                    fModelMoveVec[j] = (fTargetPosY - vecLocation.Y) / 2;
                                }
                                else
                                {
                                    fModelMoveVec[j] = fTargetPosY - vecLocation.Y;
                                }
                            }
                            j++;
                        }
                    }
                    else
                    {
                        // 単独モデル
                        int index = Math.Abs(listGroup[i]);
                        // Math.Abs turns the stored negative index back into a position in the
                        // sorted selection.
                        vecLocation = m_SelectedModels[index].Location;
                        fTargetPosY = fMinOfYpos + fPitch * i;
                        if (nFrameNo > 0)
                        {
                            fModelMoveVec[index] = (fTargetPosY - vecLocation.Y) / 2;
                        }
                        else
                        {
                            fModelMoveVec[index] = fTargetPosY - vecLocation.Y;
                        }
                    }
                }
                // 移動実行
                j = 0;
                Vector3 MoveVec = new Vector3();
                foreach (_2xObject model in m_SelectedModels)
                {
                    MoveVec.Y = fModelMoveVec[j++];
                    model.LocationMove(MoveVec);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// グループ同士を整列させるための計算 最小頂点を求める
        /// </summary>
        /// <returns></returns>
        private Vector3 GroupModelsWorldVertexMin(_2xObject base_model, AxisType axis)
        {
            // Returns the whole world vertex with the smallest value on the given axis, among the
            // selected models that share base_model's GroupID, base_model included. The search
            // starts from base_model's own minimum, which replaces the sentinel for X, Y and Z.
            // Only the chosen axis is compared; the other components come from the same vertex.
            float fTargetVertex = 999999.9f;
            Vector3 vecVertex = base_model.GetWorldVertexMin(axis);
            Vector3 vecWorld = new Vector3() ;
            float vertex = 0.0f;

            if (axis == AxisType.eAxisX)
            {
                fTargetVertex = vecVertex.X;
            }
            if (axis == AxisType.eAxisY)
            {
                fTargetVertex = vecVertex.Y;
            }
            if (axis == AxisType.eAxisZ)
            {
                fTargetVertex = vecVertex.Z;
            }

            // Members are looked up only in m_SelectedModels, so unselected members of the group
            // do not affect the result.
            foreach (_2xObject model in m_SelectedModels)
            {
                if (base_model.GroupID == model.GroupID)
                {
                    vecWorld = model.GetWorldVertexMin(axis);
                    if (axis == AxisType.eAxisX)
                    {
                        vertex = vecWorld.X;
                    }
                    if (axis == AxisType.eAxisY)
                    {
                        vertex = vecWorld.Y;
                    }
                    if (axis == AxisType.eAxisZ)
                    {
                        vertex = vecWorld.Z;
                    }
                    // The strict comparison keeps the first vertex found when two values tie.
                    if (fTargetVertex > vertex)
                    {
                        fTargetVertex = vertex;
                        vecVertex = vecWorld;
                    }
                }
            }
            return vecVertex;
        }

        /// <summary>
        /// グループ同士を整列させるための計算 最大頂点を求める
        /// </summary>
        /// <returns></returns>
        private Vector3 GroupModelsWorldVertexMax(_2xObject base_model, AxisType axis)
        {
            // Runs the same search as GroupModelsWorldVertexMin with the comparison reversed: it
            // returns the world vertex with the largest value on the axis among selected group
            // members, starting from base_model's own maximum.
            float fTargetVertex = -999999.9f;
            Vector3 vecVertex = base_model.GetWorldVertexMax(axis);
            Vector3 vecWorld = new Vector3();
            float vertex = 0.0f;

            if (axis == AxisType.eAxisX)
            {
                fTargetVertex = vecVertex.X;
            }
            if (axis == AxisType.eAxisY)
            {
                fTargetVertex = vecVertex.Y;
            }
            if (axis == AxisType.eAxisZ)
            {
                fTargetVertex = vecVertex.Z;
            }

            foreach (_2xObject model in m_SelectedModels)
            {
                if (base_model.GroupID == model.GroupID)
                {
                    vecWorld = model.GetWorldVertexMax(axis);
                    if (axis == AxisType.eAxisX)
                    {
                        vertex = vecWorld.X;
                    }
                    if (axis == AxisType.eAxisY)
                    {
                        vertex = vecWorld.Y;
                    }
                    if (axis == AxisType.eAxisZ)
                    {
                        vertex = vecWorld.Z;
                    }
                    if (fTargetVertex < vertex)
                    {
                        fTargetVertex = vertex;
                        vecVertex = vecWorld;
                    }
                }
            }
            return vecVertex;
        }

        /// <summary>
        /// グループ同士を整列させるための計算 位置を見る
        /// </summary>
        /// <returns></returns>
        private Vector3 GroupModelsLocaion(_2xObject base_model)
        {
            // Averages Location over base_model and every other selected model with the same
            // GroupID; members at X 0, 2 and 4 give X 2. The reference check skips base_model in
            // the loop because it is already counted, so the divisor is at least 1. Callers here
            // pass only models with a positive GroupID.
            Vector3 vecVertex = new Vector3();
            int iGroupNum = 0;

            vecVertex = base_model.Location;
            iGroupNum++;
            foreach (_2xObject model in m_SelectedModels)
            {
                if (base_model.GroupID == model.GroupID && base_model != model)
                {
                    // 同じグループIDのとき
                    vecVertex += model.Location;
                    iGroupNum++;
                }
            }
            return vecVertex / iGroupNum;
        }

        // グループ化を考慮して、選択物の個数を返す
        private int CountSlectedModelsNum()
        {
            // Counts selected units: each distinct positive GroupID once and each ungrouped model
            // once. Ungrouped entries are all added as 0 because groupID never changes, but List
            // keeps duplicates; two models of group 5 plus three ungrouped models give 1 + 3 = 4.
            int groupID = 0;
            List<int> groupList = new List<int>();

            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.GroupID > 0)
                {
                    bool bBlock = false;
                    foreach (int nID in groupList)
                    {
                        if (nID == model.GroupID)
                        {
                            bBlock = true;
                        }
                    }
                    if (bBlock == false)
                    {
                        groupList.Add(model.GroupID);
                    }
                }
                else
                {
                    // 単独モデル
                    groupList.Add(-groupID);      // 単独の場合はマイナスのインデックスにする
                }
            }
            return groupList.Count;
        }

        // 選択物の廻転をリセットする
        private void btnRotationReset_Click(object sender, RoutedEventArgs e)
        {
            // Resets the orientation of every selected model. Unless ManiLocate is 1, it also
            // shifts the model's location so that an anchor point on its local Z axis stays where
            // it was in world space. Then one undo state is pushed, a sound plays and the scene is
            // redrawn.
            Matrix4d modelMat = new Matrix4d();
            Vector3d modelWPos = new Vector3d();
            Vector3d vec = new Vector3d();

            // モデル移動量の補正計算
            foreach (_2xObject model in m_SelectedModels)
            {
                // The offsets are cleared for each model, so a model that skips the anchor step
                // gets no shift carried over from the one before.
                modelWPos = new Vector3d();
                vec = new Vector3d();

                // 寸法線、分度器以外には廻転リセット補正適用
                ModelType eModelType = ModelType.eModelTypeLumber;
                // A boolean-result model is handled by the type it was made from, so it gets the
                // same reset rules as its source.
                _2xBoolean change_model = model as _2xBoolean;
                if (change_model == null)
                {
                    eModelType = model.ModelType;
                }
                else
                {
                    eModelType = change_model.OriginalModelType;
                }
                // For dimensions, protractors and screws, modelWPos and vec stay zero, so the
                // later correction leaves their location unchanged while their rotation is still
                // reset.
                if (eModelType != ModelType.eModelTypeDimension &&
                   eModelType != ModelType.eModelTypeProtractor &&
                   eModelType != ModelType.eModelTypeScrew &&
                   m_Manipulator.ManiLocate != 1)         // 変更部材は除外
                {
                    // The anchor is half the model's Z size along local Z: on the plus side when
                    // ManiLocate is 0 and on the minus side when it is 2. Any other value leaves
                    // it at the model's origin.
                    if (m_Manipulator.ManiLocate == 0)
                    {
                        modelWPos.Z = model.Size.Z / 2;     // サイズの半分移動してから
                    }
                    if (m_Manipulator.ManiLocate == 2)
                    {
                        modelWPos.Z = -model.Size.Z / 2;    // サイズの半分移動してから
                    }
                    // vec is where the anchor lies relative to Location under the current
                    // rotation; it is taken before that rotation is replaced.
                    modelMat = Matrix4d.CreateFromQuaternion(
                        new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W));
                                                            // 逆方向に廻転
                    vec = Vector3d.Transform(modelWPos, modelMat);
                }
                // 廻転リセットを適用
                if (eModelType == ModelType.eModelTypeRoundBoard)
                {
                    // Round boards reset to a quarter turn about X and pictures to a quarter turn
                    // about negative Y, not to identity.
                    float angle = (float)(Math.PI / 2.0f);
                    Vector3 axis = new Vector3(1.0f, 0.0f, 0.0f); //X軸を中心に回転させる
                    model.Quaternion = Quaternion.FromAxisAngle(axis, angle);
                }
                else if (eModelType == ModelType.eModelTypePicture)
                {
                    float angle = (float)(Math.PI / 2.0f);
                    Vector3 axis = new Vector3(0, -1.0f, 0.0f); //Y軸を中心に回転させる
                    model.Quaternion = Quaternion.FromAxisAngle(axis, angle);
                }
                else
                {
                    model.Quaternion = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
                }
                // 補正計算（ボタン位置の相対関係を補正する）
                if (m_Manipulator.ManiLocate != 1)          // 変更部材は除外
                {
                    // The anchor is rotated again with the new orientation, and Location moves by
                    // the old offset minus the new one. Example: with Size.Z 10 and ManiLocate 0,
                    // a model turned 180° about X had its anchor (0,0,5) at (0,0,-5) and now at
                    // (0,0,5). Location therefore moves -10 in Z, and the anchor point stays
                    // fixed.
                    modelMat = Matrix4d.CreateFromQuaternion(
                        new Quaterniond(model.Quaternion.X, model.Quaternion.Y, model.Quaternion.Z, model.Quaternion.W));
                    modelWPos = Vector3d.Transform(modelWPos, modelMat);
                    Vector3 pos = new Vector3(
                        (float)(model.Location.X + vec.X - modelWPos.X),
                        (float)(model.Location.Y + vec.Y - modelWPos.Y),
                        (float)(model.Location.Z + vec.Z - modelWPos.Z));
                    model.Location = pos;
                }
            }

            // A single undo state covers every model changed by the reset.
            UndoPushExecute(false);
            m_SoundManager.Play(SoundType.SoundTypeWind);
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        // 視点位置を左に15度回す
        private void MenuViewRotCCW_Click(object sender, RoutedEventArgs e)
        {
             // The target view is built from m_Camera and rotated, and CameraAnimation receives
             // that target; m_Camera itself is not rotated in this handler.
             _2xCamera cameraAnimation = new _2xCamera( m_Camera);
            cameraAnimation.OrthoRotCCW();      // 左に15度回す
            CameraAnimation(cameraAnimation);
        }

        // 視点位置を右に15度回す
        private void MenuViewRotCW_Click(object sender, RoutedEventArgs e)
        {
            // Does the same as the left turn, with the target camera turned the other way.
            _2xCamera cameraAnimation = new _2xCamera(m_Camera);
            cameraAnimation.OrthoRotCW();       // 右に15度回す
            CameraAnimation(cameraAnimation);
        }

        /// <summary>
        /// Serves three colour buttons, told apart by Name. Each opens ColorPickerWindow preset to
        /// the stored colour; only on OK does it apply the new colour, store it and repaint the
        /// button and its icon.
        /// </summary>
        private void menuItemLineColorGallary_Click(object sender, RoutedEventArgs e)
        {
            var clickedItem = sender as System.Windows.Controls.Button;
            var colorType = (clickedItem.Background as SolidColorBrush).Color;
            // colorNew starts from the button's own brush but is used only after a dialog returns
            // OK, and by then it holds the chosen colour.
            Color colorNew = Color.FromArgb(colorType.A, colorType.R, colorType.G, colorType.B);
            Canvas iconCanvas = null;
            ColorPickerWindow colorPickerWindow = new ColorPickerWindow();
            colorPickerWindow.Owner = this;

            if (clickedItem.Name == "buttonLineColor")
            {
                colorPickerWindow.SelectColor = m_LineColor;
                if (colorPickerWindow.ShowDialog() == true)
                {
                    ApplyLineColor(colorPickerWindow.SelectColor);
                    m_LineColor = colorPickerWindow.SelectColor;
                    iconCanvas = iconLineColor;
                    colorNew = m_LineColor;
                }
            }
            else if (clickedItem.Name == "buttonScrewPropertyColor")
            {
                colorPickerWindow.SelectColor = m_ScrewPropertyColor;
                if (colorPickerWindow.ShowDialog() == true)
                {
                    // The screw property colour goes through ApplyLineColor, which recolours the
                    // lines of every selected dimension, protractor, comment and screw, not only
                    // the screws.
                    ApplyLineColor(colorPickerWindow.SelectColor);
                    m_ScrewPropertyColor = colorPickerWindow.SelectColor;
                    iconCanvas = iconScrewPropertyColor;
                    colorNew = m_ScrewPropertyColor;
                }
            }
            else if (clickedItem.Name == "buttonPictureForeColor")
            {
                colorPickerWindow.SelectColor = m_PictureForeColor;
                if (colorPickerWindow.ShowDialog() == true)
                {
                    ApplyPictureForeColor(colorPickerWindow.SelectColor);
                    m_PictureForeColor = colorPickerWindow.SelectColor;
                    iconCanvas = iconPictureForeColor;
                    colorNew = m_PictureForeColor;
                }
            }

            // iconCanvas stays null on Cancel or an unknown button name, so nothing is repainted;
            // on OK the first child of the icon canvas is expected to be a Path.
            if (iconCanvas != null)
            {
                clickedItem.Background = new SolidColorBrush(colorNew);
                (iconCanvas.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(colorNew);
            }
        }

        private void menuItemFolderColor_Click(object sender, RoutedEventArgs e)
        {
            var clickedItem = sender as LayerListItem;
            if (clickedItem != null)
            {
                // The clicked folder is selected first, also when no folder is selected, because
                // ApplyFolderColor recolours listBoxLayer.SelectedItem and not the clicked item.
                LayerListItem selectedLayer = listBoxLayer.SelectedItem as LayerListItem;
                if (selectedLayer == null || selectedLayer.LayerID != clickedItem.LayerID)
                {
                    LayerItemSelection(clickedItem);
                }

                ColorPickerWindow colorPickerWindow = new ColorPickerWindow();
                // The picker opens with the clicked folder's current colour, and the result is
                // applied to the list selection made above.
                var colorNow = clickedItem.LayerColor as SolidColorBrush;
                colorPickerWindow.SelectColor = colorNow.Color;
                colorPickerWindow.Owner = this;
                if (colorPickerWindow.ShowDialog() == true)
                {
                    ApplyFolderColor(colorPickerWindow.SelectColor);
                }
            }
        }


        private void LayerItemSelection(Object sender)
        {
            // Climbs the visual tree from sender until it finds a LayerListItem, so a click on a
            // child element of an item also selects that item. If none is found, or the item is
            // not among listBoxLayer.Items by Equals, the selection stays as it was.
            DependencyObject obj = (DependencyObject)sender;
            LayerListItem ListBoxItem = obj as LayerListItem;
            while (obj != null && ListBoxItem == null)
            {
                obj = VisualTreeHelper.GetParent(obj);
                ListBoxItem = obj as LayerListItem;
                if (ListBoxItem != null)
                {
                    break;
                }
            }
            if (ListBoxItem != null)
            {
                for (int i = 0; i < listBoxLayer.Items.Count; i++)
                {
                    var item = listBoxLayer.Items[i] as LayerListItem;
                    if (item != null && item.Equals(ListBoxItem))
                    {
                        listBoxLayer.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the foreground colour of every selected picture whose colour differs, converting
        /// the WPF colour to System.Drawing with its alpha kept. m_PictureForeColor is stored here
        /// as well as by the caller.
        /// </summary>
        private void ApplyPictureForeColor(System.Windows.Media.Color color)
        {
            bool bChange = false;
            if (m_SelectedModels == null)
            {
                return;
            }

            m_PictureForeColor = color;
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture piccture = (_2xPicture)model;
                    // Comparing first leaves unchanged pictures unflagged, so an undo state is
                    // pushed only when at least one picture actually changed; the scene is redrawn
                    // either way.
                    if (piccture.ForeColor != System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B))
                    {
                        piccture.ForeColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                        piccture.TextureChange = true;
                        bChange = true;
                    }
                }
            }
            if (bChange)
            {
                UndoPushExecute(false);
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
            else
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }
        // 線の表示色を変更する
        private void ApplyLineColor(System.Windows.Media.Color ApplyColor)
        {
            // Sets LineColor on each selected dimension, protractor, comment and screw. Each cast
            // is checked on its own, so a model that matches more than one type gets each
            // assignment.
            if (m_SelectedModels == null)
            {
                return;
            }
            bool bChange = false;

            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    _2xComment comment = model as _2xComment;
                    _2xDimension dimark = model as _2xDimension;
                    _2xProtractor prtractor = model as _2xProtractor;
                    _2xScrew screw = model as _2xScrew;
                    if (dimark != null)
                    {
                        // Channels are scaled from 0–255 to 0–1 (128 becomes about 0.502), and
                        // alpha is forced to 1, so the alpha picked in the dialog is dropped.
                        dimark.LineColor = new Color4(ApplyColor.R / 255.0f, ApplyColor.G / 255.0f, ApplyColor.B / 255.0f, 1.0f);
                        bChange = true;
                    }
                    if (prtractor != null)
                    {
                        prtractor.LineColor = new Color4(ApplyColor.R / 255.0f, ApplyColor.G / 255.0f, ApplyColor.B / 255.0f, 1.0f);
                        bChange = true;
                    }
                    if (comment != null)
                    {
                        comment.LineColor = new Color4(ApplyColor.R / 255.0f, ApplyColor.G / 255.0f, ApplyColor.B / 255.0f, 1.0f);
                        bChange = true;
                    }
                    if (screw != null)
                    {
                        screw.LineColor = new Color4(ApplyColor.R / 255.0f, ApplyColor.G / 255.0f, ApplyColor.B / 255.0f, 1.0f);
                        bChange = true;
                    }
                }
            }
            finally
            {
                // Because this is in finally, the redraw runs even if the loop throws; an undo
                // state is pushed only if some model changed before that point.
                if (bChange)
                {
                    UndoPushExecute(false);
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                }
                else
                {
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                }
            }
        }
        /// <summary>
        /// Recolours the layer currently selected in listBoxLayer. Color.FromRgb makes the brush
        /// fully opaque, whatever alpha was picked. The redraw and DrawingEdited happen only when a
        /// layer is selected.
        /// </summary>
        private void ApplyFolderColor(System.Windows.Media.Color ApplyColor)
        {
            var TargetItem = listBoxLayer.SelectedItem as LayerListItem;
            if (TargetItem != null)
            {
                var newbrush = new SolidColorBrush(Color.FromRgb(ApplyColor.R, ApplyColor.G, ApplyColor.B));
                TargetItem.LayerColor = newbrush;
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                DrawingEdited();
            }
        }

        private void MenuToolCalculater_Click(object sender, RoutedEventArgs e)
        {
            // Calculator.Instance is shown modeless, as a tool window centred on this window; Show
            // returns at once.
            Window calculatorWindow = Calculator.Instance;
            calculatorWindow.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            calculatorWindow.Owner = this;
            calculatorWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            calculatorWindow.Show();
        }

        private void checkBoxNoAggregate_Click(object sender, RoutedEventArgs e)
        {
            bool bChange = false;
            // A three-state check box can report null; it is turned into false so that
            // IsChecked.Value below cannot throw.
            if (checkBoxNoAggregate.IsChecked == null)
            {
                checkBoxNoAggregate.IsChecked = false;
            }
            if (m_SelectedModels == null)
            {
                return;
            }
            
            // 集成材ID一覧を作成して
            HashSet<int> hashsetNoAggregateID = new HashSet<int>();
            // Scene models that share a positive SameSetID with a selected model are gathered so
            // the flag covers the whole set. Scene models with SameSetID 0 never match, because
            // only positive IDs enter the hash set.
            List<_2xObject> listHidden = new List<_2xObject>();

            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.SameSetID > 0)
                {
                    hashsetNoAggregateID.Add(model.SameSetID);
                    // 一致するものを滝す
                    foreach (var modelScene in m_SceneModels)
                    {
                        // hashsetNoAggregateID grows as the outer loop runs, so later models also
                        // pick up sets found earlier. The Contains checks keep a model from being
                        // added twice, whether it is already selected or already collected.
                        if (m_SelectedModels.Contains(modelScene) == false &&
                                listHidden.Contains(modelScene) == false &&
                                hashsetNoAggregateID.Contains(modelScene.SameSetID) &&
                                    modelScene.UniqueID != model.UniqueID)
                        {
                            listHidden.Add(modelScene);
                        }
                    }
                }
            }
            // The gathered models are appended to m_SelectedModels itself, so they stay selected
            // after this handler.
            m_SelectedModels.AddRange(listHidden);

            foreach (_2xObject model in m_SelectedModels)
            {
                // Dimensions, protractors, comments and pictures are skipped; every other model
                // whose flag differs takes the check box value. An undo state is pushed only if
                // one changed, and no redraw is requested here.
                if (model.ModelType != ModelType.eModelTypeDimension &&
                    model.ModelType != ModelType.eModelTypeProtractor &&
                    model.ModelType != ModelType.eModelTypeComment &&
                    model.ModelType != ModelType.eModelTypePicture &&
                    model.NoAggregated != checkBoxNoAggregate.IsChecked.Value)
                {
                    model.NoAggregated = checkBoxNoAggregate.IsChecked.Value;
                    bChange = true;
                }
            }
            if (bChange)
            {
                UndoPushExecute(false);
            }
        }

        private void EditUndo_Click(object sender, RoutedEventArgs e)
        {
            Command_EditUndo();
        }

        private void EditRedo_Click(object sender, RoutedEventArgs e)
        {
            Command_EditRedo();
        }

        private void FileSave_Click(object sender, RoutedEventArgs e)
        {
            OverwriteSaveExecute();
        }

        private void MenuToolHelp_Click(object sender, RoutedEventArgs e)
        {
            OpenReferenceManual();
        }
        /// <summary>
        /// Picks the Japanese or English reference manual by the application culture. It builds
        /// both a download address from m_Settings.ManualURL and a local path under the download
        /// contents folder. An existing local copy is opened unless CompareToReferenceManualVersion
        /// returns true and the network is up; a missing copy is always downloaded, with no network
        /// check.
        /// </summary>
        private void OpenReferenceManual()
        {
            var JapaneseLang = (Application.Current as App).curCulture.Equals(CultureResources.JapanCulture);
            var DownLoadSite = JapaneseLang ? m_Settings.ManualURL + "Product_Ver3_ReferenceManual.pdf":
                                              m_Settings.ManualURL + "Product_Ver3_ReferenceManual_US.pdf" ;
            var PdfFullPath = JapaneseLang ? Path.Combine(_2xUpdates.GetDownloadContentsPath(), PDF_JAPANESE) :
                                             Path.Combine(_2xUpdates.GetDownloadContentsPath(), PDF_ENGLISH);

            // １ DOWNLOAD_CONTROLS部のpdfファイルの存在確認
            if (File.Exists(PdfFullPath))
            {
                // ２ ダウンロード済みのファイルであっても、バージョンの確認は必要
                if (m_Updates?.CompareToReferenceManualVersion(JapaneseLang) ?? false)
                {
                    // インターネット通信が安定的に可能とは限らないので、ネット通信チェック
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        DownloadManuals(PdfFullPath, DownLoadSite);
                    }
                    else
                    {
                        // 日本語・英語のマニュアルファイルを表示
                        OpenManuals(PdfFullPath);
                    }
                }
                else
                {
                    // Also reached when m_Updates is null, because the null-conditional result
                    // falls back to false.
                    OpenManuals(PdfFullPath);
                }
            }
            else 	//  リソースが取得できない場合	
            {
                DownloadManuals(PdfFullPath, DownLoadSite);
            }
        }

        private void MenuToolManual_Click(object sender, RoutedEventArgs e)
        {
            OpenUserManual();
        }

        /// <summary>
        /// Follows the same steps as the reference manual, using the user manual file names,
        /// PDF_JAPANESE_USER or PDF_ENGLISH_USER, and CompareToUserManualVersion.
        /// </summary>
        private void OpenUserManual()
        {
            var JapaneseLang = (Application.Current as App).curCulture.Equals(CultureResources.JapanCulture);
            var DownLoadSite = JapaneseLang ? m_Settings.ManualURL + "Product_Ver3_UsersManual.pdf" :
                                              m_Settings.ManualURL + "Product_Ver3_UsersManual_US.pdf";
            var PdfFullPath = JapaneseLang ? Path.Combine(_2xUpdates.GetDownloadContentsPath(), PDF_JAPANESE_USER) :
                                             Path.Combine(_2xUpdates.GetDownloadContentsPath(), PDF_ENGLISH_USER);

            // １ DOWNLOAD_CONTROLS部のpdfファイルの存在確認
            if (File.Exists(PdfFullPath))
            {
                // ２ ダウンロード済みのファイルであっても、バージョンの確認は必要
                if (m_Updates?.CompareToUserManualVersion(JapaneseLang) ?? false)
                {
                    // インターネット通信が安定的に可能とは限らないので、ネット通信チェック
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        DownloadManuals(PdfFullPath, DownLoadSite);
                    }
                    else
                    {
                        // 日本語・英語のマニュアルファイルを表示
                        OpenManuals(PdfFullPath);
                    }
                }
                else
                {
                    OpenManuals(PdfFullPath);
                }
            }
            else 	//  リソースが取得できない場合	
            {
                DownloadManuals(PdfFullPath, DownLoadSite);
            }
        }

        /// <summary>
        /// Sets the drag effect shown over the window. During an internal drag from the parts
        /// palette or the model list, it returns without touching e. Outside figure mode it refuses
        /// the drop and marks the event handled. Otherwise it allows Copy when any dragged file has
        /// the extension ".cadiy", compared case-sensitively, so ".CADIY" is refused.
        /// </summary>
        private void MainWindow_DragOver(object sender, DragEventArgs e)
        {
            // 部品パレットから部品ドラッグ中の場合チェックしない
            if ((m_dragFolderItemGhost != null) || (m_dragModelListItem != null))
            {
                return;
            }

            // フィギュアモード以外はCADIと受け取る必要はない
            if (m_Navigation.IsFigureMode == false)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // FileDrop data is an array of paths; it is null when the drag carries no files, and
            // then the effect stays None.
            String[] dragFiles = (String[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
            e.Effects = DragDropEffects.None;
            if (dragFiles != null)
            {
                foreach (var dragFileName in dragFiles)
                {
                    var ext = Path.GetExtension(dragFileName);
                    if (ext == ".cadiy")
                    {
                        e.Effects = DragDropEffects.Copy;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only the first ".cadiy" file in the drop. The window is brought to the front and
        /// a confirmation is shown; Cancel ends the loop with nothing done. On OK the path is
        /// written to m_IpcServer.RemoteMessage.Text and m_FileDropMode is set, so the file is
        /// passed on through that message rather than loaded here.
        /// </summary>
        private void MainWindow_Drop(object sender, DragEventArgs e)
        {
            // フィギュアモード以外はCADIと受け取る必要はない
            if (m_Navigation.IsFigureMode == false)
            {
                return;
            }

            // 受け取ったファイル
            String[] dragFiles = (String[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
            if (dragFiles != null)
            {
                foreach (var dragFileName in dragFiles)
                {
                    var ext = Path.GetExtension(dragFileName);
                    if (ext == ".cadiy")
                    {
                        // アクティブにする！！
                        this.Activate();        // ウィンドウを前面に表示して、アクティブにします。	

                        // 確認メッセージ
                        var message = String.Format(caDiy3D.Properties.Resources.mainmsgDropAdd, Path.GetFileNameWithoutExtension(dragFileName));
                        var result = CustomMessageBox.Show(this, message, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
                        if (result != MessageBoxResult.OK)
                        {
                            break;
                        }

                        // フィギュアの追加　＝＞　グループ化
                        m_IpcServer.RemoteMessage.Text = dragFileName;
                        m_FileDropMode = true;

                        break;      // フィギュアファイルは１つのみ処理！
                    }
                }
            }
        }

        private void MenuEdtiCheckOverlap_Click(object sender, RoutedEventArgs e)
        {
            // Runs the overlap check on the current selection, with true as the second argument.
            Command_CheckOverlap(m_SelectedModels, true);
        }

        private void MenuToolSite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://vendor.example/");
        }

        /// <summary>
        /// 最小表示時間のスリープを実行する（ミリ秒）
        /// </summary>
        /// <param name="millisecond"></param>
        private void MinimumSleep(int millisecond)
        {
            // Pads a step out to a minimum duration, measured on m_StopWatch from its last start
            // or reset. With 500 requested and 120 already elapsed it sleeps 380 ms; once elapsed
            // time reaches the request, it returns at once. The sleep blocks the calling thread.
            long elapsed = m_StopWatch.ElapsedMilliseconds;
            if (millisecond > elapsed)
            {
                System.Threading.Thread.Sleep((int)(millisecond - elapsed));
            }
        }
    }
}
