/*
 * Keeps a recently used materials history behind menuItemHistory, built from the three pickers:
 * the standard lumber tree, the DIY material list and the polygon and boolean parts list.
 * M_lstHistoryButton holds the history items in order, and m_Settings.MatUsedHistory holds a
 * parallel list of persisted keys, matched to items by comparing getKeyValuefromObjectKey(key)
 * with an item's ObjectID. addToHistoryMenu builds an item for the current selection and
 * AddHistoryMenu moves it to the front. The Update methods swap edited entries in place, using
 * position maps taken before and after a change, and the delete helpers collect ObjectIDs for
 * DeleteHistoryMenuItems. Every method that edits the list ends with setHistoryMenu, which
 * rebuilds the shown list with pinned items first and cuts it to _2xSettings.INT_DISPLAY_MAT_CNT.
 */
using Net3dBool;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
    public partial class MainWindow
    {
        /// <summary>
        /// Builds a _2xPolygon for a parts list item by loading its mesh through m_MeshModelMng and
        /// copying the mesh's size, colours, weight, price and maker data onto it. It returns null
        /// when GenerateModel gives a negative index. Unlike the loop in addToHistoryMenu, it also
        /// resets both texture IDs to 0 and puts the object on the current layer.
        /// </summary>
        private _2xObject PressetPartsModel(ModelListItem_Polygon item)
        {
            _2xObject _2XObject = null;
            // The mesh name is the image's parent folder plus its file name with a .dmesh
            // extension, so an image at ...\Chairs\A01.png gives Chairs\A01.dmesh.
            string modelName = Path.GetFileName(Path.GetDirectoryName(item.ImagePath)) + "\\" + Path.GetFileNameWithoutExtension(item.ImagePath) + ".dmesh";


            int index = m_MeshModelMng.GenerateModel(modelName);
            if (index < 0)
            {
                return _2XObject;
            }
            MeshInfoItem outItem = m_MeshModelMng.GetItem(index);

            // A mesh without snap vertices is built from its MeshDiv data; otherwise the snap
            // vertices and AABB vertices are passed instead.
            if (outItem.SnapVertex == null)
            {
                _2XObject = new _2xPolygon(modelName, index, outItem.MeshDiv);
            }
            else
            {
                _2XObject = new _2xPolygon(modelName, index, outItem.SnapVertex, outItem.AABBVertex);
            }

            _2XObject.CommentText = item.ModelName;
            ((_2xPolygon)_2XObject).ModelName = modelName;
            ((_2xPolygon)_2XObject).ListLine = outItem.EdgeListID;
            // Size and StandardSize both start from the mesh's bounding box.
            _2XObject.Size = outItem.MeshAABB;
            _2XObject.StandardSize = outItem.MeshAABB;
            _2XObject.Diffuse = outItem.MeshColor;
            _2XObject.Specular = outItem.MeshSpecular;
            _2XObject.SpecificGravity = outItem.MeshWeight;
            _2XObject.UnitPrice = outItem.MeshPrice;
            _2XObject.ObjectTextureID = 0;
            _2XObject.TextureID = 0;
            _2XObject.Layer = NowLayerID();
            _2XObject.MakerName = outItem.MakerName;
            _2XObject.BrandName = outItem.BrandName;
            _2XObject.MakerURL = outItem.MakerURL;
            _2XObject.Remarks = outItem.Remarks;
            _2XObject.PreviewOffset = outItem.Offset;
            _2XObject.NumberPerSet = outItem.MeshNumberPerSet;
            _2XObject.SubPartsName = outItem.MeshSubPartsName;

            return _2XObject;
        }
        /// <summary>
        /// Adds the item currently selected in the picker to the history. The picker is chosen by
        /// the type of m_AddPreModel[0], so that list must have at least one entry. Each branch
        /// returns silently when nothing is selected.
        /// </summary>
        private void addToHistoryMenu()
        {
            // Every model type ordered at or below eModelTypeRoundBoard is treated as standard
            // lumber picked from a tree view.
            if (m_AddPreModel[0].ModelType <= ModelType.eModelTypeRoundBoard)
            {
                // Standard lumber comes from the selected TreeViewItem, whose Tag carries the
                // _2xStandard data for the history entry.
                TreeView select_tree = GetSelectedTreeView();
                if (select_tree == null)
                    return;

                TreeViewItem select_item = select_tree.SelectedItem as TreeViewItem;
                if (select_item == null)
                    return;

                HistoryMatListItem_STD MatHistoryItem = new HistoryMatListItem_STD(select_item.Tag as _2xStandard, false);
                MatHistoryItem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                MatHistoryItem.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);
                AddHistoryMenu(MatHistoryItem);
            }
            else if (m_AddPreModel[0].ModelType == ModelType.eModelTypeDiyMaterial)
            {
                WrapPanel select_panel = null;
                ModelListItem select_item = GetSelectedListItem(this.spanelDiyMaterialList, ref select_panel, ModelListItemType.eTypeDiyMat);

                if (select_item == null)
                    return;

                ModelListItem_DiyMat ListItem = select_item as ModelListItem_DiyMat;
                // DiyMatInfoIndex indexes straight into m_DiyMaterialList to find the material's
                // details.
                DiyMaterialInfo DiyMatInfo = m_DiyMaterialList[ListItem.DiyMatInfoIndex];
                HistoryMatListItem_DiyMat MatHistoryItem = new HistoryMatListItem_DiyMat(ListItem, DiyMatInfo, false);
                MatHistoryItem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                MatHistoryItem.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);
                AddHistoryMenu(MatHistoryItem);
            }
            else if (m_AddPreModel[0].ModelType == ModelType.eModelTypePolygon || m_AddPreModel[0].ModelType == ModelType.eModelTypeBoolean)
            {
                WrapPanel select_panel = null;
                ModelListItem select_item = GetSelectedListItem(this.spanelPolygonList, ref select_panel, ModelListItemType.eTypePolygon);

                if (select_item == null)
                    return;

                ModelListItem_Polygon ListItem = (ModelListItem_Polygon)select_item;
                if (ListItem == null)
                    return;

                List<_2xObject> models = new List<_2xObject>();
                HistoryMatListItem_Polygon MatHistoryItem = null;

                // When the item has no genre yet, it takes the title of the expander that holds
                // it. The search expects each expander's content to be a StackPanel whose first
                // child is the WrapPanel of items.
                if (string.IsNullOrEmpty(ListItem.Property.GenreName))
                {
                    foreach (Expander expan in this.spanelPolygonList.Children)
                    {
                        if (((WrapPanel)((StackPanel)expan.Content).Children[0]).Children.Contains(ListItem))
                        {
                            EditableTitleGrid editTitle = expan.Header as EditableTitleGrid;
                            ListItem.Property.GenreName = editTitle.Title;
                            break;
                        }
                    }
                }

                // Plain polygon parts are rebuilt from their mesh file. Anything else in this
                // panel is wrapped as a _2xBoolean built from the imported part object.
                if (ListItem.Type == ModelListItemType.eTypePolygon)
                {
                    string fullfolerPath = Path.GetDirectoryName(ListItem.ImagePath);
                    string fileName = Path.GetFileNameWithoutExtension(ListItem.ImagePath);
                    // Path.Combine yields the same folder\file.dmesh name that PressetPartsModel
                    // builds, for example Chairs\A01.dmesh.
                    string modelName = Path.Combine(Path.GetFileName(fullfolerPath), fileName + ".dmesh");
                    int index = m_MeshModelMng.GenerateModel(modelName);
                    if (index < 0)
                    {
                        return;
                    }
                    MeshInfoItem outItem = m_MeshModelMng.GetItem(index);

                    // One model is built for each piece in a set. If MeshNumberPerSet is 0 or
                    // less, models stays empty, so the Count check below adds no history item.
                    for (int setIndex = 0; setIndex < outItem.MeshNumberPerSet; setIndex++)
                    {
                        // Adding a null slot first makes setIndex a valid index for the assignment
                        // below, because Count is then setIndex + 1.
                        models.Add(null);
                        if (outItem.SnapVertex == null)
                        {
                            models[setIndex] = new _2xPolygon(modelName, index, outItem.MeshDiv);
                        }
                        else
                        {
                            models[setIndex] = new _2xPolygon(modelName, index, outItem.SnapVertex, outItem.AABBVertex);
                        }

                        models[setIndex].CommentText = ListItem.ModelName;
                        models[setIndex].Size = outItem.MeshAABB;
                        models[setIndex].StandardSize = outItem.MeshAABB;
                        models[setIndex].Diffuse = outItem.MeshColor;
                        models[setIndex].Specular = outItem.MeshSpecular;
                        models[setIndex].SpecificGravity = outItem.MeshWeight;
                        models[setIndex].UnitPrice = outItem.MeshPrice;
                        models[setIndex].MakerName = outItem.MakerName;
                        models[setIndex].BrandName = outItem.BrandName;
                        models[setIndex].MakerURL = outItem.MakerURL;
                        models[setIndex].Remarks = outItem.Remarks;
                        models[setIndex].PreviewOffset = outItem.Offset;
                        models[setIndex].NumberPerSet = outItem.MeshNumberPerSet;
                        models[setIndex].SubPartsName = outItem.MeshSubPartsName;
                    }
                }
                else
                {
                    models.Add(null);
                    models[0] = new _2xBoolean(ListItem.InportPartObject);
                }


                if (models.Count > 0)
                {
                    // The history entry takes the first model of the set.
                    MatHistoryItem = new HistoryMatListItem_Polygon(ListItem, models[0], false);
                }

                if (MatHistoryItem != null)
                {
                    MatHistoryItem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                    MatHistoryItem.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);
                    AddHistoryMenu(MatHistoryItem);
                }
            }
        }
        /// <summary>
        /// Maps each child's position under a tree node to the history item that already exists for
        /// that child. A throwaway STD item is built from each child's tag only to get its
        /// ObjectID. Children with no history entry get no key, so if children A, B and C exist and
        /// only B is in the history, the result is {1: B's entry}.
        /// </summary>
        private Dictionary<int, HistoryMatListItems> getItemsPreviousInfo(TreeViewItem select_item)
        {
            Dictionary<int, HistoryMatListItems> dic = new Dictionary<int, HistoryMatListItems>();
            int count = 0;
            foreach (TreeViewItem item in select_item.Items)
            {
                HistoryMatListItem_STD MatHistoryItem = new HistoryMatListItem_STD(item.Tag as _2xStandard, false);
                foreach (HistoryMatListItems ob in M_lstHistoryButton)
                {
                    if (MatHistoryItem.ObjectID == ob.ObjectID)
                    {
                        dic.Add(count, ob);
                        break;
                    }
                }
                count++;
            }

            return dic;
        }
        /// <summary>
        /// For each position that was in the earlier map, builds a fresh STD item from the child's
        /// current tag and carries over the old item's pin state. Pairing by position assumes the
        /// node's children keep their order between the two calls.
        /// </summary>
        private Dictionary<int, HistoryMatListItems> getItemsNewInfo(TreeViewItem select_item, Dictionary<int, HistoryMatListItems> dicPrevInfo)
        {
            Dictionary<int, HistoryMatListItems> dic = new Dictionary<int, HistoryMatListItems>();
            int count = 0;
            foreach (TreeViewItem item in select_item.Items)
            {
                _2xStandard standardInfo = item.Tag as _2xStandard;
                if (dicPrevInfo.ContainsKey(count))
                {
                    HistoryMatListItems prevItem = dicPrevInfo[count];
                    HistoryMatListItem_STD MatHistoryItem = new HistoryMatListItem_STD(standardInfo, prevItem.IsPinned);
                    dic.Add(count, MatHistoryItem);
                }

                count++;
            }
            return dic;
        }
        /// <summary>
        /// Replaces the history entry whose ObjectID matches MatHistoryItem with a new entry built
        /// from select_item's tag, keeping its pin state and its place. If the old ID is not found,
        /// the new entry goes to the front and its key is appended to the settings.
        /// </summary>
        private void UpdateHistoryMenuItem(HistoryMatListItems MatHistoryItem, TreeViewItem select_item)
        {
            if (MatHistoryItem == null)
                return;
            string prev_ID = MatHistoryItem.ObjectID;
            bool isPinned = MatHistoryItem.IsPinned;
            _2xStandard standard = select_item.Tag as _2xStandard;
            if (standard == null)
                return;

            // Detaches the menu from the list while M_lstHistoryButton is edited; setHistoryMenu
            // binds a fresh list at the end.
            this.menuItemHistory.ItemsSource = new List<HistoryMatListItems>();

            int removeIndex = -1;
            for (int ii = 0; ii <= M_lstHistoryButton.Count - 1; ii++)
            {
                HistoryMatListItems histItem = M_lstHistoryButton[ii];
                if (histItem.ObjectID == prev_ID)
                {
                    removeIndex = ii;
                    if (removeIndex > -1)
                    {
                        M_lstHistoryButton.Remove(histItem);
                        histItem = null;
                    }
                    break;
                }
            }
            HistoryMatListItem_STD MatHistoryItem_NEw = new HistoryMatListItem_STD(standard, isPinned);
            MatHistoryItem_NEw.Click += new RoutedEventHandler(HistoryMatObject_Click);
            MatHistoryItem_NEw.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);

            // ModelObjectKey is the persisted form of the entry. Its key value is compared against
            // ObjectIDs when settings keys are matched.
            string new_ModelObjectKey = MatHistoryItem_NEw.ModelObjectKey;
            if (removeIndex > -1)
            {
                // Putting the new entry at removeIndex keeps its rank in the history.
                M_lstHistoryButton.Insert(removeIndex, MatHistoryItem_NEw);



                // Only the first settings key whose key value equals the old ID is rewritten to
                // the new key.
                foreach (string key in m_Settings.MatUsedHistory)
                {
                    if (prev_ID == getKeyValuefromObjectKey(key))
                    {
                        m_Settings.UpdateMatHistory(key, new_ModelObjectKey);
                        break;
                    }
                }
            }
            else
            {
                M_lstHistoryButton.Insert(0, MatHistoryItem_NEw);

                m_Settings.AddMatHistory(new_ModelObjectKey);
            }
            setHistoryMenu();
        }

        /// <summary>
        /// Batch form of the STD update for every child of one tree node. Positions are looked up
        /// in the after map, which comes from getItemsNewInfo and so already carries the
        /// carried-over pin states. Positions missing from either map are skipped.
        /// </summary>
        private void UpdateHistoryMenuItem(Dictionary<int, HistoryMatListItems> dicBeforeUpdate, Dictionary<int, HistoryMatListItems> dicAfterUpdate)
        {
            menuItemHistory.ItemsSource = new List<HistoryMatListItems>();

            foreach (KeyValuePair<int, HistoryMatListItems> prevInfo in dicBeforeUpdate)
            {
                // Entries that are not STD history items are ignored here.
                HistoryMatListItem_STD PrevHistoryItem = prevInfo.Value as HistoryMatListItem_STD;
                if (PrevHistoryItem != null)
                {
                    int count = prevInfo.Key;

                    if (dicAfterUpdate.ContainsKey(count))
                    {
                        string prev_ID = PrevHistoryItem.ObjectID;
                        bool isPinned = PrevHistoryItem.IsPinned;

                        HistoryMatListItem_STD MatHistoryItem = dicAfterUpdate[count] as HistoryMatListItem_STD;
                        PrevHistoryItem.IsPinned = isPinned;
                        // Items from getItemsNewInfo are built without handlers, so the click and
                        // context menu handlers are attached before the item enters the list.
                        MatHistoryItem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                        MatHistoryItem.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);

                        int removeIndex = -1;
                        for (int ii = 0; ii <= M_lstHistoryButton.Count - 1; ii++)
                        {
                            if (M_lstHistoryButton[ii].ObjectID == prev_ID)
                            {
                                removeIndex = ii;
                                break;
                            }
                        }

                        // If the old ID is gone from the history, this position is dropped. Unlike
                        // the single-item overload, nothing is added at the front.
                        if (removeIndex > -1)
                        {
                            M_lstHistoryButton.RemoveAt(removeIndex);
                            M_lstHistoryButton.Insert(removeIndex, MatHistoryItem);

                            foreach (string key in m_Settings.MatUsedHistory)
                            {
                                if (prev_ID == getKeyValuefromObjectKey(key))
                                {
                                    m_Settings.UpdateMatHistory(key, MatHistoryItem.ModelObjectKey);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            setHistoryMenu();
        }
        /// <summary>
        /// Same positional replacement for polygon and boolean parts. The after map holds parts
        /// list items, and each replacement's model is rebuilt from scratch. The new entry keeps
        /// the old entry's pin state.
        /// </summary>
        private void UpdateHistoryMenuItemPolygon(Dictionary<int, HistoryMatListItems> dicBeforeUpdate, Dictionary<int, ModelListItem_Polygon> dicAfterUpdate)
        {
            menuItemHistory.ItemsSource = new List<HistoryMatListItems>();
            foreach (KeyValuePair<int, HistoryMatListItems> prevInfo in dicBeforeUpdate)
            {
                HistoryMatListItem_Polygon PrevHistoryItem = prevInfo.Value as HistoryMatListItem_Polygon;
                string prev_ID = PrevHistoryItem.ObjectID;
                bool isPinned = PrevHistoryItem.IsPinned;

                int count = prevInfo.Key;
                if (dicAfterUpdate.ContainsKey(count))
                {
                    ModelListItem_Polygon polyItem = dicAfterUpdate[count];
                    if (polyItem != null)
                    {
                        int removeIndex = -1;
                        for (int ii = 0; ii <= M_lstHistoryButton.Count - 1; ii++)
                        {
                            HistoryMatListItems histItem = M_lstHistoryButton[ii];
                            if (prev_ID == histItem.ObjectID)
                            {
                                removeIndex = ii;
                                break;
                            }
                        }
                        if (removeIndex > -1)
                        {
                            HistoryMatListItem_Polygon HistItem_Polygon = null;
                            _2xObject models = null;

                            // Polygon parts are rebuilt through PressetPartsModel, and any other
                            // type is wrapped as a _2xBoolean.
                            if (polyItem.Type == ModelListItemType.eTypePolygon)
                            {
                                models = PressetPartsModel(polyItem);
                            }
                            else
                            {
                                models = new _2xBoolean(polyItem.InportPartObject);
                            }

                            if (models != null)
                            {
                                HistItem_Polygon = new HistoryMatListItem_Polygon(polyItem, models, isPinned);
                                HistItem_Polygon.Click += new RoutedEventHandler(HistoryMatObject_Click);
                                HistItem_Polygon.contextMenuItemClicked += new EventHandler<EventArgs>(HistoryMatObject_menuItemClick);
                            }
                            // When PressetPartsModel returns null, no replacement is built and the
                            // old entry and its settings key stay as they are.
                            if (HistItem_Polygon != null)
                            {
                                M_lstHistoryButton.RemoveAt(removeIndex);
                                M_lstHistoryButton.Insert(removeIndex, HistItem_Polygon);

                                foreach (string key in m_Settings.MatUsedHistory)
                                {
                                    if (prev_ID == getKeyValuefromObjectKey(key))
                                    {
                                        m_Settings.UpdateMatHistory(key, HistItem_Polygon.ModelObjectKey);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            setHistoryMenu();
        }
        /// <summary>
        /// Finds the existing history entry for a tree node by building a temporary STD item from
        /// its tag and comparing ObjectIDs. Returns null when the tag is not a _2xStandard or no
        /// entry matches.
        /// </summary>
        private HistoryMatListItems getHisotryMatItem(TreeViewItem material_Size_item)
        {
            _2xStandard standardObj = material_Size_item.Tag as _2xStandard;
            if (standardObj == null)
                return null;

            HistoryMatListItems MatHistoryItem = new HistoryMatListItem_STD(standardObj, false);
            foreach (HistoryMatListItems histItem in M_lstHistoryButton)
            {
                if (MatHistoryItem.ObjectID == histItem.ObjectID)
                {
                    return histItem;
                }
            }
            return null;
        }
        /// <summary>
        /// The DIY or parts branch is chosen by m_SelectedTabStandardType, not by the item's own
        /// type. Any tab other than DIY material treats the item as a polygon list item.
        /// </summary>
        private HistoryMatListItems getHisotryMatItem(ModelListItem item)
        {
            if (item == null)
                return null;

            if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                ModelListItem_DiyMat ListItem = (ModelListItem_DiyMat)item;
                if (ListItem == null)
                    return null;

                DiyMaterialInfo DiyMatInfo = m_DiyMaterialList[ListItem.DiyMatInfoIndex];
                if (DiyMatInfo == null)
                    return null;

                HistoryMatListItem_DiyMat MatHistoryItem = new HistoryMatListItem_DiyMat(ListItem, DiyMatInfo, false);
                foreach (HistoryMatListItems histItem in M_lstHistoryButton)
                {
                    if (MatHistoryItem.ObjectID == histItem.ObjectID)
                    {
                        return histItem;
                    }
                }
            }
            else
            {
                ModelListItem_Polygon ListItem = (ModelListItem_Polygon)item;
                if (ListItem == null)
                    return null;

                // This two-argument constructor builds an item without a model, and here it only
                // supplies the ObjectID to match.
                HistoryMatListItem_Polygon MatHistoryItem = new HistoryMatListItem_Polygon(ListItem, false);
                foreach (HistoryMatListItems histItem in M_lstHistoryButton)
                {
                    if (MatHistoryItem.ObjectID == histItem.ObjectID)
                    {
                        return histItem;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Collects the history IDs to drop when a tree node is deleted. A node whose parent is a
        /// TreeViewItem is handled as a single entry. Any other node is handled as a group, so its
        /// direct children are checked and deeper levels are not visited.
        /// </summary>
        private List<string> getHistoryListItemsToDeleteSTD(TreeViewItem select_item)
        {
            List<string> lstIDs = new List<string>();
            if (select_item == null)
                return lstIDs;

            if (select_item.Parent is TreeViewItem)
            {
                HistoryMatListItems MatHistoryItem_3 = getHisotryMatItem(select_item);
                if (MatHistoryItem_3 != null)
                {
                    lstIDs.Add(MatHistoryItem_3.ObjectID);
                    return lstIDs;
                }
            }
            else
            {
                foreach (TreeViewItem item in select_item.Items)
                {
                    HistoryMatListItems MatHistoryItem = getHisotryMatItem(item);
                    if (MatHistoryItem != null)
                    {
                        lstIDs.Add(MatHistoryItem.ObjectID);
                    }
                }
            }
            return lstIDs;
        }

        /// <summary>
        /// Gives at most one ID, the history entry that matches a DIY material or parts list item.
        /// </summary>
        private List<string> getHistoryListItemsToDeleteDIY_PARTS(ModelListItem item)
        {
            List<string> lstIDs = new List<string>();

            HistoryMatListItems MatHistoryItem = getHisotryMatItem(item);
            if (MatHistoryItem != null)
            {
                lstIDs.Add(MatHistoryItem.ObjectID);
            }

            return lstIDs;
        }
        /// <summary>
        /// Moves btnMatAdded to the front of the history. Any older entry with the same ObjectID is
        /// removed and its pin state is copied to the new entry. The settings key for that ID is
        /// dropped and the new key is appended.
        /// </summary>
        private void AddHistoryMenu(HistoryMatListItems btnMatAdded)
        {
            bool bPinned = false;

            int nIndex = 0;
            bool bFound = true;
            // Counts pinned entries and stops as soon as the count reaches INT_DISPLAY_MAT_CNT. At
            // that point every shown slot would hold a pinned item, so the list and the settings
            // are left alone and only the menu is refreshed.
            for (int i = 0; i < M_lstHistoryButton.Count; i++)
            {
                if (M_lstHistoryButton[i].IsPinned == true)
                    nIndex++;

                if (nIndex >= _2xSettings.INT_DISPLAY_MAT_CNT)
                {
                    bFound = false;
                    break;
                }
            }

            if (bFound == true)
            {
                menuItemHistory.ItemsSource = new List<HistoryMatListItems>();

                for (int i = 0; i < M_lstHistoryButton.Count; i++)
                {
                    HistoryMatListItems histItem = M_lstHistoryButton[i] as HistoryMatListItems;
                    if (histItem.ObjectID == btnMatAdded.ObjectID)
                    {
                        bPinned = histItem.IsPinned;
                        M_lstHistoryButton.Remove(histItem);
                        histItem = null;
                        break;
                    }
                }
                // A material seen for the first time starts unpinned, because bPinned stays false
                // when no entry matches.
                btnMatAdded.IsPinned = bPinned;

                // Example: given a history of P (pinned), X and Y, adding Y again removes Y and
                // inserts it at the front, giving Y, P, X. setHistoryMenu then shows P, Y, X.
                M_lstHistoryButton.Insert(0, btnMatAdded);
                foreach (string key in m_Settings.MatUsedHistory)
                {
                    if (getKeyValuefromObjectKey(key) == btnMatAdded.ObjectID)
                    {
                        m_Settings.RemoveMatHistory(key);
                        break;
                    }
                }
                m_Settings.AddMatHistory(btnMatAdded.ModelObjectKey);
            }
            setHistoryMenu();
        }

        /// <summary>
        /// Rebuilds the list shown in the menu. Pinned entries come first and then unpinned ones,
        /// each group keeping its order in M_lstHistoryButton. The result is cut to
        /// INT_DISPLAY_MAT_CNT, so with a limit of 3 the list A, B (pinned), C, D shows B, A, C.
        /// M_lstHistoryButton itself is never shortened here.
        /// </summary>
        private void setHistoryMenu()
        {
            menuItemHistory.ItemsSource = new List<HistoryMatListItems>();
            List<HistoryMatListItems> setList = new List<HistoryMatListItems>();
            foreach (var matItem in M_lstHistoryButton)
            {
                if (matItem.IsPinned)
                    setList.Add(matItem);
            }
            foreach (var matItem in M_lstHistoryButton)
            {
                if (matItem.IsPinned == false)
                    setList.Add(matItem);
            }

            if (setList.Count > _2xSettings.INT_DISPLAY_MAT_CNT)
            {
                // Removes entries from the end, so the unpinned entries furthest back are dropped
                // first.
                for (int i = setList.Count - 1; i >= _2xSettings.INT_DISPLAY_MAT_CNT; i--)
                {
                    setList.RemoveAt(i);
                    if (setList.Count == _2xSettings.INT_DISPLAY_MAT_CNT)
                        break;
                }
            }

            menuItemHistory.ItemsSource = setList;
            // Hides the menu when the rebuilt list is empty.
            setMathistoryVisibleCollpased();
        }

        private void setMathistoryVisibleCollpased()
        {
            // Reads Items after ItemsSource is set, so the count reflects the list just bound.
            Visibility visState = (menuItemHistory.Items.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
            menuItemHistory.Visibility = visState;
        }
        /// <summary>
        /// For each ID, removes the first history entry that matches and the first settings key
        /// whose key value equals it. IDs with no entry in the history change neither the list nor
        /// the settings.
        /// </summary>
        private void DeleteHistoryMenuItems(List<string> lstDeteItems)
        {

            menuItemHistory.ItemsSource = new List<HistoryMatListItems>();
            foreach (string key in lstDeteItems)
            {
                for (int i = 0; i <= M_lstHistoryButton.Count - 1; i++)
                {
                    HistoryMatListItems histItem = M_lstHistoryButton[i] as HistoryMatListItems;
                    if (histItem.ObjectID == key)
                    {
                        M_lstHistoryButton.Remove(histItem);
                        // The settings are only searched for IDs that were found in the history
                        // list.
                        foreach (string key2 in m_Settings.MatUsedHistory)
                        {
                            if (histItem.ObjectID == getKeyValuefromObjectKey(key2))
                            {
                                m_Settings.RemoveMatHistory(key2);
                                break;
                            }
                        }
                        histItem = null;
                        break;
                    }
                }
            }
            setHistoryMenu();
        }
    }
}
