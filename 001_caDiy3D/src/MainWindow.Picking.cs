/*
 * Handles mouse picking in the OpenGL scene through the legacy selection buffer: hover
 * highlighting, rubber-band area selection, and vertex or face snapping for the dimension and
 * protractor tools, plus lookups of the layer control entry shared by the selected models.
 * SceneHotSelection and AreaPickup follow one pattern. They set up the screen, narrow the
 * projection to a screen region with PickMatrix, redraw eligible models in select mode with their
 * TagID as hit name, then walk m_SelectionBuff. DimensionPickup and ProtractorPickup do not use
 * the selection buffer; they rely on screen-space vertex and face lookups. Results land in shared
 * state: the models' Hot, GuidanceHot and Selected flags, m_HotModel, m_SelectedModels,
 * m_SnapDimension and m_SnapProtractor.
 */
using Microsoft.Web.WebView2.Core;
using Net3dBool;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WForms = System.Windows.Forms;

namespace caDiy3D
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Returns the position in comboBoxLayer of the item whose Tag equals the layer shared by
        /// every selected model. It returns -1 when the selected models sit on different layers or
        /// no item carries that layer. Example: layers {2, 2} give the index of the item tagged 2;
        /// layers {2, 3} give -1 at the first mismatch.
        /// </summary>
        private int GetMultiModelLayerCombo()
        {
            // -1 doubles as "no layer seen yet", so an empty selection leaves it at -1 and the
            // search below then looks for an item tagged -1. A model on layer -1 is likewise
            // treated as if it were the first one.
            int lay = -1;
            foreach (_2xObject obj in m_SelectedModels)
            {
                if (lay == -1)
                {
                    // 先頭オブジェクト
                    lay = obj.Layer;
                }
                else
                {
                    if (lay != obj.Layer)
                    {
                        // 違っていた場合は、-1を返して、反映表示を行わない。
                        return -1;
                    }
                }
            }

            int nn = 0;
            foreach (ComboBoxItem comboitem in comboBoxLayer.Items)
            {
                // Each item's Tag must hold a boxed int; any other Tag makes the unboxing cast
                // throw.
                if (lay == (int)comboitem.Tag)
                {
                    return nn;
                }
                nn++;
            }
            return -1;
        }
        /// <summary>
        /// Same result as GetMultiModelLayerCombo, but the index is looked up in listBoxLayer by
        /// LayerListItem.LayerID.
        /// </summary>
        private int GetMultiModelLayerList()
        {
            int lay = -1;
            foreach (_2xObject obj in m_SelectedModels)
            {
                if (lay == -1)
                {
                    // 先頭オブジェクト
                    lay = obj.Layer;
                }
                else
                {
                    if (lay != obj.Layer)
                    {
                        // 違っていた場合は、-1を返して、反映表示を行わない。
                        return -1;
                    }
                }
            }

            int nn = 0;
            foreach (object objitem in listBoxLayer.Items)
            {
                // An item that is not a UIElement throws at this cast; a UIElement that is not a
                // LayerListItem is skipped.
                LayerListItem item = (UIElement)objitem as LayerListItem;
                if (item == null)
                {
                    continue;
                }
                if (lay == item.LayerID)
                {
                    return nn;
                }
                // nn counts only LayerListItem entries, so the returned index is the position
                // among those items. It differs from the raw listBoxLayer index when other items
                // come before the match.
                nn++;
            }

            return -1;
        }
        
        /// <summary>
        /// シーン内でのホット操作
        /// </summary>
        /// <param name="pos"></param>
        bool SceneHotSelection(System.Drawing.Point pos)
        {
            // バッファ格納した個数
            int hits;
            float aspect;
            double z1, z2;
            // [0]:オブジェクトの数(0か1)
            // [1]:選択されているオブジェクトのzの最小値
            // [2]:選択されているオブジェクトのzの最大値
            // [3,...]:選択されているオブジェクト名(tagの値)
            int[] viewport = new int[4];


            // Set to true only when the first pass over m_SceneModels below switches some model's
            // Hot flag on or off. Group highlighting and GuidanceHot changes do not set it. This
            // is the return value.
            bool IsRedrawChanged = false;

            // While the cut-list or object-add toolbar is open, or a zoom, pan or camera-rotate
            // mode is active, no hover picking runs and false is returned without touching any
            // model.
            if (ToolBarCutList.IsVisible || ToolBarObjectAdd.IsVisible)
            {
                return false;
            }

            if (m_SidePanel_ModeSelection == SP_ModeSelection.e_Zoom
                || m_SidePanel_ModeSelection == SP_ModeSelection.e_Pan
                || m_SidePanel_ModeSelection == SP_ModeSelection.e_CameraRotate)
            {
                return false;
            }

            // Screen rendering setup runs first so that the viewport read next matches the
            // control's current size.
            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            // ビューポートの取得
            GL.GetInteger(GetPName.Viewport, viewport);

            // バッファ領域確保
            GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);
            // NameStackの操作を有効にする
            GL.RenderMode(RenderingMode.Select);

            // 名前スタックの初期化
            GL.InitNames();
            // 投影モード
            GL.MatrixMode(MatrixMode.Projection);
            GL.Enable(EnableCap.DepthTest);
            try
            {
                // The projection is pushed here and popped after drawing, so picking leaves the
                // normal projection matrix as it was.
                GL.PushMatrix();
                GL.LoadIdentity();

                // Restricts the view volume to a 5 by 5 pixel square centred on the cursor, so
                // only geometry under that square produces hit records.
                PickMatrix((double)pos.X, (double)pos.Y, 5, 5, viewport);
                // Aspect comes from the full viewport, not the pick square, so the camera
                // projection matches the normal view.
                aspect = (float)viewport[2] / (float)viewport[3];
                // ※Projectionを有効、GL.LoadIdentityしないと伸び縮みして表示されてしまう
                m_Camera.ViewSet(aspect);

                // オブジェクトを操作
                GL.MatrixMode(MatrixMode.Modelview);
                // 初期化
                GL.LoadIdentity();

                // カメラ位置から見たときの座標系を作る。
                Matrix4 ret = m_Camera.LookAt();
                GL.MultMatrix(ref ret);

                // cnt advances for every model, drawn or not, so each TagID is the model's 1-based
                // position in m_SceneModels. For example, the third model gets 3 even when the
                // second is skipped with -1.
                int cnt = 1;
                // With the material toolbar shown, comment, dimension, protractor and screw models
                // are excluded from picking, and Draw receives true as its last argument.
                if (ToolBarMaterial.IsVisible)
                {
                    // 以下を平面配置からの選択対象とする
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        if (!CheckLockedLayer(obj.Layer)
                            && CheckVisibleLayer(obj.Layer)
                            && !obj.Hide
                            && obj.ModelType != ModelType.eModelTypeComment
                            && obj.ModelType != ModelType.eModelTypeDimension
                            && obj.ModelType != ModelType.eModelTypeProtractor
                            && obj.ModelType != ModelType.eModelTypeScrew)
                        {
                            // 各オブジェクトの描画。当たり判定IDをtagに設定。
                            obj.TagID = cnt;
                            obj.Draw(ModelDrawMode.eDrawFaceOnly, ModelDrawOperation.eOperationSelect,
                                m_Camera, false, new Color4(), ToolBarMaterial.IsVisible);
                        }
                        else
                        {
                            obj.TagID = -1;
                        }
                        cnt++;
                    }
                }
                else
                {
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        if (!CheckLockedLayer(obj.Layer)
                            && CheckVisibleLayer(obj.Layer)
                            && !obj.Hide)
                        {
                            // 各オブジェクトの描画。当たり判定IDをtagに設定。
                            obj.TagID = cnt;
                            obj.Draw(ModelDrawMode.eDrawFaceOnly, ModelDrawOperation.eOperationSelect,
                                m_Camera, false, new Color4(), false);
                        }
                        else
                        {
                            obj.TagID = -1;
                        }
                        cnt++;
                    }
                }


                // Popping the projection and calling RenderMode(Render) ends selection mode and
                // yields the number of hit records in m_SelectionBuff. OpenGL returns a negative
                // count when the buffer overflowed, in which case the loop below does not run.
                GL.MatrixMode(MatrixMode.Projection);
                GL.PopMatrix();
                // NameStackの操作を終了
                GL.Flush();

                // ヒットした個数
                hits = GL.RenderMode(RenderingMode.Render);

                // バッファーの中を解析する
                int ptr;
                // Parsing state. z1 is the nearest accepted depth so far and hotModel the current
                // winner. The volume and area pairs hold the winner's and the candidate's sizes
                // for tie-breaks. isHazureModelEvent is set once a flat (zero-volume) model wins,
                // and tmpGuideURLTag keeps a second hit name.
                int hitZ = -1;
                uint names0 = 0;
                ptr = 0;
                z1 = 99999.9;
                z2 = 0;
                _2xObject hotModel = null;
                double modelSizeVolume = 99999.9;
                double modelSizeVolume2 = 0;
                double modelSizeArea = 99999.9;
                double modelSizeArea2 = 0;
                bool isHazureModelEvent = false;
                int tmpGuideURLTag = -1;
                // Each record in m_SelectionBuff is laid out as [name count, min depth, max depth,
                // names...]; ptr points at the start of the current record.
                for (int i = 0; i < hits; i++)
                {
                    names0 = m_SelectionBuff[ptr];
                    // Records without names carry no tag and are skipped, though ptr still
                    // advances past their three header words.
                    if (names0 > 0)
                    {
                        // 1点目のデプス値(整数の範囲から0.0～1.0の実数に換算)
                        z2 = (double)m_SelectionBuff[ptr + 1] / (double)0xffffffff;
                        // The minimum depth is scaled from the unsigned 32-bit range to 0.0–1.0
                        // and truncated to five decimals, so depths that differ only slightly
                        // count as equal. For example, 0.4999912 and 0.4999987 both become 0.49999
                        // and go to the size tie-break.
                        z2 = (int)(z2 * 100000) / 100000.0;

                        // このz位置で判定
                        if (z2 <= z1)
                        {
                            // The first name of the record is taken as the model's TagID.
                            hitZ = (int)m_SelectionBuff[ptr + 3];

                            _2xObject taggedModel = SearchModelbyTag(m_SceneModels, hitZ);
                            if (taggedModel != null)
                            {
                                // A first hit, or one strictly nearer than z1, replaces the winner
                                // outright; a hit at the same rounded depth goes to the size
                                // comparison instead.
                                if (hotModel == null || z2 < z1)
                                {
                                    hotModel = taggedModel;

                                    modelSizeVolume2 = taggedModel.Size.X * taggedModel.Size.Z * taggedModel.Size.Y;
                                    // A solid keeps its volume for later ties. A zero-volume model
                                    // instead gets an area from its type, or from the two size
                                    // axes that are not zero, and isHazureModelEvent is set.
                                    if (modelSizeVolume2 > 0)
                                    {
                                        modelSizeVolume = modelSizeVolume2;
                                    }
                                    else
                                    {
                                        // 寸法線オブジェクト
                                        if (taggedModel.ModelType == ModelType.eModelTypeDimension)
                                        {
                                            modelSizeArea = taggedModel.Size.X * taggedModel.Size.Z / 2;
                                        }
                                        // プロトラクタオブジェクト
                                        else if (taggedModel.ModelType == ModelType.eModelTypeProtractor)
                                        {
                                            _2xProtractor pro = (_2xProtractor)taggedModel;
                                            // A protractor's area is the circular sector with
                                            // radius Size.X / 2 and its Angle in degrees. For
                                            // example, Size.X 10 and Angle 90 give 25 × π × 90 /
                                            // 360 ≈ 19.63.
                                            modelSizeArea = Math.Pow((pro.Size.X / 2), 2) * Math.PI * pro.Angle / 360d;
                                        }
                                        else if (taggedModel.Size.X == 0)
                                        {
                                            modelSizeArea = taggedModel.Size.Y * taggedModel.Size.Z;
                                        }
                                        else if (taggedModel.Size.Y == 0)
                                        {
                                            modelSizeArea = taggedModel.Size.X * taggedModel.Size.Z;
                                        }
                                        else
                                        {
                                            modelSizeArea = taggedModel.Size.X * taggedModel.Size.Y;
                                        }
                                        isHazureModelEvent = true;
                                    }
                                }
                                else
                                {
                                    // 立体が2個あった場合
                                    // 立体の大きい方の体積比較をおこなって、判定対象を選定する
                                    modelSizeVolume2 = taggedModel.Size.X * taggedModel.Size.Z * taggedModel.Size.Y;

                                    // 寸法線オブジェクト
                                    if (taggedModel.ModelType == ModelType.eModelTypeDimension)
                                    {
                                        modelSizeArea2 = taggedModel.Size.X * taggedModel.Size.Z / 2;
                                    }
                                    // プロトラクタオブジェクト
                                    else if (taggedModel.ModelType == ModelType.eModelTypeProtractor)
                                    {
                                        _2xProtractor pro = (_2xProtractor)taggedModel;
                                        modelSizeArea2 = Math.Pow((pro.Size.X / 2), 2) * Math.PI * pro.Angle / 360d;
                                    }
                                    else if (taggedModel.Size.X == 0)
                                    {
                                        modelSizeArea2 = taggedModel.Size.Y * taggedModel.Size.Z;
                                    }
                                    else if (taggedModel.Size.Y == 0)
                                    {
                                        modelSizeArea2 = taggedModel.Size.X * taggedModel.Size.Z;
                                    }
                                    else
                                    {
                                        modelSizeArea2 = taggedModel.Size.X * taggedModel.Size.Y;
                                    }

                                    // Tie-break at equal depth. While the current winner is a
                                    // solid, any flat candidate takes over; otherwise the smaller
                                    // volume wins. Once a flat model has won, only a flat
                                    // candidate with a smaller area can replace it, so solids
                                    // never displace it.
                                    if (!isHazureModelEvent)
                                    {
                                        if (modelSizeVolume2 == 0)
                                        {
                                            hotModel = taggedModel;
                                            hitZ = taggedModel.TagID;
                                            modelSizeArea = modelSizeArea2;
                                            isHazureModelEvent = true;
                                        }
                                        else
                                        {
                                            if (modelSizeVolume2 < modelSizeVolume)
                                            {
                                                hotModel = taggedModel;
                                                hitZ = taggedModel.TagID;
                                                modelSizeVolume = modelSizeVolume2;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        if (modelSizeVolume2 == 0
                                            && modelSizeArea2 < modelSizeArea)
                                        {
                                            hotModel = taggedModel;
                                            hitZ = taggedModel.TagID;
                                            modelSizeArea = modelSizeArea2;
                                        }
                                    }
                                }
                                // For any hit model with a guidance URL, the record's second name
                                // at ptr + 4 is kept for the guidance test after the loop.
                                if (taggedModel.HasGuidanceURL)
                                {
                                    tmpGuideURLTag = (int)m_SelectionBuff[ptr + 4];
                                }
                            }
                            // z1 moves to this record's depth on every record that passed the z2
                            // <= z1 check, even when no model carried its tag. Later records
                            // farther than it are then ignored.
                            z1 = z2;
                        }
                    }
                    // Skips the three header words plus names0 names to reach the next record.
                    ptr = ptr + (int)(3 + names0);
                }
                
                // 当たりモデルがあったかどうか
                if (hotModel != null)
                {
                    int hitGroupID = 0;
                    // Models matching the winner's TagID become Hot and m_HotModel; every other
                    // model loses Hot and GuidanceHot.
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        if (obj.TagID == hotModel.TagID)
                        {
                            if (!obj.Hot) 
                            {
                                IsRedrawChanged = true;
                            }
                            obj.Hot = true;
                            m_HotModel = obj;

                            hitGroupID = obj.GroupID;

                            if (obj.HasGuidanceURL)
                            {
                                // When the stored second name equals the model's TagID plus 2, the
                                // cursor is taken to be over the guidance part. The model then
                                // shows GuidanceHot instead of Hot, the hand cursor appears, and
                                // clearing hitGroupID skips group highlighting.
                                if (tmpGuideURLTag == (obj.TagID + 2))
                                {
                                    obj.Hot = false;
                                    obj.GuidanceHot = true;
                                    base.Cursor = System.Windows.Input.Cursors.Hand;
                                    hitGroupID = 0;
                                }
                                else
                                {
                                    obj.GuidanceHot = false;
                                    base.Cursor = null;
                                }
                            }
                        }
                        else
                        {
                            if (obj.Hot)
                            {
                                IsRedrawChanged = true;
                            }
                            obj.Hot = false;
                            obj.GuidanceHot = false;
                        }
                    }

                    // When the winner belongs to a group (GroupID above 0), every model with that
                    // GroupID is marked Hot and counted. The count includes the winner itself, and
                    // these Hot changes do not affect the return value.
                    m_nHotModelGroupMember = 0;
                    if (hitGroupID > 0)
                    {
                        foreach (_2xObject obj in m_SceneModels)
                        {
                            if (obj.GroupID == hotModel.GroupID)
                            {
                                obj.Hot = true;
                                m_nHotModelGroupMember++;
                            }
                        }
                    }
                }
                else
                {
                    // No hit: all highlighting, the hot model and the cursor are cleared.
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        if (obj.Hot)
                        {
                            IsRedrawChanged = true;
                        }
                        obj.Hot = false;
                        obj.GuidanceHot = false;
                    }
                    m_nHotModelGroupMember = 0;
                    m_HotModel = null;
                    base.Cursor = null;
                }
                GL.MatrixMode(MatrixMode.Modelview);
            }
            catch (TypeInitializationException)
            {
                // A TypeInitializationException ends the pass early with the flag gathered so far,
                // skipping the switch back to the modelview matrix.
                return IsRedrawChanged;
            }

            return IsRedrawChanged;
        }

        /// <summary>
        /// マウス位置をビュー座標に射影する領域をビューポートバッファにセットする
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="deltax"></param>
        /// <param name="deltay"></param>
        /// <param name="viewport">ビューポート領域(4つの要素の配列)</param>
        public void PickMatrix(double x, double y, double deltax, double deltay, int[] viewport)
        {
            // Non-positive deltas leave the current matrix untouched, so the projection that
            // follows covers the whole viewport.
            if (deltax <= 0.0 || deltay <= 0.0)
            {
                // ゼロ以下の入力は無視する
                return;
            }

            // Same math as gluPickMatrix: translate then scale so the deltax × deltay region
            // centred on (x, y) fills clip space. Example: viewport (0,0,800,600), x 400, y 300
            // and deltas 5 give translation (0,0) and scale (160,120). At x 0 the X translation is
            // 800 / 5 = 160, which maps the left edge to the view's centre.
            GL.Translate((viewport[2] - 2 * (x - viewport[0])) / deltax, (viewport[3] - 2 * (y - viewport[1])) / deltay, 0d);
            GL.Scale(viewport[2] / deltax, viewport[3] / deltay, 1.0);
        }

        /// <summary>
        /// 「矩形エリア」選択時のミニバッファによる解析
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private bool AreaPickup(int x, int y)
        {
            // バッファ解析位置
            int ptr;
            // バッファ格納した個数
            int hits;
            float aspect;
            // [0]:オブジェクトの数(0か1)
            // [1]:選択されているオブジェクトのzの最小値
            // [2]:選択されているオブジェクトのzの最大値
            // [3,...]:選択されているオブジェクト名(tagの値)
            int[] viewport = new int[4];

            // The rectangle spans from the drag start m_AreaPoint to (x, y) in either direction.
            // For example, start (100, 50) and current (40, 90) give location (40, 50), size 60 ×
            // 40 and centre (70, 70).
            m_AreaRect.Location = new System.Drawing.Point(Math.Min(m_AreaPoint.X, x), Math.Min(m_AreaPoint.Y, y));
            m_AreaRect.Size = new System.Drawing.Size(Math.Abs(m_AreaPoint.X - x), Math.Abs(m_AreaPoint.Y - y));

            // 選択範囲の中心とサイズ
            int cx = m_AreaRect.Left + (m_AreaRect.Width / 2);
            int cy = m_AreaRect.Top + (m_AreaRect.Height / 2);
            int dx = m_AreaRect.Width;
            int dy = m_AreaRect.Height;

            // A rectangle with zero width or height selects nothing and returns false before any
            // GL state or selection is changed.
            if (dx == 0 || dy == 0)
            {
                return false;
            }

            SetupAmbient(RenderMode.RENDER_SCREEN, glControl1.Width, glControl1.Height, m_Camera);

            // ビューポートの取得
            GL.GetInteger(GetPName.Viewport, viewport);

            // バッファ領域確保
            GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);
            // NameStackの操作を有効にする
            GL.RenderMode(RenderingMode.Select);

            // 名前スタックの初期化
            GL.InitNames();
            // 投影モード
            GL.MatrixMode(MatrixMode.Projection);
            GL.Enable(EnableCap.DepthTest);
            GL.PushMatrix();
            GL.LoadIdentity();

            // The pick region is the whole rectangle, centred on it, instead of the small square
            // used for hovering.
            PickMatrix(cx, cy, dx, dy, viewport);
            aspect = (float)viewport[2] / (float)viewport[3];
            // ※Projectionを有効、GL.LoadIdentityしないと伸び縮みして表示されてしまう
            m_Camera.ViewSet(aspect);

            // オブジェクトを操作
            GL.MatrixMode(MatrixMode.Modelview);
            // 初期化
            GL.LoadIdentity();

            // カメラ位置から見たときの座標系を作る。
            Matrix4 ret = m_Camera.LookAt();
            GL.MultMatrix(ref ret);

            // TagIDs are assigned the same way as in SceneHotSelection, but without the
            // material-toolbar filter.
            int cnt = 1;
            foreach (_2xObject obj in m_SceneModels)
            {
                if (!CheckLockedLayer(obj.Layer)
                    && CheckVisibleLayer(obj.Layer)
                    && !obj.Hide)
                {
                    // 各オブジェクトの描画。当たり判定IDをtagに設定。
                    obj.TagID = cnt;
                    obj.Draw(ModelDrawMode.eDrawFaceOnly, ModelDrawOperation.eOperationSelect,
                        m_Camera, false, new Color4(), false);
                }
                else
                {
                    obj.TagID = -1;
                }
                cnt++;
            }

            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();

            // ヒットした個数
            hits = GL.RenderMode(RenderingMode.Render);

            // Desktop: the selection is cleared unless Shift is held. Tablet: it is cleared unless
            // multiple-selection mode is on; in that mode, the Selected flags are reset only when
            // the list is already empty.
            if (!m_IsTabletMode)
            {
                if ((WForms.Control.ModifierKeys & WForms.Keys.Shift) != WForms.Keys.Shift)
                {
                    // 選択をクリアしておく
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        obj.Selected = false;
                    }
                    m_SelectedModels.Clear();
                }
            }
            else
            {
                if(!m_IsMultipleSelectionMode)
                {
                    // 選択をクリアしておく
                    foreach (_2xObject obj in m_SceneModels)
                    {
                        obj.Selected = false;
                    }
                    m_SelectedModels.Clear();
                }
                else
                {
                    // ただし、リスト0件の場合クリアする
                    if(m_SelectedModels.Count == 0)
                    {
                        foreach (_2xObject obj in m_SceneModels)
                        {
                            obj.Selected = false;
                        }
                        m_SelectedModels.Clear();
                    }
                }
            }

            // バッファーの中を解析する
            ptr = 0;
            uint names = 0;
            int hitZ = -1;
            // Every named record is used whatever its depth values, so each model whose TagID
            // appears as a record's first name becomes selected.
            for (int i = 0; i < hits; i++)
            {
                names = m_SelectionBuff[ptr];
                if (names > 0)
                {
                    hitZ = (int)m_SelectionBuff[ptr + 3];

                    foreach (_2xObject obj in m_SceneModels)
                    {
                        if (obj.TagID == hitZ)
                        {
                            obj.Selected = true;
                            // The IndexOf check keeps a model from being added twice when it
                            // appears in several records or was already selected. Only a newly
                            // added grouped model pulls in its group through GroupModelOperation.
                            if (m_SelectedModels.IndexOf(obj) < 0)
                            {
                                m_SelectedModels.Add(obj);
                                if (obj.GroupID > 0)
                                {
                                    // グループモデルが選択された場合はそのグループを探し出して、グループを構成するすべてのモデルを選択する。
                                    GroupModelOperation(obj.GroupID, true);
                                }

                            }
                        }
                    }
                }
                ptr = ptr + (int)(3 + names);
            }

            GL.MatrixMode(MatrixMode.Modelview);
            // SelectModelsChanged(true) runs even when nothing was hit, and m_Executed then
            // records whether at least one model is selected. The method returns true whenever the
            // rectangle was non-empty.
            SelectModelsChanged(true); // 最終は別関数でここは描画終め

            if (m_SelectedModels.Count() >= 1)
            {
                m_Executed = true;
            }


            else
            {
                m_Executed = false;
            }

            return true;
        }

        /// <summary>
        /// 寸法線キャプチャ処理
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private bool DimensionPickup(System.Drawing.Point pos, ref _2xObject hotFaceModel)
        {

            //フラグ
            bool p1CaptureLine = false; //この値がtrueだったらMousePos上において、1番目のスナップ対象を発見した
            bool p2CaptureFace = false; //この値がtrueだったらMousePos上において、2番目のスナップ対象を発見した
            //変数初期化
            hotFaceModel = null;

            // A vertex snap under the cursor is looked up first into hotVertex, with success kept
            // in p1CaptureLine. The snap marker is then hidden, so it shows only if this call
            // places a point.
            OpenTK.Vector3 hotVertex;

            //設定前にスナップの初期化
            hotVertex = new OpenTK.Vector3();

            //１点目出しておく
            p1CaptureLine = HotScreenVertex(pos, ref hotVertex);
            //2回目のセット物位置仮値設定押下する前までは隠しておく
            m_SnapDimension.Visible = false;
            // While searching for the end point, a snapped vertex becomes End only if it differs
            // from Start; otherwise the capture counts as failed. No face lookup is made in this
            // phase, so hotFaceModel stays null.
            if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchEnd)
            {
                //2回目の頂点を認識
                if (p1CaptureLine && m_SnapDimension.Start != hotVertex)
                {
                    m_SnapDimension.End = hotVertex;
                    m_SnapDimension.Visible = true;
                }
                else
                {
                    p1CaptureLine = false;
                }
            }
            else
            {
                //1回目の頂点を認識する前に動作確認
                float betweenDistance = 0;
                // Start-point phase: a face under the cursor is looked up with ObbFaceSelect into
                // hotFaceModel, and a vertex hit without a face becomes Start directly.
                p2CaptureFace = ObbFaceSelect(pos, ref hotFaceModel);
                if (p2CaptureFace) //モデルのフェイスが当たっていたら
                {
                    if (p1CaptureLine)
                    {
                        // When both a face and a vertex are found, the ray from the camera through
                        // the vertex is intersected with the face's plane. That plane passes
                        // through the face's first vertex, with its normal taken from the first
                        // three: t = (n·a − n·p) / (n·d), and the hit is p + t·d.
                        OpenTK.Vector3[] vertexSpaceCrossFace = hotFaceModel.GetVerticesSelectFace();
                        OpenTK.Vector3 normalVector = _2xMath.GetNormal(vertexSpaceCrossFace[0], vertexSpaceCrossFace[1], vertexSpaceCrossFace[2]);
                        OpenTK.Vector3 onAxis = vertexSpaceCrossFace[0];
                        OpenTK.Vector3 posVector = (OpenTK.Vector3)m_Camera.vPosition;
                        OpenTK.Vector3 lookVector = hotVertex - (OpenTK.Vector3)m_Camera.vPosition; ;
                        float c = OpenTK.Vector3.Dot(normalVector, onAxis);
                        float t = (c - OpenTK.Vector3.Dot(normalVector, posVector)) / OpenTK.Vector3.Dot(normalVector, lookVector);
                        OpenTK.Vector3 crossPoint = posVector + t * lookVector;
                        // lookVector's length is the camera-to-vertex distance (t = 1), so the
                        // vertex wins when it lies at or in front of the face plane along that
                        // ray; the face is then dropped and the vertex used as Start. Example:
                        // camera at origin, vertex (0,0,−5), plane z = −10 with normal (0,0,1)
                        // give t = 2 and distance 10 ≥ 5. Otherwise the face stays captured and no
                        // Start is shown.
                        betweenDistance = (crossPoint - (OpenTK.Vector3)m_Camera.vPosition).Length;
                        //最後に見つけた頂点が交差する平面の奥にあったら，その平面上のへ向く
                        if (lookVector.Length <= betweenDistance)
                        {
                            hotFaceModel.HotFaceIndex = FaceIndex.Non;
                            hotFaceModel = null;
                            m_SnapDimension.Start = hotVertex;
                            m_SnapDimension.Visible = true;
                        }
                    }
                }
                else
                {
                    if (p1CaptureLine)
                    {
                        m_SnapDimension.Start = hotVertex;
                        m_SnapDimension.Visible = true;
                    }
                }
            }
            // In dimension mode a preview is built while searching for the end point, or when a
            // face was captured and no vertex became Start. In the end-point phase the model
            // passed to MakePreviewDimension is null.
            if (m_Manipulator.Mode == ModelingMode.eModelingDimension)
            {
                if (m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchEnd || (p2CaptureFace && !m_SnapDimension.Visible))
                {

                    MakePreviewDimension(hotFaceModel);
                    m_SnapDimension.PreviewVisible = true;
                }
                else
                {
                    m_SnapDimension.PreviewVisible = false;

                }
            }
            else
            {
                m_SnapDimension.PreviewVisible = false;
            }
            // True when either a vertex or a face was captured; in the end-point phase a vertex
            // equal to Start gives false.
            return p1CaptureLine || p2CaptureFace;
        }

        /// <summary>
        /// Snaps the protractor marker to the model vertex nearest the cursor in screen space,
        /// within 20 pixels, and in protractor mode builds a preview from it.
        /// </summary>
        private bool ProtractorPickup(System.Drawing.Point pos)
        {
            bool p1CaptureLine = false; //この値がtrueだったらMousePos上において、1番目のスナップ対象を発見した
            //距離や点の保持
            double minDist = 9999.9;
            double tmpDist = 0d;
            List<OpenTK.Vector2> unScalableVertice = new List<OpenTK.Vector2>();
            _2xObject hotModel = null;
            int vertexIndex = 0;

            //頂点情報の収集
            foreach (_2xObject obj in m_SceneModels)
            {
                // Models on hidden layers, or hidden themselves, are skipped; locked layers are
                // not checked here.
                if (!CheckVisibleLayer(obj.Layer) || obj.Hide)
                {

                    continue;
                }
                unScalableVertice.Clear();
                obj.GetScreenVertex(ref unScalableVertice);
                for (int i = 0; i < unScalableVertice.Count; i++)
                {
                    OpenTK.Vector2 pm = unScalableVertice[i];
                    // Euclidean pixel distance; for example, vertex (105, 100) and cursor (100,
                    // 100) give 5, within the 20-pixel limit. Only strictly smaller distances
                    // replace the winner, so on a tie the earlier vertex is kept.
                    tmpDist = (float)Math.Sqrt((double)((pm.X - pos.X) * (pm.X - pos.X) + (pm.Y - pos.Y) * (pm.Y - pos.Y)));
                    if (tmpDist > 20d)
                    {
                        continue;
                    }

                    if (tmpDist < minDist)
                    {
                        minDist = tmpDist;
                        hotModel = obj;
                        vertexIndex = i;
                    }


                }
            }
            //頂点を捕捉したことを判定する
            //どの距離もしきい値より大きかったら中途半端な位置を指定してるからスルー
            if (minDist > 20d || hotModel == null)
            {
                //分度器頂点判定初期化。SNAPDotの場合は、Protractorの方を向くまで非表示のままにしておく。
                if (m_SnapProtractor.Visible) { p1CaptureLine = true; }
                // With no vertex near enough the marker is hidden, but true is still returned when
                // it was visible before this call, so hiding a visible marker also yields true.
                m_SnapProtractor.Visible = false;
            }
            else
            {
                p1CaptureLine = true;
                m_SnapProtractor.Visible = true;
                // The index of the nearest screen vertex is passed to GetWorldVertex to set the
                // marker's world-space centre.
                m_SnapProtractor.Center = hotModel.GetWorldVertex(vertexIndex);
            }
            //モードがプロトラクタの時は、プレビューを表示する。
            if (m_Manipulator.Mode == ModelingMode.eModelingProtractor && m_SnapProtractor.Visible)
            {
                // The preview is built and shown only in protractor mode while the marker is
                // visible; otherwise it is hidden.
                _2xProtractor prot = MakePreviewProtractor();
                m_SnapProtractor.PreviewProtractor = prot;
                m_SnapProtractor.PreviewVisible = true;
            }
            else
            {

                m_SnapProtractor.PreviewVisible = false;
            }
            return p1CaptureLine;
        }


    }
}
