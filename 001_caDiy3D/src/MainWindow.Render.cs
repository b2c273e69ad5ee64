/*
 * Draws the OpenGL view, animates camera moves and answers layer questions. The shorter
 * RenderScene overloads all feed the four-argument one, which clears, sets up camera and light,
 * then draws floor, shadows, models, outline and overlays before flushing and swapping.
 * CameraAnimation drives that same method once per interpolated step, waiting for each frame to
 * finish, and then once more at the target. Layer visibility, lock and colour are looked up by id
 * in listBoxLayer on every call. Collision code and each frame's model filter depend on those
 * lookups.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region RenderScene（シーンの描画）
        /// <summary>
        /// 画面の再描画（現在のシーンとカメラ）
        /// </summary>
        private void RenderScene()
        {
            // Uses the live scene and camera and lets the frame flush without waiting.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        private void RenderScene(RenderMode mode, List<_2xObject> Scene, _2xCamera Camera)
        {
            RenderScene(mode, Scene, Camera, false);
        }

        /// <summary>
        /// シーンを描画する。背景の消去、カメラ、床とグリッド、影、各モデル（レイヤ色・選択・輪郭）、
        /// マニピュレータ、部品名、画面情報の順に描き、バッファを入れ替える。
        /// 画像用（RENDER_IMAGE/CAPTURE/SNS_POSTING）では画面上の表示物を描かず、入れ替えもしない（呼び出し側が読み出す）。
        /// drawAll はドラッグやアニメーションの途中の描画で、描き終わるまで待ってから表示する。
        /// </summary>
        private void RenderScene(RenderMode mode, List<_2xObject> Scene, _2xCamera Camera, bool drawAll)
        {
            // Before loading, or without a control, scene or camera, the call returns without
            // drawing or swapping.
            if (!m_Loaded || glControl1 == null || Scene == null || Camera == null)
            {
                return;
            }
            bool screen = (mode == RenderMode.RENDER_SCREEN);
            int width = glControl1.Width;
            int height = glControl1.Height;
            // 描画時間（360°回転の角度）と MinimumSleep はこの描画の始めから測る
            m_StopWatch.Restart();
            // An exception anywhere in the frame is logged and swallowed, which also skips the
            // swap for that frame.
            try
            {
                // The control's context is made current first, so every following GL call targets
                // it.
                glControl1.MakeCurrent();

                // 背景（部品アイコンの撮影中は白）
                switch (m_CaptureWindowVisibled ? BackgroundMode.e_Background1 : m_Settings.SceneBackgroundMode)
                {
                    case BackgroundMode.e_Background2:
                        GL.ClearColor(0.85f, 0.88f, 0.92f, 1.0f);
                        break;
                    case BackgroundMode.e_Background3:
                        GL.ClearColor(0.15f, 0.15f, 0.17f, 1.0f);
                        break;
                    default:
                        GL.ClearColor(1.0f, 1.0f, 1.0f, 1.0f);
                        break;
                }
                // The stencil is cleared with the rest, so the outline pass starts from zero.
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);

                // カメラとライト
                SetupAmbient(mode, width, height, Camera);

                // 床とグリッド
                if (m_Settings.SceneFloorEnabled && !m_CaptureWindowVisibled)
                {
                    DrawFloor();
                }

                // 表示対象（非表示・非表示レイヤを除く。部品アイコンの撮影中は配置中のモデルだけ）
                List<_2xObject> visible = new List<_2xObject>();
                foreach (_2xObject obj in Scene)
                {
                    // The capture check sits inside the loop, so during capture the scene
                    // contributes nothing and only preview models can be drawn.
                    if (!obj.Hide && CheckVisibleLayer(obj.Layer) && !m_CaptureWindowVisibled)
                    {
                        visible.Add(obj);
                    }
                }
                // Preview models are appended after the scene models, so they are drawn last.
                bool addPreview = ToolBarObjectAdd.IsVisible && !spanelReplaxeButton.IsVisible && m_AddPreModel != null;
                if (addPreview)
                {
                    visible.AddRange(m_AddPreModel);
                }

                // 影（配置中のモデルは RenderShadow が加える）
                if (m_Settings.SceneShadowEnabled && !m_CaptureWindowVisibled)
                {
                    // When there is no preview the predicate passes every model.
                    RenderShadow(visible.FindAll(o => !addPreview || !m_AddPreModel.Contains(o)));
                }

                // モデル。輪郭を強調するときはモデルの描いた所をステンシルに残し、その外側にだけ太線を描く
                bool paintMode = ToolBarMaterial.IsVisible;
                // 輪郭の線は面も描くので、線だけの表示では強調しない
                bool outline = m_Settings.SceneOutlineEnabled && Camera.SceneDrawMode != ModelDrawMode.eDrawEdgeOnly;
                if (outline)
                {
                    GL.Enable(EnableCap.StencilTest);
                    GL.StencilFunc(StencilFunction.Always, 1, 0xFF);
                    // Every fragment the models draw writes 1 into the stencil.
                    GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Replace);
                }
                // 不透明度のある部品は半透明で描く。写真などは描いた後で合成を切るので部品ごとに入れ直す
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                foreach (_2xObject obj in visible)
                {
                    GL.Enable(EnableCap.Blend);
                    // GetFolderColor4 reads m_Camera's layer colour mode, not the Camera argument.
                    // Outside that mode it gives the default colour.
                    obj.Draw(Camera.SceneDrawMode, ModelDrawOperation.eOperationDraw, Camera, false, GetFolderColor4(obj.Layer, false), paintMode);
                }
                GL.Disable(EnableCap.Blend);
                if (outline)
                {
                    GL.StencilFunc(StencilFunction.Notequal, 1, 0xFF);
                    // The outline pass draws only where no model wrote 1, and with Keep it leaves
                    // the stencil unchanged.
                    GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Keep);
                    foreach (_2xObject obj in visible)
                    {
                        obj.Draw(ModelDrawMode.eDrawOutLine, ModelDrawOperation.eOperationDraw, Camera, false, GetFolderColor4(obj.Layer, false), paintMode);
                    }
                    GL.Disable(EnableCap.StencilTest);
                }

                // 現物大の印刷枠
                if (Camera.RealPrintFrameMode && !m_CaptureWindowVisibled)
                {
                    m_RealPrintFrame.Draw(Camera, m_PrintDirection, m_PrintLayout, m_PrintArea, GetGLMajerVersion(), width, height);
                    // The camera and light setup is applied again so the drawing that follows
                    // starts from the scene settings, whatever the frame drawing left.
                    SetupAmbient(mode, width, height, Camera);
                }

                // Overlays appear only on the screen render, never in images or during capture.
                if (screen && !m_CaptureWindowVisibled)
                {
                    // マニピュレータ、寸法・分度器・距離のプレビュー
                    RenderManipulator(getDimDrawRate());

                    // 部品名
                    if (Camera.ScenePartsNameMode != PartsNameDisplayType.NotDisplay)
                    {
                        DrawPartsNames(visible, Camera.ScenePartsNameMode, height);
                    }

                    // 範囲選択、ナビゲータ、メーカーリンク、画面情報とバルーン
                    DrawSelectionArea();
                    SetupAmbient(mode, width, height, Camera);
                    m_Navigation.DrawNavigation(ModelDrawOperation.eOperationDraw, Camera, m_IsTabletMode);
                    // 配置中のモデル、または一つだけ選んだ部品のメーカー
                    _2xObject makerModel = (addPreview && m_AddPreModel.Count > 0) ? m_AddPreModel[0] : (m_SelectedModels.Count == 1 ? m_SelectedModels[0] : null);
                    if (makerModel != null)
                    {
                        m_MakerLink.SetMakerInfo(makerModel.MakerName, makerModel.BrandName, makerModel.MakerURL, m_IsTrial);
                    }
                    else
                    {
                        m_MakerLink.UnSetMakerInfo();
                    }
                    m_MakerLink.DrawTexture(m_IsTrial);
                    if (m_StumpMenuObject.IsVisibled)
                    {
                        m_StumpMenuObject.Draw(width, height);
                    }
                    DrawInformationScreen();
                }

                if (drawAll)
                {
                    // Finish blocks until the GPU has completed, so each animation step is fully
                    // drawn; Flush only submits the commands.
                    GL.Finish();
                }
                else
                {
                    GL.Flush();
                }
                if (mode == RenderMode.RENDER_SCREEN)
                {
                    glControl1.SwapBuffers();
                }
                // GL errors are checked after every frame, whichever mode was drawn.
                CheckError();
            }
            catch (Exception ex)
            {
                Log.GetInstance().WriteException(ex);
            }
        }

        /// <summary>
        /// 部品名をモデルの位置に表示する
        /// </summary>
        private void DrawPartsNames(List<_2xObject> models, PartsNameDisplayType type, int height)
        {
            Color4 c = m_Settings.PartsNameColor;
            // The 0..1 components become 0..255 by truncation; for example 0.5 gives 127.
            System.Drawing.Color color = System.Drawing.Color.FromArgb((int)(c.A * 255), (int)(c.R * 255), (int)(c.G * 255), (int)(c.B * 255));
            // The size is 64 scaled by the name draw rate. The font is created once per call and
            // disposed after all names are drawn.
            using (System.Drawing.Font font = new System.Drawing.Font(m_Settings.PartsNameFontFamily, getPartsNameDrawRate() * 64.0f, m_Settings.PartsNameFontStyle))
            {
                foreach (_2xObject obj in models)
                {
                    string text = obj.GetPartsNameText(type);
                    // 名前の印があるのは部品だけ（木取り表と同じ）
                    if (obj.PartsName == null || string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // WorldToScreen は下端が0の座標を返す。DrawText2D は上端が0
                    System.Drawing.Point p = WorldToScreen(obj.Location);
                    // Example: height 600 and screen Y 100 give y 500.
                    int y = height - p.Y;
                    DrawText2D(TextLayout.Left, p.X, ref y, text, font, color);
                }
            }
        }
        #endregion

        #region CameraAnimation（カメラの移動アニメーション）
        /// <summary>
        /// 現在のカメラから camera へ、注視点・距離・角度・画角を補間しながら描画し、最後に camera に揃える。
        /// アニメーションが無効のときはすぐに揃える。
        /// </summary>
        private void CameraAnimation(_2xCamera camera)
        {
            if (m_Settings.Animation && m_Loaded)
            {
                // A copy is taken so every step interpolates from the same fixed start, while
                // m_Camera changes.
                _2xCamera start = new _2xCamera(m_Camera);
                // θ は近い方向に回す
                double dTheta = camera.theta - start.theta;
                while (dTheta > 180.0) dTheta -= 360.0;
                while (dTheta < -180.0) dTheta += 360.0;
                const int steps = 15;
                // Steps 1 to 14 only, so t never reaches 0 or 1; the end state comes from Set
                // below.
                for (int i = 1; i < steps; i++)
                {
                    // 始めと終わりをゆっくりにする
                    double t = (1.0 - Math.Cos(Math.PI * i / steps)) / 2.0;
                    // 視点モードでは注視点から、ウォークスルーでは位置から Position() が残りを決める
                    m_Camera.vCenter = start.vCenter + (camera.vCenter - start.vCenter) * t;
                    m_Camera.vPosition = start.vPosition + (camera.vPosition - start.vPosition) * t;
                    m_Camera.dist = start.dist + (camera.dist - start.dist) * t;
                    m_Camera.phai = start.phai + (camera.phai - start.phai) * t;
                    m_Camera.theta = start.theta + dTheta * t;
                    m_Camera.fov = start.fov + (camera.fov - start.fov) * t;
                    m_Camera.Position();
                    MinimumSleep(20);
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
                }
            }
            // Runs whether or not the animation ran. When not loaded, the camera is still set,
            // though the render below returns at once.
            m_Camera.Set(camera);
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }
        #endregion

        #region レイヤ
        /// <summary>
        /// レイヤ（フォルダ）が表示中かどうか。見つからないレイヤは表示しない。
        /// </summary>
        internal bool CheckVisibleLayer(int id)
        {
            // An unknown id counts as hidden, so its models drop out of rendering and collision
            // tests.
            LayerListItem layer = FindLayerItem(id);
            return layer != null && layer.IsLayerVisible;
        }

        /// <summary>
        /// レイヤがロックされているかどうか
        /// </summary>
        private bool CheckLockedLayer(int id)
        {
            LayerListItem layer = FindLayerItem(id);
            // An unknown id counts as unlocked.
            return layer != null && layer.IsLocked;
        }

        /// <summary>
        /// 表示中でロックされていないレイヤかどうか
        /// </summary>
        private bool CheckFolderVisibledAndUnlocked(int id)
        {
            // This looks the layer up twice by linear scan.
            return CheckVisibleLayer(id) && !CheckLockedLayer(id);
        }

        private LayerListItem FindLayerItem(int id)
        {
            // Returns the first item with a matching id; items that are not LayerListItem are
            // skipped.
            foreach (object item in listBoxLayer.Items)
            {
                LayerListItem layer = item as LayerListItem;
                if (layer != null && layer.LayerID == id)
                {
                    return layer;
                }
            }
            return null;
        }

        /// <summary>
        /// レイヤの色。always が false のときはレイヤ色モードの間だけ色を返し、それ以外は既定値（モデル自身の色）。
        /// </summary>
        private Color4 GetFolderColor4(int id, bool always)
        {
            if (!always && !m_Camera.LayerColorMode)
            {
                return new Color4();
            }
            LayerListItem layer = FindLayerItem(id);
            System.Windows.Media.SolidColorBrush brush = (layer == null) ? null : layer.LayerColor as System.Windows.Media.SolidColorBrush;
            // A missing layer or a brush that is not a solid colour also gives the default colour.
            if (brush == null)
            {
                return new Color4();
            }
            // Bytes are scaled to 0..1, for example 128 becomes about 0.502, and alpha is always
            // 1.
            return new Color4(brush.Color.R / 255f, brush.Color.G / 255f, brush.Color.B / 255f, 1f);
        }
        #endregion
    }
}
