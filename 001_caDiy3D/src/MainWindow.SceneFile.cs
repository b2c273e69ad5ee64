/*
 * Loads a saved XML scene into the window, either replacing the current scene or merging the
 * file's layers and objects into it. SceneFileVersionCheck runs first and may upgrade an old file
 * through chained conversions, with SceneFileConvertVer2 streaming version 1 XML into version 2
 * and later stages following; this can redirect the path into the temp folder. SceneFileOpen then
 * deserializes the file, rebuilds the layer list, and restores camera and view settings when not
 * merging. It also rebinds each object to its mesh, image or Boolean data and hands the file to
 * m_CutListManager. When merging, the file's layer, group, unique and same-set IDs are shifted or
 * reissued, and ReplaceCutID keeps the cut list pointing at the reissued unique IDs.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using caDiy3D.Properties;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Returns true when the scene was loaded. Without Merge, Scene and Camera are replaced;
        /// with Merge, only Scene is extended. Preview is passed to the drawing mode limit check,
        /// and Hide=false clears the hidden flag on every loaded object. If the version check fails
        /// or the XML cannot be read, a replace load ends with an empty scene, a default camera and
        /// a reset layer list, while a merge leaves the current scene as it was.
        /// </summary>
        private bool SceneFileOpen(string filename, ref List<_2xObject> Scene, ref _2xCamera Camera, bool Merge, bool Preview, bool Hide)
        {
            // The version check may rewrite the file in place to the newest format, or into the
            // temp folder when the file's folder cannot be written, and then hands back that path;
            // so it must run before the XML is deserialized.
            if (SceneFileVersionCheck(ref filename) == false)
            {
                if (Merge == false)
                {
                    Scene.Clear();
                    Camera = new _2xCamera();
                    InitializeLayerList();
                }
                return false;
            }

            _2xFile File = new _2xFile();
            XmlSerializer SceneXmlSerializer = new XmlSerializer(typeof(_2xFile));
            // filename may by now point at the temp-folder copy produced by the version check, so
            // the reader must be opened after that call.
            StreamReader SceneStreamReader = new StreamReader(filename, new System.Text.UTF8Encoding(false));

            try
            {
                File = (_2xFile)SceneXmlSerializer.Deserialize(SceneStreamReader);
            }
            catch
            {
                string msg = "";
                // Comparing with m_SceneTemp means a failed load of that file reports a failed
                // backup recovery instead of the generic message naming the file.
                if (filename != m_SceneTemp) {
                    msg = string.Format(Properties.Resources.mainExmsgFileLoadProb, filename);
                } else
				{
                    msg = Properties.Resources.mainmsgFileBackupRecoverFailed;
				}
                CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                SceneStreamReader.Close();
                if (Merge == false)
                {
                    Scene.Clear();
                    Camera = new _2xCamera();
                    InitializeLayerList();
                }

                return false;
            }
            SceneStreamReader.Close();

            // ユーザー
            if (File.user != null && File.user.Count() > 0)
            {
                // A non-empty user name from the file replaces the account label, and Tag is set
                // to true alongside it.
                this.labelUserAccount.Content = File.user;
                this.labelUserAccount.Tag = true;
            }

            // These offsets are added to every layer ID and every positive group ID read from the
            // file. Both stay 0 in replace mode, so saved IDs are kept as they are.
            int AddLayerID = 0;
            int AddGroupID = 0;
            if (Merge == false) {
                // FinalizeGL is called on each old object before the list is emptied, because
                // after Clear they can no longer be reached from here.
                foreach (_2xObject obj in Scene) {
                    obj.FinalizeGL();
                }
                Scene.Clear();
                this.listBoxLayer.Items.Clear();
            } else
			{
                // The layer offset is one past the highest existing LayerID. With layers 0, 1 and
                // 2 present, AddLayerID becomes 3 and the file's layer 0 is added as 3.
                foreach (var item in listBoxLayer.Items) {
					LayerListItem layer = item as LayerListItem;
					if (layer != null) {
						if (layer.LayerID >= AddLayerID) {
							AddLayerID = layer.LayerID + 1;
						}
					}
				}
                // The group offset is the highest GroupID in m_SceneModels itself, not one past
                // it. Only file groups above 0 are shifted, so with existing groups up to 4, the
                // file's group 1 becomes 5 while group 0 stays 0.
                foreach (var obj in m_SceneModels) {
					if (obj.GroupID > AddGroupID)
					{
                        AddGroupID = obj.GroupID;
					}
				}
			}

            // Each saved layer becomes a LayerListItem wired to the window's list handlers. Its ID
            // is shifted by AddLayerID, the same shift applied to obj.Layer further down, so
            // objects keep pointing at their own layer.
            foreach (_2xLayerInfoItem x in File.listLayer)
            {
                LayerListItem item = new LayerListItem();
                x.GetInfo(item);
                item.CheckedChanged += listItem_CheckedChanged;
                item.LockedChanged += listItem_LockedChanged;
                item.ViewClick += listItem_ViewClick;
                item.NameChanging += listItem_NameChanging;
                item.NameChanged += listItem_NameChanged;
                item.LayerClick += listItem_LayerClick;
                item.LayerDoubleClick += listItem_LayerDoubleClick;
                item.LayerClickUp += listItem_LayerClickUp;
                item.LayerID += AddLayerID;
                item.FolderColorClick += menuItemFolderColor_Click;
                if (item.Camera != null)
				{
					// Layers with a real-size print frame have their camera sized for the current
					// print area, direction and layout.
					if (item.Camera.RealPrintFrameMode)
					{
                        item.Camera.SetRealSize(m_PrintArea, m_PrintDirection, m_PrintLayout);
					}
				}
                // Layers saved without a colour get a fresh folder colour.
                if (item.LayerColor == null)
				{
                    item.LayerColor = GetNewFolderColor();
				}
                // A merged layer drops its own camera, becomes visible and unlocked, and is
                // renamed until its text matches no layer already in the list.
                if (Merge == true)
                {
                    item.Camera = null;
                    item.IsLayerVisible = true;
                    item.IsLocked = false;
                    int uniqueId = 1;
                    string NewName = item.LayerText;
                    // A trailing "(n)" suffix is split off so numbering continues from n.
                    // "Wall(2)" gives base "Wall" and counter 2, so a clash yields "Wall(3)". A
                    // name without a suffix starts at 1, so its first rename is "Wall(2)".
                    int num1 = NewName.LastIndexOf("(");
                    if (num1 >= 0) {
						int num2 = NewName.LastIndexOf(")");
						if (num2 == NewName.Length - 1) {
							if (int.TryParse(NewName.Substring(num1 + 1, num2 - num1 - 1), out uniqueId)) {
								NewName = NewName.Substring(0, num1);
							} else {
								// TryParse leaves 0 on failure, so the counter is set back to 1.
								// The text that could not be parsed stays in the base name, so
								// "Wall(x)" would become "Wall(x)(2)".
								uniqueId = 1;
							}
						}

					}
					bool retFlg;

					// The scan starts over after every rename because the new name may clash with
					// a layer earlier in the list. It ends only after a full pass finds no match.
					do {
						retFlg = true;
						foreach (var itm in listBoxLayer.Items)
						{
							LayerListItem l = itm as LayerListItem;
							if (l != null)
							{
								if (l.LayerText == item.LayerText)
								{
									uniqueId++;
									item.LayerText = NewName + "(" + uniqueId.ToString() + ")";
									retFlg = false;
									break;
								}
							}
						}
					} while (retFlg == false);

                    // In merge mode the file's camera is given the current camera's viewing mode,
                    // distance and field of view.
                    File.camera.ViewingMode = m_Camera.ViewingMode;
                    File.camera.dist = m_Camera.dist;
                    File.camera.fov = m_Camera.fov;
                }
                // Layers added here are part of the list scanned by the next layers' name checks,
                // so two clashing layers from the same merged file also end up with distinct
                // names.
                this.listBoxLayer.Items.Add(item);
				setPrintingCamearaInformation(item);
            }

            // The first layer is selected, which is why Up stays disabled below while Delete and
            // Down are enabled once there are two or more layers.
            this.listBoxLayer.SelectedIndex = 0;
            this.listBoxLayer.ScrollIntoView(this.listBoxLayer.SelectedItem);

            if (this.listBoxLayer.Items.Count < 2)
            {
                this.buttonDeleteLayer.IsEnabled = false;
                this.buttonUpLayer.IsEnabled = false;
                this.buttonDownLayer.IsEnabled = false;
            }
            else
            {
                this.buttonDeleteLayer.IsEnabled = true;
                this.buttonUpLayer.IsEnabled = false;
                this.buttonDownLayer.IsEnabled = true;
            }
            bool flg = this.isAutoPlayButtonEnabled();
            setAutoPlayButton(flg);
            ResetComboBoxLayer();

			// first_list keeps the file's cut list as read, and copy_list, filled only when
			// merging, receives the reassigned IDs. Because the search runs on the unchanged
			// original, an old ID cannot match an entry already rewritten. For example, after old
			// 5 becomes new 9, a later old 9 will not hit that first entry again.
			List<CutListParts> first_list = File.listCutListParts;

            List<CutListParts> copy_list = new List<CutListParts>();
            if (Merge)
			{
                // A merge passes the file's paints and objects to LoadPaintsInformation. A replace
                // load takes the file's paint list as the new set and then runs CompPaintData on
                // the objects.
                LoadPaintsInformation(File.listPaint, File.listObject);
				copy_list = getCopyCutlistParts(File.listCutListParts);
			} else
			{
				m_UsingPaintSet.PaintList = new List<_2xPaintings>(File.listPaint);
                CompPaintData(File.listObject);
			}

            if (Merge == false)
            {
                // Only a replace load adopts the file's camera and its text, perspective, draw
                // mode and part-name settings; a merge keeps the current ones.
                Camera = File.camera;
                DrawingOperationModeLimitCheck(ref Camera, Preview);

                // Combo indices 0 to 2 mean large, medium and small. Any other value leaves the
                // selection unchanged, since there is no default branch.
                switch (File.ObjectTextSize)
                {
                    case TextSize.e_TextSizeLarge:
                        this.tbComboBoxTextSize.SelectedIndex = 0;
                        break;
                    case TextSize.e_TextSizeMedium:
                        this.tbComboBoxTextSize.SelectedIndex = 1;
                        break;
                    case TextSize.e_TextSizeSmall:
                        this.tbComboBoxTextSize.SelectedIndex = 2;
                        break;
                }
                this.tbCheckBoxTextBillboard.IsChecked = File.ObjectTextBillboard;
                // The text font and style go into m_Settings before the object loop, where
                // dimension, protractor, comment and screw objects copy them. In a merge, the
                // current settings are used instead.
                m_Settings.ObjectTextStyle = File.ObjectTextStyle;
                m_Settings.ObjectTextFont = File.ObjectTextFont;

                // An unrecognised perspective is rewritten to weak, index 1, so index 0 is never
                // selected here.
                switch (File.Perspective)
                {
                    case PersMode.e_PersWeak:
                        cmbStatusBarPers.SelectedIndex = 1;
                        break;
                    case PersMode.e_PersMedium:
                        cmbStatusBarPers.SelectedIndex = 2;
                        break;
                    case PersMode.e_PersStrong:
                        cmbStatusBarPers.SelectedIndex = 3;
                        break;
                    default:
                        File.Perspective = PersMode.e_PersWeak;
                        cmbStatusBarPers.SelectedIndex = 1;
                        break;
                }

                // The toolbar radio button and the menu check marks are kept in step, with exactly
                // one draw-mode menu item left checked.
                switch (Camera.SceneDrawMode)
                {
                    case ModelDrawMode.eDrawEdgeOnly:
                        tbRadioViewEdgeOnly.IsChecked = true;
                        this.MenuViewEdgeOnly.IsChecked = true;
                        this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceOnly:
                        tbRadioViewFaceOnly.IsChecked = true ;
                        this.MenuViewFaceOnly.IsChecked = true;
                        this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceAndEdge:
                        tbRadioViewFaceEdge.IsChecked = true;
                        this.MenuViewFaceEdge.IsChecked = true;
                        this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                    case ModelDrawMode.eDrawFaceAndEdgeAll:
                        tbRadioViewFaceEdgeAll.IsChecked = true;
                        this.MenuViewFaceEdgeAll.IsChecked = true;
                        this.MenuViewEdgeOnly.IsChecked = this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = false;
                        break;
                    default:
                        Camera.SceneDrawMode = ModelDrawMode.eDrawFaceAndEdge;
                        tbRadioViewEdgeOnly.IsChecked = true;
                        this.MenuViewEdgeOnly.IsChecked = true;
                        this.MenuViewFaceOnly.IsChecked = this.MenuViewFaceEdge.IsChecked = this.MenuViewFaceEdgeAll.IsChecked = false;
                        break;
                }

                // With no default branch, an unknown part-name mode leaves the menu check marks as
                // they were.
                switch (Camera.ScenePartsNameMode)
                {
                    case PartsNameDisplayType.PartsNameOnly:
                        this.MenuPartsNameOnly.IsChecked = true;
                        this.MenuPartsNameIDOnly.IsChecked = this.MenuPartsNameAndID.IsChecked = this.MenuPartsNameNotDisplay.IsChecked = false;
                        break;
                    case PartsNameDisplayType.IDOnly:
                        this.MenuPartsNameIDOnly.IsChecked = true;
                        this.MenuPartsNameOnly.IsChecked = this.MenuPartsNameAndID.IsChecked = this.MenuPartsNameNotDisplay.IsChecked = false;
                        break;
                    case PartsNameDisplayType.PartsNameAndID:
                        this.MenuPartsNameAndID.IsChecked = true;
                        this.MenuPartsNameOnly.IsChecked = this.MenuPartsNameIDOnly.IsChecked = this.MenuPartsNameNotDisplay.IsChecked = false;
                        break;
                    case PartsNameDisplayType.NotDisplay:
                        this.MenuPartsNameNotDisplay.IsChecked = true;
                        this.MenuPartsNameOnly.IsChecked = this.MenuPartsNameIDOnly.IsChecked = this.MenuPartsNameAndID.IsChecked = false;
                        break;
                }

                string toolTopImgOnTitle = Properties.Resources.mainsPnlFldrTtipTtlColorOnObject;
                string toolTopImgOnContents = Properties.Resources.mainsPnlFldrTtipTxtColorOnObject;
                string toolTopImgOffTitle = Properties.Resources.mainsPnlFldrTtipTtlColorOffObject;
                string toolTopImgOffContents = Properties.Resources.mainsPnlFldrTtipTxtColorOffObject;

                // The tooltip uses the Off text while layer colour mode is on and the On text
                // while it is off. The mode is also copied onto the window's m_Camera, not only
                // the Camera argument.
                if (Camera.LayerColorMode)
                {
                    this.buttonLayerColorSwich.ToolTip = toolTopImgOffContents;
                    this.m_Camera.LayerColorMode = true;
                }
                else
                {
                    this.buttonLayerColorSwich.ToolTip = toolTopImgOnContents;
                    this.m_Camera.LayerColorMode = false;
                }
            }

            bool isSearchSpecificGravity = false;
            List<_2xObject> objlist = new List<_2xObject>();

            // This list is built once from all file objects before any of them is changed. Old
            // Boolean objects use it below to repair their specific gravity data.
            List<_2xObject> tmpSerch = GetRepairSearchList(File.listObject);

            foreach (_2xObject obj in File.listObject) {
                // The same offsets as the layer list are used, so merged objects stay on their
                // renamed layers and in their shifted groups.
                obj.Layer = AddLayerID + obj.Layer;
				if (obj.GroupID > 0) {
				   obj.GroupID += AddGroupID;
				}
				switch (obj.ModelType)
				{
                    case ModelType.eModelTypeDiyMaterial:
                        _2xDiyMaterial diy = obj as _2xDiyMaterial;
                        diy.SetWeightPrice();
                        _2xWireMesh ward = diy as _2xWireMesh;
                        if (ward != null) {
                            ward.SetDiyMaterialVertex();
						}
						break;
                    case ModelType.eModelTypePolygon:
                        _2xPolygon poly = obj as _2xPolygon;
                        poly.ListPolygon = m_MeshModelMng.GenerateModel(poly.ModelName);
                        // 該当するものが無い場合は、そのモデルはスキップ
                        if (poly.ListPolygon < 0) {
                            continue;
                        }
                        // The mesh manager's entry supplies edges, maker and brand details, parts
                        // per set, preview offset and snap points. These are taken from the loaded
                        // model library and overwrite whatever the object carried.
                        MeshInfoItem meshinfoitem = m_MeshModelMng.GetItem(poly.ListPolygon);
                        poly.DivEdge = meshinfoitem.MeshDiv;
                        poly.ListLine = meshinfoitem.EdgeListID;
                        poly.MakerName = meshinfoitem.MakerName;
                        poly.BrandName = meshinfoitem.BrandName;
                        poly.MakerURL = meshinfoitem.MakerURL;
                        poly.Remarks = meshinfoitem.Remarks;
                        poly.SubPartsName = meshinfoitem.MeshSubPartsName;
                        poly.NumberPerSet = meshinfoitem.MeshNumberPerSet;
                        poly.PreviewOffset = meshinfoitem.Offset;
                        if (meshinfoitem.SnapVertex != null) {
                            poly.AddSnapVertex(meshinfoitem.SnapVertex);
                        }
                        poly.SetPolygonVertex(meshinfoitem.AABBVertex, meshinfoitem.SnapVertex);
                        break;
                    case ModelType.eModelTypeBoolean:
                        _2xBoolean boolean = obj as _2xBoolean;
                        // The flag is reused here to mean "mesh data found". Face and vertex data
                        // come from the file's separate mesh info list, matched by MeshInfoID, and
                        // a Boolean with no match hits continue and never reaches objlist, so it
                        // is dropped from the scene.
                        isSearchSpecificGravity = false;
                        if (File.listBooleanMeshInfo.Count > 0) {
							foreach (_2xBooleanMeshInfo item in File.listBooleanMeshInfo) {
                                if (item.MeshInfoID == boolean.MeshInfoID) {
                                    // New FaceInfo objects are built from each stored entry, so
                                    // the Boolean gets a fresh list.
                                    boolean.MeshFaceInfo = item.MeshFaceInfo.Select(f => new FaceInfo(f)).ToList();
                                    boolean.MeshVertexStr = item.MeshVertexStr;
                                    isSearchSpecificGravity = true;
                                    break;
                                }
                            }
                        }

                        // Files at version 5.00 or older get their specific gravity repaired from
                        // tmpSerch, unless the Boolean came from another Boolean or a polygon
                        // model. This repair runs before the found check, so it happens even for
                        // Booleans that are then dropped.
                        if (m_FileVersion <= 5.00f) {
							if (boolean.OriginalModelType != ModelType.eModelTypeBoolean && boolean.OriginalModelType != ModelType.eModelTypePolygon)
							{
                                RepairSpecificGravityData(boolean, tmpSerch);
                            }
                        }
                        if (isSearchSpecificGravity == false) {
                            continue;
                        }
                        // A kept Boolean's surface area and bounding box are set here with the
                        // loaded mesh, and set again after the switch like every other kept
                        // object.
                        boolean.SetSurfaceArea_AABB(true, true);
                        break;
                    case ModelType.eModelTypeDimension:
                        _2xDimension dimension = obj as _2xDimension;
                        // Dimensions saved without an explicit value position are placed at top
                        // centre.
                        if (dimension.DimensionValueSet == false)
                        {
                            dimension.PosDimensionValue = PositionDimensionValue.TopCenter;
                        }
                        // Each text-bearing type takes the font from m_Settings, then gets the
                        // control's device context, then has its text reset.
                        dimension.FontFamily    = m_Settings.ObjectTextFont;
                        dimension.FontStyle     = m_Settings.ObjectTextStyle;
                        obj.SetHDC(m_ControlDC);
                        obj.ResetText();
                        break;
                    case ModelType.eModelTypeProtractor:
                        _2xProtractor protractor = obj as _2xProtractor;
                        if(protractor != null) {
                            protractor.FontFamily   = m_Settings.ObjectTextFont;
                            protractor.FontStyle    = m_Settings.ObjectTextStyle;
                        }
                        obj.SetHDC(m_ControlDC);
                        obj.ResetText();
                        break;
                    case ModelType.eModelTypeComment:
                        _2xComment comment = obj as _2xComment;
                        if (comment != null) {
                            comment.FontFamily = m_Settings.ObjectTextFont;
                            comment.FontStyle = m_Settings.ObjectTextStyle;

                            if (comment.HasGuidanceURL == true)
							{
                                // Comments that carry a guidance link are given the window's
                                // m_HyperLink.
                                comment.HyperLink = m_HyperLink;
                            }
                        }
                        obj.SetHDC(m_ControlDC);
                        obj.ResetText();
                        break;
                    case ModelType.eModelTypeScrew:
                        _2xScrew screw = obj as _2xScrew;
                        if (screw != null) {
                            screw.FontFamily    = m_Settings.ObjectTextFont;
                            screw.FontStyle     = m_Settings.ObjectTextStyle;

							// Screws from files at version 6.00 or older have their diameter
							// information updated.
							if (m_FileVersion <= 6.00f) {
                                UpdatePreviousFileDiameterInfo(ref screw);
                            }
                        }
                        obj.SetHDC(m_ControlDC);
                        obj.ResetText();
                        break;
                    case ModelType.eModelTypePicture:
                        // As with Booleans, the flag means "image found". Picture data is looked
                        // up by ImageBase64ID in the file's image list. A picture with no match is
                        // dropped, and so is every picture when that list is empty.
                        isSearchSpecificGravity = false;
                        if (File.listPictureImageInfo.Count > 0) {
                            _2xPicture Pic = obj as _2xPicture;
                            if (Pic != null) {
                                if (Pic.HasGuidanceURL == true) {
                                    Pic.HyperLink = m_HyperLink;
                                }
								foreach (_2xPictureImageInfo item in File.listPictureImageInfo) {
                                    if (item.ImageBase64ID == Pic.ImageBase64ID) {
                                        Pic.ImageBase64 = item.ImageBase64;
                                        isSearchSpecificGravity = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (isSearchSpecificGravity == false) {
                            continue;
                        }
                        obj.SetHDC(m_ControlDC);
                        obj.ResetText();
                        break;
                }
                // Every object that survives the switch gets its oriented box, surface area and
                // weight and price computed, including types the switch does not handle.
                obj.SetOBB();
                obj.SetSurfaceArea_AABB(true, true);
                obj.SetWeightPrice();
                // An ID of 0 means none was saved, so a fresh one is issued in both modes. In a
                // merge, every nonzero saved ID is also replaced by a new one, and ReplaceCutID
                // updates the cut list copy to match.
                if (obj.UniqueID == 0) {
					obj.UniqueID = GetObjectUniqueID();
				} else
				{
					if (Merge) {
						int newID = GetObjectUniqueID();
                        int oldID = obj.UniqueID;
                        obj.UniqueID = newID;
                        ReplaceCutID(first_list, oldID, newID, copy_list);
					}
				}
                // A texture ID of -1 falls back to TextureID. Otherwise, painted drawings rebuild
                // their display list; the range test relies on the ModelType enum order from
                // eModelTypeDrawFreeCurve to eModelTypeDrawPolyLine.
                if (obj.ObjectTextureID == -1)
                {
                    obj.ObjectTextureID = obj.TextureID;
                }
                else if (obj.PaintID > -1 && obj.ModelType >= ModelType.eModelTypeDrawFreeCurve &&
                    obj.ModelType <= ModelType.eModelTypeDrawPolyLine)
                {
                    obj.CreateDisplayList();
                }
                // Objects saved without a style get edge style if they are dummies and normal
                // style otherwise.
                if (obj.Style == ModelDrawStyle.eStyleNone)
                {
                    if (obj.Dummy == true)
                        obj.Style = ModelDrawStyle.eStyleEdge;
                    else
                        obj.Style = ModelDrawStyle.eStyleNormal;
                }
                // With Hide false every loaded object is shown; with Hide true the saved hidden
                // state is kept.
                if (Hide == false)
                {
                    obj.Hide = false;
                }
                objlist.Add(obj);
			}
            if (Merge)
			{
				// Same-set IDs are reissued only where two or more merged objects share both
				// CommentText and SameSetID; single objects and ID 0 keep their value. For each
				// such group the counter is advanced and every member is given
				// GetObjectSameSetID().
				var selectedData = objlist.GroupBy(x => new { x.CommentText, x.SameSetID })
                    .Where(x => x.Count() > 1)
                    .Select(g => new { g.Key.CommentText, g.Key.SameSetID }).ToList();
				foreach (var item in selectedData) {
                    if (item.SameSetID != 0) {
                        m_ObjectSameSetID++;
                        foreach (_2xObject obj in objlist) {
                            if (obj.CommentText == item.CommentText && obj.SameSetID == item.SameSetID)
                            {
                                obj.SameSetID = GetObjectSameSetID();
                            }
                        }
                    }
                }
                // The counter is advanced once more after the loop, even when nothing was
                // regrouped.
                m_ObjectSameSetID++;
            }
            // Objects reach Scene only after all per-object work, in file order, with their parts
            // names made just before they are added.
            foreach (_2xObject obj in objlist) {
                MakePartsName(obj);
				Scene.Add(obj);
			}

            if (Merge == false) {
                // A replace load runs these over the whole scene once it is filled. A merge
                // instead swaps in the cut list copy that holds the reissued IDs.
                SetObjectUniqueID(Scene);
                SetObjectSameSetID(Scene);
            } else
			{
                File.listCutListParts = copy_list;
			}
            // The cut list manager reads File, including any swapped cut list, so it must run
            // after that assignment. Files at 5.00 or older then have parts names rebuilt from the
            // file's parts list before the aggregates are refreshed from m_SceneModels.
            m_CutListManager.Load(File, Merge);
			if (m_FileVersion <= 5.00f)
			{
                MakePartsNameFromFilePartsList(File);
			}
            m_CutListManager.RefreshAggregateList(m_SceneModels);
			m_CutListManager.RefreshPaintAggregateList(m_SceneModels);
            CheckFolderIncludeObject();

            return true;
        }

		/// <summary>
		/// Finds the first CutListPartsBase entry in listParts whose CutID equals oldID, writes
		/// newID into the entry at the same two indices of backuplistParts, and then stops. Only
		/// the indices carry over, so backuplistParts must hold the same entries in the same order
		/// with the same part counts. Entries that are not CutListPartsBase are skipped, and if
		/// nothing matches, nothing changes.
		/// </summary>
		private void ReplaceCutID(List<CutListParts> listParts, int oldID, int newID, List<CutListParts> backuplistParts)
		{
            for(int n=0; n<listParts.Count; n++)
			{
                var listPartsBase = listParts[n] as CutListPartsBase;
				if (listPartsBase != null)
				{
                    for(int idx=0; idx<listPartsBase.m_PartsList.Count; idx++)
					{
                        if (listPartsBase.m_PartsList[idx].CutID == oldID)
						{
                            (backuplistParts[n] as CutListPartsBase).m_PartsList[idx].CutID = newID;
                            return;
						}
					}
				}
			}
		}

        /// <summary>
        /// Reads the Version element and upgrades files below version 4 in stages. Returns false if
        /// reading fails, the user declines or a stage fails. Each block also runs for lower
        /// versions, so a version 2 file is prompted and backed up once, converted by
        /// SceneFileConvertVer3, and then converted by SceneFileConvertVer4 without another prompt.
        /// Any value other than 1, 2 or 3 passes unchanged. In online model mode no prompt is shown
        /// and the answer counts as Yes.
        /// </summary>
        private bool SceneFileVersionCheck(ref string filename)
		{
            bool isResult = true;
            m_FileVersion = 0;
            bool isOnlineModel = (Application.Current as App).IsOnlineModel;

            try
            {
                using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.UTF8))
                {
                    using (XmlReader sreader = XmlReader.Create(sr))
                    {
                        // Only the first Version element is read, as a float. A missing element or
                        // content that is not a number throws and is reported as a load problem.
                        sreader.ReadToFollowing("Version");
                        sreader.MoveToFirstAttribute();
                        m_FileVersion = sreader.ReadElementContentAsFloat();
                    }
                }
            }
            catch
            {
                string msg = string.Format(Properties.Resources.mainExmsgFileLoadProb, filename);
                CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // For version 1, once the user agrees, the original is copied next to itself with an
            // _old suffix, so "b.xml" becomes "b_old.xml". If that copy fails, it goes into the
            // temp folder instead. SceneFileConvertVer2 then reads that copy and writes version 2
            // XML to filename.
            if (m_FileVersion == 1) {
                MessageBoxResult res = MessageBoxResult.Yes;
                if (!isOnlineModel)
                {
                    res = CustomMessageBox.Show(this, Properties.Resources.mainSceneFileVersionCheckMsg, Properties.Resources.mainFormatChange, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                }
                if (res == MessageBoxResult.Yes) {
                    string path = Path.GetDirectoryName(filename);
                    string filenm = Path.GetFileNameWithoutExtension(filename);
                    string ext = Path.GetExtension(filename);
                    string old_filename = path + @"\" + filenm + @"_old" + ext;
                    try {
                        File.Copy(filename, old_filename, true);
                    } catch {
                        old_filename = _2xUtility.TempPath + filenm + @"_old" + ext;
                        File.Copy(filename, old_filename, true);
					}
                    ProgressWindow progressWindow = null;
                    if (!isOnlineModel)
                    {
                        initAndShowProgressWindow(ref progressWindow);
                    }
                    else
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                    }
                    // SceneFileConvertVer2 may redirect filename into the temp folder.
                    // SceneFileConvertVer3 then works on that path, and the ref parameter carries
                    // it back to SceneFileOpen.
                    if (SceneFileConvertVer2(ref filename, old_filename) == false)
                    {
                        isResult = false;
                    } else
                    {
                        _2xUtility.DoEvents();
                        if (SceneFileConvertVer3(filename) == false)
                        {
                            isResult = false;
                        }
                    }
                    // The progress window or wait cursor is undone whether the conversion
                    // succeeded or not.
                    if (!isOnlineModel)
                    {
                        if (progressWindow != null)
                        {
                            progressWindow.Close();
                        }
                    }
                    else
                    {
                        Mouse.OverrideCursor = null;
                    }
                } else {
                    isResult = false;
                }
            }

            if (isResult) {
                // Versions 1 and 2 reach SceneFileConvertVer3 here. Only version 2 is prompted and
                // backed up through SaveAndGetBackFileName, because a version 1 file was already
                // confirmed and copied above.
                if (m_FileVersion == 2 || m_FileVersion == 1) {
                    MessageBoxResult res = MessageBoxResult.Yes;
                    if (m_FileVersion == 2)
                    {
                        if (!isOnlineModel)
                        {
                            res = CustomMessageBox.Show(this, Properties.Resources.mainSceneFileVersionCheckMsg, Properties.Resources.mainFormatChange, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        }
                    }
                    if (res == MessageBoxResult.Yes) {
                        if (m_FileVersion == 2)
                        {
                            SaveAndGetBackFileName(filename, @"_old");
                        }
                        ProgressWindow progressWindow = null;
                        if (!isOnlineModel)
                        {
                            initAndShowProgressWindow(ref progressWindow);
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                        }
                        if (SceneFileConvertVer3(filename) == false)
                        {
                            isResult = false;
                        }
                        if (!isOnlineModel)
                        {
                            if (progressWindow != null)
                            {
                                progressWindow.Close();
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = null;
                        }
                    } else {
                        isResult = false;
                    }
                }
            }

            if (isResult) {
                // The same pattern one step up: versions 1 to 3 are converted by
                // SceneFileConvertVer4, with the prompt and backup only for version 3.
                if (m_FileVersion == 3 || m_FileVersion == 2 || m_FileVersion == 1) {
                    MessageBoxResult res = MessageBoxResult.Yes;
                    if (m_FileVersion == 3)
                    {
                        if (!isOnlineModel)
                        {
                            res = CustomMessageBox.Show(this, Properties.Resources.mainSceneFileVersionCheckMsg, Properties.Resources.mainFormatChange, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        }
                    }
                    if (res == MessageBoxResult.Yes) {
                        if (m_FileVersion == 3)
                        {
                            SaveAndGetBackFileName(filename, @"_old");
                        }
                        ProgressWindow progressWindow = null;
                        if (!isOnlineModel)
                        {
                            initAndShowProgressWindow(ref progressWindow);
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                        }
                        if (SceneFileConvertVer4(filename) == false)
                        {
                            isResult = false;
                        }
                        if (!isOnlineModel)
                        {
                            if (progressWindow != null)
                            {
                                progressWindow.Close();
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = null;
                        }
                    } else {
                        isResult = false;
                    }
                }
            }

            // A failed or declined stage ends with the same load-problem message, after which
            // SceneFileOpen resets or keeps the scene.
            if (isResult == false)
			{
                string msg = string.Format(Properties.Resources.mainExmsgFileLoadProb, filename);
                CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Streams the version 1 XML in old_filename into filename as version 2. The Version value
        /// becomes 2.0, and each FaceInfoList or MeshFaceInfo element's seven child values are
        /// packed into one FInfo string. Other nodes are copied one at a time and re-indented with
        /// two spaces; whitespace nodes and element attributes are not written. If filename cannot
        /// be opened for writing, output goes to the temp folder under the same name and filename
        /// is updated. Any exception returns false.
        /// </summary>
        private bool SceneFileConvertVer2(ref string filename, string old_filename)
		{
            bool isResult = false;
            int count = 0;
            bool isIsReadOnly = false;
            this.Cursor = Cursors.Wait;
            try
            {   
                StreamReader sr = new StreamReader(old_filename, System.Text.Encoding.GetEncoding("UTF-8"));
                List<string> strInfoList = new List<string>();
                FileInfo fi = new FileInfo(filename);
                // A read-only target is made writable for the rewrite and marked read-only again
                // afterwards, on whichever path was finally written.
                if (fi.IsReadOnly)
                {
                    isIsReadOnly = true;
                    fi.IsReadOnly = false;
                }
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Indent = true;
                writerSettings.IndentChars = ("  ");
                writerSettings.Encoding = System.Text.Encoding.UTF8;
                writerSettings.ConformanceLevel = ConformanceLevel.Fragment;

                using (XmlReader reader = XmlReader.Create(sr))
                {
                    XmlWriter writer = null;
                    try
                    {
                        writer = XmlWriter.Create(filename, writerSettings);
                    }
                    catch
                    {
                        filename = _2xUtility.TempPath + System.IO.Path.GetFileName(filename);
                        writer = XmlWriter.Create(filename, writerSettings);
                    }

                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Everything up to the Version element's first end tag is skipped,
                                // so the old value never reaches the output and 2.0 is written in
                                // its place.
                                if (reader.Name == "Version")
                                {
                                    while (reader.Read())
                                    {
                                        if (reader.NodeType == XmlNodeType.EndElement)
                                        {
                                            writer.WriteStartElement("Version");
                                            writer.WriteString("2.0");
                                            writer.WriteEndElement();
                                            break;
                                        }
                                    }
                                }
                                else if (reader.Name == "FaceInfoList" || reader.Name == "MeshFaceInfo")
                                {
                                    // DoEvents runs on the 1st, 101st and 201st face element and
                                    // so on, keeping the window responsive during long
                                    // conversions.
                                    if (count++ % 100 == 0)
                                    {
                                        _2xUtility.DoEvents();
                                    }
                                    string readName = reader.Name;
                                    // The seven values are read in this fixed order with
                                    // ReadToFollowing, so each child must appear after the one
                                    // before it. Values 3, 0, 1 and so on are joined as
                                    // "3#0#1#...", and that string becomes the only content,
                                    // inside FInfo.
                                    string[] sF = new string[] { "nVertex", "texture", "texture_dir", "indices", "lines", "VertexNormalize", "FaceNormalize" };
                                    strInfoList.Clear( );
                                    for (int i = 0; i < sF.Count(); i++)
                                    {
                                        reader.ReadToFollowing(sF[i]);
                                        reader.MoveToFirstAttribute();
                                        string str = reader.ReadElementContentAsString();
                                        strInfoList.Add(str);
                                    }
                                    // The rest of the element up to its own end tag is skipped,
                                    // and the packed replacement is written there; the original
                                    // children are never copied.
                                    while (reader.Read())
                                    {
                                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == readName)
                                        {
                                            string strInfoData = "";
                                            strInfoData += string.Join( "#", strInfoList);
                                            writer.WriteStartElement(readName);
                                            writer.WriteStartElement("FInfo");
                                            writer.WriteString(strInfoData);
                                            writer.WriteEndElement();
                                            writer.WriteEndElement();
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    writer.WriteStartElement(reader.Name);
                                    // An empty element produces no EndElement node, so it is
                                    // closed right away; other elements are closed by the
                                    // EndElement case.
                                    if (reader.IsEmptyElement == true)
                                    {
                                        writer.WriteEndElement();
                                    }
                                }
                                break;
                            case XmlNodeType.Text:
                                writer.WriteString(reader.Value);
                                break;
                            case XmlNodeType.ProcessingInstruction:
                            case XmlNodeType.XmlDeclaration:
                                writer.WriteProcessingInstruction(reader.Name, reader.Value);
                                break;
                            case XmlNodeType.Comment:
                                writer.WriteComment(reader.Value);
                                break;
                            case XmlNodeType.EndElement:
                                // WriteFullEndElement always writes an explicit end tag, even for
                                // an element with no content.
                                writer.WriteFullEndElement();
                                break;
                        }
                    }
                    writer.Flush();
                    writer.Close();
                    writer = null;
                }
                if (isIsReadOnly) {
                    fi = new FileInfo(filename);
                    fi.IsReadOnly = true;
                }
                isResult = true;
            }
            catch
            {
                isResult = false;
            }
            // The wait cursor is cleared after both success and failure.
            this.Cursor = null;
            return isResult;
        }
    }
}
