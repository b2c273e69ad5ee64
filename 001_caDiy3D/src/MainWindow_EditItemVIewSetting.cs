/*
 * Implements the paint panel of the main window: editing, deleting, reordering, importing and
 * exporting paints and their detail rows, and applying paints to scene objects. The tree shows the
 * selected paint set, with paints as top-level items and detail rows as their children; each
 * item's Tag holds the paint or detail object. Edits are written to m_PaintManager, to the manager
 * selected in comboBoxPaintSet and, where relevant, to m_UsingPaintSet; entries are matched by
 * PaintID. Object changes set the diffuse colour, specular value and texture, then usually push an
 * undo step and re-render. A search box uses a 500 ms timer, so a search runs only after typing
 * pauses.
 */
using System;
using System.Xml;
using System.Text;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.IO;
using MahApps.Metro.Controls;
using OpenTK;
using OpenTK.Input;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Documents;
//20150804 >>>
using Forms = System.Windows.Forms;
using System.ServiceModel;
using System.Xml.Serialization;
//20150804 <<<
using Net3dBool;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Media.Converters;
using System.Windows.Media.Animation;
using System.Management;

namespace caDiy3D
{
	public partial class MainWindow : MetroWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		#region Members
		#region Customize Items ----------
		/// <summary>
		/// Last non-zero width of the paint panel column, kept so that hiding and showing the panel
		/// restores the user's width.
		/// </summary>
		private double m_PaintPanelWidth;
        #endregion

        #region Fields ----------

        /// <summary>
        /// ペイントセットが編集されたかどうか。
        /// </summary>
        private bool m_PaintSetEdited;
		/// <summary>
		/// Holds the paints shown in the tree for the current set. Export writes it out whole, and
		/// delete and reorder change it together with the manager selected in the combo box.
		/// </summary>
		private _2xPaintManager m_PaintManager; // ペイントセットリストを管理
		/// <summary>
		/// Holds the imported paint sets. Search walks its PaintSetList, and import adds to it.
		/// </summary>
		private _2xPaintSetManager m_PaintSetManager; // ペイントリストを管理
		/// <summary>
		/// Paints currently applied to scene objects. A copy is added the first time a paint is
		/// used, with the set name appended in brackets.
		/// </summary>
		private _2xPaintManager m_UsingPaintSet; //ペイントセットに使われているペイントを管理
		/// <summary>
		/// Interval of the search timer in milliseconds. A search runs only once this long has
		/// passed with no further change to the text.
		/// </summary>
		private const int USINGPAINT = 500; // ペイントキーボード受付可能時間
		/// <summary>
		/// Created by initPaintInfoSearchTimer, which must run before the search box raises
		/// TextChanged, or the handler dereferences null.
		/// </summary>
		private Forms.Timer m_PaintSearchTimer;

		#endregion

		/// <summary>
		/// Its GL context is made current again after the modal paint dialog closes.
		/// </summary>
		private GLControl glControl1;

		/// <summary>
		/// Texture handles passed to the paint edit dialog as ArrayTextureID.
		/// </summary>
		private int[] m_Texture;

        #endregion

        /// <summary>
        /// Opens an edit dialog for the selected tree item: the full paint dialog for a paint, or
        /// the capacity/area/price dialog for a detail row. Does nothing when nothing is selected.
        /// </summary>
        private void buttonPaintEdit_Clicked(object sender, RoutedEventArgs e)
		{
			// The selected item's Tag decides the branch below: a paint, a detail, or neither
			// (nothing happens).
			TreeViewItem tvi = this.treeView_Paint.SelectedItem as TreeViewItem;
			if (tvi == null) { return; }

			// At most one of these two casts succeeds, because a Tag holds one object.
			_2xPaintings paint = tvi.Tag as _2xPaintings;
			_2xPaintDetail detail = tvi.Tag as _2xPaintDetail;

			if (paint != null) {
				var dialog = new PaintsEditWindow(PaintsEditWindowMode.e_PAINT_EDIT_CHANGE);
				dialog.Owner = this;
				dialog.PaintName = paint.PaintName.Replace("__", "_");
				dialog.PaintColor = paint.PaintColor;
				dialog.PaintSpecular = paint.Specular;

				// The maker list is collected from the current paint manager and offered in the
				// dialog, so makers can be picked from existing ones.
				List<string> list = new List<string>();
				this.m_PaintManager.GetMakerList(ref list);
				foreach (string maker in list) {
					dialog.AddMekerName(maker);
				}

				dialog.PaintMaker = paint.PaintMaker;
				dialog.PaintBrand = paint.PaintBrand;
				dialog.PaintURL = paint.PaintURL;
				dialog.PaintImage = paint.PaintImage;
				dialog.PaintInfo = paint.PaintInfo;
				dialog.PaintTextureID = paint.PaintTextureID;
				dialog.ArrayPaintTextureID = m_ArrayPaintTextureID;	//178
				dialog.ArrayTextureID = m_Texture;

				//Paint画像設定
				if ((dialog.PaintImage != null) && (dialog.PaintImage != "")) {
					//エンコードされた文字をデコード
					BitmapImage bmpi = ConvertBase64ToBmpImg(dialog.PaintImage);
					// The stored image is a Base64 string. It is decoded here only when it is
					// non-empty, so the preview stays blank otherwise.
					dialog.ProductImage.Source = bmpi;
				}

				// ダイアログを表示
				bool? result = dialog.ShowDialog();
				// Cancel (false or null) leaves the paint, tree and scene unchanged.
				if (result == true) {
					paint.PaintName = dialog.PaintName.Replace("_", "__");
					paint.PaintColor = dialog.PaintColor;
					paint.Specular = dialog.PaintSpecular;
					paint.PaintMaker = dialog.PaintMaker;
					paint.PaintBrand = dialog.PaintBrand;
					paint.PaintURL = dialog.PaintURL;
					paint.PaintImage = dialog.PaintImage;
					paint.PaintInfo = dialog.PaintInfo;
					paint.PaintTextureID = dialog.PaintTextureID;

					// The header is built as [0] a Viewbox holding a Canvas whose first child is a
					// Path, [1] a Rectangle swatch and [2] the name Label. All three are refreshed
					// in place. A different header layout would make these casts fail.
					StackPanel panel = tvi.Header as StackPanel;
					(((panel.Children[0] as Viewbox).Child as Canvas).Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(Color.FromArgb(paint.PaintColor.A, paint.PaintColor.R, paint.PaintColor.G, paint.PaintColor.B));
					(panel.Children[1] as Rectangle).Fill = new SolidColorBrush(Color.FromArgb(paint.PaintColor.A, paint.PaintColor.R, paint.PaintColor.G, paint.PaintColor.B));
					(panel.Children[2] as Label).Content = paint.PaintName;

					// The tooltip is rebuilt from scratch: the product image first, then a column
					// with the info text and, only when info is present, a separator and the maker
					// line. If neither an image nor info text exists, the tooltip is removed.
					ToolTip tooltip = new ToolTip();
					StackPanel sp = new StackPanel();
					sp.Orientation = Orientation.Horizontal;
					if (dialog.ProductImage.Source != null) {
						System.Windows.Controls.Image view = new System.Windows.Controls.Image();
						view.Source = dialog.ProductImage.Source;
						view.Stretch = Stretch.None;
						view.HorizontalAlignment = HorizontalAlignment.Left;
						sp.Children.Add(view);
					}
					if (paint.PaintInfo.Length > 0) {
						TextBlock infoView = new TextBlock();
						TextBlock makerView = new TextBlock();
						Separator separator = new Separator();
						StackPanel paintInfo = new StackPanel();
						infoView.Text = paint.PaintInfo;
						if (sp.Children.Count != 0) {
							// Indents the text 10 px only when an image sits to its left. The
							// maker line copies this margin, so both texts stay aligned.
							infoView.Margin = new Thickness(10, 0, 0, 0);
						}

						paintInfo.Children.Add(infoView);

						if (paint.PaintMaker.Length > 0) {
							separator.Margin = new Thickness(10, 5, 0, 5);
							paintInfo.Children.Add(separator);

							makerView.Text = Properties.Resources.MainWindowPainting_0007 + paint.PaintMaker;
							makerView.Margin = infoView.Margin;
							paintInfo.Children.Add(makerView);
						}

						sp.Children.Add(paintInfo);
					}

					if (sp.Children.Count != 0) {
						tooltip.Content = sp;
						tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
						tvi.ToolTip = tooltip;
					}
					else {
						tvi.ToolTip = null;
					}

					// Order matters here. Scene objects are recoloured first, which also pushes
					// undo and re-renders. Then the in-use copy and the selected set's copy are
					// updated by PaintID, and the set is marked edited.
					ChangePaintObject(paint);
					ChangePaintFromUsingPaintSet(paint.PaintID, paint);
					((_2xPaintManager)this.comboBoxPaintSet.SelectedItem).ChangePaint(paint.PaintID, paint, null);
					m_PaintSetEdited = true;
				}
				// Runs after the dialog closes, whatever the result, so later OpenTK calls go to
				// the main view's context.
				this.glControl1.MakeCurrent();
			}
			else if (detail != null) {
				// A detail row's parent tree item carries the owning paint. If that item or its
				// paint is missing, the method returns without opening a dialog.
				TreeViewItem tviParent = tvi.Parent as TreeViewItem;
				if (tviParent == null) { return; }
				paint = tviParent.Tag as _2xPaintings;
				if (paint == null) { return; }

				var dialog = new PaintInfoEditWindow(PaintInfoEditWindowMode.e_PAINT_INFO_CHANGE);
				dialog.Owner = this;

				dialog.AddPaintName(paint.PaintName);
				dialog.Capacity = detail.capacity;
				dialog.Area = detail.area;
				dialog.Price = detail.price;
				// The dialog is given only this paint's name, so index 0 selects it.
				dialog.SelectPaintIndex = 0;

				// ダイアログを表示
				bool? result = dialog.ShowDialog();
				if (result == true) {
					detail.capacity = dialog.Capacity;
					detail.area = dialog.Area;
					detail.price = dialog.Price;
					// Refreshes the row text from the detail's Detail property after capacity,
					// area and price change.
					tvi.Header = detail.Detail;

					// Pushes the paint's whole details list, by PaintID, into the in-use set and
					// the selected set. The paint argument is passed as null.
					this.m_UsingPaintSet.ChangePaint(paint.PaintID, null, paint.Details);
					((_2xPaintManager)this.comboBoxPaintSet.SelectedItem).ChangePaint(paint.PaintID, null, paint.Details);
					m_PaintSetEdited = true;
				}
			}
		}

		/// <summary>
		/// Deletes the selected paint or detail row after a Yes/No confirmation, then refreshes
		/// button states.
		/// </summary>
		private void buttonPaintsDel_Click(object sender, RoutedEventArgs e)
		{
			TreeViewItem tvi = this.treeView_Paint.SelectedItem as TreeViewItem;
			if (tvi == null) { return; }

			_2xPaintings paint = tvi.Tag as _2xPaintings;
			_2xPaintDetail detail = tvi.Tag as _2xPaintDetail;

			if (paint != null) {
				MessageBoxResult result =
					CustomMessageBox.Show(this, Properties.Resources.MainWindowPainting_0008, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);

				if (result == MessageBoxResult.Yes) {
					// Every scene object using the deleted paint becomes unpainted: ID -1, an
					// all-zero colour, specular 0 and its own texture. Pictures get an opaque
					// white background and are flagged to rebuild their texture.
					foreach (_2xObject obj in m_SceneModels) {
						if (obj.PaintID == paint.PaintID) {
							obj.PaintID = -1;
							obj.PaintDiffuse = new OpenTK.Graphics.Color4();
							obj.PaintSpecular = 0;
							obj.TextureID = obj.ObjectTextureID;	//178

							if (obj.ModelType == ModelType.eModelTypePicture)
							{
								_2xPicture picture = (_2xPicture)obj;
								picture.BackColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
								picture.TextureChange = true;
							}
						}
					}

					// The paint is removed from the tree's manager and from the in-use set. It is
					// then looked up again by PaintID in the combo's selected manager and removed
					// there too.
					this.m_PaintManager.RemovePaint(paint);
					this.treeView_Paint.Items.Remove(tvi);
					RemovePaintFromUsingPaintSet(paint.PaintID);
					var pManager = (_2xPaintManager)comboBoxPaintSet.SelectedItem;
					paint = pManager.SearchPaintOnPaintid(paint.PaintID);
					pManager.RemovePaint(paint);
					m_PaintSetEdited = true;
				}
			}
			else if (detail != null) {
				// 削除確認
				MessageBoxResult result =
					CustomMessageBox.Show(this, Properties.Resources.MainWindowPainting_0009, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question);

				if (result == MessageBoxResult.Yes) {
					// With a detail row selected, this returns the parent paint.
					paint = GetPaintFromTreeView();
					paint.RemoveDetail(detail);
					(tvi.Parent as TreeViewItem).Items.Remove(tvi);

					// After a detail is removed, its paint's details list is copied to the in-use
					// set and to the matching paint in the selected set.
					ChangeUsingPaintSetDeteils(paint.PaintID, paint);
					((_2xPaintManager)this.comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paint.PaintID).Details = paint.Details;
					m_PaintSetEdited = true;
				}
			}

			// Runs whatever the outcome, so the buttons turn off once the deletion leaves nothing
			// selected.
			PaintListCheck_DeactivateButtons();
		}

		/// <summary>
		/// Applies the selected paint to each scene object that has no paint (PaintID below 0) and
		/// is on an unlocked, visible layer and not hidden.
		/// </summary>
		private void tbButtonPaintAllNonPaint_Click(object sender, RoutedEventArgs e)
		{
			_2xPaintings paint = GetPaintFromTreeView();
			if (paint != null) {
				// Converts 0–255 bytes to the 0–1 floats OpenTK uses. For example, R=128 gives
				// 128/255 ≈ 0.502.
				OpenTK.Graphics.Color4 diffuse = new OpenTK.Graphics.Color4(paint.PaintColor.R / 255.0f, paint.PaintColor.G / 255.0f, paint.PaintColor.B / 255.0f, paint.PaintColor.A / 255.0f);

				foreach (_2xObject obj in m_SceneModels) {
					// Already-painted objects keep their paint. Only the PaintID < 0 test admits
					// an object.
					if ((!CheckLockedLayer(obj.Layer)) && (CheckVisibleLayer(obj.Layer)) && (!obj.Hide) && (obj.PaintID < 0)) {
						obj.PaintID = paint.PaintID;
						obj.PaintDiffuse = diffuse;
						obj.PaintSpecular = (float)paint.Specular;
						obj.Selected = false;

						//テクスチャ処理追加  2016/03/20
						if (obj.ModelType == ModelType.eModelTypePicture) {
							_2xPicture picture = (_2xPicture)obj;
							picture.BackColor = System.Drawing.Color.FromArgb(paint.PaintColor.A, paint.PaintColor.R, paint.PaintColor.G, paint.PaintColor.B);
							picture.TextureChange = true;
						}
						else {
							// A PaintTextureID of -1 means the paint has no texture, so the object
							// goes back to its own ObjectTextureID. The display list is rebuilt so
							// the new texture and colour show.
							if (paint.PaintTextureID != -1) {
								obj.TextureID = paint.PaintTextureID;
							}
							else {
								obj.TextureID = obj.ObjectTextureID;
							}

							obj.CreateDisplayList();
						}
					}
				}
				// Adds a copy to the in-use set only the first time the paint is used. For
				// example, "Red" from set "Oils" becomes "Red (Oils)".
				if (m_UsingPaintSet.SearchPaintOnPaintid(paint.PaintID) == null) {
					_2xPaintings newPaint = new _2xPaintings(paint);
					newPaint.PaintName = newPaint.PaintName + " (" + comboBoxPaintSet.SelectedItem.ToString() + ")";	//20200714
					m_UsingPaintSet.AddPaint(newPaint);
				}

				//1.変更をプッシュ
				UndoPushExecute(false);
				//2.描画更新
				RenderScene(MainWindow.RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}

		/// <summary>
		/// Selects each object on an unlocked, visible layer that is not hidden and uses the
		/// selected paint, and deselects every other object. It then switches to the Home toolbar
		/// even when no paint is selected.
		/// </summary>
		private void tbButtonPaintSelectObj_Click(object sender, RoutedEventArgs e)
		{
			_2xPaintings paint = GetPaintFromTreeView();
			if (paint != null) {
				//Selectリスト解除
				m_SelectedModels.Clear();
				foreach (_2xObject obj in m_SceneModels) {
					if ((!CheckLockedLayer(obj.Layer)) && (CheckVisibleLayer(obj.Layer)) && (!obj.Hide)) {
						if (obj.PaintID == paint.PaintID) {
							obj.Selected = true;
							m_SelectedModels.Add(obj);
						}
						else {
							obj.Selected = false;
						}
					}
					else {
						obj.Selected = false;
					}
				}
				// The selection-changed handling runs only when at least one object matched.
				if (m_SelectedModels.Count > 0) {
					SelectModelsChanged(true);
				}
			}

			//ホームタブへ移行
			ChangeToolBar(tbMenuHome);
		}

		/// <summary>
		/// TreeViewでクリックされているPaintを返す
		/// </summary>
		private _2xPaintings GetPaintFromTreeView()
		{
			// Returns the paint for either kind of selection. A detail row is swapped for its
			// parent item, so callers get the owning paint. Returns null when nothing is selected
			// or the Tag is not a paint.
			TreeViewItem tvi = this.treeView_Paint.SelectedItem as TreeViewItem;
			if (tvi == null) {
				return null;
			}
			if (tvi.Parent is TreeViewItem) {
				tvi = tvi.Parent as TreeViewItem;
			}
			return tvi.Tag as _2xPaintings;
		}

		/// <summary>
		/// Shows the paint panel when blnset is true and hides it otherwise, by setting the width
		/// of grid column 6 and the visibility of the splitter and panel.
		/// </summary>
		private void setMaterialPanel(bool blnset)
		{
			if (this.MainGrid == null)
			{
				return;
			}

			//20100322 >>>
			const int PaintsPanelColumn = 6;

			// A zero width means the panel is already hidden. That value is not stored, so the
			// last visible width survives a hide.
			if (this.MainGrid.ColumnDefinitions[PaintsPanelColumn].Width.Value > 0)
			{
				// The remembered width is also written to the settings object each call.
				m_PaintPanelWidth = this.MainGrid.ColumnDefinitions[PaintsPanelColumn].Width.Value;
			}
			m_Settings.PaintsPanelWidth = m_PaintPanelWidth;
			//20200322 <<<

			double min = blnset ? 330 : 0;
			// Showing restores the remembered width with a 330 px minimum. Hiding sets both width
			// and minimum to 0, so the column can collapse.
			double width = blnset ? m_PaintPanelWidth : 0;
			Visibility vs = blnset ? Visibility.Visible : Visibility.Collapsed;

			//20100322 >>>
			this.MainGrid.ColumnDefinitions[PaintsPanelColumn].Width = new GridLength(width);
			//20100322 <<<
			this.MainGrid.ColumnDefinitions[PaintsPanelColumn].MinWidth = min;

			if (this.gridSplitterSidePanel != null)
			{
				//20100322 >>>
				this.gridSplitterPaintsPanel.Width = 5;
				this.gridSplitterPaintsPanel.Visibility = vs;
				//20100322 <<<
			}
			this.gridPaintsPanel.Visibility = vs;
		}

		/// <summary>
		/// Paints the selected objects when paint mode is on, and otherwise clears paint from them.
		/// </summary>
		private void PaintObject()
		{
			if (this.tbRadioPaintMode.IsChecked == true) {
				// Paint付与
				_2xPaintings paint = GetPaintFromTreeView();
				if (paint == null) {
					return;
				}
				OpenTK.Graphics.Color4 diffuse = new OpenTK.Graphics.Color4(paint.PaintColor.R / 255.0f, paint.PaintColor.G / 255.0f, paint.PaintColor.B / 255.0f, paint.PaintColor.A / 255.0f);

				foreach (_2xObject obj in m_SelectedModels) {
					// The previous ID is kept so that, after reassignment, the old paint can be
					// removed from the in-use set.
					int oldPaintID = obj.PaintID;
					obj.PaintID = paint.PaintID;
					obj.PaintDiffuse = diffuse;
					obj.PaintSpecular = (float)paint.Specular;
					obj.Selected = false;

					//テクスチャ処理追加  2020/03/13
					if (obj.ModelType == ModelType.eModelTypePicture) {
						_2xPicture picture = (_2xPicture)obj;
						picture.BackColor = System.Drawing.Color.FromArgb(paint.PaintColor.A, paint.PaintColor.R, paint.PaintColor.G, paint.PaintColor.B);
						picture.TextureChange = true;
					}
					else {
						if (paint.PaintTextureID != -1) {
							obj.TextureID = paint.PaintTextureID;
						}
						else {
							obj.TextureID = obj.ObjectTextureID;
						}

						obj.CreateDisplayList();
					}

					//ペイントを割り当てた物体がペイントに使われているペイントを管理から外す
					if (oldPaintID < 50000) {
						RemovePaintFromUsingPaintSet(oldPaintID);
					}
				}

				// 再描画
				RenderScene(MainWindow.RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);

				//paintをusingpaintsetにない場合追加する
				if (m_UsingPaintSet.SearchPaintOnPaintid(paint.PaintID) == null) {
					_2xPaintings newPaint = new _2xPaintings(paint);
					newPaint.PaintName = newPaint.PaintName + " (" + comboBoxPaintSet.SelectedItem.ToString() + ")"; // 2019/12/16	セット名を追加
					m_UsingPaintSet.AddPaint(newPaint);
				}
			}
			else {
				// Paint解除
				foreach (_2xObject obj in m_SelectedModels) {
					int oldPaintID = obj.PaintID;
					// Clearing writes the same unpainted state that delete uses: ID -1, an
					// all-zero colour and specular 0.
					obj.PaintID = -1;
					obj.PaintDiffuse = new OpenTK.Graphics.Color4();
					obj.PaintSpecular = 0;
					obj.Selected = false;

					//テクスチャ処理追加  2020/03/13
					if (obj.ModelType == ModelType.eModelTypePicture) {
						_2xPicture picture = (_2xPicture)obj;
						picture.BackColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
						picture.TextureChange = true;
					}
					else {
						// Non-picture objects go back to their own texture. Pictures instead get a
						// white background and a texture rebuild.
						obj.TextureID = obj.ObjectTextureID;	//178
					}
					if (oldPaintID < 50000) {
						RemovePaintFromUsingPaintSet(oldPaintID);
					}
				}
			}
		}

		/// <summary>
		/// Updates the colour, specular value and texture of every scene object already using this
		/// paint's ID, then pushes undo and re-renders. Called after a paint is edited. A null
		/// paint does nothing.
		/// </summary>
		private void ChangePaintObject(_2xPaintings paint)
		{
			if (paint != null) {
				OpenTK.Graphics.Color4 diffuse = new OpenTK.Graphics.Color4(paint.PaintColor.R / 255.0f, paint.PaintColor.G / 255.0f, paint.PaintColor.B / 255.0f, paint.PaintColor.A / 255.0f);
				foreach (_2xObject obj in m_SceneModels) {
					if (obj.PaintID == paint.PaintID) {
						obj.PaintDiffuse = diffuse;
						obj.PaintSpecular = (float)paint.Specular;

						//テクスチャ処理追加  2020/03/13
						if (obj.ModelType == ModelType.eModelTypePicture) {
							_2xPicture picture = (_2xPicture)obj;
							picture.BackColor = System.Drawing.Color.FromArgb(paint.PaintColor.A, paint.PaintColor.R, paint.PaintColor.G, paint.PaintColor.B);
							picture.TextureChange = true;
						}
						else {
							if (paint.PaintTextureID != -1) {
								obj.TextureID = paint.PaintTextureID;
							}
							else {
								obj.TextureID = obj.ObjectTextureID;
							}
						}
					}
				}

				//1.変更をプッシュ
				UndoPushExecute(false);

				//2.描画更新
				RenderScene(MainWindow.RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}

		/// <summary>
		/// Writes the current paint manager to a .cadiy_paint_list XML file. A paint or detail must
		/// be selected first; otherwise a warning is shown.
		/// </summary>
		private void tbButtonPaintListExport_Click(object sender, RoutedEventArgs e)
		{
			if (GetPaintFromTreeView() == null)
			{
				string str = Properties.Resources.MainWindowPainting_0020;
				CustomMessageBox.Show(this, str, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();

			string myProfile = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
			// The default folder is <My Documents>\<executable name>\Paint. It is created when
			// missing, so the dialog can open in it.
			string defaultPath = _2xUtility.MyDocumentsPath + "\\" + myProfile + "\\Paint";
			//保存フォルダ・ファイルチェック
			if (!System.IO.Directory.Exists(defaultPath))
			{
				System.IO.Directory.CreateDirectory(defaultPath);
			}

			dlg.Title = Properties.Resources.MainWindowPainting_0010;
			dlg.FileName = m_PaintManager.PaintSetName;
			dlg.InitialDirectory = defaultPath;
			dlg.Filter = "caDIY3D Paint List|*.cadiy_paint_list";
			// An empty path means there is nothing to save.
			string filename = GetFilePath_ShowDialog(dlg, true);
			if (filename != "")
			{
				//UTF-8(BOMなし)で書き出す
				System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
				// An empty prefix and namespace stop XmlSerializer from adding the xsi/xsd
				// namespace attributes to the root element.
				ns.Add(string.Empty, string.Empty);

				XmlSerializer serializer = new XmlSerializer(typeof(_2xPaintManager));

				//_2xPaintManagerをXMLに書き出し
				//ファイルに保存する
				StreamWriter sw = new StreamWriter(filename, false, new System.Text.UTF8Encoding(false));
				// The writer uses UTF8Encoding(false), so the file has no byte-order mark. Import
				// reads it with the same encoding.
				serializer.Serialize(sw, m_PaintManager, ns);
				sw.Close();
			}
		}

		/// <summary>
		/// Loads a paint set from a .cadiy_paint_list file, adds it as a new set and selects it in
		/// the combo box.
		/// </summary>
		private void tbButtonPaintListImport_Click(object sender, RoutedEventArgs e)
		{
			// ダイアログのインスタンスを生成
			System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

			//caDiy3Dマテリアルフォルダを開く
			string myProfile = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
			string materialPath = _2xUtility.MyDocumentsPath + "\\" + myProfile + "\\Paint";
			dlg.FileName = Properties.Resources.MainWindowPainting_0012;
			// 起動ディレクトリを指定する
			dlg.InitialDirectory = materialPath;

			// ファイルの種類を設定
			dlg.Filter = "caDIY3D Paint List|*.cadiy_paint_list";

			if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			if (dlg.FileName == "")
			{
				return;
			}

			// The extension check ignores case, so ".CADIY_PAINT_LIST" is also accepted.
			if (System.IO.Path.GetExtension(dlg.FileName).ToLower() != ".cadiy_paint_list")
			{
				string str = Properties.Resources.MainWindowPainting_0019;
				CustomMessageBox.Show(this, str, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			_2xPaintManager newsPaintsManager = new _2xPaintManager();
			XmlSerializer serializer = new XmlSerializer(typeof(_2xPaintManager));
			StreamReader sr = new StreamReader(dlg.FileName, new UTF8Encoding(false));

			try
			{
				// Any deserialisation failure lands in the catch below. It shows the file name in
				// a warning, closes the reader and adds nothing.
				newsPaintsManager = (_2xPaintManager)serializer.Deserialize(sr);
				if (newsPaintsManager.PaintSetName == null)//2020/03/30 PaintSetNameがない場合
				{
					// A file without a set name is named after the file. For example,
					// "Oils.cadiy_paint_list" gives "Oils".
					newsPaintsManager.PaintSetName = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName);//ファイル名を設定
				}

			}
			catch
			{
				string str = "";
				// 選択したファイルはデータを読み込める形式ではありませんでした。
				str = string.Format(Properties.Resources.MainWindowPainting_0013, dlg.FileName);
				CustomMessageBox.Show(this, str, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				sr.Close();
				return;
			}

			sr.Close();

			bool addable = false;
			// The search fills in addable. AddPaintSet then uses it, and returns false when the
			// set cannot be added, which the message ties to the set limit.
			m_PaintSetManager.SerchPaintSet(newsPaintsManager, out addable);	//ペイントセットを調べてIndex設定
			if (m_PaintSetManager.AddPaintSet(newsPaintsManager, addable) == false)	//ペイントセットを追加
			{
				string errmsg = Properties.Resources.mainPaintMaxPaintSetExceed;
				CustomMessageBox.Show(this, errmsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			// The new set goes in just before the last two combo entries. Selecting it right after
			// switches the panel to it.
			comboBoxPaintSet.Items.Insert(comboBoxPaintSet.Items.Count - 2, newsPaintsManager); //最後の2つ分は各ツールなのでその前に追加する
			comboBoxPaintSet.SelectedItem = newsPaintsManager;	//入れたペイントフォルダを選ばれたことにする
			m_PaintSetEdited = true;

			PaintListCheck_DeactivateButtons();
		}

		/// <summary>
		/// Moves the selected paint or detail one place up, in the tree and in the backing lists.
		/// An item already at the top is left alone, and the set is not marked edited.
		/// </summary>
		private void buttonPaintUp_Click(object sender, RoutedEventArgs e)
		{
			TreeViewItem item = (TreeViewItem)treeView_Paint.SelectedItem;

			if (item == null)
			{
				return;
			}

			if (item.Parent is TreeViewItem)
			{
				// A detail row is found by scanning each paint's children. It then moves only
				// within its own parent.
				foreach (TreeViewItem paiPanelItem in this.treeView_Paint.Items)
				{
					for (int i = 0; i < paiPanelItem.Items.Count; i++)
					{
						if (paiPanelItem.Items[i] == item)
						{
							if (i == 0)//先頭
							{
								return;
							}
							paiPanelItem.Items.Remove(item);
							paiPanelItem.Items.Insert(i - 1, item);
							break;
						}
					}
				}
				_2xPaintDetail detail = item.Tag as _2xPaintDetail;
				_2xPaintings paint = (item.Parent as TreeViewItem).Tag as _2xPaintings;
				if (paint != null && detail != null)
				{
					// The detail swap is made on the tree's paint, and its details list is copied
					// to the same-ID paint in the selected set.
					paint.ExchangePrevDetail(detail);
					((_2xPaintManager)comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paint.PaintID).Details = paint.Details;
				}
			}
			else
			{
				for (int i = 0; i < this.treeView_Paint.Items.Count; i++)
				{
					if (treeView_Paint.Items[i] == item)
					{
						if (i == 0)//先頭
						{
							return;
						}
						treeView_Paint.Items.Remove(item);
						treeView_Paint.Items.Insert(i - 1, item);
						break;
					}
				}

				_2xPaintings paint = item.Tag as _2xPaintings;
				if (paint != null)
				{
					// The paint is swapped in both managers. The second copy is found by PaintID,
					// so both lists keep the tree's order.
					m_PaintManager.ExchangePrevPaint(paint);
					_2xPaintManager pm = ((_2xPaintManager)comboBoxPaintSet.SelectedItem);
					paint = pm.SearchPaintOnPaintid(paint.PaintID);
					pm.ExchangePrevPaint(paint);
				}
			}

			// Reselects the moved item, since Remove/Insert can drop the selection, and scrolls it
			// into view.
			item.IsSelected = true;
			item.BringIntoView();

			m_PaintSetEdited = true;
		}

		/// <summary>
		/// Moves the selected paint or detail one place down. This mirrors buttonPaintUp_Click,
		/// with the last position as the boundary and the Next exchange methods.
		/// </summary>
		private void buttonPaintDown_Click(object sender, RoutedEventArgs e)
		{
			TreeViewItem item = (TreeViewItem)treeView_Paint.SelectedItem;
			if (item == null) { return; }

			if (item.Parent is TreeViewItem)
			{
				foreach (TreeViewItem paiPanelItem in this.treeView_Paint.Items)
				{
					for (int i = 0; i < paiPanelItem.Items.Count; i++)
					{
						if (paiPanelItem.Items[i] == item)
						{
							// An item already last is left in place, and the method returns before
							// marking the set edited.
							if (i == paiPanelItem.Items.Count - 1)//最後
							{
								return;
							}
							paiPanelItem.Items.Remove(item);
							paiPanelItem.Items.Insert(i + 1, item);
							break;
						}
					}
				}
				_2xPaintDetail detail = item.Tag as _2xPaintDetail;
				_2xPaintings paint = (item.Parent as TreeViewItem).Tag as _2xPaintings;
				if (paint != null && detail != null)
				{
					paint.ExchangeNextDetail(detail);
					((_2xPaintManager)comboBoxPaintSet.SelectedItem).SearchPaintOnPaintid(paint.PaintID).Details = paint.Details;
				}
			}
			else
			{
				for (int i = 0; i < this.treeView_Paint.Items.Count; i++)
				{
					if (treeView_Paint.Items[i] == item)
					{
						if (i == treeView_Paint.Items.Count - 1)//最後
						{
							return;
						}
						treeView_Paint.Items.Remove(item);
						treeView_Paint.Items.Insert(i + 1, item);
						break;
					}
				}

				_2xPaintings paint = item.Tag as _2xPaintings;
				if (paint != null)
				{
					// The paint is swapped forward in both managers, the second found by PaintID,
					// so the tree and both lists stay in one order.
					m_PaintManager.ExchangeNextPaint(paint);
					_2xPaintManager pm = ((_2xPaintManager)comboBoxPaintSet.SelectedItem);
					paint = pm.SearchPaintOnPaintid(paint.PaintID);
					pm.ExchangeNextPaint(paint);
				}
			}

			item.IsSelected = true;
			item.BringIntoView();

			m_PaintSetEdited = true;
		}

		/// <summary>
		/// Enables the add, edit, delete, up and down buttons together when a paint or a detail row
		/// is selected, and disables all five otherwise.
		/// </summary>
		private void PaintListCheck_DeactivateButtons()
		{
			if (GetPaintFromTreeView() == null)
			{
				this.buttonPaintsAddItem.IsEnabled = false;
				this.buttonPaintsValueEdit.IsEnabled = false;
				this.buttonPaintsDel.IsEnabled = false;
				this.buttonPaintUp.IsEnabled = false;
				this.buttonPaintDown.IsEnabled = false;
			}
			else
			{
				this.buttonPaintsAddItem.IsEnabled = true;
				this.buttonPaintsValueEdit.IsEnabled = true;
				this.buttonPaintsDel.IsEnabled = true;
				this.buttonPaintUp.IsEnabled = true;
				this.buttonPaintDown.IsEnabled = true;
			}

		}

		/// <summary>
		/// Creates the search timer disabled. Only typing in the search box starts it, and each
		/// tick turns it off again.
		/// </summary>
		private void initPaintInfoSearchTimer()
		{
			m_PaintSearchTimer = new Forms.Timer();
			m_PaintSearchTimer.Enabled = false;
			m_PaintSearchTimer.Interval = USINGPAINT;
			m_PaintSearchTimer.Tick += new EventHandler(PaintSearchTimer_Tick);
		}

		#region イベント処理

		/// <summary>
		/// PaintInfoSearchTextbox に入力された時に発生するイベント
		/// </summary>
		private void textBoxPaintSearch_TextChanged(object sender, TextChangedEventArgs e)
		{

			// Paint情報 検索キーワードが入力されているかチェックする
			if (textBoxPaintSearch.Text.Trim() == "") {
				// Paint情報 検索キーワードが未入力だったときは処理を動作しない
				// (カーソルキーで文章内を移動したときにイベントが発生するため)
				return;
			}
			else {
				// Paint情報 検索キーワードが入力されていたときは
				// タイマーを一旦停止する(500msの間にキー入力があったときは、検索処理を動作させない)
				m_PaintSearchTimer.Stop();
				// タイマーを再開する
				m_PaintSearchTimer.Enabled = true;
			}
		}

		/// <summary>
		/// 検索用タイマーで定期的に実行して、検索処理を行います。
		/// Paint情報
		/// </summary>
		private void PaintSearchTimer_Tick(object sender, EventArgs e)
		{
			// Paint情報 検索キーワードが入力されて500ms後に検索処理を行う
			m_PaintSearchTimer.Enabled = false;

			// The in-use set is searched first. A hit there selects combo index 0 and the matching
			// tree row. The first match in either loop ends the search.
			if (this.textBoxPaintSearch.Text != null) {
				string searchValue = this.textBoxPaintSearch.Text.Trim();

				if (!string.IsNullOrEmpty(searchValue)) {
					//シリーズ未登録Paint
					foreach (_2xPaintings paint in this.m_UsingPaintSet.PaintList)
					{
						if (paint != null && PaintSearch(paint, searchValue))
						{
							comboBoxPaintSet.SelectedIndex = 0;

							// A list position is used directly as a tree index, so tree items must
							// be in the same order as the paint list. Out-of-range positions are
							// skipped without selecting anything.
							int index = m_UsingPaintSet.PaintList.IndexOf(paint);
							if (index >= 0 && index < this.treeView_Paint.Items.Count)
							{
								TreeViewItem item = this.treeView_Paint.Items[index] as TreeViewItem;
								item.IsSelected = true;
								item.BringIntoView();
							}
							return;
						}
					}


					//シリーズ登録済み
					foreach (_2xPaintManager manager in m_PaintSetManager.PaintSetList)
					{
						foreach (_2xPaintings paint in manager.PaintList)
						{
							if (paint != null && PaintSearch(paint, searchValue))
							{
								// Set N of the set list sits at combo index N+2. For example, the
								// first set (0) is at index 2.
								int PlIndex = m_PaintSetManager.PaintSetList.IndexOf(manager);
								if (PlIndex >= 0 && PlIndex < comboBoxPaintSet.Items.Count)
								{
									comboBoxPaintSet.SelectedIndex = PlIndex + 2;

									int PtIndex = manager.PaintList.IndexOf(paint);
									if (PtIndex >= 0 && PtIndex < this.treeView_Paint.Items.Count)
									{
										TreeViewItem item = this.treeView_Paint.Items[PtIndex] as TreeViewItem;
										item.IsSelected = true;
										item.BringIntoView();
									}
								}
								// Returns after the first hit even when its index checks fail, so
								// later sets are not searched.
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// ペイントが検索にヒットしたか判定
		/// </summary>
		private bool PaintSearch(_2xPaintings paint, string searchValue)
		{
			// Decides whether one paint matches. A query starting with "#" is matched only against
			// the colour string. Any other query is matched against name, then info, then maker.
			bool hit = false;
			string hexColor = paint.PaintColorStr;
			if (!string.IsNullOrEmpty(hexColor))
			{
				hexColor = hexColor.Trim();
				// Strings longer than three characters lose their first three before matching.
				if (hexColor.Length > 3)
				{
					hexColor = hexColor.Substring(3);
				}
			}

			if (searchValue.StartsWith("#"))
			{
				// Every "#" is removed from the query. A lone "#" becomes empty, and an empty
				// query matches any non-empty colour string.
				if (existsString(hexColor, searchValue.Replace("#", "").Trim()))
				{
					hit = true;
				}
			}
			else if (existsString(paint.PaintName, searchValue))
			{
				hit = true;
			}
			else if (existsString(paint.PaintInfo, searchValue))
			{
				hit = true;
			}
			else if (existsString(paint.PaintMaker, searchValue))
			{
				hit = true;
			}
			return hit;
		}

		/// <summary>
		/// True when the first string is non-empty and contains the second, ignoring case. For
		/// example, "Acrylic Red" contains "red". A null or empty first string always gives false.
		/// </summary>
		private bool existsString(string strValuetoSearch, string strSrch)
		{
			// 空文字（""）と null を除き、大文字小文字を区別せずに含まれているかを確認
			if (!string.IsNullOrEmpty(strValuetoSearch) && strValuetoSearch.IndexOf(strSrch, StringComparison.OrdinalIgnoreCase) > -1) { return true; }
			return false;
		}

		#endregion
	}
}
