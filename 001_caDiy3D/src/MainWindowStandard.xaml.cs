/*
 * Handles the standard-parts panel of the main window. It imports zipped online polygon parts into
 * a genre list and builds preview models from the selected standard in m_Standard. It can apply
 * that preview to the selected scene models, lets the user reorder list items between genre
 * expanders by drag and drop, and adds small text box helpers. SetPreviewModel fills m_AddPreModel
 * and, when the replace panel is visible, hands off to ReplacePreview, which rebuilds
 * m_SceneModels and renders. Dragging runs in this order: mouse down records the item, mouse move
 * starts DoDragDrop, drag enter and leave move a placeholder item, query-continue moves the ghost
 * and scrolls, and drop swaps the dragged item in at the placeholder.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using OpenTK;
using WindowState = System.Windows.WindowState;
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.Core;

namespace caDiy3D
{
    public partial class MainWindow
    {
        /// <summary>
        /// オンラインパーツの登録
        /// </summary>
        /// <param name="parts_file"></param>
        /// <param name="image_file"></param>
        /// <param name="SelectItemName"></param>
        private void PartsModelRegistOnline(string parts_file, string image_file, string SelectItemName)
        {
            // bresult goes false as soon as any step fails, and addItems counts the models
            // registered; together they choose the message shown at the end.
            bool bresult = true;
            int addItems = 0;
            string extension = Path.GetExtension(parts_file);
            extension = extension.ToLower();
            // Only zip archives are handled; any other file returns at once without a message.
            if ( extension != ".zip" ) 
            {
                return;
            }
            // The extraction folder is the archive path minus its extension, so an archive named
            // parts.zip extracts to a sibling folder named parts.
            string strDirectory = parts_file.Substring(0, parts_file.Length - extension.Length);
            string[] strCopiedFileFullPaths = new string[0];
            try
            {
                // A folder or file already at the target path is deleted first, because
                // ZipFile.ExtractToDirectory fails when an entry's file already exists.
                if (Directory.Exists(strDirectory))
                {
                    Directory.Delete(strDirectory,true);
                }
                if (File.Exists(strDirectory))
                {
                    File.Delete(strDirectory);
                }
                if (!Directory.Exists(strDirectory))
                {
                    // Entry names in the archive are decoded with the Shift_JIS code page.
                    ZipFile.ExtractToDirectory(parts_file, strDirectory, Encoding.GetEncoding("shift_jis"));
                }
                if ( Directory.Exists (strDirectory))
                {
                    // Collects every extracted file, including those in nested folders.
                    strCopiedFileFullPaths = Directory.GetFiles(strDirectory, "*.*", SearchOption.AllDirectories);
                }
            }
            catch
            { 
            }

            // Any exception in the block above is swallowed. The file list is assigned only as the
            // last step there, so an exception leaves it empty and the import is reported as a
            // failure.
            if ( strCopiedFileFullPaths.Length == 0)
            {
                bresult = false;
            }
            else
            { 
                // Each extracted file is tried as one model. Extensions other than stl, obj and
                // mqo are skipped without marking a failure.
                for ( int i = 0; i < strCopiedFileFullPaths.Length; i++ )
                {
                    string extFile = Path.GetExtension(strCopiedFileFullPaths[i]);
                    // The mesh is loaded into a _2xBoolean object whose OriginalModelType is set
                    // to polygon.
                    _2xBoolean model = new _2xBoolean();
                    model.OriginalModelType = ModelType.eModelTypePolygon;
                    extFile = extFile.ToLower();
                    switch ( extFile )
                    {
                        case ".stl":
                            model.CreateModel_Inport_STL(strCopiedFileFullPaths[i]);
                            break;
                        case ".obj":
                            model.CreateModel_Inport_OBJ(strCopiedFileFullPaths[i]);
                            break;
                        case ".mqo":
                            model.CreateModel_Inport_MQO(strCopiedFileFullPaths[i]);
                            break;
                        default:
                            continue;
                    }
                    // A file that yields no vertices or no faces marks the import as failed but
                    // does not stop the remaining files.
                    if (model.MeshVertex == null || model.MeshVertex.Length == 0 || model.MeshFaceInfo == null || model.MeshFaceInfo.Count == 0)
                    {
                        bresult = false;
                        continue;
                    }
                    // The file name without its extension becomes the model's comment text.
                    string strCommentText = System.IO.Path.GetFileNameWithoutExtension(strCopiedFileFullPaths[i]);
                    model.CommentText = strCommentText;
                    // Specific gravity and unit price are both set to zero before the two Set
                    // calls below, which run on this model.
                    model.SpecificGravity = 0;
                    model.UnitPrice = 0;
                    model.SetSurfaceArea_AABB(true, true);
                    model.SetWeightPrice();
                    // The same image_file is used as the thumbnail for every model in the archive.
                    string strParts_file = image_file;
                    _2xStandardInportModel standardModel = new _2xStandardInportModel(model);
                    // ImagePath is cleared; the image is kept instead as compressed base64 data
                    // produced by _2xPartsModelImageManager.
                    standardModel.ImagePath = "";
                    standardModel.ImageBase64 = new _2xPartsModelImageManager(strParts_file, ModelListItemType.eTypePolygonInport).CompressedBase64Data;
                    // The list item gets its context menu here; the null genre argument means the
                    // menu is for an item, not for a genre header.
                    ModelListItem_Polygon Modelitem = SetModelListItem_Polygon(standardModel);
                    SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon, null, Modelitem);
                    // The online-parts genre is found by comparing each expander's header title
                    // with this resource string.
                    string strGenreName = caDiy3D.Properties.Resources.MainWindowStandard_OnlineParts;
                    WrapPanel children = null;
                    foreach (Expander expandPolygonGenreItem in spanelPolygonList.Children)
                    {
                        if (((EditableTitleGrid)expandPolygonGenreItem.Header).Title == strGenreName)
                        {
                            // Outside edit mode, a hidden online-parts expander is made visible so
                            // the new item can be seen; it is expanded in either case. Each
                            // expander's content is cast to a StackPanel whose first child is the
                            // WrapPanel holding the items.
                            if (ToggleButtonStandardEditMode.IsChecked == false && expandPolygonGenreItem.IsVisible == false)
                            {
                                expandPolygonGenreItem.Visibility = Visibility.Visible;
                            }
                            expandPolygonGenreItem.IsExpanded = true;
                            children = (WrapPanel)((StackPanel)expandPolygonGenreItem.Content).Children[0];
                            break;
                        }
                    }
                    // With no online-parts genre yet, SetGenreExpander builds one and fills
                    // children through ref. Its header gets the genre menu, and the expander is
                    // appended to the list.
                    if (children == null)
                    {
                        children = new WrapPanel();
                        Expander expanderListItemPolygonG = SetGenreExpander(strGenreName, ref children);
                        EditableTitleGrid newGenreExpander = (EditableTitleGrid)expanderListItemPolygonG.Header;
                        SetStandardMenuItem_ModelList(ModelType.eModelTypePolygon, newGenreExpander, null);
                        spanelPolygonList.Children.Add(expanderListItemPolygonG);
                        expanderListItemPolygonG.BringIntoView();
                    }
                    // Outside edit mode the item's checkbox is hidden; Hidden, unlike Collapsed,
                    // keeps its layout space.
                    if (ToggleButtonStandardEditMode.IsChecked == false)
                    {
                        Modelitem.checkboxVisibled.Visibility = Visibility.Hidden;
                    }
                    children.Children.Add(Modelitem);
                    Modelitem.BringIntoView();
                    // Flags the standard list as edited and adds the model to the parts data set
                    // as well as to the panel.
                    m_StandardEdited = true;
                    addItems++;
                    AddDataSet_PartsModel(standardModel);
                }
            }
            string addInformation = "";
            // Success requires no failure and at least one added model. Example: an archive with
            // three stl files, one of them empty, gives bresult false and addItems 2, so the
            // partial-failure message is shown; if none load, the open-error message is shown
            // instead.
            if ( bresult == true && addItems > 0 )
            {
                addInformation = string.Format(caDiy3D.Properties.Resources.OpenListWindow_AddInformation, SelectItemName);
                CustomMessageBox.Show(this, 
                    addInformation,
                    caDiy3D.Properties.Resources.mainmsgTtlConf,
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
                return;

            }
            if (addItems == 0)
            {
                addInformation = caDiy3D.Properties.Resources.OlstWndErrMsgItem_Open;
            }
            else
            { 
                addInformation = caDiy3D.Properties.Resources.msgFailedPartsDownloadAll;
            }
            CustomMessageBox.Show(this, 
                addInformation,
                caDiy3D.Properties.Resources.mainmsgTtlConf,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }
        /// <summary>
        /// プレビュー表示
        /// </summary>
        private void SetPreviewModel()
        {
            // No standard is selected, so there is nothing to preview.
            if (m_Standard == null)
            {
                return;
            }

            // In placement mode (replace panel hidden), the rotation and type of the current
            // preview are remembered so a rotated preview keeps its rotation when another standard
            // of the same type is picked.
            Quaternion quaternion = new Quaternion();
            ModelType mType = ModelType.eModelTypeLumber;
            if (spanelReplaxeButton.IsVisible==false)
            {
                quaternion = (m_AddPreModel.Count > 0 ? m_AddPreModel[0].Quaternion : new Quaternion());
                // With no previous preview, mType falls back to the enum value zero.
                mType = (m_AddPreModel.Count > 0 ? m_AddPreModel[0].ModelType : 0);
            }
            // Old preview models release their GL resources before the list is replaced.
            if (m_AddPreModel.Count > 0)
            {
                foreach (_2xObject model in m_AddPreModel)
                {
                    model.FinalizeGL();
                }
            }
            m_AddPreModel = new List<_2xObject>();

            _2xObject preModel;

            // Maps the standard type to a model class. Pine board and plywood both build a
            // _2xBoard, and unknown types fall back to lumber.
            switch (m_Standard.StandardType)
            {
                case StandardType.eStandardTypeLumber:
                    preModel = new _2xLumber();
                    break;
                case StandardType.eStandardTypePineBoard:
                    preModel = new _2xBoard();
                    break;
                case StandardType.eStandardTypePlywood:
                    preModel = new _2xBoard();
                    break;
                case StandardType.eStandardTypeCylinder:
                    preModel = new _2xCylinder();
                    break;
                case StandardType.eStandardTypeRoundBoard:
                    preModel = new _2xRoundBoard();
                    break;
                default:
                    preModel = new _2xLumber();
                    break;
            }


            // TextureNo is one-based with 0 meaning no texture, hence the -1 when indexing
            // m_Texture.
            if (m_Standard.TextureNo != 0)
            {
                preModel.ObjectTextureID = m_Texture[m_Standard.TextureNo - 1];
                preModel.TextureID = m_Texture[m_Standard.TextureNo - 1];
            }
            preModel.CommentText = m_Standard.Text;
            preModel.Size = m_Standard.Size;
            // Size and StandardSize both start at the standard's size.
            preModel.StandardSize = m_Standard.Size;
            preModel.SpecificGravity = m_Standard.SpecificGravity;
            preModel.UnitPrice = m_Standard.UnitPrice;
            preModel.Diffuse = m_Standard.Diffuse;

            preModel.Remarks = m_Standard.Remarks;
            preModel.BrandName = m_Standard.BrandName;

            // Placement mode: the preview is added to the list and the method returns without
            // touching the scene models.
            if (spanelReplaxeButton.IsVisible == false)
            {
                // The rotation is restored only when it is not the all-zero default Quaternion and
                // the model type matches.
                if (quaternion != new Quaternion() && mType == preModel.ModelType)
                {
                    preModel.Quaternion = quaternion;
                }
                
                // A round board is laid flat by a 90° turn about the X axis, which replaces any
                // restored rotation. Its Z extent then stands vertical, so half of Size.Z lifts it
                // onto the floor; other types use half of Size.Y. Each sits at the camera centre's
                // X and Z, 0.1 above.
                if ( preModel.ModelType == ModelType.eModelTypeRoundBoard)
                {
                    preModel.Location = new Vector3((float)m_Camera.vCenter.X, preModel.Size.Z / 2 + 0.1f, (float)m_Camera.vCenter.Z);
                    Vector3 axisZ = new Vector3(1, 0, 0);
                    preModel.Quaternion = Quaternion.FromAxisAngle(axisZ, (float)(Math.PI / 2));
                }
                else
                {
                    preModel.Location = new Vector3((float)m_Camera.vCenter.X, preModel.Size.Y / 2 + 0.1f, (float)m_Camera.vCenter.Z);
                }
                m_AddPreModel.Add(preModel);
                return;
            }
            // Replace mode: the preview is kept, the preserve checkbox state is updated, and
            // ReplacePreview applies it to the selection.
            m_AddPreModel.Add(preModel);
            EnabledDisabledPreserveCheckBox();
            ReplacePreview();
        }
        /// <summary>
        /// 置き換え後のプレビュー表示
        /// </summary>
        private void ReplacePreview()
        {
            // setPreModel is indexed in step with m_AddPreModel. One null slot is added up front
            // and one more for each later element, so each index exists before it is assigned.
            List<_2xObject> setPreModel = new List<_2xObject>();
            setPreModel.Add(null);
            foreach (var v in m_AddPreModel.Select((v, i) => new { Value = v, Index = i }))
            {
                if (v.Index > 0)
                {
                    setPreModel.Add(null);
                }
                // Types up to round board, in enum order, are rebuilt as the current standard's
                // class copied from the preview. Plywood gets its model type set explicitly
                // because it shares _2xBoard with pine board.
                if (v.Value.ModelType <= ModelType.eModelTypeRoundBoard)
                {
                    switch (m_Standard.StandardType)
                    {
                        case StandardType.eStandardTypeLumber:
                            setPreModel[v.Index] = new _2xLumber(v.Value);
                            break;
                        case StandardType.eStandardTypePineBoard:
                            setPreModel[v.Index] = new _2xBoard(v.Value);
                            break;
                        case StandardType.eStandardTypePlywood:
                            setPreModel[v.Index] = new _2xBoard(v.Value);
                            setPreModel[v.Index].ModelType = ModelType.eModelTypePlyWood;
                            break;
                        case StandardType.eStandardTypeCylinder:
                            setPreModel[v.Index] = new _2xCylinder(v.Value);
                            break;
                        case StandardType.eStandardTypeRoundBoard:
                            setPreModel[v.Index] = new _2xRoundBoard(v.Value);
                            break;
                        default:
                            setPreModel[v.Index] = new _2xLumber(v.Value);
                            break;
                    }
                    setPreModel[v.Index].StandardSize = m_Standard.Size;
                    setPreModel[v.Index].SpecificGravity = m_Standard.SpecificGravity;
                    setPreModel[v.Index].UnitPrice = m_Standard.UnitPrice;
                    setPreModel[v.Index].CommentText = m_Standard.Text;
                    if (m_Standard.TextureNo != 0)
                    {
                        setPreModel[v.Index].ObjectTextureID = m_Texture[m_Standard.TextureNo - 1];
                        setPreModel[v.Index].TextureID = m_Texture[m_Standard.TextureNo - 1];
                    }
                }
                else if(v.Value.ModelType == ModelType.eModelTypeDiyMaterial)
                {
                    if (v.Value is _2xWireMesh)
                    {
                        setPreModel[v.Index] = new _2xWireMesh(v.Value);
                    }
                    else
                    { 
                        setPreModel[v.Index] = new _2xDiyMaterial(v.Value);
                    }
                    setPreModel[v.Index].Layer = NowLayerID();
                }
                else if(v.Value.ModelType == ModelType.eModelTypePolygon)
                {
                    setPreModel[v.Index] = new _2xPolygon(v.Value);
                    setPreModel[v.Index].ObjectTextureID = 0;
                    setPreModel[v.Index].TextureID = 0;
                }
                else if(v.Value.ModelType == ModelType.eModelTypeBoolean)
                {
                    setPreModel[v.Index] = new _2xBoolean(v.Value);
                    setPreModel[v.Index].ObjectTextureID = 0;
                    setPreModel[v.Index].TextureID = 0;
                }
                else
                {
                    // Any other type aborts the whole replacement before the scene is changed.
                    return;
                }
                setPreModel[v.Index].Style = ModelDrawStyle.eStyleNormal;
            }
            // Selected models are removed from the scene, walking backwards so RemoveAt does not
            // shift entries not yet visited. Replacements or the kept originals are added back
            // below.
            for (int i = m_SceneModels.Count() - 1; i >= 0; i--)
            {
                if (m_SceneModels[i].Selected == true)
                {
                    m_SceneModels.RemoveAt(i);
                }
            }
            // For each pairing of a preview model v with a previously selected model n, a fresh
            // copy p of v's class is made. An unmatched type leaves p as a plain _2xObject.
            var oChgModel = new List<_2xObject>();
            foreach (var v in setPreModel)
            {
                foreach (var n in m_SelectedModels)
                {
                    _2xObject p = new _2xObject();
                    switch (v.ModelType)
                    {
                        case ModelType.eModelTypeLumber:
                            p = new _2xLumber(v);
                            break;
                        case ModelType.eModelTypePineBoard:
                        case ModelType.eModelTypePlyWood:
                            p = new _2xBoard(v);
                            break;
                        case ModelType.eModelTypeCylinder:
                            p = new _2xCylinder(v);
                            break;
                        case ModelType.eModelTypeRoundBoard:
                            p = new _2xRoundBoard(v);
                            break;
                        case ModelType.eModelTypeDiyMaterial:
                            if (v is _2xWireMesh)
                            {
                                p = new _2xWireMesh(v);
                            }
                            else
                            {
                                p = new _2xDiyMaterial(v);
                            }
                            break;
                        case ModelType.eModelTypePolygon:
                            p = new _2xPolygon(v);
                            break;
                        case ModelType.eModelTypeBoolean:
                            p = new _2xBoolean(v);
                            break;
                        default:
                            break;
                    }
                    // Only entries still selected and of a type up to boolean, by the enum's
                    // order, are processed.
                    if (n.Selected == true && n.ModelType <= ModelType.eModelTypeBoolean)
                    {
                        // ReplaceMatDimension adjusts p from n. Then placement, layer, group,
                        // UniqueID, names, style and flags are copied so p takes n's place.
                        ReplaceMatDimension(n, ref p);
                        p.Location = n.Location;
                        p.Quaternion = n.Quaternion;
                        p.Layer = n.Layer;
                        p.GroupID = n.GroupID;
                        p.UniqueID = n.UniqueID;
                        p.PartsName = n.PartsName;
                        p.LinkedCutPartsText = n.LinkedCutPartsText;
                        p.Style = n.Style;
                        p.NoAggregated = n.NoAggregated;
                        p.Dummy = n.Dummy;
                        p.GroupCriteria = n.GroupCriteria;
                        // Paint settings are carried over only when n is painted. Its texture is
                        // carried over only when it differs from the object's own texture, that
                        // is, when it was overridden.
                        if (n.PaintID > 0)
                        {
                            p.PaintID = n.PaintID;
                            p.PaintDiffuse = n.PaintDiffuse;
                            p.PaintSpecular = n.PaintSpecular;
                            if (n.TextureID != n.ObjectTextureID)
                            {
                                p.TextureID = n.TextureID;
                            }
                        }
                        // When both models fall in the lumber-to-plywood range, leg cut angles and
                        // chamfers are copied and the shape is rebuilt.
                        if (p.ModelType <= ModelType.eModelTypePlyWood && n.ModelType <= ModelType.eModelTypePlyWood)
                        {
                            //脚部カット
                            n.CutAngles.CopyTo(p.CutAngles, 0);
                            //面とり
                            n.RoundSizes.CopyTo(p.RoundSizes, 0);
                            n.RoundModes.CopyTo(p.RoundModes, 0);
                            // A chamfer pair that no longer fits the width Size.X is reset.
                            // Example: sizes 15 and 20 on a board 30 wide give 35 > 30, so both
                            // become 0.
                            if (p.RoundSizes[0] + p.RoundSizes[1] > p.Size.X)
                            {
                                p.RoundSizes[0] = 0;
                                p.RoundSizes[1] = 0;
                            }
                            if (p.RoundSizes[2] + p.RoundSizes[3] > p.Size.X)
                            {
                                p.RoundSizes[2] = 0;
                                p.RoundSizes[3] = 0;
                            }
                            p.makeShape();

                        }
                        else if(p.ModelType == ModelType.eModelTypeCylinder  || p.ModelType == ModelType.eModelTypeRoundBoard)
                        {
                            // For cylinders and round boards only the chamfer sizes are copied.
                            if (n.ModelType <= ModelType.eModelTypeCylinder ||  n.ModelType <= ModelType.eModelTypeRoundBoard)
                            {
                                //面とり
                                n.RoundSizes.CopyTo(p.RoundSizes, 0);
                            }
                        }
                        // If n belongs to a set (more than one per set, sub parts, or is itself a
                        // sub part), it is replaced only when v is also a set part with the same
                        // type and comment text, and either its sub-part count or IsSubParts
                        // matches. Otherwise n is put back unchanged and still selected.
                        if (n.NumberPerSet > 1 || n.SubPartsName.Count > 0 || n.IsSubParts == true)
                        {
                            if (v.NumberPerSet > 1 || v.SubPartsName.Count > 0 || v.IsSubParts == true)
                            {
                                if (n.ModelType == v.ModelType && n.CommentText == v.CommentText)
                                {
                                    if (n.SubPartsName.Count == v.SubPartsName.Count || n.IsSubParts == v.IsSubParts)
                                    {
                                        p.Selected = true;
                                        p.SameSetID = n.SameSetID;
                                        oChgModel.Add(p);
                                    }
                                    else
                                    {
                                        n.Selected = true;
                                        oChgModel.Add(n);
                                    }
                                }
                                else
                                {
                                    n.Selected = true;
                                    oChgModel.Add(n);
                                }
                            }
                            else
                            {
                                n.Selected = true;
                                oChgModel.Add(n);
                            }
                        }
                        else if (v.NumberPerSet > 1 || v.SubPartsName.Count > 0 || v.IsSubParts == true)
                        {
                            // If only the preview belongs to a set, n is kept; a non-zero cut
                            // angle or chamfer on it first triggers ResetShapeExec.
                            if (n.ModelType <= ModelType.eModelTypeRoundBoard)
                            {
                                List<float> n_cutAngles = n.CutAngles.Where(x => x != 0).ToList();
                                List<float> n_roundSizes = n.RoundSizes.Where(x => x != 0).ToList();
                                if (n_cutAngles.Count > 0 || n_roundSizes.Count > 0)
                                {
                                    n.ResetShapeExec();
                                }
                            }
                            n.Selected = true;
                            oChgModel.Add(n);
                        }
                        else
                        {
                            // Neither side belongs to a set: the copy p replaces n and stays
                            // selected.
                            p.Selected = true;
                            oChgModel.Add(p);
                        }

                    }
                }
            }
            // p copies n's UniqueID, so several preview models can produce several entries for one
            // n. Grouping by UniqueID keeps the first entry of each repeated ID plus every single
            // one. Example: two previews and one selected n give two entries with one ID, and only
            // the first is added.
            var uniqueChgModel = oChgModel.GroupBy(name => name.UniqueID).Where(name => name.Count() > 1).Select(group => group.FirstOrDefault()).ToList();
            var singleChgModel = oChgModel.GroupBy(name => name.UniqueID).Where(name => name.Count() == 1).Select(group => group.FirstOrDefault()).ToList();

            var addChgModels = uniqueChgModel.Union(singleChgModel);
            foreach (var v in addChgModels)
            {
                m_SceneModels.Add(v);
            }

            // Redraws the screen with the updated scene list.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

        }
        /// <summary>
        /// 部材リストアイテムの左ボタンを押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelListItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Drag reordering works only in standard edit mode. The pressed item and the pointer
            // position inside it are stored for the move handler.
            if (ToggleButtonStandardEditMode.IsChecked == false)
            {
                return;
            }
            m_dragModelListItem = sender as ModelListItem;

            m_dragModelListStartPos = e.GetPosition(m_dragModelListItem);
        }

        /// <summary>
        /// 部材リストアイテムの左ボタンを離す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelListItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button before a drag starts cancels the pending drag.
            m_dragModelListItem = null;
        }

        /// <summary>
        /// 移動中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModelListItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A non-null ghost means a drag is already running. Only the item that received the
            // button-down can start a drag.
            if (e.LeftButton != MouseButtonState.Pressed || m_dragModelListItemGhost != null)
            {
                return;
            }
            var ModelListItem = sender as ModelListItem;

            if (m_dragModelListItem != ModelListItem)
            {
                return;
            }
            Point itemPos = e.GetPosition(ModelListItem);

            // The drag starts only once the pointer moves past the system minimum drag distance on
            // either axis.
            if (Math.Abs(itemPos.X - m_dragModelListStartPos.X) > SystemParameters.MinimumHorizontalDragDistance
                || Math.Abs(itemPos.Y - m_dragModelListStartPos.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // Every genre header and every item accepts drops only while this drag lasts.
                foreach (Expander expander in spanelPolygonList.Children)
                {
                    ((EditableTitleGrid)expander.Header).AllowDrop = true;
                    WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                    foreach (ModelListItem item in wpanel.Children)
                    {
                        item.AllowDrop = true;
                    }
                }
                // The placeholder is a zero-size, empty ModelListItem. The drag-enter handler
                // moves it to the candidate drop spot, and the drop handler puts the dragged item
                // at its index.
                m_rectModelListDropPosition = new ModelListItem();
                m_rectModelListDropPosition.Width = 0;
                m_rectModelListDropPosition.Height = 0;
                m_rectModelListDropPosition.textBlockModelName.Text = "";
                m_rectModelListDropPosition.VerticalAlignment = VerticalAlignment.Stretch;


                // The ghost is a DragAdorner of the item placed on the adorner layer of
                // tabStandardList, anchored at the stored start point.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(tabStandardList);
                m_dragModelListItemGhost = new DragAdorner(tabStandardList, ModelListItem, 0.5, m_dragModelListStartPos);

                layer.Add(m_dragModelListItemGhost);
                // DoDragDrop blocks until the drop or cancel, so everything after it is cleanup
                // run once the drag ends.
                DragDrop.DoDragDrop(ModelListItem, ModelListItem, DragDropEffects.Move);
                m_rectModelListDropPosition = null;
                // The ghost may already be null; it is removed from the layer only when present,
                // and all drag state is then cleared.
                if (m_dragModelListItemGhost != null)
                {
                    layer.Remove(m_dragModelListItemGhost);
                }
                m_dragModelListItemGhost = null;

                m_dragModelListItem = null;
                // Turns drop acceptance off again on every header and item.
                foreach (Expander expander in spanelPolygonList.Children)
                {
                    ((EditableTitleGrid)expander.Header).AllowDrop = false;
                    WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                    foreach (UIElement item in wpanel.Children)
                    {
                        item.AllowDrop = false;
                        if (item == m_rectModelListDropPosition)
                        {
                            wpanel.Children.Remove(item);
                        }
                    }
                }
            }
        }

        private void ModelListItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Runs repeatedly during a drag to move the ghost after the cursor; with no ghost
            // there is nothing to move.
            if (m_dragModelListItemGhost == null)
            {
                return;
            }
            //現在のマウス位置を取得
            System.Drawing.Point posCursor = System.Windows.Forms.Cursor.Position;

            // The WinForms cursor position is in device pixels; TransformFromDevice converts it to
            // WPF device-independent units.
            Point posMouse = new Point(posCursor.X, posCursor.Y);
            Point posMouseScale = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(posMouse);
            // posTarget starts as the tab's top-left in window coordinates and is shifted into
            // screen units below.
            Point posTarget = PointFromScreen(tabStandardList.PointToScreen(new Point(0, 0)));

            // In a normal window the window's Left and Top are added. When maximized, the
            // monitor's pixel bounds divided by m_DpiScale are used instead.
            if (WindowState != WindowState.Maximized)
            {
                posTarget.X += this.Left;
                posTarget.Y += this.Top;
            }
            else
            {
                var wi = new WindowInteropHelper(this);
                System.Windows.Forms.Screen s = System.Windows.Forms.Screen.FromHandle(wi.Handle);
                posTarget.X += s.Bounds.X / m_DpiScale.X;
                posTarget.Y += s.Bounds.Y / m_DpiScale.Y;
            }
            // The ghost's offsets are the cursor position relative to the tab's origin.
            m_dragModelListItemGhost.LeftOffset = posMouseScale.X - posTarget.X;
            m_dragModelListItemGhost.TopOffset = posMouseScale.Y - posTarget.Y;
            // The list's parent is cast to a ScrollViewer for scrolling.
            var wd = spanelPolygonList.Parent as ScrollViewer;
            double dMarginY = 10;
            double dScrollSp = 20;

            // Auto-scroll: with the ghost's top within 10 units of the top, the list scrolls up 20
            // and returns. Example: TopOffset 5 < 10 scrolls up.
            if (m_dragModelListItemGhost.TopOffset < dMarginY)
            {
                wd.ScrollToVerticalOffset(wd.VerticalOffset - dScrollSp);
                return;
            }

            // With the ghost's bottom within 10 units of the viewer's bottom, the list scrolls
            // down 20 per call.
            if (m_dragModelListItemGhost.TopOffset + m_dragModelListItemGhost.ActualHeight > wd.ActualHeight - dMarginY)
            {
                wd.ScrollToVerticalOffset(wd.VerticalOffset + dScrollSp);
            }
        }

        private void ModelListItem_PreviewDrop(object sender, DragEventArgs e)
        {
            // Dropping an item onto itself does nothing.
            if (sender == e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem)
            {
                return;
            }
            // First removes the dragged item from its current panel. The loop breaks right after
            // Remove so the changed collection is not enumerated again.
            bool find = false;
            foreach (Expander expander in spanelPolygonList.Children)
            {
                WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                foreach (UIElement item in wpanel.Children)
                {
                    if (item == (e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem))
                    {
                        find = true;
                        wpanel.Children.Remove(item);
                        break;
                    }
                }
                if (find == true)
                {
                    break;
                }
            }

            // Then finds the panel that holds the placeholder; that panel's expander title is the
            // target genre.
            find = false;
            foreach (Expander expander in spanelPolygonList.Children)
            {
                WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                string strGenreName = ((EditableTitleGrid)expander.Header).Title;
                foreach (UIElement item in wpanel.Children)
                {
                    if (item == m_rectModelListDropPosition)
                    {
                        find = true;
                        Dictionary<int, HistoryMatListItems> newHistoryMenus = new Dictionary<int, HistoryMatListItems>();
                        Dictionary<int, ModelListItem_Polygon> newModelListItems = new Dictionary<int, ModelListItem_Polygon>();

                        ModelListItem_Polygon dragModel = (ModelListItem_Polygon)(e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem);
                        // A history entry built from the dragged model is matched by ObjectID
                        // against M_lstHistoryButton. Only on a match is the genre name updated
                        // and the history menu refreshed.
                        HistoryMatListItem_Polygon newHistoryMenuItem = new HistoryMatListItem_Polygon(dragModel, false);
                        HistoryMatListItems newHistoryItem = null;
                        foreach (HistoryMatListItems item_newhisotry in M_lstHistoryButton)
                        {
                            if (item_newhisotry.ObjectID == newHistoryMenuItem.ObjectID)
                            {
                                newHistoryItem = item_newhisotry;
                                break;
                            }
                        }
                        if(newHistoryItem != null)
                        { 
                            dragModel.Property.GenreName = strGenreName;
                            newHistoryMenus.Add(0, newHistoryItem);
                            newModelListItems.Add(0, dragModel);
                            UpdateHistoryMenuItemPolygon(newHistoryMenus, newModelListItems);
                        }
                        // The dragged item is inserted at the placeholder's index and the
                        // placeholder is removed, so the item takes its spot.
                        wpanel.Children.Insert(wpanel.Children.IndexOf(item), (ModelListItem)e.Data.GetData(typeof(ModelListItem_Polygon)));
                        wpanel.Children.Remove(item);
                        expander.BringIntoView();
                        // DoEvents lets layout run after the expander comes into view, so the item
                        // can then be scrolled into view.
                        _2xUtility.DoEvents();
                        ((ModelListItem)e.Data.GetData(typeof(ModelListItem_Polygon))).BringIntoView();
                        m_StandardEdited = true;

                        break;
                    }
                }
                if (find == true)
                {
                    return;
                }
            }
        }

        private void ModelListItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Any placeholder left from a previous enter is removed first, so at most one exists.
            bool find = false;
            foreach (Expander expander in spanelPolygonList.Children)
            {
                WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                foreach (UIElement item in wpanel.Children)
                {
                    if (item == m_rectModelListDropPosition)
                    {
                        wpanel.Children.Remove(item);
                        find = true;
                        break;
                    }
                }
                if (find == true)
                {
                    break;
                }
            }

            // Entering the dragged item itself or the placeholder leaves the placeholder removed
            // and stops here.
            if (sender == e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem)
            {
                return;
            }
            if (sender == m_rectModelListDropPosition)
            {
                return;
            }
            // The Move effect is set only when the drag data holds a list item.
            if (e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem != null)
            {
                e.Effects = DragDropEffects.Move;
            }
            find = false;
            foreach (Expander expander in spanelPolygonList.Children)
            {
                WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                // Entering a genre header expands it and puts the placeholder at the end of its
                // panel.
                if (expander.Header == sender)
                {
                    expander.IsExpanded = true;
                    wpanel.Children.Add(m_rectModelListDropPosition);
                }
                else
                {
                    foreach (UIElement item in wpanel.Children)
                    {
                        if (item == sender)
                        {
                            bool find2 = false;
                            // Entering an item puts the placeholder before it, or after it when
                            // the dragged item sits earlier in the same panel. Example: dragged at
                            // index 1, target at index 3, so the placeholder goes to index 4.
                            if (wpanel == (e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem).Parent && wpanel.Children.IndexOf(item) > wpanel.Children.IndexOf(e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem))
                            {
                                find2 = true;
                            }
                            if (find2 == false)
                            {
                                wpanel.Children.Insert(wpanel.Children.IndexOf(item), m_rectModelListDropPosition);
                            }
                            else
                            {
                                wpanel.Children.Insert(wpanel.Children.IndexOf(item) + 1, m_rectModelListDropPosition);
                            }
                            find = true;
                            break;
                        }
                    }
                    if (find == true)
                    {
                        return;
                    }
                }
            }
        }

        private void ModelListItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            // Leaving any element other than the dragged item removes the placeholder, searching
            // the panels until it is found.
            ModelListItem source = sender as ModelListItem;
            if (source == e.Data.GetData(typeof(ModelListItem_Polygon)) as ModelListItem)
            {
                return;
            }
            bool find = false;
            foreach (Expander expander in spanelPolygonList.Children)
            {
                WrapPanel wpanel = (WrapPanel)((StackPanel)expander.Content).Children[0];
                foreach (UIElement item in wpanel.Children)
                {
                    if (item == m_rectModelListDropPosition)
                    {
                        wpanel.Children.Remove(item);
                        find = true;
                        break;
                    }
                }
                if (find == true)
                {
                    return;
                }
            }
        }


        private void textBoxStandard_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over a standard text box gives it keyboard focus.
            TextBox t = sender as TextBox;
            if (t != null)
            {
                t.Focus();
            }
        }

        private void textBoxStandard_GotFocus(object sender, RoutedEventArgs e)
        {

            // Focusing selects all text, so typing replaces the value.
            TextBox t = sender as TextBox;
            if (t != null)
            {
                t.SelectAll();
            }
        }


        private void textBoxStandard_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Enter moves focus to the next control and is marked handled so it goes no further.
            if (e.Key == Key.Enter)
            {
                UIElement ui = sender as UIElement;
                if (ui != null)
                {
                    ui.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            }
        }

        private void textBoxStandard_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event steps an integer value by exactly 1, whatever the size of Delta,
            // with no bounds. Example: "12" scrolled up becomes "13".
            TextBox tb = sender as TextBox;
            if (e.Delta == 0)
            {
                return;
            }
            if (tb != null)
            {
                int value = 0;
                // Text that is not an integer is left alone and the event stays unhandled, so the
                // wheel still reaches other handlers.
                if (int.TryParse(tb.Text, out value))
                {
                    if (0 < e.Delta)
                    {
                        ++value;
                    }
                    else
                    {
                        --value;
                    }
                    if (e.Delta != 0)
                    {
                        tb.Text = value.ToString();
                        e.Handled = true;
                    }
                }
            }
        }

    }
}
