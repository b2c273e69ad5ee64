/*
 * Geometry helpers for placing parts. One restores the manipulator mode from the edit toolbar
 * after a temporary mode. Another measures the box around the selection. Two methods find how far
 * a box can fall, or where a walkthrough stands, by testing oriented boxes against scene models.
 * Others put the add preview at the view centre, with set members turned evenly around Y, and set
 * up the cut list and the check for addable materials. The collision methods skip the same models
 * RenderScene hides: hidden parts, hidden layers and annotation types.
 */
using System;
using System.Collections.Generic;
using OpenTK;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region マニピュレータ
        /// <summary>
        /// 範囲選択・キャプチャなど一時的なモードを終え、編集ツールバーで選ばれている操作に戻す
        /// </summary>
        private void ManipulatorMode_Return()
        {
            // The first checked toggle wins in this fixed order. If none is checked, move mode is
            // the fallback.
            if (tbButtonEditFreeRot.IsChecked == true)
            {
                m_Manipulator.Mode = ModelingMode.eModelingRotFree;
            }
            else if (tbButtonEditSize.IsChecked == true)
            {
                m_Manipulator.Mode = ModelingMode.eModelingSize;
            }
            else if (tbButtonEditCut.IsChecked == true)
            {
                m_Manipulator.Mode = ModelingMode.eModelingCut;
            }
            else if (tbButtonEditRound.IsChecked == true)
            {
                m_Manipulator.Mode = ModelingMode.eModelingRound;
            }
            else
            {
                m_Manipulator.Mode = ModelingMode.eModelingMove;
            }
        }

        /// <summary>
        /// 選択中の部品全体を囲む箱の大きさ。pos には箱の中心が入る。
        /// </summary>
        private Vector3 GetSelectedModelSize(ref Vector3 pos)
        {
            // With no selection the size is zero and pos is left as the caller passed it.
            if (m_SelectedModels.Count == 0)
            {
                return new Vector3();
            }
            // Starting from the extreme float values lets the first model set both corners.
            Vector3 min = new Vector3(float.MaxValue);
            Vector3 max = new Vector3(float.MinValue);
            foreach (_2xObject model in m_SelectedModels)
            {
                // Each axis is measured separately. Example: boxes spanning X 0..10 and 20..30
                // give size X 30 and centre X 15.
                min.X = Math.Min(min.X, model.GetWorldVertexMin(AxisType.eAxisX).X);
                min.Y = Math.Min(min.Y, model.GetWorldVertexMin(AxisType.eAxisY).Y);
                min.Z = Math.Min(min.Z, model.GetWorldVertexMin(AxisType.eAxisZ).Z);
                max.X = Math.Max(max.X, model.GetWorldVertexMax(AxisType.eAxisX).X);
                max.Y = Math.Max(max.Y, model.GetWorldVertexMax(AxisType.eAxisY).Y);
                max.Z = Math.Max(max.Z, model.GetWorldVertexMax(AxisType.eAxisZ).Z);
            }
            pos = (min + max) / 2.0f;
            return max - min;
        }
        #endregion

        #region 当たり判定
        /// <summary>
        /// 部品（obb）を真下に落としたとき、他の部品に当たるまでの距離。何にも当たらなければ floorHeight（床まで）。
        /// 選択中の部品、exceptModels、隠れている部品、寸法・コメント・ネジなどの注記（PictureStockShape より後の種類）は対象外。
        /// </summary>
        private float GetCollisionDist(float floorHeight, OBB obb, List<_2xObject> exceptModels)
        {
            // Starts at the floor distance, so the result can only shrink, never exceed
            // floorHeight.
            float dist = floorHeight;
            // The lowest point of the falling box is its centre Y minus its vertical half-height.
            float bottom = obb.Position.Y - HalfHeightOfOBB(obb);
            foreach (_2xObject model in m_SceneModels)
            {
                if (model.Selected || exceptModels.Contains(model) || model.Hide || !CheckVisibleLayer(model.Layer) || model.ModelType > ModelType.eModelTypePictureStockShape)
                {
                    continue;
                }
                // d is the gap from the falling box's bottom down to this model's top. Example:
                // bottom 50, top 30 gives d 20. A negative d means the top is above the bottom,
                // and d >= dist means something nearer was already found; both are skipped.
                float d = bottom - model.GetWorldVertexMax(AxisType.eAxisY).Y;
                if (d < 0 || d >= dist)
                {
                    continue;
                }
                // d だけ下げ、わずかに食い込ませて重なりを調べる（GetOBB はスナップ用に大きいので実寸の箱で）
                OBB moved = new OBB(obb);
                // The copy sinks 0.0005 past the contact height, so the overlap test sees the
                // boxes touching rather than a zero gap.
                moved.Position.Y -= d + 0.0005f;
                OBB below = new OBB();
                below.Set(model.RealLocation, model.Quaternion, model.SizeOBB);
                // Only a model whose box overlaps the lowered box counts. A lower top that is off
                // to the side does not stop the fall.
                if (CollisionOBB(moved, below))
                {
                    dist = d;
                }
            }
            return dist;
        }

        /// <summary>
        /// ウォークスルーの足元の判定。chkObb（目の高さの箱）に当たる部品は objInBox に入れ（壁）、
        /// posObb（足元の柱）に当たる部品のうち目の高さより低いものの上面までの距離を返す。無ければ height（床まで）。
        /// </summary>
        private float GetCollisionDist(OBB posObb, float height, OBB chkObb, List<_2xObject> objInBox)
        {
            // Starts at the full height, which is the distance to the floor.
            float dist = height;
            foreach (_2xObject model in m_SceneModels)
            {
                if (model.Hide || !CheckVisibleLayer(model.Layer) || model.ModelType > ModelType.eModelTypePictureStockShape)
                {
                    continue;
                }
                OBB modelObb = model.GetOBB();
                // A model hitting the eye-level box is treated as a wall and never as footing,
                // because of the else-if. objInBox is only appended to, never cleared here.
                if (CollisionOBB(chkObb, modelObb))
                {
                    objInBox.Add(model);
                }
                else if (CollisionOBB(posObb, modelObb))
                {
                    float top = model.GetWorldVertexMax(AxisType.eAxisY).Y;
                    // Only tops below eye height count, and the smallest gap wins, which is the
                    // highest step. Example: height 160 with tops 40 and 70 gives gaps 120 and 90,
                    // so the result is 90.
                    if (top < height && height - top < dist)
                    {
                        dist = height - top;
                    }
                }
            }
            return dist;
        }

        // OBB の縦方向の半分の高さ（各軸の半辺の Y 成分の和）
        private static float HalfHeightOfOBB(OBB obb)
        {
            // Each axis's half-length is projected onto world Y and the projections are summed.
            // Example: an unrotated box gives just lenY. Turned 90° about Z, lenX takes its place.
            return Math.Abs(obb.X.Y) * obb.lenX + Math.Abs(obb.Y.Y) * obb.lenY + Math.Abs(obb.Z.Y) * obb.lenZ;
        }
        #endregion

        #region 配置プレビュー
        /// <summary>
        /// 配置プレビューのポリゴンを画面中心に置く。モデルの原点と形の中心のずれ（PreviewOffset）は回転に合わせて足す。
        /// セットの部品（NumberPerSet > 1）は index ごとの角度だけ回り、中心の周りに並ぶ（呼ぶ前に回転を戻しておくこと）。
        /// onFloor が false のときは、落とすアニメーションのために床から 0.1 上げておく。
        /// </summary>
        private void AdjustPreviewModelPlacement(_2xObject model, int index, bool onFloor = false)
        {
            // The set rotation is applied first, so the origin offset below is turned by the final
            // orientation.
            AdjustAngleOfModel(model, index);
            Vector3 offset = Vector3.Transform(model.PreviewOffset, model.Quaternion);
            // X and Z follow the camera's look-at centre. A Y of half the height puts the bottom
            // on the floor at 0.
            model.Location = new Vector3((float)m_Camera.vCenter.X + offset.X,
                                         model.Size.Y / 2 + offset.Y + (onFloor ? 0.0f : 0.1f),
                                         (float)m_Camera.vCenter.Z + offset.Z);
        }

        /// <summary>
        /// セットの部品の向きを、番号に応じて Y 軸回りに等分した角度だけ回す
        /// </summary>
        private void AdjustAngleOfModel(_2xObject model, int index)
        {
            if (model.NumberPerSet > 1)
            {
                // The set rotation is multiplied onto the current one, so repeated calls keep
                // adding turns. Example: NumberPerSet 4, index 1 adds 90° and index 3 adds 270°.
                model.Quaternion = SetMemberRotation(model, index) * model.Quaternion;
            }
        }

        private static Quaternion SetMemberRotation(_2xObject model, int index)
        {
            // Index 0 gives no turn, and index equal to NumberPerSet gives a full turn.
            return Quaternion.FromAxisAngle(Vector3.UnitY, (float)(2 * Math.PI * index / model.NumberPerSet));
        }
        #endregion

        #region カットリスト・規格
        /// <summary>
        /// カットリストの管理を作り、パネルのコントロールに結び付ける
        /// </summary>
        private void InitialCutList()
        {
            m_CutListManager = new CutListManager();
            m_CutListManager.Initialize(stackPanelCutList, canvasCutList, cutAggregateList, listBoxLayer, paintAggregateList);
            // Any unit price edit in the aggregate list calls updateConfirmationFlag.
            cutAggregateList.UnitPriceChanged += (s, e) => updateConfirmationFlag();
        }

        /// <summary>
        /// 規格パネルに追加できる材料が一つでもあるか（自由材料とパーツは表示するものだけ数える）
        /// </summary>
        private bool HasAddableMaterial()
        {
            if (m_StandardManager == null)
            {
                return false;
            }
            // The || chain stops at the first non-empty source. The five sized lists count any
            // entry; DIY materials and other parts count only entries with ItemVisibled set.
            return m_StandardManager.ListLumber.Count > 0 || m_StandardManager.ListPineBoard.Count > 0
                || m_StandardManager.ListPlywood.Count > 0 || m_StandardManager.ListCylinder.Count > 0
                || m_StandardManager.ListRoundBoard.Count > 0
                || m_StandardManager.ListDiyMaterial.Exists(info => info.ItemVisibled)
                || m_StandardManager.ListOtherObject.Exists(parts => parts.ItemVisibled);
        }
        #endregion
    }
}
