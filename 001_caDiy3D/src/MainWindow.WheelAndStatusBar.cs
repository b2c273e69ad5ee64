/*
 * Event handlers for the main window's property text boxes, status-bar toggles and view menus. Key
 * presses and mouse-wheel turns on numeric boxes parse the box text, step the value, write it back
 * and hand the box to the matching Execute…Enter method or apply it directly to the selected
 * models. The checkbox and combo handlers copy their state onto each selected model of a fitting
 * type and push an undo step only when some model changed. The status-bar toggles, view menus and
 * perspective combo keep each other and m_Settings in step, then call RenderScene. The
 * manipulator's move and rotate values use const_DISABLE_VALUE as an "inactive" marker that hover
 * and focus events reset to zero.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace caDiy3D
{
public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
{
/// <summary>
/// Up/Down steps the picture font-size offset shown in the box. The offset runs from -10 to 100 and
/// maps to FontSize = 60 + 5 * offset; for example, offset 2 gives 70 and offset -10 gives 10.
/// </summary>
private void textPictureFontSize_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
    if (e.Key != Key.Up && e.Key != Key.Down)
        return;

    // With nothing selected there is no picture to resize, so the key is left alone.
    if (m_SelectedModels.Count == 0)
        return;

    TextBox tb = sender as TextBox;
    if (tb == null)
        return;

    int v = 0;
    // Text that is not a plain integer, such as an empty box, ends the handler with nothing
    // changed.
    if (!int.TryParse(tb.Text, out v))
        return;

    if (e.Key == Key.Up) {
        // Up stops at 100 and Down stops at -10, so a press at either limit leaves the offset
        // unchanged but still reapplies it below.
        if (v < 100)
            ++v;
    }
    else if (e.Key == Key.Down) {
        if (v > (-10))
            --v;
    }
    
    foreach (_2xObject obj in m_SelectedModels) {
        // A mixed selection is allowed; only picture models take the new size.
        if (obj.ModelType != ModelType.eModelTypePicture)
            continue;
        _2xPicture pic = (_2xPicture)obj;
        pic.FontSize = 60 + 5 * v;
        // The text is rebuilt after the size change so it uses the new FontSize.
        pic.ResetText();
    }
    // Shows an explicit sign, for example 3 as "+3", -2 as "-2" and 0 as "0". int.TryParse accepts
    // the leading sign, so the next press parses it back.
    tb.Text = v.ToString("+0;-0;0");
    UndoPushExecute(false);
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void CheckBoxPictureFrameVisibled_Click(object sender, RoutedEventArgs e) {
    bool isModified = false;

    // An indeterminate (null) tri-state value is forced to false so the IsChecked.Value reads
    // below cannot throw.
    if (CheckBoxPictureFrameVisibled.IsChecked.HasValue == false)
        CheckBoxPictureFrameVisibled.IsChecked = false;

    foreach (_2xObject obj in m_SelectedModels) {
        if (obj.ModelType != ModelType.eModelTypePicture)
            continue;

        _2xPicture pic = (_2xPicture)obj;
        // Only pictures whose flag differs are written, so isModified stays false and no undo step
        // is pushed when nothing changes.
        if (pic.FrameVisibled != CheckBoxPictureFrameVisibled.IsChecked.Value)
        {
            pic.FrameVisibled = CheckBoxPictureFrameVisibled.IsChecked.Value;
            isModified = true;
        }
    }
    if (isModified) {
        UndoPushExecute(false);
    }
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void CheckBoxPictureAspectRatioFixed_Click(object sender, RoutedEventArgs e) {
    bool isModified = false;

    // Null is coerced to false for the same reason as the frame checkbox.
    if (CheckBoxPictureAspectRatioFixed.IsChecked.HasValue == false)
        CheckBoxPictureAspectRatioFixed.IsChecked = false;

    foreach (_2xObject obj in m_SelectedModels) {
        if (obj.ModelType != ModelType.eModelTypePicture)
            continue;
        _2xPicture pic = (_2xPicture)obj;
        if (pic.AspectRatioFixed != CheckBoxPictureAspectRatioFixed.IsChecked.Value)
        {
            pic.AspectRatioFixed = CheckBoxPictureAspectRatioFixed.IsChecked.Value;
            if (pic.AspectRatioFixed)
                pic.AspectRatio = pic.Size.Z / pic.Size.X;
            isModified = true;
        }
    }
    // This handler pushes undo but does not re-render, because locking the ratio does not change
    // the picture's size.
    if (isModified) {
        UndoPushExecute(false);
    }
}

private void ckPictureBackColorMode_Click(object sender, RoutedEventArgs e) {
    bool isModified = false;

    if (ckPictureBackColorMode.IsChecked.HasValue == false)
        ckPictureBackColorMode.IsChecked = false;

    foreach (_2xObject obj in m_SelectedModels) {
        if (obj.ModelType != ModelType.eModelTypePicture)
            continue;
        _2xPicture pic = (_2xPicture)obj;
        // Pictures already in the requested mode are skipped so an unchanged selection adds no
        // undo entry.
        if (pic.BackColorMode != ckPictureBackColorMode.IsChecked.Value)
        {
            pic.BackColorMode = ckPictureBackColorMode.IsChecked.Value;
            isModified = true;
        }
    }
    if (isModified) {
        UndoPushExecute(false);
    }
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void EditHide_Click(object sender, RoutedEventArgs e) {
    Command_EditHide();
}

private void MenuEditShow_Click(object sender, RoutedEventArgs e) {
    Command_EditShow();
}

private void MenuEditAlignLength_Click(object sender, RoutedEventArgs e) {
    Command_AlignLength();
}

/// <summary>
/// Up/Down steps the add-length box by 0.010 in the divided-by-1000 units used here. Down stops
/// once the value is not positive, though one step from a small positive value can still go below
/// zero.
/// </summary>
private void textBoxAddLength_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
    TextBox tb = sender as TextBox;
    if (tb != null)
    {
        float v = 0.0f;
        // Unparseable text leaves the box as it is.
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        v = v / 1000;

        if (e.Key == Key.Up)
            v = v + 0.010f;

        if (e.Key == Key.Down)
        {
            if (v > 0f)
                v = v - 0.010f;
        }

        // Other keys pass through to the text box unchanged; the box is only rewritten for Up or
        // Down.
        if (e.Key == Key.Up || e.Key == Key.Down)
        {
            tb.Text = _2xMath.f1mmStrFullmm(v);
        }
    }
}

/// <summary>
/// Hovering a numeric box selects its text, focuses it and points the manipulator at the matching
/// operation.
/// </summary>
private void textBox_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
{
    TextBox tb = sender as TextBox;
    if (tb != null)
    {
        // Move and rotate values still marked inactive are reset to zero so later wheel steps can
        // add to them.
        if (m_ModelingRotValue == const_DISABLE_VALUE) { m_ModelingRotValue = 0.0f; }
        if (m_ModelingMoveValue == const_DISABLE_VALUE) { m_ModelingMoveValue = 0.0f; }

        tb.SelectAll();
        tb.Focus();

        // tbox and mode are parallel arrays of 18 entries each, so box i sets Operation to
        // mode[i]; for example, textBoxMoveX gives 3 and textBoxSizeZ2 gives 4. A box added to one
        // array must be added to the other at the same index.
        TextBox[] tbox = { textBoxMoveX, textBoxMoveY, textBoxMoveZ,
                            textBoxRotX, textBoxRotY, textBoxRotZ,
                            textBoxSizeX1, textBoxSizeX2, textBoxSizeZ1, textBoxSizeZ2,
                            textBoxCut1, textBoxCut2, textBoxCut3, textBoxCut4,
                            textBoxRound1, textBoxRound2, textBoxRound3, textBoxRound4 };
        int[] mode = { 3, 2, 1, 3, 2, 1, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4 };
        int n = tbox.Count();
        for (int i = 0; i < n; i++)
        {
            if (tb == tbox[i])
            {
                // Only a box found in the table switches the manipulator and numeric input; other
                // boxes are just selected and focused.
                m_Manipulator.Operation = mode[i];
                SetFocusNumericInput();
                return;
            }
        }
    }
}

private void textBox_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
{
}

/// <summary>
/// Same mapping as on hover but without the rounding boxes, so the two tables hold 14 entries each.
/// A focused rounding box leaves Operation as it was.
/// </summary>
private void textbox_GotFocus(object sender, RoutedEventArgs e) {
    TextBox tb = sender as TextBox;
    if (tb != null)
    {
        if (m_ModelingRotValue == const_DISABLE_VALUE) { m_ModelingRotValue = 0.0f; }
        if (m_ModelingMoveValue == const_DISABLE_VALUE) { m_ModelingMoveValue = 0.0f; }

        tb.SelectAll();

        TextBox[] tbox = { textBoxMoveX, textBoxMoveY, textBoxMoveZ,
                            textBoxRotX, textBoxRotY, textBoxRotZ,
                            textBoxSizeX1, textBoxSizeX2, textBoxSizeZ1, textBoxSizeZ2,
                            textBoxCut1, textBoxCut2, textBoxCut3, textBoxCut4 };
        int[] mode = { 3, 2, 1, 3, 2, 1, 1, 2, 3, 4, 1, 2, 3, 4 };
        int n = tbox.Count();
        for (int i = 0; i < n; i++)
        {
            if (tb == tbox[i])
            {
                m_Manipulator.Operation = mode[i];
                return;
            }
        }
    }
}

/// <summary>
/// Each wheel notch nudges the move amount in this box by ±0.0005 in the divided-by-1000 units,
/// then applies the three move boxes together. For example, text "10" becomes 0.010 and a notch up
/// makes it 0.0105.
/// </summary>
private void textBoxMove_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0) {
        return;
    }
    // A zero delta carries no direction, so it is ignored before any parsing.
    if (e.Delta == 0) {
        return;
    }
    if (tb != null)
    {
        float v = 0.0f;
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        v = v / 1000;

        if (0 < e.Delta)
            v = v + 0.0005f;
        else
            v = v - 0.0005f;
            
        if (e.Delta != 0)
        {
            // The stepped value is added onto the running move total shown as the manipulator's
            // information text, which is why hover must first reset an inactive total to zero.
            m_ModelingMoveValue += v;
            m_Manipulator.Infomation = _2xMath.f1mmStrFull(m_ModelingMoveValue);

            // An empty balloon at full rate is drawn while the wheel edits a value.
            m_Balloon.DrawType = BalloonType.typeEmpty;
            m_Balloon.DrawRate = 100;

            tb.Text = _2xMath.f1mmStrFullmm(v);

            // Marking the event handled keeps the wheel from also scrolling the surrounding panel.
            e.Handled = true;

            float x = 0.0f;
            float y = 0.0f;
            float z = 0.0f;
            // The three axis boxes are read after tb.Text has been rewritten, so the edited axis
            // sends its new text. If any box fails to parse, nothing is applied, although the
            // running total and the box text have already changed.
            if (!_2xMath.GetText2Float(textBoxMoveX.Text, ref x))
                return;
            if (!_2xMath.GetText2Float(textBoxMoveY.Text, ref y))
                return;
            if (!_2xMath.GetText2Float(textBoxMoveZ.Text, ref z))
                return;

            // The three axis values are divided by 1000 to match the units of the stepped value
            // above.
            x = x / 1000;
            y = y / 1000;
            z = z / 1000;

            ExecuteTextBoxMoveEnter(false, x, y, z);

        }
    }
}

/// <summary>
/// Same ±0.0005 wheel step as the move boxes. The size is not accumulated: the stepped value itself
/// goes to the information text, and the edited box is handed to ExecuteTextBoxSizeEnter.
/// </summary>
private void textBoxSize_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0) {
        return;
    }
    if (e.Delta == 0) {
        return;
    }
    if (tb != null)
    {
        float v = 0.0f;
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        v = v / 1000;

        if (0 < e.Delta)
            v = v + 0.0005f;
        else
            v = v - 0.0005f;
            
        if (e.Delta != 0)
        {
            m_Manipulator.Infomation = _2xMath.f1mmStrFull(v);

            m_Balloon.DrawType = BalloonType.typeEmpty;
            m_Balloon.DrawRate = 100;

            tb.Text = _2xMath.f1mmStrFullmm(v);

            e.Handled = true;

            ExecuteTextBoxSizeEnter(false, tb);
        }
    }
}

/// <summary>
/// Rotation steps by 0.5 per notch with no unit scaling. The step is added to the running rotation
/// total, which is shown with one decimal and a degree sign.
/// </summary>
private void textBoxRot_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0)
    {
        return;
    }

    if (e.Delta == 0) {
        return;
    }
    if (tb != null)
    {
        float v = 0.0f;
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        if (0 < e.Delta)
            v = v + 0.5f;
        else
            v = v - 0.5f;

        if (e.Delta != 0)
        {
            m_ModelingRotValue += v;
            m_Manipulator.Infomation = string.Format("{0:0.0}°",m_ModelingRotValue);

            m_Balloon.DrawType = BalloonType.typeEmpty;
            m_Balloon.DrawRate = 100;

            // The box gets the degree sign too, so GetText2Float must be able to read that format
            // on the next notch.
            tb.Text = string.Format("{0:0.0}°", v);

            e.Handled = true;

            ExecuteTextBoxRotEnter(false, tb);
        }
    }
}

/// <summary>
/// Cut boxes step by 0.1 per notch. Unlike the other wheel handlers, a zero delta is only filtered
/// at the inner check, after parsing.
/// </summary>
private void textBoxCut_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0)
    {
        return;
    }

    if (tb != null)
    {
        float v = 0.0f;
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        if (0 < e.Delta)
            v = v + 0.1f;
        else
            v = v - 0.1f;

        if (e.Delta != 0)
        {
            // The result is formatted with one decimal and a degree sign before
            // ExecuteTextBoxCutEnter reads the box.
            tb.Text = string.Format("{0:0.0}°", v);
            e.Handled = true;
            ExecuteTextBoxCutEnter(false, tb);
        }
    }
}

/// <summary>
/// Rounding steps by ±0.0005 per notch like size, but is clamped at zero.
/// </summary>
private void textBoxRound_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0)
    {
        return;
    }
    if (e.Delta == 0) {
        return;
    }
    if (tb != null)
    {
        float v = 0.0f;
        if (!_2xMath.GetText2Float(tb.Text, ref v))
            return;

        v = v / 1000;

        if (0 < e.Delta)
            v = v + 0.0005f;
        else
            v = v - 0.0005f;
            
        if (e.Delta != 0)
        {
            // A notch down from 0 would give -0.0005, so the value is clamped back to 0 before it
            // is shown and applied.
            if (v < 0f)
                v = 0.0f;

            m_Manipulator.Infomation = _2xMath.f1mmStrFull(v);

            m_Balloon.DrawType = BalloonType.typeEmpty;
            m_Balloon.DrawRate = 100;

            tb.Text = _2xMath.f1mmStrFullmm(v);

            e.Handled = true;

            ExecuteTextBoxRoundEnter(false, tb);
        }
    }
}

/// <summary>
/// Wheel version of the font-size keys, with the same -10 to 100 range and 60 + 5 * offset mapping.
/// It writes to textPictureFontSize rather than the sender and does not push an undo step.
/// </summary>
private void textPictureFontSize_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) {
    TextBox tb = sender as TextBox;
    if (m_SelectedModels.Count == 0) {
        return;
    }
    if (tb != null)
    {
        int v = 0;
        if (!int.TryParse(tb.Text, out v))
            return;

        if (0 < e.Delta) {
            if (v < 100)
                ++v;
        }
        else {
            if (v > (-10))
                --v;
        }

        if (e.Delta != 0)
        {
            textPictureFontSize.Text = v.ToString("+0;-0;0");
            e.Handled = true;

            foreach (_2xObject obj in m_SelectedModels) {
                if (obj.ModelType != ModelType.eModelTypePicture)
                    continue;
                _2xPicture pic = (_2xPicture)obj;
                pic.FontSize = 60 + 5 * v;
                pic.ResetText();
            }
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        }
    }
}

/// <summary>
/// Maps the menu item name to a perspective index, with unknown names treated as actual size (0).
/// Setting SelectedIndex raises cmbStatusBarPers_SelectionChanged, which does the camera work.
/// </summary>
private void MenuViewPers_Click(object sender, RoutedEventArgs e) {
    int item;
    switch ((sender as MenuItem).Name) {
        default:
        case "MenuViewActualsize":
            item = 0;
            break;
        case "MenuViewPersWeak":
            item = 1;
            break;
        case "MenuViewPersMedium":
            item = 2;
            break;
        case "MenuViewPersStrong":
            item = 3;
            break;
    }
    // Hidden combo entries block the choice, so a menu pick for a perspective that is not offered
    // changes nothing.
    if (((ComboBoxItem)cmbStatusBarPers.Items[item]).Visibility == Visibility.Visible)
        cmbStatusBarPers.SelectedIndex = item;
}

/// <summary>
/// Menu names other than the two axis items only trigger a re-render.
/// </summary>
private void MenuViewAxis_Click(object sender, RoutedEventArgs e) {
    switch ((sender as MenuItem).Name) {
        case "MenuViewAxisWorld":
            Axis_ValueChange(true);
            break;
        case "MenuViewAxisLocal":
            Axis_ValueChange(false);
            break;
    }
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void Manipulator_HotChanged(object sender, EventArgs e) {
}

/// <summary>
/// Hovering the manipulator starts a fresh interaction: inactive totals become zero and the balloon
/// is hidden. While the balloon is taking typed input, hover changes are ignored so they cannot
/// disturb it.
/// </summary>
private void Manipulator_HotMouseEnter(object sender, EventArgs e) {
    if (m_Balloon.InputMode)
        return;

    if (m_ModelingRotValue == const_DISABLE_VALUE)
        m_ModelingRotValue = 0.0f;

    if (m_ModelingMoveValue == const_DISABLE_VALUE)
        m_ModelingMoveValue = 0.0f;

    m_Balloon.DrawType = BalloonType.typeNone;
    m_Balloon.DrawRate = 0;

}

/// <summary>
/// Leaving the manipulator marks both totals inactive again and clears the information text. This
/// is the counterpart to the hover handler, unless the balloon is in input mode.
/// </summary>
private void Manipulator_HotMouseLeave(object sender, EventArgs e) {
    if (m_Balloon.InputMode)
        return;

    m_ModelingMoveValue = const_DISABLE_VALUE;
    m_ModelingRotValue = const_DISABLE_VALUE;

    m_Manipulator.Infomation = "";
    m_Balloon.DrawType = BalloonType.typeNone;
    m_Balloon.DrawRate = 0;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void MenuOnlineModel_Click(object sender, RoutedEventArgs e) {

    // Other tool windows are closed first so the model list is the only one open.
    CheckAndCloseDrawingPartsWindow();
    if (m_LayoutDialog != null)
    {
        m_LayoutDialog.Close();
        m_LayoutDialog = null;
    }
    if (m_EPreCutServiceWindow != null)
    {
        m_EPreCutServiceWindow.Close();
        m_EPreCutServiceWindow = null;
    }

    if (canOpenOnlineModelsWindow() == false)
        return;

    OpenListWindow openWindow = new OpenListWindow(ModelInfoType.SAMPLE_MODEL);
    openWindow.Owner = this;

    // In tablet mode the list opens maximized, stays on top and cannot be restored to a smaller
    // size.
    if (m_IsTabletMode)
    {
        openWindow.Activate();
        openWindow.WindowState = WindowState.Maximized;
        openWindow.Topmost = true;
        openWindow.ShowMaxRestoreButton = false;
    }

    if (openWindow.ShowDialog() == true)
    {
        if (openWindow.ModelType == ModelInfoType.SAMPLE_MODEL || openWindow.ModelType == ModelInfoType.USER_POST)
        {
            // An empty path means nothing was chosen, so no process is started.
            if (openWindow.OpenFilePath != "")
            {
                // Settings are saved before StartCadiyProcess opens the chosen model.
                SaveTutorialWindowsettings(false);
                SaveSettingsInfo();
                StartCadiyProcess(openWindow.OpenFilePath.ToString(), true);
                _2xUpdates.Instance = m_Updates;
            
                m_Updates.TakesPrecedenceLocalVersion();
            }
        }
        else
        {
            // Parts models are registered with their image and the file name of the selected item
            // instead of being opened.
            if (openWindow.ModelType == ModelInfoType.PARTS_MODEL && openWindow.OpenFilePath != "")
                PartsModelRegistOnline(openWindow.OpenFilePath, openWindow.OpenImagePath, openWindow.SelectItem.FileName);
        }
    }
}

/// <summary>
/// Index 0 sets the normal style and index 1 sets the edge style. Any other index, and any model
/// outside the listed solid types, is left unchanged.
/// </summary>
private void comboBoxObjectStyle_SelectionChanged(object sender, SelectionChangedEventArgs e) {
    bool isModified = false;
    if (m_SelectedModels == null)
        return;
    foreach (_2xObject obj in m_SelectedModels) {
        if (obj.ModelType == ModelType.eModelTypeLumber
            || obj.ModelType == ModelType.eModelTypePineBoard
            || obj.ModelType == ModelType.eModelTypePlyWood
            || obj.ModelType == ModelType.eModelTypeCylinder
            || obj.ModelType == ModelType.eModelTypeRoundBoard
            || obj.ModelType == ModelType.eModelTypeDiyMaterial
            || obj.ModelType == ModelType.eModelTypePolygon
            || obj.ModelType == ModelType.eModelTypeBoolean) {
            if (comboBoxObjectStyle.SelectedIndex == 0 && obj.Style != ModelDrawStyle.eStyleNormal) {
                obj.Style = ModelDrawStyle.eStyleNormal;
                isModified = true;
            }
            else if (comboBoxObjectStyle.SelectedIndex == 1 && obj.Style != ModelDrawStyle.eStyleEdge) {
                obj.Style = ModelDrawStyle.eStyleEdge;
                isModified = true;
            }
        }
    }
    if (isModified) {
        UndoPushExecute(false);
    }
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

/// <summary>
/// When checked, only objects whose Criteria flag is set get GroupCriteria true. When unchecked,
/// GroupCriteria is cleared on every eligible object. Annotation-type models are skipped.
/// </summary>
private void checkBoxCriteria_Click(object sender, RoutedEventArgs e) {
    bool isModified = true;

    bool? criteria = checkBoxCriteria.IsChecked;
    // Null is coerced to false. The local criteria still holds null, so it is re-read inside the
    // loop.
    if (criteria.HasValue == false)
        checkBoxCriteria.IsChecked = false;

    if (m_SelectedModels == null)
        return;

    foreach (_2xObject obj in m_SelectedModels) {
        if (obj.ModelType == ModelType.eModelTypeDimension
            || obj.ModelType == ModelType.eModelTypeProtractor
            || obj.ModelType == ModelType.eModelTypeComment
            || obj.ModelType == ModelType.eModelTypeScrew
            || obj.ModelType == ModelType.eModelTypePicture
            )
            continue;

        criteria = checkBoxCriteria.IsChecked;
        if (criteria == true) {
            if (obj.Criteria) {
                obj.GroupCriteria = true;
                isModified = true;
            }
        }
        else {
            obj.GroupCriteria = false;
            isModified = true;
        }
    }
    if (isModified) {
        // The selection is refreshed before rendering, then the change is recorded for undo.
        SelectModelsChanged(true);
        RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
        UndoPushExecute(false);
    }
}

/// <summary>
/// A checked toggle means local axes and an unchecked one means world axes.
/// </summary>
private void StatusBarToggleAxis_Click(object sender, RoutedEventArgs e) {
    if (StatusBarToggleAxis.IsChecked.Value)
        Axis_ValueChange(false);
    else
        Axis_ValueChange(true);
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

/// <summary>
/// Keeps the axis menu items, radio buttons, status toggle, tooltip and the saved setting in
/// agreement. Every caller that switches axes goes through here so these controls cannot disagree.
/// </summary>
private void Axis_ValueChange(bool AxisWorld) {
    if (AxisWorld) {
        MenuViewAxisWorld.IsChecked = true;
        MenuViewAxisLocal.IsChecked = false;
        tbRadioAxisWorld.IsChecked = true;
        StatusBarToggleAxis.IsChecked = false;
        StatusBarToggleAxisTtip.Content = caDiy3D.Properties.Resources.StatusBarTtipTxtAxisWorld;
        StatusBarToggleAxisTtip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
        m_Settings.AxisChecked = true;
    }
    else {
        MenuViewAxisWorld.IsChecked = false;
        MenuViewAxisLocal.IsChecked = true;
        tbRadioAxisLocal.IsChecked = true;
        StatusBarToggleAxis.IsChecked = true;
        StatusBarToggleAxisTtip.Content = caDiy3D.Properties.Resources.StatusBarTtipTxtAxisLocal;
        StatusBarToggleAxisTtip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
        m_Settings.AxisChecked = false;
    }
    // Measurement modes are re-initialized with the new axis when something is selected, because
    // their display depends on the current axis.
    if (m_Manipulator.Mode == ModelingMode.eModelingMeasure || m_Manipulator.Mode == ModelingMode.eModelingMeasureDist)
    {
        if (m_SelectedModels.Count > 0)
            InitMeasurementMode(false, false);
    }
}

/// <summary>
/// Each scene toggle writes its setting, mirrors the matching menu check, then re-renders.
/// </summary>
private void StatusBarToggleShadow_Click(object sender, RoutedEventArgs e) {
    bool on = StatusBarToggleShadow.IsChecked.Value;
    m_Settings.SceneShadowEnabled = on;
    MenuShadowEnable.IsChecked = on;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void StatusBarToggleFloor_Click(object sender, RoutedEventArgs e) {
    bool on = StatusBarToggleFloor.IsChecked.Value;
    m_Settings.SceneFloorEnabled = on;
    MenuFloor.IsChecked = on;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void StatusBarToggleOutline_Click(object sender, RoutedEventArgs e) {
    bool on = StatusBarToggleOutline.IsChecked.Value;
    m_Settings.SceneOutlineEnabled = on;
    MenuOutlineStrong.IsChecked = on;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void StatusBarToggleLightFollow_Click(object sender, RoutedEventArgs e) {
    m_Settings.LightFollow = StatusBarToggleLightFollow.IsChecked.Value;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

/// <summary>
/// Snapping affects only later edits, so no render is needed.
/// </summary>
private void StatusBarToggleAutoSnap_Click(object sender, RoutedEventArgs e) {
    m_Settings.AutoSnap = StatusBarToggleAutoSnap.IsChecked.Value;
}

private void StatusBarToggleBalloon_Click(object sender, RoutedEventArgs e) {
    m_Balloon.IsHide = !StatusBarToggleBalloon.IsChecked.Value;
    m_Settings.Balloon = StatusBarToggleBalloon.IsChecked.Value;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void StatusBarToggleStumpMenu_Click(object sender, RoutedEventArgs e) {
    m_StumpMenuObject.IsEnabled = StatusBarToggleStumpMenu.IsChecked.Value;
    m_Settings.StumpMenu = StatusBarToggleStumpMenu.IsChecked.Value;
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

private void StatusBarToggleSoundEffect_Click(object sender, RoutedEventArgs e) {
    m_SoundManager.IsMute = !StatusBarToggleSoundEffect.IsChecked.Value;
    m_Settings.EffectSound = StatusBarToggleSoundEffect.IsChecked.Value;
}

/// <summary>
/// Indices 1–3 set the camera field of view to 20, 40 or 65 and leave real-print framing. Index 0,
/// or none (-1), switches to real-print mode through DrawingOperationModeChange instead of setting
/// fov.
/// </summary>
private void cmbStatusBarPers_SelectionChanged(object sender, SelectionChangedEventArgs e) {
    switch (cmbStatusBarPers.SelectedIndex) {
        case 1:
            m_Camera.fov = 20.0;
            m_Camera.RealPrintFrameMode = false;
            MenuViewActualsize.IsChecked = false;
            MenuViewPersWeak.IsChecked = true;
            MenuViewPersMedium.IsChecked = false;
            MenuViewPersStrong.IsChecked = false;
            m_Camera.RealPrintFrameMode = false;
            m_Settings.Perspective = PersMode.e_PersWeak;
            break;
        case 2:
            m_Camera.fov = 40.0;
            m_Camera.RealPrintFrameMode = false;
            MenuViewActualsize.IsChecked = false;
            MenuViewPersWeak.IsChecked = false;
            MenuViewPersMedium.IsChecked = true;
            MenuViewPersStrong.IsChecked = false;
            m_Camera.RealPrintFrameMode = false;
            m_Settings.Perspective = PersMode.e_PersMedium;
            break;
        case 3:
            m_Camera.fov = 65.0;
            m_Camera.RealPrintFrameMode = false;
            MenuViewActualsize.IsChecked = false;
            MenuViewPersWeak.IsChecked = false;
            MenuViewPersMedium.IsChecked = false;
            MenuViewPersStrong.IsChecked = true;
            m_Camera.RealPrintFrameMode = false;
            m_Settings.Perspective = PersMode.e_PersStrong;
            break;
        default:
            MenuViewActualsize.IsChecked = true;
            MenuViewPersWeak.IsChecked = false;
            MenuViewPersMedium.IsChecked = false;
            MenuViewPersStrong.IsChecked = false;
            DrawingOperationModeChange(DrawingOperationMode.RealPrintMode, ref m_Camera);
            break;
    }
    RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
}

/// <summary>
/// Enables folder delete and copy according to the layer list. Walkthrough mode disables both.
/// </summary>
private void FolderFunctionRestriction(DrawingOperationMode dMode) {
    bool buttonDel = false;
    bool menuDel = false;
    if (dMode != DrawingOperationMode.WalkthroughMode) {

        if (listBoxLayer != null) {
            // Delete needs at least two layers, so the last layer can never be removed from here.
            if (listBoxLayer.Items.Count >= 2)
            {
                buttonDel = true;
            }
            if (listBoxLayer.Items.Count > 0 && listBoxLayer.SelectedItem != null)
            {
                LayerListItem listItem = listBoxLayer.SelectedItem as LayerListItem;
                menuDel = IsProcessFolder(listItem);
            }
        }
    }
    buttonDeleteLayer.IsEnabled = buttonDel;
    contextMenuFolderDelete.IsEnabled = buttonDel;

    // Copy is disabled whenever the material toolbar is shown, whatever the selected folder
    // allows.
    if (ToolBarMaterial.IsVisible == false)
        contextMenuFolderCopy.IsEnabled = menuDel;
    else
        contextMenuFolderCopy.IsEnabled = false;
}

private void SetWoodLayoutDrawingVisibile() {
    // Reads the product major version from the running assembly's file version info.
    System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
    int majorVersion = info.ProductMajorPart;
  }
}
}
