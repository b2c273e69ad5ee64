/*
 * Runs the main window's drawing-parts tools: dimension lines, protractors, comments, screws and
 * pictures. A floating DrawingPartsAddWindow, the toolbar toggle and a menu item all steer one
 * shared field, m_drawingPartsMode. Each mode button first resets every snap preview through
 * InitAllPreviewInfo and then enters a Command_Add… mode, while activatedDrawer enables the
 * property tab that matches the mode. The placement methods stamp a new object with the current
 * layer and a fresh unique ID, deselect everything else and add it to m_SceneModels as the
 * selection. Most then push an undo step and re-render. Closing the dialog resets the previews,
 * stores its position and unchecks the toggle; unchecking the toggle returns to an edit tool.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using OpenTK;
using OpenTK.Graphics;
using System.Collections.Generic;

using Microsoft.Win32;
using System.Xml.Linq;
        
                        using System.Windows.Interop;
                        using System.Windows.Documents;
        using System.Linq;


namespace caDiy3D
{
    using actionRecord = Dictionary<int, _2xObject>;

    public partial class MainWindow
    {
       #region 画像
        /// <summary>
        /// 追加された画像オブジェクトのプロパテイ設定
        /// </summary>
        /// <param name="model"></param>
        private void setNewlyAddedPictureProperty(_2xPicture model)
        {
            // Fills a newly created picture from the current property panel, then inserts it into
            // the scene as the only selected model; a null model leaves the scene untouched.
            if (model == null)
            {
                return;
            }

            // The device context is assigned before the first ResetText call, and ResetText is
            // called again below once the text settings are applied.
            model.SetHDC(m_ControlDC);
            model.ResetText();
            model.Layer = NowLayerID();
            model.UniqueID = GetObjectUniqueID();

            // A three-state check box can report null, so it is forced to false, in the UI as
            // well; otherwise IsChecked.Value below would throw.
            if (CheckBoxPictureFrameVisibled.IsChecked == null)
            {
                CheckBoxPictureFrameVisibled.IsChecked = false;
            }
            model.FrameVisibled = CheckBoxPictureFrameVisibled.IsChecked.Value;

            if (CheckBoxPictureAspectRatioFixed.IsChecked == null)
            {
                CheckBoxPictureAspectRatioFixed.IsChecked = false;
            }
            model.AspectRatioFixed = CheckBoxPictureAspectRatioFixed.IsChecked.Value;

            // Index 0 is the image tab, and -1, when no tab is selected, also falls into image
            // mode.
            if (tabPictureMode.SelectedIndex <= 0)
            {
                //画像
                model.ImageMode = true;
                //保存される抽象的なパスを絶対的なパスに変換
                string path = getPictureImageFilePath();
                // With no path the picture is still added in image mode, just without an image
                // being set.
                if (String.IsNullOrEmpty(path) == false)
                {
                    setImagePitureObject(model, path);
                }

            }
            else
            {
                //文字
                model.ImageMode = false;

                //文字サイズ
                int tcsize = getTextPictureFontSize();
                // getTextPictureFontSize clamps its result to -10..100, so the size runs from 10
                // (at -10) to 560 (at 100); an entry that does not parse gives 0 and therefore 60.
                model.FontSize = 60 + 5 * tcsize;

                //文字色
                model.ForeColor = System.Drawing.Color.FromArgb(
                    m_PictureForeColor.A,
                    m_PictureForeColor.R,
                    m_PictureForeColor.G,
                    m_PictureForeColor.B);

                //文字スタイル
                System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
                // Bold and Italic are OR-ed in as flags, so ticking both gives Bold | Italic; a
                // null check state counts as unchecked.
                if (ckPictureFontStyleBold.IsChecked == true)
                {
                    fs |= System.Drawing.FontStyle.Bold;
                }
                if (ckPictureFontStyleItalic.IsChecked == true)
                {
                    fs |= System.Drawing.FontStyle.Italic;
                }
                model.FontStyle = fs;

                //背景に画像を表示
                model.BackColorMode = (ckPictureBackColorMode.IsChecked == true) ? true : false;

                //フォント
                if (comboPictureFontFamily.SelectedIndex >= 0)
                {
                    // Only ComboBoxItem entries are read, and the string form of the displayed
                    // content becomes the font family name.
                    ComboBoxItem cbi = comboPictureFontFamily.SelectedItem as ComboBoxItem;
                    if (cbi != null)
                    {
                        model.FontFamily = cbi.Content.ToString();
                    }
                }

                // Called again after all the text properties (size, colour, style, family) are
                // set, so that these settings come after it.
                model.ResetText();
            }

            //新規で作成されたので、他のオブジェクトの選択を解除する
            foreach (var m in m_SceneModels)
            {
                // Clearing every other Selected flag keeps the new picture as the single selected
                // model, which matches the rebuilt m_SelectedModels list below.
                m.Selected = false;
            }
            m_SceneModels.Add(model);

            model.Selected = true;

            // The picture is already in m_SceneModels when SelectModelsChanged and UndoPushExecute
            // run, so both see it.
            m_SelectedModels.Clear();
            m_SelectedModels.Add(model);

            //選択状態の変更
            SelectModelsChanged(true);

            //Undoテーブルに登録
            UndoPushExecute();

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }
        #endregion

        #region コメント

        /// <summary>
        /// Switches the manipulator into comment placement. It clears selection and hot
        /// highlighting, shows the comment status text, and syncs the property drawer and the
        /// dialog to the comment mode. Nothing changes when CheckObjectAddLayerLocked returns
        /// false.
        /// </summary>
        private void Command_AddCommentMode()
        {
            if (!CheckObjectAddLayerLocked()) return;

            SetCursor("comment");
            m_Manipulator.Mode = ModelingMode.eModelingComment;
            // Only the dimension snap is reset here; the dialog button handlers reset all previews
            // through InitAllPreviewInfo before calling this.
            m_SnapDimension.Initial();

            foreach (var m in m_SceneModels)
            {
                m.Selected = false;
                m.Hot = false;
            }
            m_SelectedModels.Clear();

            SelectModelsChanged(true);

            m_ScreenText = Properties.Resources.mainWindowStatusMsg_CommentAdd;

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            // タブなどと連動して、寸法線、分度器、コメントの機能を切り替える、ための処理
            m_drawingPartsMode = m_Manipulator.Mode;
            // m_drawingPartsMode must be set before activatedDrawer runs, because activatedDrawer
            // picks the tab and the enabled controls from it.
            activatedDrawer();

            // Tells the floating dialog about the new mode so its buttons match; skipped while no
            // dialog is open.
            if (m_DrawingPartsDialog != null)
                MainWindow_DrawingPartsAddModeChanged(this, m_drawingPartsMode);
        }

        /// <summary>
        /// Places a comment with a leader line. It is anchored on the hot face of objHotModelFace
        /// or, when that is null, near the camera centre on the floor plane. The method then
        /// applies line and text settings, selects the comment, plays the dimension sound and
        /// pushes undo. When the input window exists, it opens that window beside the comment so
        /// the text can be edited.
        /// </summary>
        private void AddCommentObject(_2xObject objHotModelFace)
        {
            if (!CheckObjectAddLayerLocked()) return;

            _2xComment comment = null;
            // A preview comment prepared by the snap helper serves as the template when present;
            // otherwise a default comment is built.
            if (m_SnapComment.PreviewComment != null)
            {
                // コメントボタンを押下時に生成したプレビュー用のコメントを取り出す
                comment = new _2xComment(m_SnapComment.PreviewComment);
            }
            else
            {
                // ボタン押下時にプレビュー用のコメントが作成されていないのでここで作る
                comment = new _2xComment();
            }

            comment.SetHDC(m_ControlDC);
            // Each new comment starts with the text "Text", which the input window below shows for
            // editing.
            comment.CommentText = "Text";
            comment.ResetText();

            if (objHotModelFace == null)
            {
                // Without a face, the start is the camera centre dropped to Y = 0 and the end sits
                // 0.05 off on each axis. For example, centre (1, 2, 3) gives start (1, 0, 3) and
                // end (1.05, 0.05, 2.95).
                Vector3 v3 = new Vector3((float)m_Camera.vCenter.X, 0, (float)m_Camera.vCenter.Z);
                Vector3 v3End = new Vector3(v3.X + 0.05f, v3.Y + 0.05f, v3.Z - 0.05f);

                comment.SetCommentPosition(m_Camera, v3, v3End);
            }
            else
            {
                //始点
                Vector3[] vv = objHotModelFace.GetVerticesSelectFace();
                // The leader starts at the midpoint of the first and third vertices that the
                // selected face returns.
                Vector3 StPoint = (vv[0] + vv[2]) / 2.0f;

                Vector3 dim_dir = new Vector3();

                ModelType mt = objHotModelFace.ModelType;
                // A boolean result is treated as the model type it was made from, so a cut round
                // board still uses the round-board direction table.
                if (mt == ModelType.eModelTypeBoolean)
                {
                    //Boolean
                    _2xBoolean bo = objHotModelFace as _2xBoolean;
                    if (bo != null)
                    {
                        mt = bo.OriginalModelType;
                    }
                }

                // The hot face decides which way the leader leans, and round boards use their own
                // table; a face index matched by neither table leaves dim_dir at zero, so the end
                // equals the start.
                if (mt != ModelType.eModelTypeRoundBoard)
                {
                    switch (objHotModelFace.HotFaceIndex)
                    {
                        case FaceIndex.Top:
                        case FaceIndex.Right:
                            dim_dir = new Vector3(1.0f, 1.0f, -1.0f);
                            break;
                        case FaceIndex.Bottom:
                            dim_dir = new Vector3(1.0f, -1.0f, 1.0f);
                            break;
                        case FaceIndex.Left:
                            dim_dir = new Vector3(-1.0f, 1.0f, 1.0f);
                            break;
                        case FaceIndex.Front:
                            dim_dir = new Vector3(1.0f, 1.0f, 1.0f);
                            break;
                        case FaceIndex.Back:
                            dim_dir = new Vector3(-1.0f, 1.0f, -1.0f);
                            break;
                    }
                }
                else
                {
                    switch (objHotModelFace.HotFaceIndex)
                    {
                        case FaceIndex.Top:
                            dim_dir = new Vector3(1.0f, 1.0f, -1.0f);
                            break;
                        case FaceIndex.Bottom:
                            dim_dir = new Vector3(-1.0f, -1.0f, -1.0f);
                            break;
                        case FaceIndex.Back:
                        case FaceIndex.Right:
                            dim_dir = new Vector3(1.0f, -1.0f, -1.0f);
                            break;
                        case FaceIndex.Left:
                            dim_dir = new Vector3(-1.0f, 1.0f, -1.0f);
                            break;
                        case FaceIndex.Front:
                            dim_dir = new Vector3(1.0f, 1.0f, 1.0f);
                            break;
                    }
                }

                // Each axis becomes ±0.05; Front, for example, gives (0.05, 0.05, 0.05). The
                // offset is then turned by the object's rotation so it follows the rotated model,
                // and added to the start point.
                dim_dir *= 0.05f;

                var m = Matrix4.CreateFromQuaternion(objHotModelFace.Quaternion);

                dim_dir = Vector3.TransformPosition(dim_dir, m);
                dim_dir += StPoint;

                comment.SetCommentPosition(m_Camera, StPoint, dim_dir);
            }

            if (comment != null)
            {
                // Default end type, replaced by the combo choice below whenever an item is
                // selected.
                comment.LineEndType = ArrowType.eEndQube;
                comment.Layer = NowLayerID();
                comment.UniqueID = GetObjectUniqueID();

                //スタイル
                comment.FontStyle = m_Settings.ObjectTextStyle;
                //フォント
                comment.FontFamily = m_Settings.ObjectTextFont;

                //引出線の色
                comment.LineColor = new Color4(
                    m_LineColor.R / 255.0f,
                    m_LineColor.G / 255.0f,
                    m_LineColor.B / 255.0f, 1.0f);

                //引出線の種類
                if (comboLineType.SelectedIndex >= 0)
                {
                    // The combo index is stored directly as the line pattern number.
                    comment.LinePattern = comboLineType.SelectedIndex;
                }

                //引出線の太さ
                if (comboLineWidth.SelectedIndex >= 0)
                {
                    // Width grows in 0.5 steps: index 0 gives 0.5 and index 3 gives 2.0.
                    comment.LineWidth = (comboLineWidth.SelectedIndex + 1) * 0.5f;
                }

                //引出線の端点
                if (comboLineEndType.SelectedIndex >= 0)
                {
                    comment.LineEndType = getLineEndType(comment);
                }

                //新規で作成されたので、他のオブジェクトの選択を解除する
                foreach (var m in m_SceneModels)
                {
                    m.Selected = false;
                }
                // Added to the scene before SelectModelsChanged and UndoPushExecute run, so both
                // include the comment.
                m_SceneModels.Add(comment);

                //選択状態を変更
                comment.Selected = true;

                m_SelectedModels.Clear();
                m_SelectedModels.Add(comment);

                //選択状態の変更
                SelectModelsChanged(true);

                m_SoundManager.Play(SoundType.SoundTypeDim);

                // Only a comment placed without a face, which is the floor-button path, also calls
                // Command_ChangeViewEye(false).
                if (objHotModelFace == null)
                {
                    Command_ChangeViewEye(false);
                }

                textboxPartsName.Focus();

                //Undoテーブルに登録
                UndoPushExecute();

                // The input window is reused: it is handed the comment, its model type and its
                // current text, then positioned at the comment's screen point and kept on top.
                if (m_CmtInputWindow != null)
                {
                    System.Drawing.Point pt = WorldToScreen(comment.Location);
                    System.Drawing.Point ptRelative = glControl1.PointToScreen(new System.Drawing.Point(0, 0));

                    m_CmtInputWindow.Comment = comment;
                    m_CmtInputWindow.ModelType = comment.ModelType;

                    m_CmtInputWindow.textBoxComment.Text = comment.CommentText;

                    // WorldToScreen gives a point inside the GL control. Adding the control's
                    // screen origin and dividing by m_DpiScale turns device pixels into WPF units;
                    // for example, origin X 100 and point X 300 at scale 1.5 give Left 266.67.
                    m_CmtInputWindow.Left = (ptRelative.X + pt.X) / m_DpiScale.X;
                    // pt.Y is flipped against the control height, so it counts from the control's
                    // bottom; subtracting the window height puts the window's lower edge at the
                    // comment point.
                    m_CmtInputWindow.Top = (glControl1.Height - pt.Y + ptRelative.Y) / m_DpiScale.Y - m_CmtInputWindow.Height;

                    m_CmtInputWindow.Topmost = true;
                    m_CmtInputWindow.Visibility = Visibility.Visible;
                }
            }
        }

        #endregion

        /// <summary>
        /// Each dialog button handler first resets every snap preview, so an unfinished preview
        /// from another tool is dropped, and then enters its own mode.
        /// </summary>
        private void tbRadioAddDimensionLine_Checked(object sender, RoutedEventArgs e)
        {
            InitAllPreviewInfo();
            Command_AddDimension();
        }

        private void tbRadioAddProtractor_Checked(object sender, RoutedEventArgs e)
        {
            InitAllPreviewInfo();
            Command_AddProtractor();
        }

        private void tbRadioAddComment_Checked(object sender, RoutedEventArgs e)
        {
            InitAllPreviewInfo();
            Command_AddCommentMode();
        }

        private void tbRadioAddScrew_Checked(object sender, RoutedEventArgs e)
        {
            InitAllPreviewInfo();
            Command_AddScrewMode();
        }

        private void tbRadioAddPicture_Checked(object sender, RoutedEventArgs e)
        {
            InitAllPreviewInfo();
            Command_AddPictureMode();
        }

        /// <summary>
        /// Resets the preview state of every placement helper, including distance measuring; it
        /// runs before each mode switch from the dialog and when the dialog closes.
        /// </summary>
        private void InitAllPreviewInfo()
        {
            m_SnapDimension.Initial();
            m_SnapProtractor.Initial();
            m_SnapComment.Initial();
            m_SnapScrew.Initial();
            m_SnapPicture.Initial();
            m_MeasureDistance.Initial();
        }

        /// <summary>
        /// Called from DeSelectObject to re-enter the current mode so the user can keep adding the
        /// same kind of part; does nothing once the dialog is closed.
        /// </summary>
        private void DrawingPartsContinuousAdd_Return()
        {
            if (m_DrawingPartsDialog != null)
            {
                InitAllPreviewInfo();
                // The same mode-to-command table appears in Command_AddDrawingParts and
                // init_CommandDrawingParts; a mode not listed here only resets the previews.
                switch (m_drawingPartsMode)
                {
                    case ModelingMode.eModelingDimension:
                        Command_AddDimension();
                        break;
                    case ModelingMode.eModelingProtractor:
                        Command_AddProtractor();
                        break;
                    case ModelingMode.eModelingComment:
                        Command_AddCommentMode();
                        break;
                    case ModelingMode.eModelingScrew:
                        Command_AddScrewMode();
                        break;
                    case ModelingMode.eModelingPicture:
                        Command_AddPictureMode();
                        break;
                }
            }
        }

        /// <summary>
        /// Disabling also unchecks the toolbar toggle and closes the dialog, which cancels any part
        /// being added; enabling only re-enables the toggle and the menu item.
        /// </summary>
        private void DrawingPartsEnabled(bool blnIsEnabled)
        {
            if (blnIsEnabled == false)
            {
                if (this.tbButtonEditDrawingParts.IsChecked == true)
                {
                    this.tbButtonEditDrawingParts.IsChecked = false;
                }

                if (this.m_DrawingPartsDialog != null)
                {
                    //ウインドウを閉じると、注釈追加がキャンセルされる、
                    m_DrawingPartsDialog.Close();
                    // The field is cleared so that later null checks treat the dialog as gone.
                    this.m_DrawingPartsDialog = null;
                }
            }
            this.tbButtonEditDrawingParts.IsEnabled = blnIsEnabled;
            this.MenuDrawingPartsAdd.IsEnabled = blnIsEnabled;
        }

        /// <summary>
        /// Adds two dimension lines across the hot face of objHit.
        /// getDiemsnionInformationFromHotObject fills four points, four rotation axes and four
        /// angles, and entries 0–1 and 2–3 each describe one dimension. Both dimensions become the
        /// selection, and the cut and round tools are disabled. The manipulator then switches to
        /// dimension mode before render and undo.
        /// </summary>
        private void AddDimensionToFace(_2xObject objHit)
        {
            if (!CheckObjectAddLayerLocked()) return;

            //選択されている面（交差している面）と長さずつ線をひく

            Vector3[] DimPos = new Vector3[4];
            Vector3[] ValPos = new Vector3[4];
            float[] ang = new float[4];

            getDiemsnionInformationFromHotObject(objHit, ref DimPos, ref ValPos, ref ang);

            // The last argument, 0 or 1, is passed on as intPos so setFaceSelectedDimensionValue
            // knows which of the two dimensions it is handling.
            _2xObject dim1 = DimensionLinesToFaces(DimPos[0], DimPos[1], ValPos[0], ValPos[1], ang[0], ang[1], objHit, 0);
            _2xObject dim2 = DimensionLinesToFaces(DimPos[2], DimPos[3], ValPos[2], ValPos[3], ang[2], ang[3], objHit, 1);

            foreach (var m in m_SceneModels)
            {
                m.Selected = false;
            }

            //追加
            if (dim1 != null)
            {
                // A null result, returned when the layer check fails, is skipped instead of added.
                m_SceneModels.Add(dim1);
            }

            if (dim2 != null)
            {
                m_SceneModels.Add(dim2);
            }

            //工作モードを編集に変更する。このボタンを押下したらモード変更。
            tbButtonEditCut.IsEnabled = false;
            tbButtonEditRound.IsEnabled = false;

            MenuEditCut.IsEnabled = false;
            MenuEditRound.IsEnabled = false;

            m_SelectedModels.Clear();
            if (dim1 != null)
            {
                dim1.Selected = true;
                m_SelectedModels.Add(dim1);
            }
            if (dim2 != null)
            {
                dim2.Selected = true;
                m_SelectedModels.Add(dim2);
            }

            //寸法線追加モードに変更
            m_Manipulator.Mode = ModelingMode.eModelingDimension;

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            //Undoテーブルに登録
            UndoPushExecute();
        }

        /// <summary>
        /// Builds one dimension between st and end, oriented from objHit plus two extra rotations,
        /// and returns it without adding it to the scene. Along the way it writes st, end and an
        /// end-search mode into the shared m_SnapDimension. Returns null when
        /// CheckObjectAddLayerLocked fails.
        /// </summary>
        private _2xObject DimensionLinesToFaces(Vector3 st, Vector3 end, Vector3 v3_1, Vector3 v3_2, float angle1, float angle2, _2xObject objHit, int intPos)
        {
            if (!CheckObjectAddLayerLocked()) return null;

            _2xObject obj = new _2xDimension();
            obj.SetHDC(m_ControlDC);
            m_SnapDimension.Start = st;
            m_SnapDimension.End = end;
            m_SnapDimension.Mode = DimSnapSearchMode.e_DimSearchEnd;    //一時的に終了

            // vec runs from End to Start, so Start - vec/2 is the midpoint. For example, Start
            // (0,0,2) and End (0,0,0) give length 2 and location (0,0,1).
            Vector3 vec = (m_SnapDimension.Start - m_SnapDimension.End);

            // The measured length goes into Z, while X holds a fixed 0.3.
            obj.Size = new Vector3(0.3f, 0, (float)vec.Length);
            obj.Location = m_SnapDimension.Start - vec / 2.0f;
            obj.Quaternion = objHit.Quaternion;

            Matrix4 m = Matrix4.CreateFromQuaternion(obj.Quaternion);

            //寸法線の向きを操作する
            Quaternion q1 = Quaternion.FromAxisAngle(Vector3.TransformPosition(v3_1, m), (float)(angle1 * Math.PI / 180.0));
            // angle1 is in degrees and converted to radians; its axis v3_1 is read in the hit
            // object's frame, and the new rotation is multiplied on the left of that orientation.
            obj.Quaternion = q1 * obj.Quaternion;


            // The matrix is rebuilt so v3_2 is read in the frame already turned by angle1; doing
            // the two steps in the other order gives a different final orientation.
            m = Matrix4.CreateFromQuaternion(obj.Quaternion);

            Quaternion q2 = Quaternion.FromAxisAngle(Vector3.TransformPosition(v3_2, m), (float)(angle2 * Math.PI / 180.0));
            obj.Quaternion = q2 * obj.Quaternion;

            // Only a non-default face-selection pattern lets setFaceSelectedDimensionValue set the
            // value from objHit.
            if (m_FaceSelectedPattern != eFaceSelectedPattern.Face_Default)
            {
                setFaceSelectedDimensionValue(obj, objHit, intPos);
            }

            {
                obj.Selected = true;
                obj.ResetText();
                obj.Layer = NowLayerID();
                obj.UniqueID = GetObjectUniqueID();
                // obj was created as _2xDimension, so this cast succeeds. Font family and style
                // are set after setDimProtCommentProperties, and the text is reset again so it
                // follows them.
                _2xDimension dim = obj as _2xDimension;
                setDimProtCommentProperties(obj);
                dim.FontFamily = m_Settings.ObjectTextFont;
                dim.FontStyle = m_Settings.ObjectTextStyle;
                dim.ResetText();
            }

            return obj;
        }

        #region 工作モードの変更(プロパティバー)
        /// <summary>
        /// Flips the toolbar toggle only while it is enabled; changing IsChecked raises the
        /// toggle's Checked or Unchecked event.
        /// </summary>
        private void tbButtonDrawingPartsAdd_Click(object sender, RoutedEventArgs e)
        {
            if (tbButtonEditDrawingParts.IsEnabled)
            {
                if (tbButtonEditDrawingParts.IsChecked == false)
                {
                    tbButtonEditDrawingParts.IsChecked = true;
                }
                else
                {
                    tbButtonEditDrawingParts.IsChecked = false;
                }
            }
        }

        //隣の定規を表示
        private void Command_AddDrawingParts(ModelingMode modelmode)
        {
            // Opens the drawing-parts dialog in modelmode. It clears the selection, the hot model
            // and all previews, closes the layout dialog, unchecks the capture buttons and records
            // the mode. The dialog, its event hooks, its position and the first mode command are
            // set up only when no dialog exists yet; otherwise only the mode is stored.
            if (!CheckObjectAddLayerLocked()) return;

            //選択解除
            foreach (var m in m_SceneModels)
            {
                m.Selected = false;
                m.Hot = false;
            }
            // The hot model and its group member index are cleared together with the flags on each
            // model.
            m_nHotModelGroupMember = 0;
            m_HotModel = null;

            m_SelectedModels.Clear();

            SelectModelsChanged(true);

            SetCursor("");

            InitAllPreviewInfo();

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);


            //　チラシ作成
            if (m_LayoutDialog != null)
            {
                m_LayoutDialog.Close();
                m_LayoutDialog = null;
            }

            // The capture toggles in the toolbar and the menu, and the walkthrough capture, are
            // unchecked.
            ButtonCapture.IsChecked = false;
            MenuEditCapture.IsChecked = false;
            ButtonWalkthroughCapture.IsChecked = false;

            m_drawingPartsMode = modelmode;

            if (this.m_DrawingPartsDialog == null)
            {
                m_DrawingPartsDialog = new DrawingPartsAddWindow(m_drawingPartsMode);
                this.m_DrawingPartsDialog.Owner = this;
                // Each dialog button is wired to the same handler as the matching radio, so every
                // path resets previews before switching modes.
                this.m_DrawingPartsDialog.DimensionButton_Clicked
                    += this.tbRadioAddDimensionLine_Checked;
                this.m_DrawingPartsDialog.ProtractorButton_Clicked
                    += this.tbRadioAddProtractor_Checked;
                this.m_DrawingPartsDialog.CommentButton_Clicked
                    += this.tbRadioAddComment_Checked;
                this.m_DrawingPartsDialog.ScrewButton_Clicked
                    += this.tbRadioAddScrew_Checked;
                this.m_DrawingPartsDialog.PictureButton_Clicked
                    += this.tbRadioAddPicture_Checked;
                this.m_DrawingPartsDialog.DrawingPartsWindow_Closed
                    += this.DrawingPartsWindow_Closed;

                this.DrawingPartsAddModeChanged += MainWindow_DrawingPartsAddModeChanged;
                this.m_DrawingPartsDialog.PartsToFloorButton_Clicked += m_DrawaingPartsDialog_PartsToFloorButton_Clicked;

                // 定規ウインドウの初期位置
                System.Drawing.Point dpos = Properties.Settings.Default.DrawingPartsPos;
                // The saved position is corrected by CheckUtilityWindowsPosition and written back,
                // so the next opening starts from the corrected value.
                CheckUtilityWindowsPosition(ref dpos);
                Properties.Settings.Default.DrawingPartsPos = dpos;

                m_DrawingPartsDialog.Left = dpos.X;
                m_DrawingPartsDialog.Top = dpos.Y;

                m_DrawingPartsDialog.Show();
                switch(m_drawingPartsMode)
                {
                    case ModelingMode.eModelingDimension:
                        Command_AddDimension();
                        break;
                    case ModelingMode.eModelingProtractor:
                        Command_AddProtractor();
                        break;
                    case ModelingMode.eModelingComment:
                        Command_AddCommentMode();
                        break;
                    case ModelingMode.eModelingScrew:
                        Command_AddScrewMode();
                        break;
                    case ModelingMode.eModelingPicture:
                        Command_AddPictureMode();
                        break;
                }
            }
        }
        #endregion

        #region DrawingPartsAddWindow関連

        /// <summary>
        /// Raised through OnDrawingPartsAddModeChanged; when the dialog is created, MainWindow
        /// subscribes its own handler, which forwards the mode to the dialog.
        /// </summary>
        public event EventHandler<ModelingMode> DrawingPartsAddModeChanged;

        protected virtual void OnDrawingPartsAddModeChanged(ModelingMode mode)
        {
            // The delegate is copied before the null check, so a handler removed in between cannot
            // lead to a call on null.
            EventHandler<ModelingMode> handler = DrawingPartsAddModeChanged;
            if (handler != null) handler(this, mode);
        }

        /// <summary>
        /// モデル修正モードへの切り替えイベント
        /// </summary>
        private void MainWindow_DrawingPartsAddModeChanged(object sender, ModelingMode e)
        {
            // Forwards the new mode to the open dialog; ignored while no dialog is open.
            if (m_DrawingPartsDialog != null)
            {
                m_DrawingPartsDialog.DrawingPartsAddModeChanged(e);
            }
        }

        /// <summary>
        /// Opens the dialog in the last used mode and keeps the menu item's check mark in step with
        /// the toggle.
        /// </summary>
        private void ToggleButtonDrawingParts_Checked(object sender, RoutedEventArgs e)
        {
            this.Command_AddDrawingParts(m_drawingPartsMode);
            this.MenuDrawingPartsAdd.IsChecked = true;
        }

        /// <summary>
        /// Closes the dialog and returns to normal editing. The style tabs are locked, the drawer
        /// is closed by a simulated click and the dimension preview is cleared. Move is checked if
        /// no edit tool is, and then ManipulatorMode_Return restores the manipulator.
        /// </summary>
        private void ToggleButtonDrawingParts_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.m_DrawingPartsDialog != null)
            {
                this.m_DrawingPartsDialog.Close();
                this.m_DrawingPartsDialog = null;
            }

            rbLineStyle.IsEnabled = false;
            rbScrewStyle.IsEnabled = false;
            rbPictureStyle.IsEnabled = false;

            this.MenuDrawingPartsAdd.IsChecked = false;

            // The drawer is closed by simulating a click on its close button, so that button's own
            // click handling runs.
            if (btnDrawerClose != null)
            {
                _2xUtility.PerformClick(btnDrawerClose);
            }

            SelectModelsChanged(true);
            SetCursor("");

            if (m_drawingPartsMode == ModelingMode.eModelingDimension && m_SnapDimension != null)
                m_SnapDimension.Initial();

            if (tbButtonEditMove.IsChecked == false &&
                tbButtonEditFreeRot.IsChecked == false &&
                tbButtonEditSize.IsChecked == false &&
                tbButtonEditCut.IsChecked == false &&
                tbButtonEditRound.IsChecked == false)
            {
                tbButtonEditMove.IsChecked = true;
            }

            ManipulatorMode_Return();
        }

        /// <summary>
        /// Enters a drawing-parts mode from outside the dialog, and does nothing while the toggle
        /// is disabled. With no dialog open, it stores mode and then checks the toggle;
        /// ToggleButtonDrawingParts_Checked reads m_drawingPartsMode, so this order matters. With
        /// the dialog already open, it switches mode directly.
        /// </summary>
        private void init_CommandDrawingParts(ModelingMode mode)
        {
            if (tbButtonEditDrawingParts.IsEnabled)
            {
                InitAllPreviewInfo();

                if (m_DrawingPartsDialog == null)
                {
                    m_drawingPartsMode = mode;
                    tbButtonEditDrawingParts.IsChecked = true;
                }
                else
                {
                    switch (mode)
                    {
                        case ModelingMode.eModelingDimension:
                            Command_AddDimension();
                            break;
                        case ModelingMode.eModelingProtractor:
                            Command_AddProtractor();
                            break;
                        case ModelingMode.eModelingComment:
                            Command_AddCommentMode();
                            break;
                        case ModelingMode.eModelingScrew:
                            Command_AddScrewMode();
                            break;
                        case ModelingMode.eModelingPicture:
                            Command_AddPictureMode();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Places the current part on the floor; screw mode has no case here and does nothing.
        /// </summary>
        private void m_DrawaingPartsDialog_PartsToFloorButton_Clicked(object sender, RoutedEventArgs e)
        {
            switch (this.m_drawingPartsMode)
            {
                case ModelingMode.eModelingDimension:
                    {
                        // Only acts once the dimension start is fixed and the end is being
                        // calculated.
                        if (m_SnapDimension.Mode != DimSnapSearchMode.e_DimSearchEndCalc)
                        {
                            break;
                        }
                        // 寸法線の位置を床にスナップするのでその前処理
                        // スタート位置と終点を同じにしてヘルパーによる位置調整をスキップさせる
                        Vector3 pos = m_SnapDimension.Start;
                        m_SnapDimension.End = pos;
                        pos.Y = 0;
                        m_SnapDimension.Start = pos;
                        AddDimension();
                        // After the dimension is added, the snap is reset and the start cursor is
                        // shown, ready for the next dimension.
                        m_SnapDimension.Initial();
                        SetCursor("dim_s");
                        Command_ChangeViewEye();

                        m_SoundManager.Play(SoundType.SoundTypeDim);
                        break;
                    }
                case ModelingMode.eModelingProtractor:
                    {
                        if (m_SnapProtractor.Visible)
                        {
                            break;
                        }
                        AddProtractor();
                        m_SnapProtractor.Initial();
                        Command_ChangeViewEye();

                        m_SoundManager.Play(SoundType.SoundTypeDim);
                        break;
                    }

                case ModelingMode.eModelingComment:
                    {
                        // AddCommentObject(null) places the comment at the camera centre, so it
                        // needs a camera.
                        if(this.m_Camera == null)
                        {
                            break;
                        }
                        AddCommentObject(null);
                        break;
                    }

                case ModelingMode.eModelingPicture:
                    {
                        Command_AddPicture();
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears the selection and hot state; with the dialog open, it enters the current mode
        /// again so adding can continue.
        /// </summary>
        private void DeSelectObject()
        {
            foreach (var m in m_SceneModels)
            {
                m.Selected = false;
                m.Hot = false;
            }
            m_nHotModelGroupMember = 0;
            m_HotModel = null;

            m_SelectedModels.Clear();

            SelectModelsChanged(true);

            //定規
            if (m_DrawingPartsDialog != null)
            {
                DrawingPartsContinuousAdd_Return();
            }
        }

        /// <summary>
        /// Runs when the dialog closes: resets previews, saves the window position to both the
        /// application settings and m_Settings, and unchecks the toggle. Left and Top are truncated
        /// to whole numbers when stored.
        /// </summary>
        private void DrawingPartsWindow_Closed(object sender, EventArgs e)
        {
            InitAllPreviewInfo();

            var dpadd = sender as DrawingPartsAddWindow;
            if (dpadd != null)
            {
                Properties.Settings.Default.DrawingPartsPos = new System.Drawing.Point((int)dpadd.Left, (int)dpadd.Top);

                m_Settings.DrawingPartsWndPos = Properties.Settings.Default.DrawingPartsPos;
            }
            this.tbButtonEditDrawingParts.IsChecked = false;
        }

        /// <summary>
        /// Closes the dialog if one is open and clears the reference; with none open it does
        /// nothing.
        /// </summary>
        private void CheckAndCloseDrawingPartsWindow()
        {
            if (m_DrawingPartsDialog != null)
            {
                m_DrawingPartsDialog.Close();
                m_DrawingPartsDialog = null;
            }
        }

        /// <summary>
        /// 寸法線、分度器、コメント、ボルトの表示するタブを操作し、画面表示を切り替える
        /// </summary>
        private void activatedDrawer()
        {
            // Picks the pair of property buttons for the current mode; a mode not listed leaves
            // both null, and the method then does nothing.
            System.Windows.Controls.Button btn = null;
            System.Windows.Controls.Button btnDrawer = null;
            switch (m_drawingPartsMode)
            {
                case ModelingMode.eModelingDimension:
                case ModelingMode.eModelingProtractor:
                case ModelingMode.eModelingComment:
                    btn = rbLineStyle;
                    btnDrawer = rbLineStyleOnDrawer;
                    break;

                case ModelingMode.eModelingScrew:
                    btn = rbScrewStyle;
                    btnDrawer = rbScrewStyleOnDrawer;
                    break;

                case ModelingMode.eModelingPicture:
                    btn = rbPictureStyle;
                    btnDrawer = rbPictureStyleOnDrawer;
                    break;
            }

            if (btn != null)
            {
                //タブを操作できないようにしているので解除(設定可能)
                btn.IsEnabled = true;
                btnDrawer.IsEnabled = true;

                if (btn != null)
                {
                    // After the simulated click, the matching tab is also selected explicitly.
                    _2xUtility.PerformClick(btn);
                    if (btn == this.rbLineStyle || btn == this.rbLineStyleOnDrawer)
                    {
                        this.tabItemLineStyle.IsSelected = true;
                    }

                    if (btn == this.rbScrewStyle || btn == this.rbScrewStyleOnDrawer)
                    {
                        this.tabItemScrewStyle.IsSelected = true;
                    }
                    if (btn == this.rbPictureStyle || btn == this.rbPictureStyleOnDrawer)
                    {
                        this.tabItemPictureStyle.IsSelected = true;
                    }
                    bool blnLineStyle = false;
                    bool blnScrewStyle = false;
                    bool blnColorStyle = false;
                    bool blnPictureStyle = false;

                    bool blnIsDimension = false;

                    // Comment mode counts as line style plus colour style, and dimension is the
                    // only mode that sets blnIsDimension.
                    switch (this.m_drawingPartsMode)
                    {
                        case ModelingMode.eModelingDimension:
                        case ModelingMode.eModelingProtractor:
                        case ModelingMode.eModelingComment:
                            blnLineStyle = true;
                            if (this.m_drawingPartsMode == ModelingMode.eModelingComment)
                            {
                                blnColorStyle = true;
                            }
                            else
                            {
                                blnColorStyle = false;
                            }
                            if (this.m_drawingPartsMode == ModelingMode.eModelingDimension)
                            {
                                blnIsDimension = true;
                            }
                            else
                            {
                                blnIsDimension = false;
                            }
                            break;
                        case ModelingMode.eModelingScrew:
                            blnScrewStyle = true;
                            break;
                        case ModelingMode.eModelingPicture:
                            blnPictureStyle = true;
                            break;
                    }

                    this.wpanelDimSidePanel.IsEnabled = blnLineStyle;
                    this.wpanelScrewSidePanel.IsEnabled = blnScrewStyle;

                    if (blnLineStyle == true)
                    {
                        //ここで有効にする場合は、.xaml で コントロールのIsEnabled属性を設定しないといけない
                        this.CheckBoxDimTextVisibled.IsEnabled = !blnColorStyle;
                        // In comment mode the dimension-text check box and the second line-type
                        // combo are disabled.
                        this.comboLineType2.IsEnabled = !blnColorStyle;

                        // Arrow-inside and arrow-outside end types are offered only outside
                        // comment mode. They are inserted at positions 2 and 3 when the list holds
                        // two items and removed when it holds four, so repeated calls neither
                        // duplicate nor over-remove them.
                        if (blnColorStyle == false)
                        {
                            if (comboLineEndType.Items.Count == 2)
                            {
                                this.comboLineEndType.Items.Insert(2, LineEndTypeArrowInside);
                                this.comboLineEndType.Items.Insert(3, LineEndTypeArrowOutside);
                            }
                        }
                        else
                        {
                            if (comboLineEndType.Items.Count == 4)
                            {
                                this.comboLineEndType.Items.Remove(LineEndTypeArrowInside);
                                this.comboLineEndType.Items.Remove(LineEndTypeArrowOutside);
                            }
                        }

                        // A null check state counts as hidden text; value position and symbol can
                        // be edited only for dimensions whose text is shown.
                        bool blnDimTextVisibled = (this.CheckBoxDimTextVisibled.IsChecked == null) ? false : this.CheckBoxDimTextVisibled.IsChecked.Value;
                        this.comboDimensionValuePosition.IsEnabled = blnIsDimension & blnDimTextVisibled;
                        comboDimensionSymbol.IsEnabled = blnIsDimension & blnDimTextVisibled;
                    }

                    // Only picture mode enables the picture controls; other modes leave their
                    // state as it was.
                    if (blnPictureStyle == true)
                    {
                        ActivatePictureProperty(blnPictureStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the enabled state of the picture mode tabs and of all the image and text setting
        /// controls in one step.
        /// </summary>
        private void ActivatePictureProperty(bool Picture_Enabled)
        {
            tabPictureMode.IsEnabled = Picture_Enabled;
            tabItemPictureImage.IsEnabled = Picture_Enabled;
            tabItemPictureText.IsEnabled = Picture_Enabled;

            CheckBoxPictureFrameVisibled.IsEnabled = Picture_Enabled;
            CheckBoxPictureAspectRatioFixed.IsEnabled = Picture_Enabled;

            btnPictureInitialize.IsEnabled = Picture_Enabled;

            textPictureFontSize.IsEnabled = Picture_Enabled;
            buttonPictureForeColor.IsEnabled = Picture_Enabled;
            ckPictureFontStyleBold.IsEnabled = Picture_Enabled;
            ckPictureFontStyleItalic.IsEnabled = Picture_Enabled;
            comboPictureFontFamily.IsEnabled = Picture_Enabled;
            ckPictureBackColorMode.IsEnabled = Picture_Enabled;
        }
        #endregion

        /// <summary>
        /// Reads the picture text size entry and clamps it to -10..100. Text that does not parse
        /// gives 0, the value TryParse leaves in size; for example, "abc" gives 0 and "250" gives
        /// 100.
        /// </summary>
        private int getTextPictureFontSize()
        {
            int size = 0;
            if (!int.TryParse(textPictureFontSize.Text, out size))
            {
                return size;
            }
            if (size < -10)
            {
                size = -10;
            }
            if (size > 100)
            {
                size = 100;
            }
            return size;
        }

        #region Screw

        /// <summary>
        /// Returns true only for a polygon model whose name contains "Concrete" and also one of
        /// four base-stone names, each matched in its Japanese or English form; every other model
        /// gives false.
        /// </summary>
        private bool IsSpecailModel(_2xObject objFaceSelectedModel)
        {
            if (objFaceSelectedModel.ModelType == ModelType.eModelTypePolygon)
            {
                _2xPolygon polygon = objFaceSelectedModel as _2xPolygon;
                if (polygon.ModelName.Contains("Concrete"))
                {
                    if ((polygon.ModelName.Contains("沓石2x4ブロック 75用") || polygon.ModelName.Contains("Base-Stone 2 x 4 Block 75")) ||
                        (polygon.ModelName.Contains("沓石2x4ブロック 90用") || polygon.ModelName.Contains("Base-Stone 2 x 4 Block 90")) ||
                        (polygon.ModelName.Contains("羽子板付 沓石 150") || polygon.ModelName.Contains("Base-Stone With Paddle 150")) ||
                        (polygon.ModelName.Contains("羽子板付 沓石 240") || polygon.ModelName.Contains("Base-Stone With Paddle 240")))
                    {
                        return true;
                    }

                }
            }
            return false;
        }
    }
    #endregion
}
