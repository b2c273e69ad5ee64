/*
 * Handles the layer list and the property bar of the main window. Layer edits (delete, move up or
 * down, rename, Ctrl-click to select a layer's models) change `listBoxLayer` and then call
 * `ResetComboBoxLayer`, so the layer combo box always reflects the list's order and lock state.
 * Most property handlers follow one pattern: return early when there is no selection or no combo
 * index, copy the control's value into every selected model of a matching type, and set an undo
 * flag only when some value actually changed. A `finally` block then pushes undo if the flag is
 * set and always re-renders. `m_SceneModels`, `m_SelectedModels` and the list box items are the
 * shared state these methods read and change.
 */
using System;
using System.Collections.Generic;
using System.Collections;    // ArrayList
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;   //MemoryStrem
using System.Xml.Serialization;
using System.Windows.Interop;       // HwndSource
using System.Runtime.InteropServices;   // DllImport
using System.Windows.Media.Media3D; // Media3D
using System.Windows.Media;         // ScreenshotTest
using System.Windows.Media.Imaging; // ScreenshotTest
using System.Diagnostics; // Process


using MaterialDesignThemes.Wpf;
using caDiy3D;
using System.Windows.Threading;
using System.Management;
using System.Windows.Input;
using System.Runtime.ExceptionServices;

namespace caDiy3D
{   
    // MainWindow class
    public partial class MainWindow
    {
        /// <summary>
        /// Deletes the selected layer and every scene model whose `Layer` equals its `LayerID`,
        /// after the user confirms. It then resets undo history, drops the layer's printing camera
        /// entry, rebuilds the layer combo and selects a neighbouring layer. When no layer is
        /// selected, only the reselection steps at the end run.
        /// </summary>
        private void buttonDeleteLayer_Click(object sender, RoutedEventArgs e)
        {
            // get selected LayerListItem
            LayerListItem lItem = listBoxLayer.SelectedItem as LayerListItem;
            // Read before anything is removed, because this index is used afterwards to choose
            // which neighbour to select.
            int selectedIndex = listBoxLayer.SelectedIndex;
            // Counts the models on this layer, which decides which confirmation text is shown.
            int nModelNum = 0;

            if (lItem != null)
            {
                // check to make sure parts exist in folder
                foreach (_2xObject mod in m_SceneModels)
                {
                    // Models are matched to a layer by ID, not by the list item, so this count
                    // stays right after the layer is renamed or moved.
                    if (mod.Layer == lItem.LayerID) nModelNum++;
                }

                if (nModelNum != 0)
                {
                    // The message is filled with the layer text and the model count, e.g. a layer
                    // holding 3 models gets 3 in the text.
                    string s1 = string.Format(caDiy3D.Properties.Resources.mainmsgFldrDelete, lItem.LayerText, nModelNum);
                    if (CustomMessageBox.Show(this, (s1),
                        caDiy3D.Properties.Resources.mainmsgTtlfldrDelete, MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                    {
                        // Cancelling here leaves both the scene and the layer list unchanged,
                        // because nothing has been removed yet.
                        return;
                    }

                    // remove parts in folder
                    for (int iCnt = m_SceneModels.Count-1; iCnt>=0; iCnt--)
                    {
                        // The loop runs from the last index down, so removing an element never
                        // shifts an element that has not been visited yet.
                        _2xObject mod = m_SceneModels[iCnt];
                        if (mod.Layer == lItem.LayerID)
                        {
                            m_SceneModels.Remove(mod);
                        }
                        else
                        {
                            // Models that stay are deselected, because the selection list is
                            // cleared just below.
                            mod.Selected = false;
                        }
                    }
                    // Clearing the selection keeps it from holding models that were just taken out
                    // of the scene.
                    m_SelectedModels.Clear(); 
                    // The selection change is reported before rendering so the screen shows the
                    // empty selection.
                    SelectModelsChanged(true);
                    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                }
                else
                {
                    // An empty layer gets a shorter confirmation that names only the layer.
                    string s1 = string.Format(caDiy3D.Properties.Resources.mainmsgFldrDeleteSngObj, lItem.LayerText);
                    if (CustomMessageBox.Show(this, (s1),
                        caDiy3D.Properties.Resources.mainmsgTtlfldrDelete, MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                    {
                        return;
                    }
                }

                // The undo history is restarted from the state after deletion, and all four
                // undo/redo controls are disabled, so the deletion and anything before it cannot
                // be undone.
                m_UndoManag.Clear();
                UndoPushExecute(true);
                tbButtonUndo.IsEnabled = false;
                MenuEditUndo.IsEnabled = false;
                tbButtonRedo.IsEnabled = false;
                MenuEditRedo.IsEnabled = false;

                // delete item in Layer ListItems
                if (lItem.Camera != null) {
                    // The printing camera dictionary is keyed by the layer's text, not its ID, so
                    // the entry is found by `LayerText`.
                    if (m_DicCameraInfoNormalPrinting.ContainsKey(lItem.LayerText)) m_DicCameraInfoNormalPrinting.Remove(lItem.LayerText);
                }
                // The list item is removed after its models, so the count and removal above still
                // see the layer.
                listBoxLayer.Items.Remove(lItem);

                // Auto-play availability depends on the layer list, so it is recomputed after the
                // removal.
                bool lIsAutoPlayButtonEnabled = isAutoPlayButtonEnabled();
                setAutoPlayButton(lIsAutoPlayButtonEnabled);

                // rebuild ComboBox layer
                ResetComboBoxLayer();

                // The delete sound plays only when a layer was actually removed.
                m_SoundManager.Play(SoundType.SoundTypeDelete);

                // `DrawingEdited` runs only when a layer was actually removed.
                DrawingEdited();
            }

            // select Layer ListItem selected before delete
            if (selectedIndex > 0)
            {
                // Selects the item that was above the deleted one, e.g. deleting index 3 selects
                // index 2. Deleting index 0, or running with no selection (index -1), falls to
                // index 0.
                listBoxLayer.SelectedIndex = selectedIndex - 1;
            }
            else
            {
                listBoxLayer.SelectedIndex = 0;
            }
            // Scrolls the list so the newly selected item is visible.
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

            // Function restrictions are re-evaluated for the current drawing mode after the layer
            // list changed.
            FolderFunctionRestriction(getSelectedDrawingMode());
        }

        // button UP Layer clicked
        private void buttonUpLayer_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 cannot move higher, and -1 means nothing is selected.
            if (listBoxLayer.SelectedIndex <= 0) return;

            // Removing the selected item changes `SelectedIndex`, so the original index is saved
            // first.
            int iSelectedIndex = listBoxLayer.SelectedIndex;

            // get item to move
            LayerListItem mItem = listBoxLayer.SelectedItem as LayerListItem;

            // move item in Layer ListItems
            listBoxLayer.Items.Remove(mItem);
            // Puts the item one slot higher, e.g. from index 2 to index 1.
            listBoxLayer.Items.Insert(iSelectedIndex - 1, mItem);

            // select item
            listBoxLayer.SelectedIndex = iSelectedIndex - 1;
            // Selecting and scrolling to the moved item keeps it highlighted and visible.
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

            // rebuild ComboBox layer
            ResetComboBoxLayer();

            // A reorder marks the drawing edited but does not push an undo state.
            DrawingEdited();
        }

        // button DOWN Layer clicked
        private void buttonDownLayer_Click(object sender, RoutedEventArgs e)
        {
            // Nothing selected; there is no item to move.
            if (listBoxLayer.SelectedIndex < 0) return;
            // The last item cannot move lower.
            if (listBoxLayer.SelectedIndex == listBoxLayer.Items.Count - 1) return;


            // Saved before `Remove` because removal changes the selection.
            int iSelectedIndex = listBoxLayer.SelectedIndex;

            // get item to move
            LayerListItem mItem = listBoxLayer.SelectedItem as LayerListItem;

            // move item in Layer ListItems
            listBoxLayer.Items.Remove(mItem);
            // After removal, the old next item has shifted into `iSelectedIndex`, so inserting at
            // +1 places the moved item after it, e.g. A,B,C with A moved: B,C then B,A,C.
            listBoxLayer.Items.Insert(iSelectedIndex + 1, mItem);

            // select item
            listBoxLayer.SelectedIndex = iSelectedIndex + 1;
            // Selects and shows the item at its new position.
            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

            // rebuild ComboBox layer
            ResetComboBoxLayer();

            // As with moving up, the change is marked edited with no undo push.
            DrawingEdited();
        }

        // get current layer
        private int NowLayerID()
        {
            // Returns the selected layer's ID, or the first layer's ID when nothing is selected.
            // The list must hold at least one layer, since `Items[0]` is read in that case.
            LayerListItem sItem = listBoxLayer.SelectedItem as LayerListItem;
            // Fallback to the first layer when no item is selected.
            if (sItem == null)  sItem = listBoxLayer.Items[0] as LayerListItem;
            return sItem.LayerID;
        }
        /// <summary>
        /// Same fallback as `NowLayerID`, returning the layer's display text instead of its ID.
        /// </summary>
        private string NowLayerName()
        {
            LayerListItem sItem = listBoxLayer.SelectedItem as LayerListItem;
            // With no selection, the name of the first layer is returned.
            if (sItem == null)  sItem = listBoxLayer.Items[0] as LayerListItem;
            return sItem.LayerText;
        }

        // reset ComboBoxLayer
        private void ResetComboBoxLayer()
        {
            // bkup tag of selected ComboBoxItem
            ComboBoxItem cbI = (ComboBoxItem)comboBoxLayer.SelectedItem;

            // Clearing the items drops the selection, so the combo's handler sees index -1 and
            // returns without touching models.
            comboBoxLayer.Items.Clear();
            // Items are rebuilt in list box order, so the combo follows any reorder.
            foreach (Object obj in listBoxLayer.Items)
            {
                LayerListItem item = obj as LayerListItem;
                // Locked layers are left out, so they can never be chosen as the target layer for
                // selected models.
                if (item != null && item.IsLocked == false)
                {
                    // rebuild item
                    ComboBoxItem cItem = new ComboBoxItem();
                    cItem.Content = item.LayerText;
                    // `Tag` holds the `LayerID` as an int; the selection handler and the restore
                    // below cast it back with `(int)`.
                    cItem.Tag = item.LayerID;
                    // Each unlocked layer becomes one combo item.
                    comboBoxLayer.Items.Add(cItem);

                    // selected restore
                    if (cbI != null)
                        if ((int)cItem.Tag == (int)cbI.Tag) comboBoxLayer.SelectedItem = cItem;
                }
            }
        }

        // double clicked Layer
        private void listItem_LayerDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the rename dialog for a double-clicked layer and applies the new name only
            // when the dialog returns true.
            LayerListItem item = sender as LayerListItem;
            if (item == null) return;

            // The dialog gets the current name, the whole item collection and the edited item, and
            // `Initialize` is called after these are set and before `ShowDialog`.
            LayerListItemNameEditDialog dialog = new LayerListItemNameEditDialog();
            dialog.Owner = this;
            dialog.LayerName = item.LayerText;
            dialog.ListBoxLayerItems = listBoxLayer.Items;
            dialog.SelectedLayerListItem = item;
            dialog.Initialize();
            // `ShowDialog` returns a nullable bool; only an explicit true counts as confirmation.
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                // Only the item's text changes; its `LayerID` stays the same, so models keep their
                // layer.
                item.LayerText = dialog.LayerName;
                listBoxLayer.SelectedItem = item;
                listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

                // rebuild ComboBox layer
                ResetComboBoxLayer();

                DrawingEdited();

                // Reflect camera information
                if (item.Camera != null) { 
                    // Layers that carry a camera pass the renamed item on so the printing camera
                    // information follows the new name.
                    setPrintingCamearaInformation(item);
                }
            }
        }

        // clicked Layer
        private void listItem_LayerClick(object sender, MouseButtonEventArgs e)
        {
            // Ctrl-click layer selection works only in figure mode and not while the material
            // toolbar is shown.
            if (m_Navigation.IsFigureMode == false) return;

            // Ctrl-click selection does nothing while the material toolbar is visible.
            if (ToolBarMaterial.IsVisible == true) return;

            LayerListItem item = sender as LayerListItem;
            // `ModifierKeys` from Windows Forms reads the live keyboard state, so the Ctrl test
            // does not depend on the mouse event's arguments.
            if (item != null && ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control))
            {
                // `iCheck` counts models on the layer, including ones already selected; it stays 0
                // when the layer is hidden or locked.
                int iCheck = 0;
                // Models of a visible, unlocked layer are added to the selection.
                if (item.IsLayerVisible == true && item.IsLocked == false)
                {
                    foreach (_2xObject model in m_SceneModels)
                    {
                        if (model.Layer == item.LayerID)
                        {
                            // Each model on the layer is marked selected but added to
                            // `m_SelectedModels` only once, checked by reference.
                            bool iSame = false;
                            model.Selected = true;
                            foreach (_2xObject mod in m_SelectedModels)
                            {
                                if (model == mod) iSame = true;
                            }
                            // Only models not already in the list are added, so repeated
                            // Ctrl-clicks do not duplicate entries.
                            if (iSame == false) m_SelectedModels.Add(model);
                            // Counted whether or not the model was already selected.
                            iCheck++;
                        }
                    }
                }

                // The hidden test comes before the empty test because `iCheck` is also 0 for
                // hidden layers; this order shows the more specific message.
                if (item.IsLayerVisible == false)
                {
                    // Shows a notice for a hidden layer; models selected earlier are kept.
                    CustomMessageBox.Show(this, (caDiy3D.Properties.Resources.mainWindowListItemLayerClick_01),
                                                 caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // A locked layer is reported with its own message; its models were not added.
                if (item.IsLocked == true)
                {
                    // Shows the locked-layer notice.
                    CustomMessageBox.Show(this, (caDiy3D.Properties.Resources.mainmsgFldrLockState),
                                                 caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // A visible, unlocked layer with no models gets its own notice.
                if (iCheck == 0)
                {
                    // Shows the empty-layer notice.
                    CustomMessageBox.Show(this, (caDiy3D.Properties.Resources.mainmsgFldrEmptyState),
                                                 caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // The dummy model and size fields are refreshed from the enlarged selection before
                // rendering.
                SetDummyModel();

                // The selection change is reported before the scene is rendered.
                SelectModelsChanged(true);
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

                // The selection is pushed as an undo state only after models were added.
                UndoPushExecute(false);
            }
        }

        // upped Layer
        private void listItem_LayerClickUp(object sender, MouseButtonEventArgs e)
        {
            // On mouse-up with Ctrl held, the clicked layer becomes selected if the list box has
            // no `LayerListItem` selected.
            LayerListItem item = sender as LayerListItem;
            // The same live Ctrl test as the click handler.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
            {
                // An existing layer selection is kept; this only fills in a missing one.
                if ((listBoxLayer.SelectedItem is LayerListItem) == false)
                {
                    // The clicked item becomes the list's selection.
                    listBoxLayer.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Returns false after a warning and a redraw when the current layer (as given by
        /// `NowLayerID`) is locked. Returns true, after clearing `m_ScreenText`, when objects may
        /// be added.
        /// </summary>
        private bool CheckObjectAddLayerLocked()
        {
            // Check that the selected layer is not locked
            if (CheckLockedLayer(NowLayerID()))
            {
                // Warns that the current layer is locked.
                CustomMessageBox.Show(this, (caDiy3D.Properties.Resources.mainWSmsgLock),
                                                 caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Hand);

                // Force redrawing without adding objects
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                // False means the current layer is locked and nothing may be added.
                return false;
            }
            // The screen text is cleared only on the success path.
            m_ScreenText = "";

            // True means the current layer is unlocked.
            return true;
        }

        // selected ComboBox LineType1
        private void comboLineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Applies the first line pattern to selected dimensions and protractors, and to
            // comments through their single `LinePattern`.
            bool bUndoPushFlag = false;

            // The early returns come before the `try`, so in these cases the scene is not
            // re-rendered.
            if (m_SelectedModels == null) return;
            // Index -1 occurs while the combo has no selection.
            if (comboLineType.SelectedIndex < 0) return;

            // The `finally` block below re-renders even if a model update throws.
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // The three casts are tested separately, so a model matching more than one
                    // type gets each property set.
                    _2xComment comment = model as _2xComment;
                    _2xDimension dim = model as _2xDimension;
                    _2xProtractor pr = model as _2xProtractor;
                    if (dim != null)
                    {
                        // Change only if value changes
                        if (dim.LinePattern1 != comboLineType.SelectedIndex)
                        {
                            // Dimension first pattern takes the combo's index.
                            dim.LinePattern1 = comboLineType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                    // Protractors get the same first pattern.
                    if (pr != null)
                    {
                        // Change only if value changes
                        if (pr.LinePattern1 != comboLineType.SelectedIndex)
                        {
                            // Protractor first pattern takes the combo's index.
                            pr.LinePattern1 = comboLineType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                    // Comments have a single pattern property.
                    if (comment != null)
                    {
                        // Change only if value changes
                        if (comment.LinePattern != comboLineType.SelectedIndex)
                        {
                            // Comment pattern takes the combo's index.
                            comment.LinePattern = comboLineType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Re-selecting the current value leaves the flag false, so no empty undo step is
                // recorded.
                if (bUndoPushFlag)
                {
                    // Undo is pushed before rendering.
                    UndoPushExecute(false);
                }

                // Rendering always runs, whether or not anything changed.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select ComboBox LineType2
        private void comboLineType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The second line pattern exists only on dimensions and protractors; selected comments
            // are ignored.
            bool bUndoPushFlag = false;

            // Same early exits as the first pattern handler; no render happens here.
            if (m_SelectedModels == null) return;
            // Index -1 means no pattern is chosen.
            if (comboLineType2.SelectedIndex < 0) return;

            try
            {
                // Each selected model is tested for both types.
                foreach (_2xObject model in m_SelectedModels)
                {
                    _2xDimension dim = model as _2xDimension;
                    _2xProtractor pr = model as _2xProtractor;
                    if (dim != null)
                    {
                        // Change only if value changes
                        if (dim.LinePattern2 != comboLineType2.SelectedIndex)
                        {
                            // Dimension second pattern.
                            dim.LinePattern2 = comboLineType2.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                    // Protractors also have a second pattern.
                    if (pr != null)
                    {
                        // Change only if value changes
                        if (pr.LinePattern2 != comboLineType2.SelectedIndex)
                        {
                            // Protractor second pattern.
                            pr.LinePattern2 = comboLineType2.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only when a value changed.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select ComboBox LineWidth
        private void comboLineWidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Line width is derived from the combo index as (index + 1) * 0.5, e.g. index 0 gives
            // 0.5 and index 3 gives 2.0.
            bool bUndoPushFlag = false;

            // Early exits skip the render.
            if (m_SelectedModels == null) return;
            // No width is chosen.
            if (comboLineWidth.SelectedIndex < 0) return;

            // The `finally` block re-renders even if an update throws.
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Dimensions, protractors and comments all take the same width.
                    _2xDimension dim = model as _2xDimension;
                    _2xProtractor pr = model as _2xProtractor;
                    _2xComment comment = model as _2xComment;
                    if (dim != null)
                    {
                        // Change only if value changes
                        if (dim.LineWidth != (comboLineWidth.SelectedIndex + 1) * 0.5f)
                        {
                            // Both the comparison and the assignment use the same expression, so
                            // the exact float equality test is reliable.
                            dim.LineWidth = (comboLineWidth.SelectedIndex + 1) * 0.5f;
                            bUndoPushFlag = true;
                        }
                    }
                    // Protractor width.
                    if (pr != null)
                    {
                        // Change only if value changes
                        if (pr.LineWidth != (comboLineWidth.SelectedIndex + 1) * 0.5f)
                        {
                            // Protractor width uses the same formula.
                            pr.LineWidth = (comboLineWidth.SelectedIndex + 1) * 0.5f;
                            bUndoPushFlag = true;
                        }
                    }
                    // Comment width.
                    if (comment != null)
                    {
                        // Change only if value changes
                        if (comment.LineWidth != (comboLineWidth.SelectedIndex + 1) * 0.5f)
                        {
                            // Comment width uses the same formula.
                            comment.LineWidth = (comboLineWidth.SelectedIndex + 1) * 0.5f;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed when any width changed.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select ComboBox LineEnd
        private void comboLineEndType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo index is cast directly to `ArrowType`, so the combo's order must match
            // that enum.
            bool bUndoPushFlag = false;

            // Early exits skip the render.
            if (m_SelectedModels == null) return;
            // No end type is chosen.
            if (comboLineEndType.SelectedIndex < 0) return;

            // The `finally` block re-renders even if an update throws.
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    _2xDimension dim = model as _2xDimension;
                    _2xProtractor pr = model as _2xProtractor;
                    _2xComment comment = model as _2xComment;
                    if (dim != null)
                    {
                        // Change only if value changes
                        if ((int)dim.LineEndType != comboLineEndType.SelectedIndex)
                        {
                            // Dimensions accept any end type.
                            dim.LineEndType = (ArrowType)comboLineEndType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                    if (pr != null)
                    {
                        // Change only if value changes
                        if ((int)pr.LineEndType != comboLineEndType.SelectedIndex)
                        {
                            // Protractors accept any end type.
                            pr.LineEndType = (ArrowType)comboLineEndType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                    // Comments take only some end types.
                    if (comment != null)
                    {
                        // Change only if value changes
                        if ((int)comment.LineEndType != comboLineEndType.SelectedIndex)
                        {
                            // Comments accept only indexes 0 and 1. With index 2, selected
                            // dimensions and protractors change while comments keep their end type
                            // and set no undo flag.
                            if (comboLineEndType.SelectedIndex <= 1)
                            {
                                // Comment end type is set only in that range.
                                comment.LineEndType = (ArrowType)comboLineEndType.SelectedIndex;
                                bUndoPushFlag = true;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only when something changed.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select ComboBoxLayer
        private void comboBoxLayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Moves the selected models to the layer whose ID is in the chosen combo item's `Tag`.
            // It also moves related unselected models that share a set ID or a group, and drops
            // the selection if the target layer is hidden.
            bool bUndoPushFlag = false;

            // Early exits come before the `try`, so nothing is rendered in these cases.
            if (m_SelectedModels == null) return;
            // Index -1 comes from `ResetComboBoxLayer` clearing the items.
            if (comboBoxLayer.SelectedIndex < 0) return;

            try
            {
                // get selected ComboBoxItem
                ComboBoxItem comboItem = comboBoxLayer.SelectedItem as ComboBoxItem;
                // Handle each SameSetID only once
                HashSet<int> sameIDHash = new HashSet<int>();


                // Apply to all parts in selected parts
                foreach (_2xObject model in m_SelectedModels)
                {
                    // The flag is set when any model actually moves, but `Layer` is assigned
                    // either way.
                    if (model.Layer != (int)comboItem.Tag) bUndoPushFlag = true;
                    // Each selected model takes the target layer.
                    model.Layer = (int)comboItem.Tag;

                    // SameID model in a hierarchical structure is also changed
                    if (model.SameSetID > 0)
                    {
                        // The set accumulates across selected models, so each later pass also
                        // re-matches IDs added earlier.
                        sameIDHash.Add(model.SameSetID);

                        // Every scene model is scanned for members of the collected sets.
                        foreach (var sameIDmodel in m_SceneModels)
                        {
                            // Selected models are skipped because the outer loop moves them
                            // itself.
                            if (m_SelectedModels.Contains(sameIDmodel) == false)
                            {
                                // Only models in one of the collected sets are moved.
                                if (sameIDHash.Contains(sameIDmodel.SameSetID))
                                {
                                    // A model is not moved again by its own pass.
                                    if (sameIDmodel.UniqueID != model.UniqueID)
                                    {
                                        // The matched model takes the target layer.
                                        sameIDmodel.Layer = (int)comboItem.Tag;

                                        // Group-assigned model in a hierarchical structure
                                        if (sameIDmodel.GroupID > 0)
                                        {
                                            // A matched model with a `GroupID` above 0 pulls every
                                            // scene model of that group onto the same layer,
                                            // selected or not.
                                            m_SceneModels.ForEach(d =>
                                            {
                                                if (d.GroupID == sameIDmodel.GroupID)
                                                    d.Layer  = (int)comboItem.Tag;
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Deselect if moved to invisible layer
                LayerListItem item = null;
                // Looks up the target layer's list item by ID to check its visibility.
                foreach (Object obj in listBoxLayer.Items)
                {
                    // Non-layer items are skipped.
                    LayerListItem item2 = obj as LayerListItem;
                    // The first layer with the target ID is used.
                    if (item2 != null && item2.LayerID == (int)comboItem.Tag)
                    {
                        // The target layer is found.
                        item = item2;
                        break;
                    }
                }
                // Models moved onto a hidden layer are deselected.
                if (item != null && item.IsLayerVisible == false) {
                    // The selection is cleared when the layer is hidden.
                    m_SelectedModels.Clear();
                    // The cleared selection is reported.
                    SelectModelsChanged(true);
                }
            }
            finally
            {
                // Unlike the other handlers, this one renders before pushing undo.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

                // The undo flag is set when any model's layer differed from the target.
                if (bUndoPushFlag)
                {
                    // Undo is pushed after the render.
                    UndoPushExecute(false);
                }
            }
        }

        // keyDown TextBox PartsName
        private void textboxPartsName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the text box to each selected model's linked cut-parts text; other
            // keys do nothing.
            if (e.Key == Key.Return)
            {
                // if parts list, update parts name
                if (m_SelectedModels != null)
                {
                    // `Count()` is the LINQ extension; an empty selection skips the render and the
                    // undo push.
                    if (m_SelectedModels.Count() > 0)
                    {
                        // Each selected model is updated in turn.
                        foreach (_2xObject model in m_SelectedModels)
                        {
                            // With an enabled, non-empty box, only models whose `ModelType` sorts
                            // before `eModelTypeTEXT` in the enum take the text.
                            if (textboxPartsName.IsEnabled && textboxPartsName.Text.Length > 0)
                            {
                                if (model.ModelType < ModelType.eModelTypeTEXT)
                                {
                                    // Sets the linked cut-parts text from the box.
                                    model.LinkedCutPartsText = textboxPartsName.Text;
                                }
                            }
                            else
                            {
                                // Otherwise the hint is restored and the linked text is cleared on
                                // models that have a `PartsName`.
                                MaterialDesignThemes.Wpf.HintAssist.SetHint(textboxPartsName, caDiy3D.Properties.Resources.TextBoxPartsName_Hint);
                                    
                                if (model.PartsName != null)
                                {
                                    // Clears the linked text.
                                    model.LinkedCutPartsText = "";
                                }
                            }
                        }
                        // Rendering and the undo push follow every Enter with a selection, even if
                        // no model changed.
                        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

                        // An undo state is pushed after each Enter with a selection.
                        UndoPushExecute(false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads an angle from the text box, clamps it to 0..180, and applies it to the first
        /// selected model, which must be a `_2xProtractor`.
        /// </summary>
        private void ExecuteProtractorAngle()
        {
            // The value is filled by the parser through `ref`.
            float angle = 0;

            // The text is evaluated against the selected size; on failure nothing changes and no
            // undo is pushed.
            if (_2xMath.GetText2CalcResult(Get_SelectedSize(), textboxPartsName.Text, ref angle))
            {
                // Out-of-range input is clamped, e.g. 200 becomes 180 and -5 becomes 0.
                if (angle > 180)
                {
                    // Upper limit of the angle.
                    angle = 180;
                }
                else if (angle < 0)
                {
                    // Lower limit of the angle.
                    angle = 0;
                }

                // Only the first selected model is used.
                _2xProtractor prc = m_SelectedModels[0] as _2xProtractor;
                // Sets the new angle on the protractor.
                prc.Angle = angle;
                // The protractor's text is regenerated from its new angle.
                prc.ResetText();
                // The manipulator gets the same angle so it matches the model.
                m_Manipulator.Angle = angle;
                // The scene is redrawn with the new angle.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                // Formatted with one decimal, e.g. 90 gives "90.0°", for the balloon effect below.
                string srcAngle = string.Format("{0:0.0}°", angle);

                // Marks the manipulator's current operation as an angle change.
                m_Manipulator.Operation = (int)ControlSizeParameter.ctrl_Size_Angle;

                // The box is cleared once the value has been applied.
                textboxPartsName.Text = "";
                // The balloon shows the angle text.
                ExecuteEffect(BalloonType.typeEmpty, OpenTK.Vector3.Zero, srcAngle);

                // One undo state is pushed per applied angle.
                UndoPushExecute(false);
            }
        }

        /// <summary>
        /// Each wheel event steps the first selected protractor's angle by 0.1 degree, whatever the
        /// size of `Delta`, e.g. 45.0 becomes 45.1 on one notch up. The result is clamped to
        /// 0..180; no undo is pushed here.
        /// </summary>
        private void ProtoractorAngle_MouseWheel(MouseWheelEventArgs e)
        {
            // No selection means no protractor to adjust.
            if (m_SelectedModels.Count == 0)
            {
                // Leaves without changing anything.
                return;
            }

            // Skip if there is no wheel movement
            if (e.Delta == 0) return;
            // Non-protractor first selections are ignored.
            _2xProtractor prc = m_SelectedModels[0] as _2xProtractor;
            if (prc == null) return;

            // Starts from the protractor's current angle.
            float iAngle = prc.Angle;
            if (0 < e.Delta)
                iAngle += 0.1f;
            else
                iAngle -= 0.1f;

            // Execute only if there is wheel movement
            if (e.Delta != 0)
            {
                // Carryover accumulator to enable undo operation
                m_ModelingRotValue += iAngle;

                // Marking the routed event handled keeps other wheel handlers from also acting on
                // it.
                e.Handled = true;

                // Clamping happens after the accumulator add, so `m_ModelingRotValue` receives the
                // unclamped new angle.
                if (iAngle > 180)
                {
                    // Upper limit of the angle.
                    iAngle = 180;
                }
                else if (iAngle < 0)
                {
                    // Lower limit of the angle.
                    iAngle = 0;
                }

                // The readout uses one decimal, e.g. 45.1 gives "45.1°".
                m_Manipulator.Infomation = string.Format("{0:0.0}°", iAngle);
                // The balloon is set to the empty type at full rate.
                m_Balloon.DrawType = BalloonType.typeEmpty;
                // Full draw rate for the balloon.
                m_Balloon.DrawRate = 100;
                // Sets the new angle on the protractor.
                prc.Angle = iAngle;
                // The protractor's text is regenerated.
                prc.ResetText();
                // The manipulator follows the protractor's angle.
                m_Manipulator.Angle = iAngle;
                // The scene is redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // textboxPartsName TextChanged
        private void textboxPartsName_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        // checkBoxDummyModel Clicked
        private void checkBoxDummyModel_Click(object sender, RoutedEventArgs e)
        {
            // Sets or clears the dummy flag on selected lumber, pine board, plywood, cylinder and
            // round board models; other model types are left alone.
            bool bUndoPushFlag = false;

            // When nothing is selected, all are false.
            if (checkBoxDummyModel.IsChecked == null) checkBoxDummyModel.IsChecked = false;

            // This return comes after the indeterminate state has been coerced to false, so the
            // box is never left indeterminate.
            if (m_SelectedModels == null) return;

            // Apply to all objects selected
            foreach (_2xObject model in m_SelectedModels)
            {
                // Lumber and the four board and cylinder types run identical code.
                if (model.ModelType == ModelType.eModelTypeLumber)
                {
                    // Only models whose flag differs are changed.
                    if (model.Dummy != (bool)checkBoxDummyModel.IsChecked)
                    {
                        // The checkbox value is copied to the model.
                        model.Dummy = (bool)checkBoxDummyModel.IsChecked;

                        // Turning the flag on also forces the edge style; turning it off leaves
                        // the style as it was.
                        if (model.Dummy)
                            model.Style = ModelDrawStyle.eStyleEdge;

                        // Records that an undo state is needed.
                        bUndoPushFlag = true;
                    }
                }
                else if (model.ModelType == ModelType.eModelTypePineBoard    ||
                         model.ModelType == ModelType.eModelTypePlyWood      ||
                         model.ModelType == ModelType.eModelTypeCylinder     ||
                         model.ModelType == ModelType.eModelTypeRoundBoard)
                {
                    // Same test as lumber.
                    if (model.Dummy != (bool)checkBoxDummyModel.IsChecked)
                    {
                        // Same assignment as lumber.
                        model.Dummy = (bool)checkBoxDummyModel.IsChecked;

                        // Edge style is forced when the flag turns on.
                        if (model.Dummy)
                            model.Style = ModelDrawStyle.eStyleEdge;

                        // Records that an undo state is needed.
                        bUndoPushFlag = true;
                    }
                }


            }

            // Set to select outline
            comboBoxObjectStyle.SelectedIndex = 1;

            // The style combo was set to index 1 just above even when the box was cleared or
            // nothing changed; undo is pushed only when some model changed.
            if (bUndoPushFlag)
            {
                // Undo is pushed only when a flag changed.
                UndoPushExecute(false);
            }
            // Rendering runs after any click with a selection.
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        // Click checkBoxScrewDispDimension 
        private void CheckBoxScrewDispDimension_Click(object sender, RoutedEventArgs e)
        {
            // Copies the checkbox state to `DispDimension` of each selected screw.
            bool bUndoPushFlag = false;

            // Coercing indeterminate to false makes the later `IsChecked.Value` reads safe.
            if (CheckBoxScrewDispDimension.IsChecked == null)
                CheckBoxScrewDispDimension.IsChecked = false;

            // No selection means no screws to change.
            if (m_SelectedModels == null) return;

            // The `finally` block re-renders even if an update throws.
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        // Change only if value changes
                        if (scr.DispDimension != CheckBoxScrewDispDimension.IsChecked.Value)
                        {
                            // Sets the flag on the screw.
                            scr.DispDimension = CheckBoxScrewDispDimension.IsChecked.Value;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only when a flag changed.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select comboScrewLineType
        private void comboScrewLineType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Screw line settings follow the same pattern as the dimension handlers but touch only
            // `_2xScrew` models.
            bool bUndoPushFlag = false;
            if (m_SelectedModels == null) return;
            // No pattern is chosen.
            if (comboScrewLineType.SelectedIndex < 0) return;

            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        if (scr.LinePattern1 != comboScrewLineType.SelectedIndex)
                        {
                            // The index is stored as the screw's first pattern.
                            scr.LinePattern1 = comboScrewLineType.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only on change.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select comboScrewLineType2
        private void comboScrewLineType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Second screw pattern, taken from the combo index.
            bool bUndoPushFlag = false;
            if (m_SelectedModels == null) return;
            // No pattern is chosen.
            if (comboScrewLineType2.SelectedIndex < 0) return;

            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        if (scr.LinePattern2 != comboScrewLineType2.SelectedIndex)
                        {
                            // The index is stored as the screw's second pattern.
                            scr.LinePattern2 = comboScrewLineType2.SelectedIndex;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only on change.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select comboScrewLineWidth
        private void comboScrewLineWidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Screw width uses the same (index + 1) * 0.5 formula as other lines, e.g. index 1
            // gives 1.0.
            bool bUndoPushFlag = false;
            if (m_SelectedModels == null) return;
            // No width is chosen.
            if (comboScrewLineWidth.SelectedIndex < 0) return;

            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        if (scr.LineWidth != (comboScrewLineWidth.SelectedIndex + 1) * 0.5f)
                        {
                            // The same expression as the comparison above.
                            scr.LineWidth = (comboScrewLineWidth.SelectedIndex + 1) * 0.5f;
                            bUndoPushFlag = true;
                        }
                    }

                }
            }
            finally
            {
                // Undo is pushed only on change.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select comboScrewLayout
        private void comboScrewLayout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sets the screw layout on each selected screw.
            bool bUndoPushFlag = false;
            if (m_SelectedModels == null) return;
            // No layout is chosen.
            if (comboScrewLayout.SelectedIndex < 0) return;

            // The index is cast to `ScrewLayout` once, outside the loop; the combo's order must
            // match that enum.
            ScrewLayout layout = (ScrewLayout)comboScrewLayout.SelectedIndex;
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        if (scr.ScrewLayout != layout)
                        {
                            // The layout is set only when it differs.
                            scr.ScrewLayout = layout;
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Undo is pushed only on change.
                if (bUndoPushFlag)
                {
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // select comboScrewLength
        private void comboScrewLength_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sets the screw length, resets the position slider and regenerates the screw's name.
            bool bUndoPushFlag = false;
            if (m_SelectedModels == null) return;
            // No length is chosen.
            if (comboScrewLength.SelectedIndex < 0) return;

            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    // Non-screw models are skipped.
                    _2xScrew scr = model as _2xScrew;
                    if (scr != null)
                    {
                        // The selected item's content must be a `Label`; its text supplies the
                        // length.
                        System.Windows.Controls.ComboBoxItem ComboLength = (System.Windows.Controls.ComboBoxItem)comboScrewLength.SelectedItem;
                        // "mm" is stripped and the number divided by 1000, e.g. "50mm" gives 0.05.
                        // A non-numeric label makes `float.Parse` throw; the `finally` block still
                        // renders.
                        float length = float.Parse(((System.Windows.Controls.Label)ComboLength.Content).Content.ToString().Replace("mm", "")) / 1000f;
                        if (scr.ScrewLength != length)
                        {
                            scr.ScrewLength = length;
                            // The slider range runs from 1.5 lengths below zero to 0.5 length
                            // above it, both scaled by `const_CUT_SIDE_PANEL_MIN_W` and truncated
                            // to int.
                            scrollScrewPosition.Minimum = -(int)(length * 1.5 * const_CUT_SIDE_PANEL_MIN_W);
                            scrollScrewPosition.Maximum = (int)(length * 0.5 * const_CUT_SIDE_PANEL_MIN_W);
                            // A new length always puts the position back at 0, on the slider, the
                            // text box and the model.
                            scrollScrewPosition.Value = 0;
                            textBoxScrewPosition.Text = "0mm ";
                            scr.ScrewPosition = 0;
                            // The name is rebuilt from the screw and the chosen item, then the
                            // text is reset to show it.
                            scr.CommentText = getScrewName(scr, ComboLength);
                            scr.ResetText();

                            // Records that an undo state is needed.
                            bUndoPushFlag = true;
                        }
                    }
                }
            }
            finally
            {
                if (bUndoPushFlag)
                {
                    // Undo is pushed only when a length changed.
                    UndoPushExecute(false);
                }

                // The scene is always redrawn.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // ScrollBar screw variable amount
        private void ScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // The readout updates before the selection check, formatted with no decimals, e.g.
            // 12.6 shows "13mm ".
            textBoxScrewPosition.Text = String.Format("{0:0}mm ", scrollScrewPosition.Value);

            // No selection means no screws to move.
            if (m_SelectedModels == null) return;

            // The `finally` block re-renders even if an update throws.
            try
            {
                foreach (_2xObject model in m_SelectedModels)
                {
                    _2xScrew scr = model as _2xScrew;
                    // Only screws take the position.
                    if (scr != null)
                    {
                        // The slider value is negated and scaled by 0.001, e.g. 20 becomes -0.02.
                        // Scrolling pushes no undo state.
                        scr.ScrewPosition = (float)(scrollScrewPosition.Value * -0.001f);
                    }
                }
            }
            finally
            {
                // Every scroll event redraws the scene.
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        // Set this to m_DummyModel location value etc.
        private void SetDummyModel()
        {
            // Set value of TranslateTransform3D object of m_Dummy model to expose
            m_DummyModel.Location = GetSelectedModelPos();
            // Puts the dummy model at the selection's position and the manipulator's orientation,
            // zeroes the move readouts, and fills or blanks the size and cut fields by selection
            // count.
            m_DummyModel.Quaternion = m_Manipulator.ManipulatorQuate;

            // The move amount restarts at zero for the new selection.
            m_ManipulatorMoved = 0.0f;
            textBoxMoveX.Text = _2xMath.f1mmStrFullmm(0.00f);
            textBoxMoveY.Text = _2xMath.f1mmStrFullmm(0.00f);
            textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(0.00f);

            // Real values are shown only for a single selection; zero or several selected models
            // get placeholders.
            if (m_SelectedModels.Count == 1)
            {
                // Non-dimension models show their full X size.
                if (m_SelectedModels[0].ModelType != ModelType.eModelTypeDimension)
                {
                    // Both X fields show the same value.
                    textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X);
                    textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X);
                }
                else
                {
                    // Dimensions show half of `Size.X`, e.g. 0.3 gives 0.15, in both X fields.
                    textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X / 2);
                    textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.X / 2);
                }

                // Both Z fields show `Size.Z`.
                textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.Z);
                textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(m_SelectedModels[0].Size.Z);

                // Rotation fields are zeroed only for a single selection; the multi-selection
                // branch leaves them as they were.
                textBoxRotX.Text = _2xMath.Rad2DegStrFull(0.0f);
                textBoxRotY.Text = _2xMath.Rad2DegStrFull(0.0f);
                textBoxRotZ.Text = _2xMath.Rad2DegStrFull(0.0f);

                // Four-slot buffer passed by `ref` to `SetCutProperty`, which fills the cut fields
                // for the single model.
                float[] cutX = new float[4];
                SetCutProperty(m_SelectedModels[0], ref cutX);
            }
            else
            {
                // Placeholders replace the size fields for zero or several selected models.
                textBoxSizeX1.Text = "--.-mm";
                textBoxSizeX2.Text = "--.-mm";
                textBoxSizeZ1.Text = "--.-mm";
                textBoxSizeZ2.Text = "--.-mm";

                // Cut fields also get placeholders.
                textBoxCut1.Text = "--.-°";
                textBoxCut2.Text = "--.-°";
                textBoxCut3.Text = "--.-°";
                textBoxCut4.Text = "--.-°";
            }
        }

        /// <summary>
        /// Parses loosely typed text: "ー" becomes an ASCII minus, then every character other than a
        /// sign, a point, a digit or a newline is removed, along with a leading newline. The rest
        /// goes to `TryParse`, e.g. "12.5mm" gives 12.5 and "1,000" gives 1000.
        /// </summary>
        bool GetText2Float(string str, out Single num)
        {
            // `out` parameters must be set; `TryParse` leaves 0 on failure.
            num = 0;
            System.Text.RegularExpressions.Regex reg
                = new System.Text.RegularExpressions.Regex(@"[^-+.0-9\n]|^\n");

            // Replaces "ー" with "-" before filtering, since the filter would otherwise remove it.
            string str2 = str.Replace("ー", "-");
            // Strips every character the pattern matches.
            str2 = reg.Replace(str2, "");
            // Parses with the current culture and reports success.
            return Single.TryParse(str2, out num);
        }
    }
}
