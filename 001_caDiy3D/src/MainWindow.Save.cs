/*
 * Saves the open scene and runs a group of main-window commands: applying the property panel to
 * the selection, placing dimension and protractor objects, switching draw modes and scene toggles,
 * and adding layer folders. Saving starts at SaveConfirmation, which calls OverwriteSaveExecute.
 * That method falls back to SaveAsExecute when the current file cannot be written in place, and
 * SaveAsExecute picks a path through GetFilePath_ShowDialog, which loops on its own overwrite and
 * read-only checks. Both save paths write the scene to m_SceneName and m_SceneTemp, update history
 * and settings, and then clear the two edited flags that SaveConfirmation tests. AddDimension and
 * AddProtractor follow one order: check the layer lock, build the object, make it the only
 * selection, render, then push an undo step.
 */
namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private _2xCamera m_Camera;

        /// <summary>
        /// Static, so every MainWindow shares one settings object; the save paths also publish it
        /// as _2xSettings.Instance before writing it to XML.
        /// </summary>
        private static _2xSettings m_Settings;

        private _2xManipulator m_Manipulator;

        private _2xDimensionSnap m_SnapDimension;

        private _2xProtractorSnap m_SnapProtractor;

        private _2xUndoManager m_UndoManag;

        public System.Windows.Media.Color m_LineColor;

        private _2xSoundManager m_SoundManager;

        /// <summary>
        /// Device-context handle passed to SetHDC on each dimension, protractor and preview
        /// dimension set up in this file.
        /// </summary>
        private System.IntPtr m_ControlDC;

        private System.Collections.Generic.List<_2xObject> m_SceneModels;

        /// <summary>
        /// Subset of m_SceneModels. The add methods rebuild it to hold only the new object, and
        /// buttonExecute_Click applies the panel values to each entry.
        /// </summary>
        private System.Collections.Generic.List<_2xObject> m_SelectedModels;

        /// <summary>
        /// Path of the current scene file. An empty string means the scene has never been saved,
        /// which changes the confirmation text and makes OverwriteSaveExecute go to Save As.
        /// </summary>
        private string m_SceneName;

        /// <summary>
        /// Dirty flag kept next to the undo manager's Edited flag; either one makes
        /// SaveConfirmation prompt, and a successful save clears both.
        /// </summary>
        private bool m_DrawingEdited;

        private string m_ScreenText;

        /// <summary>
        /// Static; when true, SaveConfirmation lets the caller continue without prompting or
        /// saving.
        /// </summary>
        private static bool m_LimitMode;

        /// <summary>
        /// Second save target; both save paths write the scene here right after writing
        /// m_SceneName.
        /// </summary>
        private string m_SceneTemp;

        private LayoutObjectWindow m_LayoutDialog;

        private EPreCutServiceWindow m_EPreCutServiceWindow;

        /// <summary>
        /// Returns true when the caller may go on. That happens at once in limit mode or when
        /// nothing is edited, after a successful save on Yes, or on No. It returns false on Cancel
        /// or when the save fails or the user backs out of it. The result values drive the outcome,
        /// whatever order CustomMessageBox shows its buttons in.
        /// </summary>
        private bool SaveConfirmation()
        {
            if (m_LimitMode)
                return true;
            if (m_UndoManag.Edited || m_DrawingEdited)
            {
                string sMessage = "";
                // A never-saved scene gets the plain save prompt; a named one gets the update
                // prompt with the file name minus extension, e.g. "plan" for "work\plan.cadiy".
                if (m_SceneName == "")
                    sMessage = caDiy3D.Properties.Resources.mainSaveCnfSaveCnf;
                else
                    sMessage = string.Format(caDiy3D.Properties.Resources.mainSaveCnfUpdCnf, System.IO.Path.GetFileNameWithoutExtension(m_SceneName));
                System.Windows.MessageBoxResult eResult = CustomMessageBox.Show(this, sMessage, caDiy3D.Properties.Resources.mainmsgTtlConf, caDiy3D.Properties.Resources.mainSaveCnfBtnCancel, caDiy3D.Properties.Resources.mainSaveCnfBtnNo, caDiy3D.Properties.Resources.mainSaveCnfBtnYes);
                if (eResult == System.Windows.MessageBoxResult.Cancel)
                    return false;
                else if (eResult == System.Windows.MessageBoxResult.Yes)
                {
                    // A failed or cancelled save keeps the edits and blocks the caller's action.
                    if (!OverwriteSaveExecute())
                        return false;
                }
                else if (eResult == System.Windows.MessageBoxResult.No)
                {
                    // No clears only m_DrawingEdited; the undo manager's Edited flag keeps its
                    // value.
                    m_DrawingEdited = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes in place only when m_SceneName names an existing file without the ReadOnly
        /// attribute. A new scene, a missing file or a read-only file goes through SaveAsExecute
        /// instead, and that method's result is returned.
        /// </summary>
        private bool OverwriteSaveExecute()
        {
            bool blCanWrite = false;
            // File.Exists returns false for an empty path, so a never-saved scene always leaves
            // blCanWrite false.
            if (System.IO.File.Exists(m_SceneName) && ((System.IO.File.GetAttributes(m_SceneName) & System.IO.FileAttributes.ReadOnly) != System.IO.FileAttributes.ReadOnly))
            {
                blCanWrite = true;
            }
            // The file exists and is not read-only but the account lacks access.
            // ConfSaveMyDocument offers another path, and an empty result means the user declined,
            // so nothing is written and false is returned.
            if (blCanWrite && !HasAccessRight(m_SceneName))
            {
                string strPath = ConfSaveMyDocument(m_SceneName);
                if (strPath == "")
                {
                    return false;
                }
                // The redirected path replaces m_SceneName, so the write, history, title and later
                // saves all use it.
                m_SceneName = strPath;
            }
            if (blCanWrite)
            {
                // When the setting is on, the overlap check runs on the whole scene before
                // anything is written.
                if (m_Settings.OverlapCheckSave)
                {
                    this.Command_CheckOverlap(this.m_SceneModels, false);
                }
                // The wait cursor covers both file writes and is cleared right after them.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                this.SceneFileSave(this.m_SceneName);
                this.SceneFileSave(this.m_SceneTemp);
                System.Windows.Input.Mouse.OverrideCursor = null;
                this.UpdateFileHistoryAndWorkingFolder(this.m_SceneName);
                // The window's settings become the shared instance and are written to XML after
                // the file history and working folder are updated.
                _2xSettings.Instance = m_Settings;
                m_Settings.SaveToXmlFile();
                // Clearing both dirty flags stops the next SaveConfirmation from prompting until
                // something changes again.
                this.m_UndoManag.Edited = false;
                this.m_DrawingEdited = false;
                this.SetWindowTitle(this.m_SceneName);
                ExecuteEffect(BalloonType.typeSave, new OpenTK.Vector3(), "");
            }
            else
            {
                return SaveAsExecute();
            }
            return true;
        }

        /// <summary>
        /// Closes the drawing parts, layout and pre-cut service windows, then asks for a path and
        /// saves there. Returns false when the dialog is cancelled, leaving m_SceneName and both
        /// dirty flags unchanged.
        /// </summary>
        private bool SaveAsExecute()
        {
            this.CheckAndCloseDrawingPartsWindow();
            if (this.m_LayoutDialog != null)
            {
                this.m_LayoutDialog.Close();
                // The fields are nulled after Close so later null checks see the windows as gone.
                this.m_LayoutDialog = null;
            }
            if (this.m_EPreCutServiceWindow != null)
            {
                this.m_EPreCutServiceWindow.Close();
                this.m_EPreCutServiceWindow = null;
            }
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The dialog opens in the current file's folder only when that file exists on disk;
            // otherwise m_DrawingFolder keeps its earlier value.
            if (this.m_SceneName != "" && System.IO.File.Exists(this.m_SceneName))
            {
                this.m_DrawingFolder = System.IO.Path.GetDirectoryName(this.m_SceneName);
            }
            CheckAndCreateWorkingFolder();
            saveFileDialog.Title = caDiy3D.Properties.Resources.maindlgTtlSaveAs;
            // For a never-saved scene m_SceneName is empty, so the suggested name is empty too.
            saveFileDialog.FileName = System.IO.Path.GetFileName(this.m_SceneName);
            saveFileDialog.InitialDirectory = this.m_DrawingFolder;
            // There is only one filter, so FilterIndex is 1 and GetFilePath_ChangeExtension always
            // forces ".cadiy".
            saveFileDialog.Filter = "caDIY3D Model|*.cadiy";
            string text = GetFilePath_ShowDialog(saveFileDialog, true);
            if (text != "")
            {
                if (m_Settings.OverlapCheckSave)
                {
                    this.Command_CheckOverlap(this.m_SceneModels, false);
                }
                // m_SceneName changes only after a path is chosen; the steps below repeat
                // OverwriteSaveExecute's save sequence for the new path.
                this.m_SceneName = text;
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                this.SceneFileSave(this.m_SceneName);
                this.SceneFileSave(this.m_SceneTemp);
                System.Windows.Input.Mouse.OverrideCursor = null;
                this.UpdateFileHistoryAndWorkingFolder(this.m_SceneName);
                _2xSettings.Instance = m_Settings;
                m_Settings.SaveToXmlFile();
                this.m_UndoManag.Edited = false;
                this.m_DrawingEdited = false;
                this.SetWindowTitle(this.m_SceneName);
                ExecuteEffect(BalloonType.typeSave, new OpenTK.Vector3(), "");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the dialog until it gets a usable path and returns "" if the dialog is cancelled.
        /// The built-in overwrite prompt is turned off because the loop runs its own checks. A new
        /// file is accepted at once. A read-only file is reported and the dialog shows again. A
        /// file without access rights can be swapped for a ConfSaveMyDocument path when
        /// my_document_save is true. An existing writable file needs overwrite consent.
        /// </summary>
        public static string GetFilePath_ShowDialog(System.Windows.Forms.SaveFileDialog dialog, bool my_document_save = true)
        {
            string strFile = "";
            dialog.OverwritePrompt = false;
            while (true)
            {
                // After a rejection the dialog reopens at the rejected path, e.g.
                // "work\plan.cadiy" gives folder "work" and name "plan".
                if (strFile != "")
                {
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(strFile);
                    dialog.FileName = System.IO.Path.GetFileNameWithoutExtension(strFile);
                }
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return "";
                }
                // The extension always comes from the selected filter, whatever the user typed.
                strFile = GetFilePath_ChangeExtension(dialog);
                if (!System.IO.File.Exists(strFile))
                {
                    break;
                }
                string conf_overwrite_message = "";
                // A read-only target is only reported; the loop then goes round and shows the
                // dialog again.
                if ((System.IO.File.GetAttributes(strFile) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    conf_overwrite_message = string.Format(caDiy3D.Properties.Resources.mainmsgFileReadonly, (object)System.IO.Path.GetFileName(strFile));
                    CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, conf_overwrite_message, dialog.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }
                else
                {
                    if (!HasAccessRight(strFile))
                    {
                        // Without the alternate-location option, a file lacking access rights just
                        // makes the dialog show again.
                        if (!my_document_save)
                        {
                            continue;
                        }
                        string strPath = ConfSaveMyDocument(strFile);
                        // An empty alternate path means the user declined it, so the dialog shows
                        // again.
                        if (!(strPath != ""))
                        {
                            continue;
                        }
                        strFile = strPath;
                        // The alternate path gets the read-only check but no overwrite prompt.
                        if (System.IO.File.Exists(strFile) && ((System.IO.File.GetAttributes(strFile) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly))
                        {
                            conf_overwrite_message = string.Format(caDiy3D.Properties.Resources.mainmsgFileReadonly, (object)System.IO.Path.GetFileName(strFile));
                            CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, conf_overwrite_message, dialog.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                            continue;
                        }
                        return strFile;
                    }
                    conf_overwrite_message = string.Format(caDiy3D.Properties.Resources.mainmsgFileOverwrite, (object)System.IO.Path.GetFileName(strFile));
                    // Only an explicit No shows the dialog again; any other result accepts the
                    // existing file.
                    if (CustomMessageBox.Show(System.Windows.Application.Current.MainWindow, conf_overwrite_message, dialog.Title, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation) != System.Windows.MessageBoxResult.No)
                    {
                        break;
                    }
                }
            }
            return strFile;
        }

        /// <summary>
        /// Filter entries come in "description|pattern" pairs, so odd indices hold patterns, and
        /// removing '*' from a pattern leaves the extension. For "caDIY3D Model|*.cadiy" the split
        /// gives two parts, array2 is [".cadiy"], and FilterIndex 1 (one-based, hence the -1) turns
        /// "plan" or "plan.txt" into "plan.cadiy".
        /// </summary>
        public static string GetFilePath_ChangeExtension(System.Windows.Forms.SaveFileDialog dialog)
        {
            string[] array = dialog.Filter.Split('|');
            // Integer division keeps one slot per full pair; an odd trailing part gets no slot.
            string[] array2 = new string[System.Linq.Enumerable.Count<string>(array) / 2];
            int num = 0;
            for (int i = 0; i < System.Linq.Enumerable.Count<string>(array); i++)
            {
                if (i % 2 == 1)
                {
                    array2[num] = array[i].Replace("*", "");
                    num++;
                }
            }
            return System.IO.Path.ChangeExtension(dialog.FileName, array2[dialog.FilterIndex - 1]);
        }

        private void bkstgButtonExit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Applies the property panel to every selected object. Comments and dimensions take line
        /// styling as well as name and layer, while other objects take only name and layer. The
        /// finally block re-renders even when a step throws, e.g. when the combo has no selection
        /// and the index is -1.
        /// </summary>
        private void buttonExecute_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The combo's index is used to read listBoxLayer.Items, so both controls must list
                // the same layers in the same order.
                LayerListItem lliSel = (LayerListItem)this.listBoxLayer.Items[comboBoxLayer.SelectedIndex];
                for (int i = 0; i < m_SelectedModels.Count; i++)
                {
                    if (m_SelectedModels[i] is _2xComment)
                    {
                        _2xComment xComment = (_2xComment)m_SelectedModels[i];
                        // Empty or disabled name text leaves existing names unchanged.
                        if (this.textboxPartsName.Text.Length != 0 && this.textboxPartsName.IsEnabled)
                        {
                            xComment.CommentText = this.textboxPartsName.Text;
                            xComment.ResetText();
                        }
                        xComment.Layer = lliSel.LayerID;
                        // Byte channels are scaled to 0..1, e.g. R 128 becomes about 0.502, and
                        // alpha is fully opaque.
                        xComment.LineColor = new OpenTK.Graphics.Color4((float)m_LineColor.R / 255, (float)m_LineColor.G / 255, (float)m_LineColor.B / 255, 1f);
                        xComment.LinePattern = this.comboLineType.SelectedIndex;
                        // Width steps by 0.5 per combo entry: index 0 gives 0.5 and index 3 gives
                        // 2.0.
                        xComment.LineWidth = ((float)comboLineWidth.SelectedIndex + 1) * 0.5f;
                    }
                    else if (m_SelectedModels[i] is _2xDimension)
                    {
                        _2xDimension xDimension = (_2xDimension)m_SelectedModels[i];
                        if (this.textboxPartsName.Text.Length != 0 && this.textboxPartsName.IsEnabled)
                        {
                            xDimension.CommentText = this.textboxPartsName.Text;
                        }
                        xDimension.Layer = lliSel.LayerID;
                        xDimension.LineColor = new OpenTK.Graphics.Color4((float)m_LineColor.R / 255, (float)m_LineColor.G / 255, (float)m_LineColor.B / 255, 1f);
                        xDimension.LinePattern1 = this.comboLineType.SelectedIndex;
                        xDimension.LinePattern2 = this.comboLineType2.SelectedIndex;
                        xDimension.LineWidth = ((float)comboLineWidth.SelectedIndex + 1) * 0.5f;
                        xDimension.LineEndType = (ArrowType)this.comboLineEndType.SelectedIndex;
                        // ResetText runs after every property is set so the rebuilt text uses the
                        // new values.
                        xDimension.ResetText();
                    }
                    else
                    {
                        if (this.textboxPartsName.Text.Length != 0 && this.textboxPartsName.IsEnabled)
                        {
                            m_SelectedModels[i].CommentText = this.textboxPartsName.Text;
                        }
                        m_SelectedModels[i].Layer = lliSel.LayerID;
                    }
                }
                // Moving objects to a hidden layer clears the selection, because those objects are
                // no longer shown.
                if (!lliSel.IsLayerVisible)
                {
                    m_SelectedModels.Clear();
                    SelectModelsChanged(true);
                }
            }
            finally
            {
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        /// <summary>
        /// Creates a dimension from the current snap, or a default one at the camera centre, and
        /// adds it to the scene as the only selection. A locked target layer cancels the add and
        /// resets the manipulator mode.
        /// </summary>
        private void AddDimension()
        {
            if (!CheckObjectAddLayerLocked())
            {
                this.m_Manipulator.Mode = ModelingMode.eModelingNon;
                return;
            }

            _2xDimension xDimension = new _2xDimension();
            xDimension.SetHDC(this.m_ControlDC);
            // Orders the snap endpoints so Start has the lower Y, e.g. Start Y 2 and End Y 0.5 are
            // swapped. The snap object itself is changed, not a copy.
            if (this.m_SnapDimension.Start.Y > this.m_SnapDimension.End.Y)
            {
                OpenTK.Vector3 vDimEnd = this.m_SnapDimension.Start;
                this.m_SnapDimension.Start = this.m_SnapDimension.End;
                this.m_SnapDimension.End = vDimEnd;
            }
            if (this.m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchNon)
            {
                // With no snap the dimension gets a default 0.30 by 0.30 size at the camera
                // centre; Size.Y is 0, so Location.Y is 0 as well.
                xDimension.Size = new OpenTK.Vector3(0.30f, 0f, 0.30f);
                xDimension.Location = new OpenTK.Vector3((float)this.m_Camera.vCenter.X, xDimension.Size.Y / 2f, (float)this.m_Camera.vCenter.Z);
            }
            else
            {
                this.setPointSelectedDimensionValue(xDimension, this.m_SnapDimension.Start, this.m_SnapDimension.End);
            }
            xDimension.Selected = true;
            xDimension.ResetText();
            xDimension.Layer = this.NowLayerID();
            xDimension.UniqueID = this.GetObjectUniqueID();

            // actualDim is the same object as xDimension; font and symbol are set after
            // setDimProtCommentProperties.
            _2xDimension actualDim = (_2xDimension)xDimension;
            setDimProtCommentProperties(xDimension, false);

            actualDim.FontFamily = m_Settings.ObjectTextFont;
            actualDim.FontStyle = m_Settings.ObjectTextStyle;            
            actualDim.DimensionSymbol = getSelectedDimensionSymbol();

            // ResetText runs again so the text reflects the font and symbol set just above.
            actualDim.ResetText();


            // Every scene object is deselected before the new one is added, so the new object is
            // the only one selected and cut/round are disabled.
            foreach (_2xObject xModel in this.m_SceneModels)
            {
                xModel.Selected = false;
            }
            this.m_SceneModels.Add(xDimension);
            this.tbButtonEditCut.IsEnabled = false;
            this.tbButtonEditRound.IsEnabled = false;
            this.MenuEditCut.IsEnabled = false;
            this.MenuEditRound.IsEnabled = false;
            this.m_SelectedModels.Clear();
            xDimension.Selected = true;
            this.m_SelectedModels.Add(xDimension);
            this.SelectModelsChanged(true);
            // Switching to dimension mode lets the manipulator keep working on the new object.
            this.m_Manipulator.Mode = ModelingMode.eModelingDimension;
            this.m_ScreenText = "";
            this.RenderScene(RenderMode.RENDER_SCREEN, this.m_SceneModels, this.m_Camera, false);
            // The undo step is pushed last, so its snapshot already holds the new dimension.
            this.UndoPushExecute(false);
        }

        /// <summary>
        /// Fills the two preview dimensions owned by m_SnapDimension without adding them to the
        /// scene. Their geometry comes from either the snap points or a hot face model, and then
        /// both get the panel styling and the settings-driven text options.
        /// </summary>
        private void MakePreviewDimension(_2xObject objHotFaceModel)
        {
            if (!CheckObjectAddLayerLocked())
            {
                this.m_Manipulator.Mode = ModelingMode.eModelingNon;
                return;
            }
            PositionDimensionValue vDimValPosition = getDimensionValuePosition();

            _2xObject[] objPreviewDimension = new _2xObject[2];
            objPreviewDimension[0] = this.m_SnapDimension.PreviewDimension1;
            objPreviewDimension[0].SetHDC(this.m_ControlDC);
            // Each preview starts from the identity rotation (0,0,0,1), so no orientation from a
            // previous preview carries over.
            objPreviewDimension[0].Quaternion = new OpenTK.Quaternion(0f, 0f, 0f, 1f);
            objPreviewDimension[1] = this.m_SnapDimension.PreviewDimension2;
            objPreviewDimension[1].SetHDC(this.m_ControlDC);
            objPreviewDimension[1].Quaternion = new OpenTK.Quaternion(0f, 0f, 0f, 1f);
            if (objHotFaceModel == null)
            {
                OpenTK.Vector3 start = this.m_SnapDimension.Start;
                OpenTK.Vector3 end = this.m_SnapDimension.End;
                // When the snap is not visible, the end point is dropped to Y 0 straight below the
                // start.
                if (!this.m_SnapDimension.Visible)
                {
                    end = this.m_SnapDimension.Start;
                    end.Y = 0f;
                }
                if (start.Y > end.Y)
                {
                    OpenTK.Vector3 vDimEnd = start;
                    start = end;
                    end = vDimEnd;
                }
                // Only end-search mode repositions the first preview; in other modes it keeps its
                // earlier geometry and only its text is reset.
                if (this.m_SnapDimension.Mode == DimSnapSearchMode.e_DimSearchEnd)
                {
                    setPointSelectedDimensionValue(objPreviewDimension[0], start, end);
                }                
                objPreviewDimension[0].ResetText();
            }
            else
            {
                OpenTK.Vector3[] vDimFrom = new OpenTK.Vector3[4];
                OpenTK.Vector3[] vDimTo = new OpenTK.Vector3[4];
                float[] fDimEulerAngle = new float[4];
                // Fills four from/to pairs and angles: entries 0 and 1 set up the first preview,
                // entries 2 and 3 the second. The from values are the endpoints, the to values are
                // rotation axes, and the angles are in degrees.
                getDiemsnionInformationFromHotObject(objHotFaceModel, ref vDimFrom, ref vDimTo, ref fDimEulerAngle);
                OpenTK.Vector3 vMHDF = vDimFrom[0];
                OpenTK.Vector3 vMHDT = vDimFrom[1];
                OpenTK.Vector3 vMHDV1 = vDimTo[0];
                OpenTK.Vector3 vMHDV2 = vDimTo[1];
                float fMHDEulerAngleV1 = fDimEulerAngle[0];
                float fMHDEulerAngleV2 = fDimEulerAngle[1];
                OpenTK.Vector3 v3DmPos = vMHDF - vMHDT;
                // Length lies along Z and Location is the midpoint (F+T)/2, e.g. F (2,0,0) and T
                // (0,0,0) give length 2 at (1,0,0).
                objPreviewDimension[0].Size = new OpenTK.Vector3(0.3f, 0f, (float)v3DmPos.Length);
                objPreviewDimension[0].Location = vMHDF - v3DmPos / 2f;
                objPreviewDimension[0].Quaternion = objHotFaceModel.Quaternion;
                // The preview starts from the face's orientation, then turns about V1 (mapped
                // through the current orientation) by angle 1, e.g. 90 degrees is 1.5708 rad. It
                // then turns about V2 mapped through the updated orientation; swapping the two
                // steps gives a different result.
                OpenTK.Matrix4 matrixTransform = OpenTK.Matrix4.CreateFromQuaternion(objPreviewDimension[0].Quaternion);
                OpenTK.Quaternion quaternionRotation = OpenTK.Quaternion.FromAxisAngle(OpenTK.Vector3.TransformPosition(vMHDV1, matrixTransform), (float)(fMHDEulerAngleV1 * System.Math.PI / 180d));
                objPreviewDimension[0].Quaternion = quaternionRotation * objPreviewDimension[0].Quaternion;
                matrixTransform = OpenTK.Matrix4.CreateFromQuaternion(objPreviewDimension[0].Quaternion);
                quaternionRotation = OpenTK.Quaternion.FromAxisAngle(OpenTK.Vector3.TransformPosition(vMHDV2, matrixTransform), (float)(fMHDEulerAngleV2 * System.Math.PI / 180d));
                objPreviewDimension[0].Quaternion = quaternionRotation * objPreviewDimension[0].Quaternion;
                OpenTK.Vector3 vOHDF = vDimFrom[2];
                OpenTK.Vector3 vOHDT = vDimFrom[3];
                OpenTK.Vector3 vOHDV1 = vDimTo[2];
                OpenTK.Vector3 vOHDV2 = vDimTo[3];
                // The angle variables are reused for the second pair, entries 2 and 3.
                fMHDEulerAngleV1 = fDimEulerAngle[2];
                fMHDEulerAngleV2 = fDimEulerAngle[3];
                v3DmPos = vOHDF - vOHDT;
                objPreviewDimension[1].Size = new OpenTK.Vector3(0.3f, 0f, (float)v3DmPos.Length);
                objPreviewDimension[1].Location = vOHDF - v3DmPos / 2f;
                objPreviewDimension[1].Quaternion = objHotFaceModel.Quaternion;
                matrixTransform = OpenTK.Matrix4.CreateFromQuaternion(objPreviewDimension[1].Quaternion);
                quaternionRotation = OpenTK.Quaternion.FromAxisAngle(OpenTK.Vector3.TransformPosition(vOHDV1, matrixTransform), (float)(fMHDEulerAngleV1 * System.Math.PI / 180d));
                objPreviewDimension[1].Quaternion = quaternionRotation * objPreviewDimension[1].Quaternion;
                matrixTransform = OpenTK.Matrix4.CreateFromQuaternion(objPreviewDimension[1].Quaternion);
                quaternionRotation = OpenTK.Quaternion.FromAxisAngle(OpenTK.Vector3.TransformPosition(vOHDV2, matrixTransform), (float)(fMHDEulerAngleV2 * System.Math.PI / 180d));
                objPreviewDimension[1].Quaternion = quaternionRotation * objPreviewDimension[1].Quaternion;
                for (int li = 0; li < 2; li++)
                {
                    _2xObject xDimension = objPreviewDimension[li];
                    setFaceSelectedDimensionValue(xDimension, objHotFaceModel, li);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                _2xDimension actualDim = (_2xDimension)objPreviewDimension[i];
                // Line styling is applied only when all three combos have a selection; alpha 0.30
                // draws the preview translucent.
                if (this.comboLineType.SelectedIndex >= 0 && this.comboLineWidth.SelectedIndex >= 0 && this.comboLineEndType.SelectedIndex >= 0)
                {
                    actualDim.LineColor = new OpenTK.Graphics.Color4((float)this.m_LineColor.R / 255, (float)this.m_LineColor.G / 255, (float)this.m_LineColor.B / 255, 0.30f);
                    actualDim.LinePattern1 = this.comboLineType.SelectedIndex;
                    actualDim.LineWidth = ((float)comboLineWidth.SelectedIndex + 1) * 0.5f;
                    actualDim.LineEndType = (ArrowType)this.comboLineEndType.SelectedIndex;
                }
                if (this.comboLineType2.SelectedIndex >= 0)
                {
                    actualDim.LinePattern2 = this.comboLineType2.SelectedIndex;
                }
                // The draw rate grows with camera distance times field of view. For example, dist
                // 10 and fov 45 give 450, which becomes 1.125 for large, 0.81 for medium and 0.63
                // for other sizes.
                if(m_Settings.ObjectTextSize == TextSize.e_TextSizeLarge)
                {
                    actualDim.DimensionDrawRate = (float)((m_Camera.dist * m_Camera.fov) * 0.0025);
                }
                else if(m_Settings.ObjectTextSize == TextSize.e_TextSizeMedium)
                {
                    actualDim.DimensionDrawRate = (float)((m_Camera.dist * m_Camera.fov) * 0.0018);
                }
                else
                {
                    actualDim.DimensionDrawRate = (float)((m_Camera.dist * m_Camera.fov) * 0.0014);
                }
                actualDim.PosDimensionValue = vDimValPosition;
                actualDim.DimensionSymbol = getSelectedDimensionSymbol();
                // IsChecked is a nullable bool; null leaves TextVisibled unchanged and skips
                // ResetText.
                if(CheckBoxDimTextVisibled.IsChecked != null)
                {
                    actualDim.TextVisibled = CheckBoxDimTextVisibled.IsChecked.Value;
                    actualDim.ResetText();
                }
                
                actualDim.FontStyle = m_Settings.ObjectTextStyle;
                actualDim.FontFamily = m_Settings.ObjectTextFont;
                actualDim.DimensionDrawBillboard = m_Settings.ObjectTextBillboard;
            }
        }

        /// <summary>
        /// Creates a protractor copied from the snap preview when one exists, at the snap centre
        /// when the snap is visible without a preview, or at the camera centre otherwise. It then
        /// adds it to the scene the same way AddDimension does.
        /// </summary>
        private void AddProtractor()
        {
            if (!CheckObjectAddLayerLocked())
            {
                this.m_Manipulator.Mode = ModelingMode.eModelingNon;
                return;
            }

            _2xProtractor xProtractor = new _2xProtractor();
            if (this.m_SnapProtractor.Visible)
            {
                if (this.m_SnapProtractor.PreviewProtractor != null)
                {
                    xProtractor = new _2xProtractor(this.m_SnapProtractor.PreviewProtractor);
                }
                else
                {
                    xProtractor.Location = this.m_SnapProtractor.Center;
                }
            }
            else
            {
                // Size is set below, so this Y comes from the new object's initial Size.
                xProtractor.Location = new OpenTK.Vector3((float)this.m_Camera.vCenter.X, xProtractor.Size.Y / 2f, (float)this.m_Camera.vCenter.Z);                
            }
            xProtractor.SetHDC(this.m_ControlDC);
            // This fixed size replaces any size copied from the preview.
            xProtractor.Size = new OpenTK.Vector3(0.30f, 0f, 0.30f);
            xProtractor.Selected = true;
            xProtractor.ResetText();
            xProtractor.Layer = this.NowLayerID();
            xProtractor.UniqueID = this.GetObjectUniqueID();

            _2xProtractor actualProt = (_2xProtractor)xProtractor;
            setDimProtCommentProperties(xProtractor, false);

            actualProt.FontStyle = m_Settings.ObjectTextStyle;
            actualProt.FontFamily = m_Settings.ObjectTextFont;
            actualProt.ResetText();

            foreach (_2xObject xModel in this.m_SceneModels)
            {
                xModel.Selected = false;
            }
            this.m_SceneModels.Add(xProtractor);
            this.tbButtonEditCut.IsEnabled = false;
            this.tbButtonEditRound.IsEnabled = false;
            this.MenuEditCut.IsEnabled = false;
            this.MenuEditRound.IsEnabled = false;
            this.m_SelectedModels.Clear();
            xProtractor.Selected = true;
            this.m_SelectedModels.Add(xProtractor);
            this.SelectModelsChanged(true);
            this.m_Manipulator.Mode = ModelingMode.eModelingProtractor;
            this.m_ScreenText = "";
            this.RenderScene(RenderMode.RENDER_SCREEN, this.m_SceneModels, this.m_Camera, false);
            this.UndoPushExecute(false);
        }

        /// <summary>
        /// Each draw-mode handler sets the camera mode, checks its own menu item and toolbar radio,
        /// and unchecks the other three menu items so exactly one is checked, then re-renders.
        /// </summary>
        private void tbButtonViewEdgeOnly_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.m_Camera.SceneDrawMode = ModelDrawMode.eDrawEdgeOnly;
            this.MenuViewEdgeOnly.IsChecked = true;
            tbRadioViewEdgeOnly.IsChecked = true;
            this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void tbButtonViewFaceOnly_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.m_Camera.SceneDrawMode = ModelDrawMode.eDrawFaceOnly;
            this.MenuViewFaceOnly.IsChecked = true;
            tbRadioViewFaceOnly.IsChecked = true;
            this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void tbButtonViewFaceEdge_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.m_Camera.SceneDrawMode = ModelDrawMode.eDrawFaceAndEdge;
            this.MenuViewFaceEdge.IsChecked = true;
            tbRadioViewFaceEdge.IsChecked = true;
            this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void tbButtonViewFaceEdgeAll_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.m_Camera.SceneDrawMode = ModelDrawMode.eDrawFaceAndEdgeAll;
            this.MenuViewFaceEdgeAll.IsChecked = true;
            tbRadioViewFaceEdgeAll.IsChecked = true;
            this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = false;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        /// <summary>
        /// The menu item's checked state is copied into the settings and the status bar toggle; the
        /// outline and floor handlers below work the same way.
        /// </summary>
        private void ButtonShadowEnable_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            var isChecked = this.MenuShadowEnable.IsChecked;
            m_Settings.SceneShadowEnabled = isChecked;
            this.StatusBarToggleShadow.IsChecked = isChecked;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void ButtonOutlineStrong_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            var isChecked = this.MenuOutlineStrong.IsChecked;
            m_Settings.SceneOutlineEnabled = isChecked;
            this.StatusBarToggleOutline.IsChecked = isChecked;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void ButtonFloor_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            var isChecked = this.MenuFloor.IsChecked;
            m_Settings.SceneFloorEnabled = isChecked;
            this.StatusBarToggleFloor.IsChecked = isChecked;
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }

        private void MenuViewEye_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Command_ChangeViewEye(true);
        }

        private void buttonAddLayer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // An index of -1 appends the new folder to the end of the list.
            AddFolder(-1);
        }

        /// <summary>
        /// Gives the new folder an ID of the highest existing ID plus one, or 0 for an empty list,
        /// e.g. IDs 0, 1, 4 give 5. The name uses the ID plus one, so a list of IDs 0 and 1 names
        /// the new folder with 3.
        /// </summary>
        private void AddFolder(int index)
        {
            int num = 0;
            // Items that are not LayerListItem are skipped by the "as" cast.
            foreach (var child in this.listBoxLayer.Items)
            {
                var layerListItem = child as LayerListItem;
                if (layerListItem != null && layerListItem.LayerID >= num)
                {
                    num = layerListItem.LayerID + 1;
                }
            }
            string newLayerName = string.Format(caDiy3D.Properties.Resources.mainbtnAddFldrFldrName, num + 1);
            bool isExistingSameName = true;
            // On a name clash num goes up and the scan starts over. Because num also becomes the
            // LayerID, a clash with 0 and 1 present yields ID 3 with the name using 4.
            while (isExistingSameName)
            {
                isExistingSameName = false;
                foreach (var child in this.listBoxLayer.Items)
                {
                    var layerListItem = child as LayerListItem;
                    if (layerListItem != null && layerListItem.LayerText == newLayerName)
                    {
                        num++;
                        newLayerName = string.Format(caDiy3D.Properties.Resources.mainbtnAddFldrFldrName, num + 1);
                        isExistingSameName = true;
                        break;
                    }
                }
            }
            var layerListItemNew = new LayerListItem();
            layerListItemNew.LayerColor = this.GetNewFolderColor();
            layerListItemNew.LayerID = num;
            layerListItemNew.LayerText = newLayerName;
            // The same nine handlers are attached in each of the three folder-creating methods
            // here.
            layerListItemNew.CheckedChanged += new System.EventHandler<System.EventArgs>(this.listItem_CheckedChanged);
            layerListItemNew.LockedChanged += new System.EventHandler<System.EventArgs>(this.listItem_LockedChanged);
            layerListItemNew.ViewClick += new System.EventHandler<System.EventArgs>(this.listItem_ViewClick);
            layerListItemNew.NameChanging += new System.EventHandler<EventLayerTextArgs>(this.listItem_NameChanging);
            layerListItemNew.NameChanged += new System.EventHandler<System.EventArgs>(this.listItem_NameChanged);
            layerListItemNew.LayerClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClick);
            layerListItemNew.LayerDoubleClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerDoubleClick);
            layerListItemNew.LayerClickUp += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClickUp);
            layerListItemNew.FolderColorClick += new System.EventHandler<System.Windows.RoutedEventArgs>(this.menuItemFolderColor_Click);
            // A negative index appends; otherwise the folder is inserted at that position.
            if (index < 0)
            {
                this.listBoxLayer.Items.Add(layerListItemNew);
            }
            else
            {
                this.listBoxLayer.Items.Insert(index, layerListItemNew);
            }
            this.listBoxLayer.SelectedItem = layerListItemNew;
            this.listBoxLayer.ScrollIntoView(this.listBoxLayer.SelectedItem);
            // The layer combo is refreshed after the list changes; buttonExecute_Click reads
            // listBoxLayer by the combo's index.
            this.ResetComboBoxLayer();
            this.m_SoundManager.Play(SoundType.SoundTypeCopy);
            FolderFunctionRestriction(getSelectedDrawingMode());
            // Adding a folder marks the drawing as edited, so SaveConfirmation will prompt.
            this.DrawingEdited();

        }

        /// <summary>
        /// Works like AddFolder with its own name template, but always appends, plays no sound and
        /// returns the new ID.
        /// </summary>
        private int PlanFigAddFolder()
        {
            int num = 0;
            foreach (var child in this.listBoxLayer.Items)
            {
                var layerListItem = child as LayerListItem;
                if (layerListItem != null && layerListItem.LayerID >= num)
                {
                    num = layerListItem.LayerID + 1;
                }
            }
            string newLayerName = string.Format(caDiy3D.Properties.Resources.mainPlanFigAddFolderDummyFldr, num + 1);
            bool isExistingSameName = true;
            while (isExistingSameName)
            {
                isExistingSameName = false;
                foreach (var child in this.listBoxLayer.Items)
                {
                    var layerListItem = child as LayerListItem;
                    if (layerListItem != null && layerListItem.LayerText == newLayerName)
                    {
                        num++;
                        newLayerName = string.Format(caDiy3D.Properties.Resources.mainPlanFigAddFolderDummyFldr, num + 1);
                        isExistingSameName = true;
                        break;
                    }
                }
            }
            var layerListItemNew = new LayerListItem();
            layerListItemNew.LayerColor = this.GetNewFolderColor();
            layerListItemNew.LayerID = num;
            layerListItemNew.LayerText = newLayerName;
            layerListItemNew.CheckedChanged += new System.EventHandler<System.EventArgs>(this.listItem_CheckedChanged);
            layerListItemNew.LockedChanged += new System.EventHandler<System.EventArgs>(this.listItem_LockedChanged);
            layerListItemNew.ViewClick += new System.EventHandler<System.EventArgs>(this.listItem_ViewClick);
            layerListItemNew.NameChanging += new System.EventHandler<EventLayerTextArgs>(this.listItem_NameChanging);
            layerListItemNew.NameChanged += new System.EventHandler<System.EventArgs>(this.listItem_NameChanged);
            layerListItemNew.LayerClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClick);
            layerListItemNew.LayerDoubleClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerDoubleClick);
            layerListItemNew.LayerClickUp += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClickUp);
            layerListItemNew.FolderColorClick += new System.EventHandler<System.Windows.RoutedEventArgs>(this.menuItemFolderColor_Click);

            this.listBoxLayer.Items.Add(layerListItemNew);
            this.listBoxLayer.SelectedItem = layerListItemNew;
            this.listBoxLayer.ScrollIntoView(this.listBoxLayer.SelectedItem);
            this.ResetComboBoxLayer();
            FolderFunctionRestriction(getSelectedDrawingMode());
            this.DrawingEdited();
            return num;
        }

        /// <summary>
        /// Returns the ID of the first folder whose text matches the fixed name. Otherwise it
        /// appends a hidden folder with ID highest plus one and returns that ID. The lookup is by
        /// text, so a renamed folder no longer matches and a new one is created.
        /// </summary>
        private int AddBeforeProcessFolder()
        {
            string newLayerName = caDiy3D.Properties.Resources.mainBeforeProcessFolder;
            foreach (LayerListItem layerListItem in this.listBoxLayer.Items)
            {
                if (layerListItem != null && layerListItem.LayerText == newLayerName)
                {
                    return layerListItem.LayerID;
                }
            }
            int num = 0;

            foreach (LayerListItem layerListItem in this.listBoxLayer.Items)
            {
                if (layerListItem != null && layerListItem.LayerID >= num)
                {
                    num = layerListItem.LayerID + 1;
                }
            }
            var layerListItemNew = new LayerListItem();
            layerListItemNew.LayerColor = this.GetNewFolderColor();
            layerListItemNew.LayerID = num;
            layerListItemNew.LayerText = caDiy3D.Properties.Resources.mainBeforeProcessFolder;
            // The folder starts hidden, unlike folders made by AddFolder.
            layerListItemNew.IsLayerVisible = false;
            layerListItemNew.CheckedChanged += new System.EventHandler<System.EventArgs>(this.listItem_CheckedChanged);
            layerListItemNew.LockedChanged += new System.EventHandler<System.EventArgs>(this.listItem_LockedChanged);
            layerListItemNew.ViewClick += new System.EventHandler<System.EventArgs>(this.listItem_ViewClick);
            layerListItemNew.NameChanging += new System.EventHandler<EventLayerTextArgs>(this.listItem_NameChanging);
            layerListItemNew.NameChanged += new System.EventHandler<System.EventArgs>(this.listItem_NameChanged);
            layerListItemNew.LayerClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClick);
            layerListItemNew.LayerDoubleClick += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerDoubleClick);
            layerListItemNew.LayerClickUp += new System.EventHandler<System.Windows.Input.MouseButtonEventArgs>(this.listItem_LayerClickUp);
            layerListItemNew.FolderColorClick += new System.EventHandler<System.Windows.RoutedEventArgs>(this.menuItemFolderColor_Click);

            // Unlike AddFolder, the new folder is neither selected nor scrolled into view.
            this.listBoxLayer.Items.Add(layerListItemNew);
            this.ResetComboBoxLayer();
            this.m_SoundManager.Play(SoundType.SoundTypeCopy);
            FolderFunctionRestriction(getSelectedDrawingMode());
            this.DrawingEdited();
            return num;
        }
    }
}
