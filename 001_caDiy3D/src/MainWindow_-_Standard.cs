/*
 * Manages the main window's standard sets: switching between them in ComboBoxStandardSet, creating
 * a new set through the placeholder item whose StandardSetID is -1, copying what the tree views
 * and stack panels show back into a set's lists, saving custom sets and merging CSV imports.
 * DropDownOpened records the current index in m_CurrentSelectedSet, and DropDownClosed compares
 * against it. Before another set is displayed, the edits of the previously shown set are written
 * back from the controls, because UpdateTreeViewWithSetData then swaps m_StandardManager and
 * rebuilds the display. m_CurrentSelectedSet, m_StandardManager, m_StandardSetInfo,
 * m_Settings.SelectedStandardSetID and m_StandardEdited are shared by these methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using caDiy3D;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        // ***********************************************************
        //
        //       StandardSet Management Function
        //
        //      2018.4.27 switch cansel or selected for ComboBoxStandardSet
        private void ComboBoxStandardSet_DropDownClosed(object sender, EventArgs e)
        {

            // DropDownClosed fires both when the user picks an item and when the drop-down is
            // dismissed. Comparing with the index saved in DropDownOpened makes a dismissal or a
            // re-pick of the same set a no-op, and -1 means no item is selected.
            int selectedIndex = ComboBoxStandardSet.SelectedIndex;
            if (selectedIndex < 0 || m_CurrentSelectedSet == selectedIndex)
            {
                return;
            }
            // Null only when the combo box has no selected item; the placeholder item for a new
            // set is also a _2xStandardSetData and is handled by its ID below.
            _2xStandardSetData selectedDataSet = GetSelectedStandardSet();
            if (selectedDataSet == null)
            {
                return;
            }

            // if it is for adding new set
            if (selectedDataSet.StandardSetID == -1)
            {
                // A fresh set whose ID and type are filled in by CheckSetsMaxCountAndUpdateNewID.
                // The ID must be set before the file path is derived from it further down.
                _2xStandardSetData newStdSetData = new _2xStandardSetData();
                // The check returns true when no new ID is acceptable. The selection is then put
                // back on the previous set so the placeholder does not stay selected.
                if (CheckSetsMaxCountAndUpdateNewID(ref newStdSetData))
                {
                    ComboBoxStandardSet.SelectedIndex = m_CurrentSelectedSet;
                    return;
                }
                else
                {
                    //call the standard set name input window.
                    StandardSetCreateWindow createSDSetWindow = InitStandardSetEditWindow(StandardSetWindowEditMode.CreateStandardSet, Properties.Resources.MainWindowStandard_NewSetName);
                    // ShowDialog returns a bool?, so comparing with true treats both false and
                    // null as a cancel.
                    if (createSDSetWindow.ShowDialog() == true)
                    {
                        newStdSetData.StandardSetName = createSDSetWindow.StandardSetName;
                        // The file path is derived from the ID assigned at the limit check, so
                        // that check must run first.
                        newStdSetData.StandardSetFilePath = _2xStandardSetManager.GetCustomDataSetFilePathFromSetID(newStdSetData.StandardSetID);
                        // IsLoaded keeps UpdateTreeViewWithSetData from calling LoadSetData for a
                        // set that has no file yet. IsEdited marks the set as holding unsaved
                        // content.
                        newStdSetData.IsLoaded = true;
                        newStdSetData.IsEdited = true;
                        newStdSetData.StandardSetDataManager.updateStandardSetFileData();
                        m_StandardSetInfo.AddStandardSet(newStdSetData);

                        // The previous set's edits are copied out of the controls before the
                        // display is rebuilt for the new set. UpdateExistingStandardDataSet reads
                        // the current tree views and panels, so it has to run before
                        // UpdateTreeViewWithSetData below.
                        if (m_CurrentSelectedSet != -1)
                        {
                            _2xStandardSetData previouslyDataSet = ComboBoxStandardSet.Items[m_CurrentSelectedSet] as _2xStandardSetData;
                            if (previouslyDataSet != null && previouslyDataSet.IsEdited)
                            {
                                UpdateExistingStandardDataSet(ref previouslyDataSet);
                            }
                        }


                        // Computed after AddStandardSet above, so the active set count the helper
                        // reads already reflects the registration of the new set.
                        int indexToInsert = GetStandardSetComboBoxInsertIndex();

                        ComboBoxStandardSet.Items.Insert(indexToInsert, newStdSetData);

                        // Setting SelectedIndex from code does not raise DropDownClosed, so
                        // m_CurrentSelectedSet is updated by hand on the next line.
                        ComboBoxStandardSet.SelectedIndex = indexToInsert;
                        m_CurrentSelectedSet = ComboBoxStandardSet.SelectedIndex;
                        // The setting stores the set ID rather than the combo index, because the
                        // index shifts as items are inserted or removed.
                        m_Settings.SelectedStandardSetID = newStdSetData.StandardSetID;

                        UpdateTreeViewWithSetData(newStdSetData);

                        // Window-level flag that unsaved standard changes exist.
                        m_StandardEdited = true;
                    }
                    else
                    {
                        // The name dialog was cancelled, so the selection returns to the set that
                        // was shown before.
                        ComboBoxStandardSet.SelectedIndex = m_CurrentSelectedSet;
                    }
                }
            }
            else
            {
                // An existing set was picked. The outgoing set is written back first, while the
                // controls still show its contents.
                if (m_CurrentSelectedSet != -1)
                {
                    _2xStandardSetData previouslyStdSet = ComboBoxStandardSet.Items[m_CurrentSelectedSet] as _2xStandardSetData;
                    if (previouslyStdSet != null && previouslyStdSet.IsEdited)
                    {
                        UpdateExistingStandardDataSet(ref previouslyStdSet);
                        // Clearing HasSaved makes the next SaveCustomSetData call write this set
                        // out again.
                        previouslyStdSet.HasSaved = false;
                    }
                }

                // If loading fails, the selection reverts and m_CurrentSelectedSet is left
                // unchanged. The outgoing set has already been updated from the controls at this
                // point.
                if (!UpdateTreeViewWithSetData(selectedDataSet))
                {
                    ComboBoxStandardSet.SelectedIndex = m_CurrentSelectedSet;
                    return;
                }
                // Recorded only after a successful load, so a failed switch leaves the baseline
                // pointing at the set still on screen.
                this.m_CurrentSelectedSet = ComboBoxStandardSet.SelectedIndex;
                m_Settings.SelectedStandardSetID = selectedDataSet.StandardSetID;
            }
        }



        /// <summary>
        /// remember the selected index every time the drop-down is opened
        /// </summary>
        private void ComboBoxStandardSet_DropDownOpened(object sender, EventArgs e)
        {
            // Baseline index that DropDownClosed compares against to tell a real change from a
            // dismissal.
            ComboBox cbox = sender as ComboBox;
            m_CurrentSelectedSet = cbox.SelectedIndex;

        }


        /// <summary>
        /// Loads the set lazily: LoadSetData runs only once, and its result is an error string
        /// where empty means success. The method returns false only when that load fails. A null
        /// set returns true without changing anything. On success, m_StandardManager becomes the
        /// set's manager, and other methods in this class read from it. isInitial skips the tree
        /// view rebuild. The wait cursor is reset in the finally block, so the early return
        /// restores it too.
        /// </summary>
        private bool UpdateTreeViewWithSetData(_2xStandardSetData selectedSet, bool isInitial = false)
        {
            if (selectedSet != null)
            {
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    if (!selectedSet.IsLoaded)
                    {
                        if (!String.IsNullOrEmpty(selectedSet.LoadSetData()))
                        {
                            return false;
                        }
                        else
                        {
                            selectedSet.IsLoaded = true;
                        }
                    }
                    m_StandardManager = selectedSet.StandardSetDataManager;
                    // Passes the set itself to its manager so the manager's name and ID follow the
                    // set.
                    m_StandardManager.UpdateSetNameAndID(selectedSet);
                    if (!isInitial) InitializeStandardTreeView(false);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
            return true;
        }



        /// <summary>
        /// Keeps the trailing separator and the "new set" placeholder (ID -1) present only in edit
        /// mode. The scan runs from the end and stops once both items have been found.
        /// </summary>
        private void AddOrRemoveNewStandardSetComboItem(bool isEditMode)
        {
            int newItemIndex = -1;
            int separatorIndex = -1;

            //find NewStadardSetCombo item and default set separator
            for (int i = ComboBoxStandardSet.Items.Count - 1; i >= 0; i--)
            {
                if (ComboBoxStandardSet.Items[i] is _2xStandardSetData)
                {
                    _2xStandardSetData tempInfo = ComboBoxStandardSet.Items[i] as _2xStandardSetData;
                    if (tempInfo.StandardSetID == -1) newItemIndex = i;
                }
                else if (ComboBoxStandardSet.Items[i] is Separator)
                {
                    separatorIndex = i;
                }

                if (newItemIndex > -1 && separatorIndex > -1) break;
            }

            // The removal order matters. With items [A, B, Separator, New], newItemIndex is 3 and
            // separatorIndex is 2. Removing index 3 first leaves index 2 still pointing at the
            // separator; the opposite order would shift the placeholder down and remove the wrong
            // item.
            if (isEditMode == false)
            {
                if (newItemIndex != -1)
                    ComboBoxStandardSet.Items.RemoveAt(newItemIndex);
                if (separatorIndex != -1)
                    ComboBoxStandardSet.Items.RemoveAt(separatorIndex);
            }
            else
            {
                // The separator is appended before the placeholder so the placeholder ends up
                // last, after the separator.
                if (separatorIndex == -1)
                    ComboBoxStandardSet.Items.Add(new Separator());

                if (newItemIndex == -1)
                {
                    // The placeholder is added only once the set information exists; otherwise
                    // only the separator is present.
                    if (m_StandardSetInfo != null)
                        ComboBoxStandardSet.Items.Add(_2xStandardSetManager.GetComboBoxNewSetItem());
                }
            }
        }





        /// <summary>
        /// If editmode is TRUE, the edit button enabled at the list.
        /// </summary>
        private void DisableEnableEditButtons()
        {
            // On editMode, Add button is disable initially.
            // but it will be changed by the content of TabControl.

            if (m_SelectedTabStandardType >= ModelType.eModelTypeLumber && m_SelectedTabStandardType <= ModelType.eModelTypeRoundBoard)
            {
                // Lumber through RoundBoard are tested as a range, which depends on those
                // ModelType values being contiguous. The Add button follows
                // m_IsButtonStdEditStdAdd_Enabled because it depends on the tab's content, while
                // the other list buttons are simply enabled.
                buttonStdEditStdAdd.IsEnabled = m_IsButtonStdEditStdAdd_Enabled;
                buttonStandardValueEdit.IsEnabled = true;
                buttonStndardDel.IsEnabled = true;
                buttonStndardUp.IsEnabled = true;
                buttonStndardDown.IsEnabled = true;
            }
            else if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
            {
                // The DIY material tab enables the same buttons as the board and cylinder tabs.
                buttonStdEditStdAdd.IsEnabled = m_IsButtonStdEditStdAdd_Enabled;
                buttonStandardValueEdit.IsEnabled = true;
                buttonStndardDel.IsEnabled = true;
                buttonStndardUp.IsEnabled = true;
                buttonStndardDown.IsEnabled = true;
            }
            else if (m_SelectedTabStandardType >= ModelType.eModelTypePolygon && m_SelectedTabStandardType <= ModelType.eModelTypeTP)
            {
                // Polygon through TP form a second contiguous range handled with the part-model
                // buttons. Tab types outside both ranges leave every button unchanged.
                buttonNewGenre.IsEnabled = true;
                // In limit mode, polygon import and edit are turned off while delete stays
                // available.
                if (m_LimitMode)
                {
                    buttonPolygonInport.IsEnabled = false;
                    buttonPolygonEdit.IsEnabled = false;
                    ButtonPolygonDelete.IsEnabled = true;
                }
                else
                {
                    buttonPolygonInport.IsEnabled = true;
                    buttonPolygonEdit.IsEnabled = true;
                    ButtonPolygonDelete.IsEnabled = true;
                }

                buttonModelGroupUp.IsEnabled = true;
                buttonModelGroupDown.IsEnabled = true;
            }
        }


        /// <summary>
        /// Get Combobox selected item
        /// </summary>
        /// <returns></returns>
        private _2xStandardSetData GetSelectedStandardSet()
        {
            // Uses a direct cast, so the selected item is expected to be a _2xStandardSetData. The
            // result is null when nothing is selected.
            _2xStandardSetData selectedSet = null;
            if (ComboBoxStandardSet.SelectedItem != null)
                selectedSet = (_2xStandardSetData)ComboBoxStandardSet.SelectedItem;

            return selectedSet;
        }


        /// <summary>
        /// Rebuilds the set's lists from the seven display containers. A list is cleared and
        /// refilled only when its container has content, so an empty tree view or panel leaves the
        /// stored list untouched. Sets that are null or not marked edited are skipped entirely.
        /// </summary>
        private void UpdateExistingStandardDataSet(ref _2xStandardSetData standardDataSet)
        {
            if (standardDataSet == null || !standardDataSet.IsEdited)
                return;

            if (treeView_Lumber.Items.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListLumber.Clear();
                UpdateSetDataFromTreeViewContent(ref standardDataSet, treeView_Lumber);
            }

            if (treeView_PineBoard.Items.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListPineBoard.Clear();
                UpdateSetDataFromTreeViewContent(ref standardDataSet, treeView_PineBoard);
            }

            if (treeView_Plywood.Items.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListPlywood.Clear();
                UpdateSetDataFromTreeViewContent(ref standardDataSet, treeView_Plywood);
            }

            if (treeView_Cylinder.Items.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListCylinder.Clear();
                UpdateSetDataFromTreeViewContent(ref standardDataSet, treeView_Cylinder);
            }

            if (treeView_RoundBoard.Items.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListRoundBoard.Clear();
                UpdateSetDataFromTreeViewContent(ref standardDataSet, treeView_RoundBoard);
            }

            if (spanelDiyMaterialList.Children.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListDiyMaterial.Clear();
                UpdateSetDataFromStackPanelContent(ref standardDataSet, spanelDiyMaterialList);
            }

            if (spanelPolygonList.Children.Count > 0)
            {
                standardDataSet.StandardSetDataManager.ListOtherObject.Clear();
                UpdateSetDataFromStackPanelContent(ref standardDataSet, spanelPolygonList);
            }
        }

        /// <summary>
        /// The tree is two levels deep: each top-level node groups child items, and each child's
        /// Tag holds a _2xStandard. A new _2xStandard is built from each Tag. The target list is
        /// chosen by comparing the control's Name with the five known tree views, so an unmatched
        /// tree view adds nothing. The method only appends; callers clear the list first.
        /// </summary>
        private void UpdateSetDataFromTreeViewContent(ref _2xStandardSetData stdSetData, TreeView setTreeViewInfo)
        {
            foreach (TreeViewItem node in setTreeViewInfo.Items)
            {
                foreach (TreeViewItem item in node.Items)
                {
                    _2xStandard current = new _2xStandard((_2xStandard)item.Tag);

                    if (setTreeViewInfo.Name == treeView_Lumber.Name)
                        stdSetData.StandardSetDataManager.ListLumber.Add(current);
                    else if (setTreeViewInfo.Name == treeView_PineBoard.Name)
                        stdSetData.StandardSetDataManager.ListPineBoard.Add(current);
                    else if (setTreeViewInfo.Name == treeView_Plywood.Name)
                        stdSetData.StandardSetDataManager.ListPlywood.Add(current);
                    else if (setTreeViewInfo.Name == treeView_Cylinder.Name)
                        stdSetData.StandardSetDataManager.ListCylinder.Add(current);
                    else if (setTreeViewInfo.Name == treeView_RoundBoard.Name)
                        stdSetData.StandardSetDataManager.ListRoundBoard.Add(current);
                }
            }
        }

        /// <summary>
        /// Each child of the panel is an Expander whose content StackPanel holds a WrapPanel of
        /// item controls as its first child. Polygon items take their genre name from the header
        /// title and their visibility from the checkbox. DIY items are rebuilt from
        /// m_DiyMaterialList at the item's DiyMatInfoIndex. IsChecked is a bool?, cast directly to
        /// bool. Like the tree view version, the method only appends.
        /// </summary>
        private void UpdateSetDataFromStackPanelContent(ref _2xStandardSetData stdSetData, StackPanel stackPanelToDataRetrieve)
        {
            if (stackPanelToDataRetrieve.Name == spanelPolygonList.Name)
            {
                if (stackPanelToDataRetrieve.Children.Count > 0)
                {
                    foreach (Expander item in stackPanelToDataRetrieve.Children)
                    {
                        EditableTitleGrid header = (EditableTitleGrid)item.Header;
                        WrapPanel wrapPanel = (WrapPanel)((StackPanel)item.Content).Children[0];
                        if (wrapPanel.Children.Count <= 0) continue;
                        foreach (ModelListItem_Polygon modelItem in wrapPanel.Children)
                        {
                            _2xStandardInportModel dataToAdd = new _2xStandardInportModel((_2xStandardInportModel)modelItem.Property);
                            dataToAdd.GenreName = header.Title;
                            dataToAdd.ItemVisibled = (bool)modelItem.checkboxVisibled.IsChecked;
                            stdSetData.StandardSetDataManager.ListOtherObject.Add(dataToAdd);
                        }
                    }
                }
            }
            else if (stackPanelToDataRetrieve.Name == spanelDiyMaterialList.Name)
            {
                if (stackPanelToDataRetrieve.Children.Count > 0)
                {
                    foreach (Expander item in stackPanelToDataRetrieve.Children)
                    {
                        WrapPanel wrapPanel = (WrapPanel)((StackPanel)item.Content).Children[0];
                        if (wrapPanel.Children.Count <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            foreach (ModelListItem_DiyMat modelItem in wrapPanel.Children)
                            {
                                DiyMaterialInfo currentDiy = new DiyMaterialInfo(m_DiyMaterialList[modelItem.DiyMatInfoIndex]);
                                currentDiy.ItemVisibled = (bool)modelItem.checkboxVisibled.IsChecked;
                                stdSetData.StandardSetDataManager.ListDiyMaterial.Add(currentDiy);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Refresh data into the set and apply to custom file when it is prosessed adding or updating item
        /// </summary>
        /// <param name="treeView"></param>
        private void UpdateSet_EditAndDeleteProcess(TreeView treeView, ModelType selectedModelType)
        {
            // Refreshes only the list that belongs to the tree view or panel just changed. Nothing
            // happens when no set is selected.
            _2xStandardSetData selectedDataSet = GetSelectedStandardSet();
            if (selectedDataSet != null)
            {
                // Depends on the board and cylinder ModelType values ordering at or below
                // RoundBoard. Above that, only DIY material and polygon are handled; other types
                // change nothing.
                if (selectedModelType <= ModelType.eModelTypeRoundBoard)
                {
                    if (treeView != null)
                    {
                        bool isMatchedType = false;
                        if (treeView.Name == treeView_Lumber.Name)
                        {
                            isMatchedType = true;
                            selectedDataSet.StandardSetDataManager.ListLumber.Clear();
                        }
                        else if (treeView.Name == treeView_PineBoard.Name)
                        {
                            isMatchedType = true;
                            selectedDataSet.StandardSetDataManager.ListPineBoard.Clear();
                        }
                        else if (treeView.Name == treeView_Plywood.Name)
                        {
                            isMatchedType = true;
                            selectedDataSet.StandardSetDataManager.ListPlywood.Clear();
                        }
                        else if (treeView.Name == treeView_Cylinder.Name)
                        {
                            isMatchedType = true;
                            selectedDataSet.StandardSetDataManager.ListCylinder.Clear();
                        }
                        else if (treeView.Name == treeView_RoundBoard.Name)
                        {
                            isMatchedType = true;
                            selectedDataSet.StandardSetDataManager.ListRoundBoard.Clear();
                        }

                        // A tree view whose name matches none of the five leaves every list
                        // uncleared and is not read.
                        if (isMatchedType) UpdateSetDataFromTreeViewContent(ref selectedDataSet, treeView);
                    }
                }
                else
                {
                    if (selectedModelType == ModelType.eModelTypeDiyMaterial)
                    {
                        selectedDataSet.StandardSetDataManager.ListDiyMaterial.Clear();
                        UpdateSetDataFromStackPanelContent(ref selectedDataSet, spanelDiyMaterialList);
                    }
                    else if (selectedModelType == ModelType.eModelTypePolygon)
                    {
                        selectedDataSet.StandardSetDataManager.ListOtherObject.Clear();
                        UpdateSetDataFromStackPanelContent(ref selectedDataSet, spanelPolygonList);
                    }
                }
            }
        }


        /// <summary>
        /// Saves every set except the one whose ID is setIDNotToSave. Sets marked HasDeleted are
        /// collected during the loop and removed afterwards, so StandardSetList is not changed
        /// while it is being enumerated. SaveSetData returns an error string, and HasSaved is set
        /// only on an empty result, so a failed save is attempted again on the next call.
        /// </summary>
        private void SaveCustomSetData(int setIDNotToSave)
        {
            List<_2xStandardSetData> deletedSetList = new List<_2xStandardSetData>();
            foreach (var stdSet in m_StandardSetInfo.StandardSetList)
            {
                if (stdSet.StandardSetID != setIDNotToSave)
                {
                    if (stdSet.HasDeleted)
                    {
                        deletedSetList.Add(stdSet);
                        continue;
                    }
                    else
                    {
                        if (!stdSet.HasSaved)
                        {
                            if (String.IsNullOrEmpty(stdSet.SaveSetData()))
                            {
                                stdSet.HasSaved = true;
                            }
                        }
                    }
                }
            }

            if (deletedSetList.Count > 0)
            {
                foreach (_2xStandardSetData setData in deletedSetList)
                {
                    m_StandardSetInfo.DeleteFromList(setData);
                }
            }
        }

        /// <summary>
        /// Applies to the set at the combo's selected index. HasSaved is cleared whatever value is
        /// passed, so even resetting the edited flag marks the set as needing a save.
        /// </summary>
        private void UpdateStandardSetEditedFlag(bool value)
        {
            if (this.ComboBoxStandardSet != null)
            {
                if (this.ComboBoxStandardSet.SelectedIndex > -1)
                {
                    _2xStandardSetData selectedDataSet = this.ComboBoxStandardSet.Items[this.ComboBoxStandardSet.SelectedIndex] as _2xStandardSetData;
                    if (selectedDataSet != null)
                    {
                        selectedDataSet.IsEdited = value;
                        selectedDataSet.HasSaved = false;
                    }
                }
            }
        }

        /// <summary>
        /// Also hands back the selected set through the ref argument, which may be null. The type
        /// defaults to CustomStandard when nothing is selected.
        /// </summary>
        private StandardSetType GetSelectedStandardSetType(ref _2xStandardSetData selectedDataSet)
        {
            selectedDataSet = GetSelectedStandardSet();
            StandardSetType selectedSetType = StandardSetType.CustomStandard;
            if (selectedDataSet != null) selectedSetType = selectedDataSet.TypeStandardSet;
            return selectedSetType;
        }


        /// <summary>
        /// Returns 100 when no set is selected; callers pass the result to GetStandardSetFromSetID.
        /// </summary>
        private int GetComboboxSelectedItemSetID()
        {
            _2xStandardSetData selectedSet = GetSelectedStandardSet();
            if (selectedSet != null) return selectedSet.StandardSetID;

            return 100;
        }

        /// <summary>
        /// Places a new set after the active sets, using the active count minus one. For example, 3
        /// active sets give index 2. An empty combo always gives 0. An index beyond the item count
        /// is clamped to Count-2 in edit mode or Count-1 otherwise; with 4 items in edit mode that
        /// is 2.
        /// </summary>
        private int GetStandardSetComboBoxInsertIndex()
        {
            int result = 0;
            int activeSetCount = m_StandardSetInfo.CountActiveSet();

            if (activeSetCount > 0)
            {
                result = activeSetCount - 1;
            }

            if (ComboBoxStandardSet.Items.Count == 0)
            {
                result = 0;
            }
            else if (result > ComboBoxStandardSet.Items.Count)
            {
                if (ToggleButtonStandardEditMode.IsChecked.Value)
                {
                    result = ComboBoxStandardSet.Items.Count - 2;
                }
                else
                {
                    result = ComboBoxStandardSet.Items.Count - 1;
                }
            }
            return result;
        }

        /// <summary>
        /// The return value is inverted: true means no new ID is acceptable, optionally after
        /// showing the limit message. False means success, with the new ID and the CustomStandard
        /// type written into the passed set.
        /// </summary>
        private bool CheckSetsMaxCountAndUpdateNewID(ref _2xStandardSetData staddardSetData, bool willShowMessage = true)
        {
            int updatedSID = -1;
            if (!IsNewSetIDAcceptable(ref updatedSID))
            {
                if (willShowMessage)
                    CustomMessageBox.Show(this, Properties.Resources.MainWindowStandard_ErrorStdSetMax, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return true;
            }
            staddardSetData.StandardSetID = updatedSID;
            staddardSetData.TypeStandardSet = StandardSetType.CustomStandard;
            return false;
        }

        /// <summary>
        /// Empties the five tree views and the two panels. The set data is not touched, so
        /// UpdateExistingStandardDataSet would skip every list afterwards.
        /// </summary>
        private void ClearDisplayContainer()
        {
            treeView_Lumber.Items.Clear();
            treeView_PineBoard.Items.Clear();
            treeView_Plywood.Items.Clear();
            treeView_Cylinder.Items.Clear();
            treeView_RoundBoard.Items.Clear();
            spanelDiyMaterialList.Children.Clear();
            spanelPolygonList.Children.Clear();
        }


        /// <summary>
        /// Finds the first StandardType with something to show and returns true, leaving that type
        /// in standard_type. The values are visited by casting 0 through N-1, which assumes they
        /// are contiguous from zero. SizePreset is skipped. When nothing qualifies, the result is
        /// false and standard_type holds the last value visited.
        /// </summary>
        private bool CanStandardTypeSelect(ref StandardType standard_type)
        {
            standard_type = StandardType.eStandardTypeLumber;
            int enumLength = Enum.GetNames(typeof(StandardType)).Length;

            for (int i = 0; i < enumLength; i++)
            {
                standard_type = (StandardType)i;
                if (standard_type == StandardType.eStandardTypeSizePreset) continue;

                TreeView treeview = null;
                List<_2xStandard> stdList = null;
                switch (standard_type)
                {
                    case StandardType.eStandardTypeLumber:
                        treeview = treeView_Lumber;
                        stdList = m_StandardManager.ListLumber;
                        break;
                    case StandardType.eStandardTypePineBoard:
                        treeview = treeView_PineBoard;
                        stdList = m_StandardManager.ListPineBoard;
                        break;
                    case StandardType.eStandardTypePlywood:
                        treeview = treeView_Plywood;
                        stdList = m_StandardManager.ListPlywood;
                        break;
                    case StandardType.eStandardTypeCylinder:
                        treeview = treeView_Cylinder;
                        stdList = m_StandardManager.ListCylinder;
                        break;
                    case StandardType.eStandardTypeRoundBoard:
                        treeview = treeView_RoundBoard;
                        stdList = m_StandardManager.ListRoundBoard;
                        break;
                    // A DIY type counts only if a visible item exists in the set's list,
                    // m_DiyMaterialList or m_DiyCustomData. treeview stays null here, so the check
                    // after the switch is skipped.
                    case StandardType.eStandardTypeDiyMaterial:
                        if (spanelDiyMaterialList.Children.Count > 0 || m_StandardManager.ListDiyMaterial.Count > 0 || m_DiyMaterialList.Count > 0 || m_DiyCustomData.Count > 0)
                        {
                            foreach (DiyMaterialInfo item in m_StandardManager.ListDiyMaterial)
                            {
                                if (item.ItemVisibled)
                                {
                                    return true;
                                }
                            }
                            foreach (DiyMaterialInfo item in m_DiyMaterialList)
                            {
                                if (item.ItemVisibled)
                                {
                                    return true;
                                }
                            }
                            foreach (DiyMaterialInfo item in m_DiyCustomData)
                            {
                                if (item.ItemVisibled)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    case StandardType.eStandardTypePolygon:
                        // A polygon type counts only if the current manager's ListOtherObject has
                        // a visible item; a non-empty panel alone is not enough.
                        if (spanelPolygonList.Children.Count > 0 || m_StandardManager.ListOtherObject.Count > 0)
                        {
                            foreach (_2xStandardInportModel item in m_StandardManager.ListOtherObject)
                            {
                                if (item.ItemVisibled)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                }

                // A tree-based type counts if either the displayed tree or the stored list has
                // entries, whatever their visibility.
                if (treeview != null && stdList != null)
                {
                    if (treeview.Items.Count > 0 || stdList.Count > 0)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Rebuilds listAllDiyStandard from DiyMaterialTable and splits listFileData into two lists
        /// with GetDIYMaterialList, using true and then false. The false result becomes
        /// listCustomDiyMaterial. When FileSetID is 100 and the true result is empty, every table
        /// entry is used as the reference and visibility is not recomputed. Otherwise each table
        /// entry's ItemVisibled comes from IsItemVisible against the true result.
        /// </summary>
        private void UpdateDIYStandardInfo(List<DiyMaterialInfo> listFileData, ref List<DiyMaterialInfo> listAllDiyStandard, ref List<DiyMaterialInfo> listCustomDiyMaterial)
        {
            listAllDiyStandard = new List<DiyMaterialInfo>();
            DiyMaterialTable.SetMaterialTable(ref listAllDiyStandard);

            List<DiyMaterialInfo> tempFileData = GetDIYMaterialList(listFileData, true);
            bool hasFileContent = true;
            if (m_StandardManager.FileSetID == 100 && tempFileData.Count == 0)
            {
                foreach (DiyMaterialInfo item in listAllDiyStandard)
                {
                    tempFileData.Add(item);
                    // Cleared inside the loop, so with an empty table the flag stays true; the
                    // visibility loop then has no entries to change.
                    hasFileContent = false;
                }
            }

            listCustomDiyMaterial = GetDIYMaterialList(listFileData, false);
            if (hasFileContent == true)
            {
                foreach (DiyMaterialInfo item in listAllDiyStandard)
                {
                    item.ItemVisibled = IsItemVisible(item, tempFileData);
                }
            }
        }


        /// <summary>
        /// Maps a standard type to its tab's model type. Any value without a case, such as
        /// SizePreset, falls back to Lumber.
        /// </summary>
        private ModelType GetSelectedTabPosition(StandardType standardType)
        {
            switch (standardType)
            {
                case StandardType.eStandardTypeLumber:
                    return ModelType.eModelTypeLumber;

                case StandardType.eStandardTypePineBoard:
                    return ModelType.eModelTypePineBoard;

                case StandardType.eStandardTypePlywood:
                    return ModelType.eModelTypePlyWood;

                case StandardType.eStandardTypeCylinder:
                    return ModelType.eModelTypeCylinder;

                case StandardType.eStandardTypeRoundBoard:
                    return ModelType.eModelTypeRoundBoard;

                case StandardType.eStandardTypeDiyMaterial:
                    return ModelType.eModelTypeDiyMaterial;

                case StandardType.eStandardTypePolygon:
                    return ModelType.eModelTypePolygon;
            }

            return ModelType.eModelTypeLumber;
        }


        /// <summary>
        /// Returns null for a standard type without a case, so callers must check the result.
        /// </summary>
        private RadioButton GetModelActiveButtonFromStandard(StandardType standardTypeToSelcet)
        {
            switch (standardTypeToSelcet)
            {
                case StandardType.eStandardTypeLumber:
                    return ToggleButtonLumber;

                case StandardType.eStandardTypePineBoard:
                    return ToggleButtonPineBoard;

                case StandardType.eStandardTypePlywood:
                    return ToggleButtonPlywood;

                case StandardType.eStandardTypeCylinder:
                    return ToggleButtonCylinder;

                case StandardType.eStandardTypeRoundBoard:
                    return ToggleButtonRoundBoard;

                case StandardType.eStandardTypeDiyMaterial:
                    return ToggleButtonDiyMaterial;

                case StandardType.eStandardTypePolygon:
                    return ToggleButtonPolygon;
            }
            return null;
        }


        /// <summary>
        /// Resolves the target set by ID through m_StandardSetInfo rather than using the combo item
        /// directly. With no selection the ID is 100. Model types other than the five listed add
        /// nothing, but the type buttons are still refreshed.
        /// </summary>
        private void AddDataSet_Standard(_2xStandard standardInfo)
        {
            int selectedSetID = GetComboboxSelectedItemSetID();
            _2xStandardSetData selectedDataSet = m_StandardSetInfo.GetStandardSetFromSetID(selectedSetID);

            switch (standardInfo.Type)
            {
                case ModelType.eModelTypeLumber:
                    selectedDataSet.StandardSetDataManager.ListLumber.Add(new _2xStandard(standardInfo));
                    break;
                case ModelType.eModelTypePineBoard:
                    selectedDataSet.StandardSetDataManager.ListPineBoard.Add(new _2xStandard(standardInfo));
                    break;
                case ModelType.eModelTypePlyWood:
                    selectedDataSet.StandardSetDataManager.ListPlywood.Add(new _2xStandard(standardInfo));
                    break;
                case ModelType.eModelTypeCylinder:
                    selectedDataSet.StandardSetDataManager.ListCylinder.Add(new _2xStandard(standardInfo));
                    break;
                case ModelType.eModelTypeRoundBoard:
                    selectedDataSet.StandardSetDataManager.ListRoundBoard.Add(new _2xStandard(standardInfo));
                    break;
            }
            VisibleCollapsedTypeButtons();
        }

        private void AddDataSet_DIY(DiyMaterialInfo diyMateraialIormation)
        {
            int selectedSetID = GetComboboxSelectedItemSetID();
            _2xStandardSetData selectedDataSet = m_StandardSetInfo.GetStandardSetFromSetID(selectedSetID);
            // The list receives a new DiyMaterialInfo built from the argument rather than the
            // argument itself.
            selectedDataSet.StandardSetDataManager.ListDiyMaterial.Add(new DiyMaterialInfo(diyMateraialIormation));
            VisibleCollapsedTypeButtons();
        }

        private void AddDataSet_PartsModel(_2xStandardInportModel importsPartsStandard)
        {
            int selectedSetID = GetComboboxSelectedItemSetID();
            _2xStandardSetData selectedDataSet = m_StandardSetInfo.GetStandardSetFromSetID(selectedSetID);
            // Same lookup as the other AddDataSet methods, appending a new _2xStandardInportModel
            // built from the imported part.
            selectedDataSet.StandardSetDataManager.ListOtherObject.Add(new _2xStandardInportModel(importsPartsStandard));
            VisibleCollapsedTypeButtons();
        }

        //
        // Set import process
        //
        private void MergeImportedStandardModels(_2xStandardManager standardImportManager, ref _2xStandardSetData selectedDataSet)
        {

            // The loop covers StandardType values 0 to 4 and relies on them being the five board
            // and cylinder types named in the switch. Any other value leaves standardList null and
            // is skipped. Imported entries are appended to the existing lists, never replacing
            // them.
            for (int i = 0; i < 5; i++)
            {
                List<_2xStandard> standardList = null;
                StandardType stdType = (StandardType)i;

                switch (stdType)
                {
                    case StandardType.eStandardTypeLumber:
                        standardList = standardImportManager.ListLumber;
                        break;
                    case StandardType.eStandardTypePineBoard:
                        standardList = standardImportManager.ListPineBoard;
                        break;
                    case StandardType.eStandardTypePlywood:
                        standardList = standardImportManager.ListPlywood;
                        break;
                    case StandardType.eStandardTypeCylinder:
                        standardList = standardImportManager.ListCylinder;
                        break;
                    case StandardType.eStandardTypeRoundBoard:
                        standardList = standardImportManager.ListRoundBoard;
                        break;
                }

                if (standardList != null && standardList.Count > 0)
                {
                    switch (stdType)
                    {
                        case StandardType.eStandardTypeLumber:
                            selectedDataSet.StandardSetDataManager.ListLumber.AddRange(standardList);
                            break;
                        case StandardType.eStandardTypePineBoard:
                            selectedDataSet.StandardSetDataManager.ListPineBoard.AddRange(standardList);
                            break;
                        case StandardType.eStandardTypePlywood:
                            selectedDataSet.StandardSetDataManager.ListPlywood.AddRange(standardList);
                            break;
                        case StandardType.eStandardTypeCylinder:
                            selectedDataSet.StandardSetDataManager.ListCylinder.AddRange(standardList);
                            break;
                        case StandardType.eStandardTypeRoundBoard:
                            selectedDataSet.StandardSetDataManager.ListRoundBoard.AddRange(standardList);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Splits imported parts by mesh data. Parts with vertices are custom parts and are
        /// appended as new entries. Parts without vertices are presets that only pass their
        /// visibility to a matching preset already in the set, and an unmatched imported preset is
        /// dropped.
        /// </summary>
        private void MergeImportedPartsModels(_2xStandardManager standardImportManager, ref _2xStandardSetData selectedDataSet)
        {
            if (standardImportManager.ListOtherObject != null && standardImportManager.ListOtherObject.Count > 0)
            {
                List<_2xStandardInportModel> importedCustomParts = standardImportManager.ListOtherObject.Where(x => x.MeshVertex != null && x.MeshVertex.Length > 0).ToList();
                List<_2xStandardInportModel> importedPresetParts = standardImportManager.ListOtherObject.Where(x => x.MeshVertex == null || x.MeshVertex.Length == 0).ToList();
                //
                // add Imported CSV part item
                //
                if (importedCustomParts != null && importedCustomParts.Count > 0)
                {
                    foreach (_2xStandardInportModel item in importedCustomParts)
                    {
                        selectedDataSet.StandardSetDataManager.ListOtherObject.Add(new _2xStandardInportModel(item));
                    }
                }

                //
                // update preset part visibility
                //
                if (importedPresetParts != null && importedPresetParts.Count > 0)
                {
                    // Records every destination index already examined, whether or not it matched.
                    // Later imported presets only compare against indexes not yet recorded.
                    List<int> checkedDestIndexList = new List<int>();
                    foreach (_2xStandardInportModel importedParts in importedPresetParts)
                    {
                        _2xStandardInportModel destParts = null;
                        for (int i = 0; i < selectedDataSet.StandardSetDataManager.ListOtherObject.Count; i++)
                        {

                            if (!checkedDestIndexList.Contains(i))
                            {
                                checkedDestIndexList.Add(i);
                                destParts = selectedDataSet.StandardSetDataManager.ListOtherObject[i];
                                if (((destParts.MeshVertex == null || destParts.MeshVertex.Length == 0)) && IsEqualPresetParts(importedParts, destParts))
                                {
                                    destParts.ItemVisibled = importedParts.ItemVisibled;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }


        private void MergeImportedDiyModels(_2xStandardManager standardImportManager, ref _2xStandardSetData selectedDataSet)
        {
            if (standardImportManager.ListDiyMaterial != null && standardImportManager.ListDiyMaterial.Count > 0)
            {
                foreach (DiyMaterialInfo importedDiy in standardImportManager.ListDiyMaterial)
                {
                    // Custom DIY materials are appended as new entries. Preset materials update
                    // the visibility of the matching entry that already exists.
                    bool isPresetMaterial = IsPresetDiyMaterial(importedDiy);
                    // Tracks whether an existing preset entry was updated, which decides whether
                    // the import is appended below.
                    bool isDiyFound = false;

                    if (isPresetMaterial == false)
                    {
                        selectedDataSet.StandardSetDataManager.ListDiyMaterial.Add(new DiyMaterialInfo(importedDiy));
                    }
                    else
                    {
                        // Only preset entries in the set are compared; the first equal one takes
                        // the imported visibility.
                        foreach (DiyMaterialInfo info in selectedDataSet.StandardSetDataManager.ListDiyMaterial)
                        {
                            if (IsPresetDiyMaterial(info))
                            {
                                if (IsEqualPresetDiyMaterial(importedDiy, info))
                                {
                                    info.ItemVisibled = importedDiy.ItemVisibled;
                                    isDiyFound = true;
                                    break;
                                }
                            }
                        }

                        // When no preset matches, the imported preset material is added as a new
                        // entry with its own visibility.
                        if (isDiyFound == false)
                        {
                            selectedDataSet.StandardSetDataManager.ListDiyMaterial.Add(new DiyMaterialInfo(importedDiy));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the CSV dialog's ImportType. A new import builds a separate set, registers it,
        /// inserts and selects it in the combo, and loads it into the view. An adding import merges
        /// the standard and DIY entries into the selected set, saves it and reloads the view. Any
        /// other import type returns false. DoEvents lets the wait cursor appear before the work
        /// starts.
        /// </summary>
        private bool IsSetImportProocessSuccess_CSV(ref _2xStandardSetData newImportedStandardSet, ref _2xStandardSetData selectedDataSet)
        {
            bool isImportSucess = false;
            eImportType importType = m_ImportCsvDialog.ImportType;


            this.Cursor = Cursors.Wait;
            _2xUtility.DoEvents();

            // New import
            if (importType == eImportType.NewImport)
            {
                // newImportedStandardSet must already carry its ID, since IsNewImportSuccess_CSV
                // derives the file path from it.
                isImportSucess = IsNewImportSuccess_CSV(ref newImportedStandardSet);
                if (isImportSucess)
                {
                    m_StandardSetInfo.AddStandardSet(newImportedStandardSet);
                    int indexToInsert = GetStandardSetComboBoxInsertIndex();

                    ComboBoxStandardSet.Items.Insert(indexToInsert, newImportedStandardSet);
                    ComboBoxStandardSet.SelectedIndex = indexToInsert;
                    m_Settings.SelectedStandardSetID = newImportedStandardSet.StandardSetID;

                    // Set by hand because assigning SelectedIndex in code does not raise
                    // DropDownClosed.
                    m_CurrentSelectedSet = ComboBoxStandardSet.SelectedIndex;
                    isImportSucess = UpdateTreeViewWithSetData(newImportedStandardSet);
                }
            }
            else if (importType == eImportType.AddingImport)
            {
                _2xStandardManager standardImportManager = m_ImportCsvDialog.StandardManager;
                // Part models are not merged on this path; only the board, cylinder and DIY lists
                // of the selected set change.
                MergeImportedStandardModels(standardImportManager, ref selectedDataSet);
                MergeImportedDiyModels(standardImportManager, ref selectedDataSet);
                SaveMergedSetData(selectedDataSet);
                // The set is already loaded, so this only swaps m_StandardManager and rebuilds the
                // display with the merged lists.
                isImportSucess = UpdateTreeViewWithSetData(selectedDataSet);
            }
            this.Cursor = null;
            return isImportSucess;
        }

        private bool IsNewImportSuccess_CSV(ref _2xStandardSetData newStdSet)
        {
            // The set gets a CloneCopy of the dialog's manager rather than the dialog's own
            // instance. The name comes from the CSV file name without its extension.
            newStdSet.StandardSetDataManager = m_ImportCsvDialog.StandardManager.CloneCopy();
            newStdSet.StandardSetName = Path.GetFileNameWithoutExtension(m_ImportCsvDialog.LoadFilePath);
            newStdSet.StandardSetFilePath = _2xStandardSetManager.GetCustomDataSetFilePathFromSetID(newStdSet.StandardSetID);

            // A failed save (non-empty result) keeps the set marked as edited and sets
            // m_StandardEdited so a later save is attempted; the method still returns true either
            // way.
            if (!String.IsNullOrEmpty(newStdSet.SaveSetData()))
            {
                newStdSet.IsEdited = true;
                m_StandardEdited = true;
            }
            else
            {
                // After a successful save, the set is read back from its new file; the error
                // string LoadSetData returns is not checked here.
                newStdSet.LoadSetData();
                newStdSet.IsEdited = false;
            }
            // Set on both paths so UpdateTreeViewWithSetData does not load the set again.
            newStdSet.IsLoaded = true;

            return true;
        }
    }
}
