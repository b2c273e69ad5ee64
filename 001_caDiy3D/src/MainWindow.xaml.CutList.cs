/*
 * Handles the material layout (cut list) panel of the main window. Mouse input on canvasCutList
 * selects parts, keeps the 3D selection in step with them and drags parts through an adorner,
 * while ribbon and context-menu handlers resize, flip, rotate, annotate and rebuild the layout
 * through m_CutListManager. Selection state is shared through fields: a left or right press stores
 * the hit element in m_elementCutList, which the flip and size handlers then act on, and
 * m_isMouseDown, m_isDragging and m_overlayElement carry a drag from press through move to
 * release. Printing opens the print dialog, has CreateCutListPrintData lay the cut list, both
 * aggregate tables and an optional 3D snapshot onto page canvases, and prints the chosen page
 * range.
 */
using MaterialDesignThemes.Wpf;
using OpenTK;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Drawing.Color;

using MahApps.Metro.Controls;

namespace caDiy3D
{
	public partial class MainWindow : MetroWindow
	{
        #region Private Method
        #region Material Layout
        private void canvasCutList_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
            // Rotation stays disabled unless the press below lands on a part whose type and size
            // pass the check further down.
            tbButtonCutListPartsRot.IsEnabled = false;

			// A press on the bare canvas (the canvas itself is the event source) clears the
			// selection both in the cut list and in the 3D scene, then repaints so the 3D
			// highlight disappears.
			if (canvasCutList.Equals(e.Source) == true)
			{
				m_CutListManager.Select(null);

				foreach (var item in m_SelectedModels)
				{
					item.Selected = false;
				}

				m_SelectedModels.Clear();

				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

				// Keeping the hit element in m_elementCutList lets the flip handlers act on it
				// later.
				m_elementCutList = m_CutListManager.SearchElement(e.GetPosition(canvasCutList));

				if (m_elementCutList is CutBaseComment comment)
				{
					if (comment.Editing == true) return;
					// A double-click on a comment that is not already being edited opens its text
					// editor and marks the document as changed; Handled stops the click from going
					// further.
					if (e.ClickCount >= 2) { comment.textCommnet_Edited(canvasCutList); e.Handled = true; updateConfirmationFlag(); }
				}
				// A background press never starts a drag, because the move handler only tracks
				// while m_isMouseDown is set.
				m_dragsourceUIElement = null;
			}
			else
			{
				// SearchParts also updates m_elementCutList through the ref argument; a miss
				// clears the drag source and ends handling.
				m_elementCutPartsControl = m_CutListManager.SearchParts(e.GetPosition(canvasCutList), ref m_elementCutList);
				if (m_elementCutPartsControl == null) { m_dragsourceUIElement = null; return; }

				m_CutPartsControl = m_elementCutPartsControl as CutPartsControl;
				if (m_CutPartsControl != null)
				{
					if (m_CutPartsControl.Editing == true) return;
					if (e.ClickCount >= 2)
					{
						// The editor is placed at the screen cursor position, taken from the
						// Windows Forms cursor rather than canvas coordinates.
						Point p = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
						textInfo_Edited(p);
						e.Handled = true;
						return;
					}
				}

				// Arms a possible drag: the move handler compares later positions with
				// m_dragStartMousePoint, which is taken relative to the window root.
				m_isMouseDown = true;
				m_dragsourceUIElement = m_elementCutPartsControl;
				m_dragStartMousePoint = e.GetPosition(null);

				m_CutListManager.Select(m_CutPartsControl);

				// 3Dモデル選択
				foreach (var item in m_SceneModels) item.Selected = false;
				m_SelectedModels.Clear();
				_2xObject model = getPartsSelectedModel(m_CutPartsControl);
				if ((model != null) && (CheckVisibleLayer(model.Layer) == true) && (model.Hide == false)) { m_SelectedModels.Add(model); model.Selected = true; }
				
				bool longRodTypeParts=m_CutPartsControl.IsLongRodTypeParts();
				// The rotate button is enabled only for the listed board types, and only while
				// Size.Z does not exceed StandardSize.X.
				if (m_CutPartsControl.Object.ModelType == ModelType.eModelTypePineBoard ||
					m_CutPartsControl.Object.ModelType == ModelType.eModelTypePlyWood||
					m_CutPartsControl.Object.ModelType == ModelType.eModelTypeDiyMaterial &&!longRodTypeParts)
				{
					if (m_CutPartsControl.Object.Size.Z <= m_CutPartsControl.Object.StandardSize.X)
					{
						tbButtonCutListPartsRot.IsEnabled = true;
					}
				}

				StatusBarText1.Text = string.Format("Left:{0:F1}, Top:{1:F1}", m_startDragElementPoint.X, m_startDragElementPoint.Y);
				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}

		private void canvasCutList_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Release always goes through DragFinished, which also clears m_isMouseDown when no
			// drag was under way.
			DragFinished();
		}

		private void canvasCutList_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// Moves are ignored unless a part press armed a drag.
			if (m_isMouseDown == false) return;

			if (m_isDragging == false)
			{
				Point p = e.GetPosition(null);
				double dx = System.Math.Abs(m_dragStartMousePoint.X - p.X);
				double dy = System.Math.Abs(m_dragStartMousePoint.Y - p.Y);
				// A drag starts only after the pointer moves more than 10 units from the press
				// point (squared distance above 100); e.g. dx 6, dy 9 gives 36 + 81 = 117, so the
				// drag starts. If the button was already released, the armed state is cleared
				// instead.
				if (dx * dx + dy * dy > 100)
				{
					if (e.LeftButton == MouseButtonState.Pressed) DragStarted();
					else DragFinished();
				}
			}
			else
			{
				if (e.LeftButton == MouseButtonState.Pressed) DragMoved();
				else DragFinished();
			}
		}

		/// <summary>
		/// Records the element's canvas position and attaches an AdornerCutParts overlay, so the
		/// part itself stays where it is and only the overlay follows the mouse.
		/// </summary>
		private void DragStarted()
		{
			m_isDragging = true;

			m_startDragElementPoint.X = Canvas.GetLeft(m_dragsourceUIElement);
			m_startDragElementPoint.Y = Canvas.GetTop(m_dragsourceUIElement);

			m_overlayElement = new AdornerCutParts(m_dragsourceUIElement);
			AdornerLayer.GetAdornerLayer(m_dragsourceUIElement).Add(m_overlayElement);
		}

		private void DragMoved()
		{
			Point p = Mouse.GetPosition(this);

			// Offsets are measured from the press point, so the overlay moves by exactly the
			// pointer's travel.
			m_overlayElement.LeftOffset = p.X - m_dragStartMousePoint.X;
			m_overlayElement.TopOffset = p.Y - m_dragStartMousePoint.Y;

			StatusBarText1.Text = string.Format("Left:{0:F1}, Top:{1:F1}", m_overlayElement.LeftOffset, m_overlayElement.TopOffset);
		}

		/// <summary>
		/// Ends a drag: the drop point d is the element's start position plus the overlay offsets,
		/// the overlay is removed, and the manager moves the part and recomputes both aggregate
		/// lists. Without a drag only the flags are reset.
		/// </summary>
		private void DragFinished()
		{
			if (m_isDragging)
			{
				Point d = new Point();
				d.X = m_startDragElementPoint.X + m_overlayElement.LeftOffset;
				d.Y = m_startDragElementPoint.Y + m_overlayElement.TopOffset;

				AdornerLayer.GetAdornerLayer(m_overlayElement.AdornedElement).Remove(m_overlayElement);

				// The pointer position relative to stackPanelCutList is passed to Move together
				// with d.
				Point p = Mouse.GetPosition(stackPanelCutList);

				m_CutPartsControl = m_dragsourceUIElement as CutPartsControl;

				if (m_CutPartsControl != null)
				{
					m_CutListManager.Move(m_CutPartsControl, p, d);
					m_CutListManager.RefreshAggregateList(m_SceneModels);
					m_CutListManager.RefreshPaintAggregateList(m_SceneModels);

					updateConfirmationFlag();
				}

				// Clearing the overlay reference ensures a later DragMoved cannot reuse the
				// removed adorner.
				m_overlayElement = null;
			}

			m_isDragging = false;
			m_isMouseDown = false;
		}

		/// <summary>
		/// カットリスト拡大率変更
		/// </summary>
		private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The slider value is truncated to an int percentage before zooming; the check guards
			// against events raised before the manager exists.
			System.Windows.Controls.Slider slider = sender as System.Windows.Controls.Slider;

			if (slider != null)
			{
				if (m_CutListManager != null) m_CutListManager.Zoom((int)slider.Value);
			}
		}

		/// <summary>
		/// 切断代変更
		/// </summary>
		private void spinnerCutOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (m_CutListManager != null)
			{
				// The offset is stored as a float, while the label shows the truncated integer
				// millimetre value, e.g. 3.7 is shown as "3mm".
				m_CutListManager.CutOffset = (float)spinnerCutOffset.Value;
				LabelCutListCutOffset.Content = string.Format("{0:0}mm", (int)spinnerCutOffset.Value);
			}
		}

		/// <summary>
		/// カットリスト選択　上下反転
		/// </summary>
		private void rbnButtonCutListPartsReverseTB_Click(object sender, RoutedEventArgs e)
		{
			// Does nothing unless a press has recorded an element in m_elementCutList.
			if (m_elementCutList != null)
			{
				m_CutListManager.ReverceTB();
				updateConfirmationFlag();
			}
		}

		/// <summary>
		/// カットリスト選択　左右反転
		/// </summary>
		private void rbnButtonCutListPartsReverseLR_Click(object sender, RoutedEventArgs e)
		{
			if (m_elementCutList != null)
			{
				m_CutListManager.ReverceLR();
				updateConfirmationFlag();
			}
		}

		/// <summary>
		/// カットリスト選択　90度回転
		/// </summary>
		private void tbButtonCutListPartsRot_Click(object sender, RoutedEventArgs e)
		{
            // Rotates the current selection and repaints the 3D view so the model matches.
            m_CutListManager.Rotation90();

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			updateConfirmationFlag();
		}
        #endregion

        #region ContextMenu
			/// <summary>
			/// Changes the thickness (Size.Z) of the right-clicked cut base and rescales its price
			/// and weight. Items whose menu index falls within the preset list take the preset's Z.
			/// Later items parse a header such as "12mm" into 12, then scale it by 0.001 to 0.012,
			/// the same unit as the presets. A header that fails to parse gives 0.
			/// </summary>
			private void menuCutListSize_Click(object sender, RoutedEventArgs e)
			{
				var menuitem = sender as System.Windows.Controls.MenuItem;
				if (menuitem != null)
				{
					int index = contextMenuCutListSizeChange.Items.IndexOf(menuitem);
					float thickness = 0.0f;
					if (index < m_StandardManager.ListSizePreset.Count)
						thickness = m_StandardManager.ListSizePreset[index].Size.Z;
					else
					{
						float.TryParse(menuitem.Header.ToString().Replace("mm", ""), out thickness);
						thickness *= 0.001f;
					}


					if (m_elementCutList != null)
					{
						CutBaseControl baseControl = m_elementCutList as CutBaseControl;

						if (baseControl != null)
						{
							OpenTK.Vector3 newsize = baseControl.Size;
							// The price scales linearly with thickness: unit price 1000 at Z 0.018
							// changed to 0.012 gives 1000 / 0.018 * 0.012 ≈ 666.7.
							float newPrice = baseControl.UnitPrice / newsize.Z * thickness;
							newsize.Z = thickness;
							float newWeight;
							if (baseControl.ModelType == ModelType.eModelTypeLumber || baseControl.ModelType == ModelType.eModelTypePineBoard || baseControl.ModelType == ModelType.eModelTypePlyWood)
							{
								// Box volume scaled by 100³ before specific gravity, then rounded:
								// 0.9 × 0.3 × 0.012 = 0.00324, × 1,000,000 = 3240, × 0.5 = 1620.
								newWeight=(float)System.Math.Round(newsize.X * newsize.Y * thickness * 100 * 100 * 100 * baseControl.SpecificGravity);
							}
							else if (baseControl.ModelType == ModelType.eModelTypeDiyMaterial)
							{
                                // DIY materials get both weight and price from the helper, which
                                // may overwrite newPrice through ref.
                                newWeight=GetWeightAndPriceValueAfterSizeChange(baseControl, newsize, ref newPrice);
							}
							else
							{
								// Other types use a cylinder with diameter X and length newsize.Z,
								// which now holds the new value: X 0.03, Z 0.9, gravity 0.5 gives
								// 0.015² × π × 0.9 × 1,000,000 × 0.5 ≈ 318.
								newWeight=(float)System.Math.Round(Math.Pow(newsize.X / 2, 2) * Math.PI * newsize.Z * 100 * 100 * 100 * baseControl.SpecificGravity);
							}
							baseControl.Size = newsize;
							baseControl.UnitPrice=newPrice;
							baseControl.Weight = newWeight;
							updateConfirmationFlag();
						}
					}
				}
				// Runs even when no cut base was changed, so the totals always reflect the current
				// sizes.
				m_CutListManager.RefreshAggregateList(m_SceneModels);
			}

			/// <summary>
			/// Records the screen cursor and the element under the pointer before the context menu
			/// opens; the size menu handler then acts on m_elementCutList.
			/// </summary>
			private void canvasCutList_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
				m_MouseRightDownPoint = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
				m_elementCutList = m_CutListManager.SearchElement(e.GetPosition(canvasCutList));

			}
        #endregion
        #region Buttons on Panel for Operation at Cut List
		/// <summary>
		/// Rebuilds the whole cut list from the scene models, sorted by SortModelListLength. Part
		/// texts and comments from the previous layout are carried over.
		/// </summary>
		private void rbnButtonCutListRemake_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

			m_dragsourceUIElement = null;
			foreach (var item in m_SelectedModels)
			{
				item.Selected = false;
			}
			m_SelectedModels.Clear();
			tbButtonCutListPartsRot.IsEnabled = false;


			// The old elements are copied before Clear so their part texts and comments can still
			// be read below.
			List<System.Windows.UIElement> exListItems = new List<System.Windows.UIElement>();
			m_CutListManager.CopyPartsList(exListItems);
			m_CutListManager.Clear();

			// Pausing aggregation avoids recomputing totals for every Add; they are refreshed once
			// after the loop.
			m_CutListManager.PauseAggregateList = true;

			var ListedModel = m_CutListManager.SortModelListLength(m_SceneModels);

			foreach (var model in ListedModel)
			{
				// Models that can be drawn become CutPartsControl items: layout models go to the
				// main canvas, the rest to the other-parts canvas.
				if (CutListManager.IsPossibleDrawingModel(model) == true)
				{
					CutPartsControl item = new CutPartsControl();
					item.CutID = model.UniqueID;
					item.Object = model;
					item.PartsText = CheckPartsComment(exListItems, model);
					item.LayerColor = GetFolderColor4(model.Layer, true);

					if (CutListManager.IsDrawingModel(model) == true)
					{
						m_CutListManager.Add(item);
                        canvasCutList.Children.Add(item);
					}
					else
					{
						m_CutListManager.AddOtherParts(item);
                        m_CutListManager.OtherModels_CanvasCutList.Children.Add(item);
                    }
				}
            }

			// Each old comment is reattached after the nearest separator before it in the old
			// order; comments that come before any separator are dropped.
			CutBaseSeparator PrevSeparator=null;

            foreach (var c in exListItems)
			{
				var FirstSeparator = c as CutBaseSeparator;
				var second = c as CutBaseComment;

				if (FirstSeparator != null)
				{
					PrevSeparator = FirstSeparator;
				}
				if (second != null && PrevSeparator != null)
				{
					m_CutListManager.AddComment(second, PrevSeparator);
				}
			}

			// Reapplies the folder-colour toggle, because the new controls are created without it.
			m_CutListManager.LayerColorMode(tbButtonCutListFolderColor.IsChecked.Value);

			m_CutListManager.PauseAggregateList = false;
			m_CutListManager.RefreshAggregateList(ListedModel);
			m_CutListManager.RefreshPaintAggregateList(ListedModel);

			Mouse.OverrideCursor = null;
			// The document is marked changed only when the manager reports handled parts.
			if (m_CutListManager.ExistHandledParts())
			{
				updateConfirmationFlag();
			}

			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
		}

		/// <summary>
		/// Returns the PartsText of the first part in any old CutBaseControl whose CutID equals the
		/// model's UniqueID, or "" if none matches, so a rebuild keeps user text.
		/// </summary>
		private string CheckPartsComment(List<System.Windows.UIElement> List, _2xObject model)
		{
			foreach (var item in List)
			{
				if (item is CutBaseControl cutBaseControl)
				{
					foreach (var item2 in cutBaseControl.PartsList)
					{
						if (item2.CutID == model.UniqueID)
						{
							return item2.PartsText;
						}
					}
				}
			}
			return "";
		}

		private void rbnButtonCutListPartsText_Click(object sender, RoutedEventArgs e)
		{

			// A comment or page break is inserted relative to the selected base, so nothing
			// happens while none is selected (index -1). Afterwards the part selection is cleared.
			if (m_CutListManager.getSelectedBaseIndex() == -1) return;
			m_CutListManager.AddComment();
			updateConfirmationFlag();
			deselectCutParts();
		}

		private void rbnButtonCutListNewPage_Click(object sender, RoutedEventArgs e)
		{
			if (m_CutListManager.getSelectedBaseIndex() == -1) return;

			m_CutListManager.AddNewPage();
			updateConfirmationFlag();
			deselectCutParts();
		}


		private void tbButtonCutListFolderColor_Click(object sender, RoutedEventArgs e)
		{
			if (tbButtonCutListFolderColor != null)
			{
				// The same toggle drives both the cut list colours and the camera's layer
				// colouring, followed by a repaint.
				m_CutListManager.LayerColorMode(tbButtonCutListFolderColor.IsChecked.Value);

				m_Camera.LayerColorMode = tbButtonCutListFolderColor.IsChecked.Value;
				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}
		#endregion

        private void rbnButtonCutListPrint_Click(object sender, RoutedEventArgs e)
        {
            // Page orientation and design size come from the saved application settings.
            CutListPrintExecute(
                caDiy3D.Properties.Settings.Default.CutListPrint_IsLandscape,
                caDiy3D.Properties.Settings.Default.CutListPrint_DesignSize);
        }
        public void CutListPrintExecute(bool IsLandScape, double DesignSize)
        {
            try
            {
                // Canvases from an earlier print are discarded before a new layout is built.
                m_CutListPrintData.Clear();

                // Orientation is set on the ticket before the dialog opens, so the dialog shows it
                // as the default.
                if (IsLandScape == true)
                    m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                else
                    m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Portrait;

                m_dialogPrt.UserPageRangeEnabled = true;

                if (m_dialogPrt.ShowDialog() == true)
                {

                    double printableWidth = m_dialogPrt.PrintableAreaWidth;
                    double printableHeight = m_dialogPrt.PrintableAreaHeight;

                    // Pages are laid out for the printable area of the printer picked in the
                    // dialog.
                    CreateCutListPrintData(m_CutListPrintData, printableWidth, printableHeight, DesignSize);

                    FixedDocument doc = new FixedDocument();
                    int pagenum = 1;
                    foreach (Canvas cvs in m_CutListPrintData)
                    {
                        // With a user range, pages before PageFrom are skipped and the loop stops
                        // after PageTo. E.g. range 2–3 over five canvases: canvas 1 is skipped,
                        // canvases 2 and 3 are added, and canvas 4 ends the loop.
                        if (m_dialogPrt.PageRangeSelection == PageRangeSelection.UserPages)
                        {
                            if (m_dialogPrt.PageRange.PageFrom > pagenum)
                            {
                                pagenum++;
                                continue;
                            }
                            if (m_dialogPrt.PageRange.PageTo < pagenum)
                            {
                                break;
                            }
                            pagenum++;
                        }


                        FixedPage fixedPage1 = new FixedPage() { Width = printableWidth, Height = printableHeight };
                        fixedPage1.Children.Add(cvs);
                        PageContent pageContent1 = new PageContent();
                        pageContent1.Child = fixedPage1;
                        doc.Pages.Add(pageContent1);
                    }
                    // An empty range gives no pages, so a warning is shown instead of printing.
                    if (doc.Pages.Count <= 0)
                    {
                        var printErrorMsg = Properties.Resources.CutBasePrintPageError;
                        CustomMessageBox.Show(this, printErrorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        m_dialogPrt.PrintDocument(doc.DocumentPaginator, Properties.Resources.mainmsgdialogPrt);
                    }

                    // CreateCutListPrintData raised the zoom for layout; this restores the
                    // slider's zoom on screen.
                    m_CutListManager.Zoom((int)sliderCutListZoom.Value); //カットリスト拡大率戻し
                }
            }
            catch (Exception ex)
            {
                // Any failure in dialog, layout or printing is logged and reported, and not
                // rethrown.
                Log.GetInstance().WriteException(new Exception(ex.ToString()));
                CustomMessageBox.Show(this,Properties.Resources.MainWindowCutList_CutListPrintExecute_Ex001, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Lays out the cut list on an oversized canvas, factorbase times the printable area (1.5
        /// landscape, 1.8 portrait), then shrinks each page by factor = 1 / factorbase. Elements
        /// are placed in order, and a new page starts whenever the next one would pass the frame
        /// height. Returns factor.
        /// </summary>
        private double CreateCutListPrintData(List<System.Windows.Controls.Canvas> listPrintData, double PrintableWidth, double PrintableHeight, double DesignSize, bool isPdfOutput=false)
        {

            double factor = 0;
            double factorbase = 0;
            Point ul;
            Point elem;
            Point ScrollOffset;
            Point listLocation;
            double margin = 48;

            Canvas cvsnow = new Canvas();
            if (PrintableWidth > PrintableHeight)
            {
                factorbase = 1.5;
                factor = 1.0 / factorbase;
            }
            else
            {
                factorbase = 1.8;
                factor = 1.0 / factorbase;
            }

            // E.g. landscape printable 1056 × 816 gives a 1584 × 1224 working canvas, later scaled
            // by 0.667 back to 1056 × 816.
            cvsnow.Width = PrintableWidth * factorbase;
            cvsnow.Height = PrintableHeight * factorbase;

            Size maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

            //　カットリスト生成
            List<System.Windows.UIElement> listElems = new List<System.Windows.UIElement>();
            // Flat, ordered list of separators, comments, cut bases and page breaks as shown on
            // screen.
            m_CutListManager.GetCutBaseList(listElems);

            //拡大率リセット
            m_CutListManager.Zoom((int)sliderCutListZoom.Value + 100);


            // ul is the top-left content corner inside the margin, 30 units lower for the header;
            // with landscape it is (72, 102).
            ul = new Point(margin * factorbase, margin * factorbase + 30);
            elem = ul;

            for (int i = 0; i < listElems.Count; i++)
            {

                var elem2 = listElems[i];
                CutBaseSeparator elem2_1 = null;
                CutBaseControl elem2_2 = null;
                CutBaseComment elem2_3 = null;
                CutBaseNewPage elem2_4 = null;

                // Each element type is checked on its own; the branches below copy the element, so
                // the on-screen controls are not moved onto the print canvas.
                if ((elem2_1 = elem2 as CutBaseSeparator) != null)
                {
                    Point loc = elem2_1.GetLocation();


                    // The page-break test compares the element's bottom with the frame bottom,
                    // ul.Y + maxsize.Height.
                    if (ul.Y + maxsize.Height < elem.Y + loc.Y + elem2_1.Height)
                    {
                        PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                        maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                        // NewPage後の開始座標
                        elem.Y = ul.Y - loc.Y;
                    }

                    CutBaseSeparator elem2_1_1 = new CutBaseSeparator(elem2_1);
                    elem2_1_1.PrintedColor();
                    if (isPdfOutput)
                    {
                        // For PDF output the copy takes the page background instead of its own.
                        elem2_1_1.Background = cvsnow.Background;
                    }
                    // Separators span the printable width minus both margins, in working-canvas
                    // units: (1056 − 96) × 1.5 = 1440.
                    elem2_1_1.Width = (PrintableWidth - margin * 2) * factorbase;
                    Canvas.SetLeft(elem2_1_1, elem.X + loc.X);
                    Canvas.SetTop(elem2_1_1, elem.Y + loc.Y);
                    cvsnow.Children.Add(elem2_1_1);

                    loc.Y += elem2_1_1.Height;

                }
                if ((elem2_3 = elem2 as CutBaseComment) != null)
                {
                    Point loc = elem2_3.GetLocation();

                    if (ul.Y + maxsize.Height < elem.Y + loc.Y + elem2_3.Height)
                    {
                        PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                        maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                        // NewPage後の開始座標
                        elem.Y = ul.Y - loc.Y;
                    }

                    CutBaseComment elem2_3_1 = new CutBaseComment(elem2_3);
                    elem2_3_1.PrintedColor();
                    if (isPdfOutput)
                    {
                        elem2_3_1.Background = cvsnow.Background;
                    }
                    Canvas.SetLeft(elem2_3_1, elem.X + loc.X);
                    Canvas.SetTop(elem2_3_1, elem.Y + loc.Y);
                    cvsnow.Children.Add(elem2_3_1);

                    loc.Y += elem2_3.ActualHeight;
                }
                if ((elem2_2 = elem2 as CutBaseControl) != null)
                {
                    Point loc = elem2_2.GetLocation();

                    if (ul.Y + maxsize.Height < elem.Y + loc.Y + elem2_2.Height)
                    {
                        PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                        maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                        // NewPage後の開始座標
                        elem.Y = ul.Y - loc.Y;
                    }

                    loc.X += elem.X;
                    loc.Y += elem.Y;

                    // The copy's parts are drawn onto the page by SetPartsPrintCanvas at the same
                    // location.
                    CutBaseControl elem2_2_1 = new CutBaseControl(elem2_2, true);
                    Canvas.SetLeft(elem2_2_1, loc.X);
                    Canvas.SetTop(elem2_2_1, loc.Y);
                    cvsnow.Children.Add(elem2_2_1);

                    //---------------------------------------------
                    // SetPartsPrintCanvas内部でカットリストトレンスフォームを実施
                    //---------------------------------------------
                    elem2_2_1.SetPartsPrintCanvas(cvsnow, loc);

                    loc.Y += elem2_2_1.Height;
                }
                if ((elem2_4 = elem2 as CutBaseNewPage) != null)
                {
                    Point loc = elem2_4.GetLocation();

                    // An explicit page break always flushes the current page, whatever space
                    // remains.
                    PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                    maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                    // NewPage後の開始座標
                    elem.Y = ul.Y - loc.Y;
                }
            }

			// The aggregate list's on-screen offset within stackPanelCutListMain is converted from
			// physical pixels to device-independent units; at 150% scaling a 300-pixel offset
			// becomes 200.
			var DpiScaleFactor = _2xUtility.GetDpiScaleFactor(this);
			listLocation = cutAggregateList.PointToScreen(new Point(0, 0));  // same with canvasName.PointToScreen
			ScrollOffset = stackPanelCutListMain.PointToScreen(new Point(0, 0));
			listLocation.X -= ScrollOffset.X;
			listLocation.Y -= ScrollOffset.Y;
			listLocation.X = listLocation.X / DpiScaleFactor.X;
			listLocation.Y = listLocation.Y / DpiScaleFactor.Y;

			if (maxsize.Height < elem.Y + listLocation.Y + cutAggregateList.ActualHeight)
            {
                PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                // NewPage後の開始座標
                elem.Y = ul.Y - listLocation.Y;
            }
            {
                // The material aggregate table is rebuilt from copies: a header table, then one
                // copied row per item, with the header repeated on each new page.
                CutAggregateList elem_1 = new CutAggregateList(cutAggregateList);
                CutAggregateListBaseTable elem_2 = new CutAggregateListBaseTable(elem_1);
                if (elem_2 != null)
                {
                    // Disabling the copied header keeps it out of interaction on the printed page.
                    elem_2.gridHeadder.IsEnabled = false;
                }
                Canvas.SetLeft(elem_2, elem.X + listLocation.X);
                Canvas.SetTop(elem_2, elem.Y + listLocation.Y);
                cvsnow.Children.Add(elem_2);
                listLocation.Y += (elem_2.labelHeadder.Height + elem_2.gridHeadder.Height + 10);
                for (int i = 0; i < elem_1.listMaterial.Children.Count; i++)
                {
                    CutAggregateListBaseItem elem_3 = new CutAggregateListBaseItem((CutAggregateListItem)elem_1.listMaterial.Children[i]);
                    elem_3.textBoxUnitPrice.IsReadOnly = true;

                    // 単価の背景を変更
                    if ((elem_3.LinkParts.Count == 0) && (elem_3.UnitPrice == 0) && (elem_3.SizeText == ""))
                    {
                        elem_3.textBoxUnitPrice.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        elem_3.textBoxUnitPrice.Background = Brushes.White;
                        elem_3.textBoxUnitPrice.Foreground = Brushes.Gray;
                    }

                    // 木取り概算（個数0を削除して、重量0は非表示）
                    if (elem_3.labelType.Content.ToString() == caDiy3D.Properties.Resources.WoodCuttingEstimate)
                    {
                        // Wood-cutting estimate rows with a count of "0" are left out, and a
                        // weight of "0" is hidden.
                        if (elem_3.labelNum.Content.ToString() == "0")
                        {
                            continue;
                        }
                        else if (elem_3.labelWeight.Content.ToString() == "0")
                        {
                            elem_3.labelWeight.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }

                    // 改ページ
                    if (ul.Y + maxsize.Height < elem.Y + listLocation.Y + elem_2.gridHeadder.Height + 10)
                    {
                        PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                        maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                        // NewPage後の開始座標
                        elem.Y = ul.Y - listLocation.Y;

                        CutAggregateListBaseTable elem_5 = new CutAggregateListBaseTable(elem_1);
                        if (elem_5 != null)
                        {
                            elem_5.gridHeadder.IsEnabled = false;
                        }
                        Canvas.SetLeft(elem_5, elem.X + listLocation.X);
                        Canvas.SetTop(elem_5, elem.Y + listLocation.Y);
                        cvsnow.Children.Add(elem_5);
                        listLocation.Y += (elem_5.labelHeadder.Height + elem_5.gridHeadder.Height + 10);
                    }
                    Canvas.SetLeft(elem_3, elem.X + listLocation.X);
                    Canvas.SetTop(elem_3, elem.Y + listLocation.Y);
                    cvsnow.Children.Add(elem_3);
                    // Rows advance by the header grid height plus 5, regardless of the row's own
                    // height.
                    listLocation.Y += (elem_2.gridHeadder.Height + 5);
                }
            }
            {
                // The paint aggregate table follows the material table, using the same header, row
                // and page-break pattern.
                PaintAggregateList elem_1 = new PaintAggregateList(paintAggregateList);
                PaintAggregateListBaseTable elem_2 = new PaintAggregateListBaseTable(elem_1);
                if (elem_2 != null)
                {
                    elem_2.gridHedder.IsEnabled = false;
                }
                listLocation.Y += (elem_2.gridHedder.Height + 5);
                if (maxsize.Height < elem.Y + listLocation.Y + paintAggregateList.ActualHeight)
                {
                    PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                    maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                    // NewPage後の開始座標
                    elem.Y = ul.Y - listLocation.Y;
                }

                Canvas.SetLeft(elem_2, elem.X + listLocation.X);
                Canvas.SetTop(elem_2, elem.Y + listLocation.Y);
                cvsnow.Children.Add(elem_2);
                listLocation.Y += (elem_2.labelHeadder.Height + elem_2.gridHedder.Height + 10);
                for (int i = 0; i < elem_1.listPaint.Children.Count; i++)
                {
                    PaintAggregateListBaseItem elem_3 = new PaintAggregateListBaseItem((PaintAggregateListItem)elem_1.listPaint.Children[i]);

                    // マスキングテープの単価を削除
                    if ((elem_3.UnitPrice == 0) && (elem_3.NameText == caDiy3D.Properties.Resources.CutListManager_UnpaintedMat))
                    {
                        elem_3.textBoxUnitPrice.Visibility = System.Windows.Visibility.Hidden;
                    }

                    if (ul.Y + maxsize.Height < elem.Y + listLocation.Y + elem_2.gridHedder.Height + 10)
                    {
                        PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                        maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                        // NewPage後の開始座標
                        elem.Y = ul.Y - listLocation.Y;

                        PaintAggregateListBaseTable elem_5 = new PaintAggregateListBaseTable(elem_1);
                        if (elem_5 != null)
                        {
                            elem_5.gridHedder.IsEnabled = false;
                        }

                        Canvas.SetLeft(elem_5, elem.X + listLocation.X);
                        Canvas.SetTop(elem_5, elem.Y + listLocation.Y);
                        cvsnow.Children.Add(elem_5);
                        listLocation.Y += (elem_5.labelHeadder.Height + elem_5.gridHedder.Height + 10);
                    }


                    Canvas.SetLeft(elem_3, elem.X + listLocation.X);
                    Canvas.SetTop(elem_3, elem.Y + listLocation.Y);
                    cvsnow.Children.Add(elem_3);
                    listLocation.Y += (elem_2.gridHedder.Height + 5);
                }
            }

            // A positive DesignSize adds an off-screen 3D snapshot below the tables. Its width is
            // the canvas extent minus the side offsets, times DesignSize, and its height is the
            // width / 1.41421356 (about √2).
            if (0<DesignSize)
            {
                // 1/1scaleのビットマップを作る
                System.Drawing.Bitmap CaptureFrame = null;
                int bitmapWidth, bitmapHeight;
                var margins = (elem.X + listLocation.X) * 2;
                if (PrintableWidth > PrintableHeight)
                {
                    // In landscape the snapshot width is based on the canvas height, not its
                    // width.
                    bitmapWidth = (int)((cvsnow.Height - margins) * DesignSize);
                    bitmapHeight = (int)(bitmapWidth / 1.41421356);
                }
                else
                {
                    bitmapWidth = (int)((cvsnow.Width - margins) * DesignSize);
                    bitmapHeight = (int)(bitmapWidth / 1.41421356);
                }

                // マテリアルレイアウトの3Dモデル選択解除
                foreach (var item in m_SceneModels)
                {
                    item.Hot = false;
                    item.Selected = false;
                }
                m_SelectedModels.Clear();

                SetProperty();

                // ウィンドウサイズを超える大きなBitmapを作成しようとすると、オフスクリーンレンダリングの解像度の都合により
                // 正しい描画ができないので、レイアウトに納まるように縮小します
                if (GetGLMajerVersion() < 3)
                {
                    // 縮小率は10%としています。
                    while ((bitmapWidth > glControl1.Width) || (bitmapHeight > glControl1.Height))
                    {
                        bitmapWidth = (int)(bitmapWidth * 0.9);
                        bitmapHeight = (int)(bitmapHeight * 0.9);
                    }
                }

                CaptureFrame = new System.Drawing.Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                // PrinterWindow receives the scene, camera, settings, GL control and layer list,
                // and PrintFunctionInitialize runs before the off-screen render fills
                // CaptureFrame.
                PrinterWindow cPrinter = new PrinterWindow();
                cPrinter.PrintDocument = m_PrintDocument;
                cPrinter.SceneModels = m_SceneModels;
                cPrinter.Settings = m_Settings;
                cPrinter.GLControl = glControl1;
                cPrinter.Camera = m_Camera;
                cPrinter.MainWindowListBoxLayer = listBoxLayer;
                cPrinter.PrintFunctionInitialize();
                cPrinter.CreateOffScreenRender(ref CaptureFrame, m_Camera);

                // ビットマップに枠線を付ける
                using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(CaptureFrame))
                {
                    // A 3-pixel frame drawn inset by 1 keeps the border inside the bitmap.
                    gr.DrawRectangle(new System.Drawing.Pen(System.Drawing.Brushes.DarkSlateGray, 3), 1, 1, CaptureFrame.Width - 3, CaptureFrame.Height - 3);
                }

                System.Windows.Controls.Image printImage = new System.Windows.Controls.Image();
                using (MemoryStream ms = new MemoryStream())
                {
                    CaptureFrame.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    ms.Seek(0, SeekOrigin.Begin);
                    System.Windows.Media.Imaging.BitmapImage bi2 = new System.Windows.Media.Imaging.BitmapImage();
                    bi2.BeginInit();
                    // OnLoad makes the image read the whole stream during EndInit, so disposing
                    // the MemoryStream afterwards is allowed.
                    bi2.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bi2.StreamSource = ms;
                    bi2.EndInit();
                    printImage.Source = bi2;
                }

                // 図面が入るかチェック
                listLocation.Y += 20;
                if (maxsize.Height < elem.Y + listLocation.Y + CaptureFrame.Height)
                {
                    PrintCutListNewPage(listPrintData, ref cvsnow, factor);
                    maxsize = CutListSetOuterFrame(cvsnow, margin, PrintableWidth, PrintableHeight, factorbase);

                    // NewPage後の開始座標
                    elem.Y = ul.Y - listLocation.Y;
                }

                Canvas.SetLeft(printImage, elem.X + listLocation.X);
                Canvas.SetTop(printImage, elem.Y + listLocation.Y);
                cvsnow.Children.Add(printImage);
                listLocation.Y += (CaptureFrame.Height + 10);
            }

            // The last page gets the same shrink as flushed pages: the scale transform plus a
            // matching width and height reduction.
            var tform = new System.Windows.Media.ScaleTransform(factor, factor);
            cvsnow.RenderTransform = tform;
            cvsnow.Width *= factor;
            cvsnow.Height *= factor;
            listPrintData.Add(cvsnow);

            // Page numbers are filled only now, because the total page count is known only after
            // layout.
            int pageindex = 1;
            int pagemax = listPrintData.Count;

            for (int i = 0; i < listPrintData.Count; i++)
            {
                Canvas cvspage = listPrintData[i];

                TextBlock tb = new TextBlock();
                for (int j = 0; j < cvspage.Children.Count; j++)
                {
                    // 指定要素取得
                    tb = cvspage.Children[j] as TextBlock;
                    // 指定要素がTextBlockの場合
                    if (tb != null)
                    {
                        // 指定要素の名前がテキストの場合
                        if (tb.Name == "textBlockPageIndex")
                        {
                            string pagestr = string.Format("{0:0}/{1:0}", pageindex, pagemax);
                            CutListPageHeader(cvspage, margin, PrintableWidth, factorbase, pagestr);

                            break;
                        }
                    }
                }
                pageindex++;
            }

            return factor;
        }

        #endregion
    }
}
