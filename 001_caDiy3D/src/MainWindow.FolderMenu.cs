/*
 * Runs the main window's folder (layer) list box and some related commands. It covers drag
 * reordering of folders, the folder context menu, copying a folder's objects into a new uniquely
 * named folder, capturing part of the screen to the clipboard, toggling dimension text, computing
 * a model's surface area and dispatching circular-menu picks. During a drag, QueryContinueDrag
 * keeps moving the placeholder m_rectDropPosition to the slot under the cursor, and PreviewDrop
 * moves the dragged folder to the index of the last Rectangle item in the list. Capture takes two
 * steps: ButtonCapture_Click switches the manipulator into capture mode, and CaptureExecute later
 * receives the chosen rectangle, leaves that mode and copies the pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Drawing;


using PdfSharp.Drawing;


using WinInterop = System.Windows.Interop;

using System.Windows.Controls;

using OpenTK;
using WindowState = System.Windows.WindowState;
using System.IO;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Documents;


using PortableDeviceTypesLib;

namespace caDiy3D
{
	public partial class MainWindow
	{
		/// <summary>
		/// Called repeatedly while a drag is in progress, and does nothing unless a drag ghost
		/// exists. It turns the cursor position into an offset from the list box's top-left corner,
		/// stores it on the ghost, and uses the vertical part to place the drop placeholder and to
		/// auto-scroll.
		/// </summary>
		private void listBoxLayer_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (null != m_dragFolderItemGhost)
			{
				// Cursor.Position is in physical screen pixels. TransformFromDevice below converts
				// it into device-independent units so it can be compared with WPF coordinates.
				System.Drawing.Point point = System.Windows.Forms.Cursor.Position;
				System.Windows.Point screenPoint = new System.Windows.Point(point.X, point.Y);

				// 垂直方向のみを計算する。
				// シーン内（または描画ウィンドウ内）の相対座標を求める。
				System.Windows.Point p = listBoxLayer.PointToScreen(new System.Windows.Point(0, 0));
				System.Windows.Point windowPoint = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(screenPoint);
				// p becomes the list box origin within the window. Adding the window position then
				// places it in the same screen space as windowPoint.
				p = PointFromScreen(p);
				// A maximized window's Left/Top do not give its real screen position, so in that
				// case the bounds of the monitor holding the window are used, scaled by the DPI
				// factor.
				if (WindowState != WindowState.Maximized)
				{
					p.X += this.Left;
					p.Y += this.Top;
				}
				else
				{
					System.Windows.Interop.WindowInteropHelper windowInterop = new System.Windows.Interop.WindowInteropHelper(this);
					System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(windowInterop.Handle);
					p.X += screen.Bounds.X / m_DpiScale.X;
					p.Y += screen.Bounds.Y / m_DpiScale.X;
				}

				// The offsets are the cursor minus the list origin. For example, a list origin at
				// y=200 with the cursor at y=245 gives TopOffset 45.
				m_dragFolderItemGhost.LeftOffset = windowPoint.X - p.X;
				m_dragFolderItemGhost.TopOffset = windowPoint.Y - p.Y;

				double dragPosY;		// フォルダのドロップ位置
				dragPosY = m_dragFolderItemGhost.TopOffset;
				m_dragFolderNowPos = dragPosY;


				// 挿入位置を決める：リスト内を走査する
				int insertIndex = -1;
				// Only realized containers take part, because ContainerFromIndex returns null for
				// others and they are skipped. Non-folder items such as the placeholder are
				// skipped as well. The first match ends the search.
				for (int i = 0; i < listBoxLayer.Items.Count; ++i)
				{
					LayerListItem layerItem = listBoxLayer.Items[i] as LayerListItem;
					ListBoxItem container = listBoxLayer.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;

					if (null != container && null != layerItem)
					{
						System.Windows.Point itemPosY = listBoxLayer.PointFromScreen(container.PointToScreen(new System.Windows.Point(0, 0)));

						// ドロップされたものが隙間にあるとき
						if (itemPosY.Y < dragPosY && itemPosY.Y + container.ActualHeight / 2 > dragPosY)
						{
							insertIndex = i;
						}
						// ドロップされたものが要素にあるとき
						else if (itemPosY.Y + (container.ActualHeight / 2) < dragPosY && itemPosY.Y + container.ActualHeight > dragPosY)
						{
							insertIndex = i + 1;
						}
						if (insertIndex >= 0)
						{
							break;
						}
					}
				}
				if (insertIndex >= 0)
				{
					// 挿入要素を取り除いて再挿入
					listBoxLayer.Items.Remove(m_rectDropPosition);
					if (insertIndex < listBoxLayer.Items.Count)
					{
						listBoxLayer.Items.Insert(insertIndex, m_rectDropPosition);
					}
					else
					{
						listBoxLayer.Items.Add(m_rectDropPosition);
					}

					// スクロールするか確認
					Border border = VisualTreeHelper.GetChild(listBoxLayer, 0) as Border;
					if (null != border)
					{
						ScrollViewer sv = border.Child as ScrollViewer;
						double areaScroll = 10;
						double valScroll = 1;
						if (m_dragFolderItemGhost.TopOffset < areaScroll)
						{
							sv.ScrollToVerticalOffset(sv.VerticalOffset - valScroll);
						}
						else if (m_dragFolderItemGhost.TopOffset > listBoxLayer.ActualHeight - 30)
						{
							sv.ScrollToVerticalOffset(sv.VerticalOffset + valScroll);
						}
					}
				}
			}
		}

		/// <summary>
		/// The drag data must be a ListBoxItem whose Content is the dragged folder. The target is
		/// the last Rectangle item found in the list; without one the drop is ignored.
		/// </summary>
		private void listBoxLayer_PreviewDrop(object sender, DragEventArgs e)
		{
			ListBoxItem droppedData = e.Data.GetData(typeof(ListBoxItem)) as ListBoxItem;
			if (null == droppedData)
			{
				return;
			}

			// 挿入位置を確認する
			int insertIndex = -1;
			LayerListItem insertItem = droppedData.Content as LayerListItem;
			int saveInsertIndex = listBoxLayer.Items.IndexOf(insertItem);
			int i;
			for (i = 0; i < listBoxLayer.Items.Count; ++i)
			{
				if (listBoxLayer.Items[i] is System.Windows.Shapes.Rectangle)
				{
					insertIndex = i;
				}
			}
			if (insertIndex < 0)
			{
				return;
			}

			// ドロップされた要素をリスト内のデータとして移動する
			listBoxLayer.Items.Remove(insertItem);
			// Removing an item that sits before the target shifts the target down by one. For
			// example, with the folder at 1 and the placeholder at 4, the folder is reinserted at
			// 3.
			if (saveInsertIndex < insertIndex) insertIndex--;
			listBoxLayer.Items.Insert(insertIndex, insertItem);
			listBoxLayer.SelectedIndex = insertIndex;

			//ComboBox変更
			ResetComboBoxLayer();

			// 変更あり
			DrawingEdited();
		}

		/// <summary>
		/// The Move effect is offered only when the drag carries a LayerListItem.
		/// </summary>
		private void listBoxLayer_PreviewDragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(LayerListItem)))
			{
				e.Effects = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// Walkthrough camera mode selects the walkthrough restrictions, and every other viewing
		/// mode selects drawing restrictions. The result is passed to FolderFunctionRestriction.
		/// </summary>
		private DrawingOperationMode getSelectedDrawingMode()
		{
			if(m_Camera.ViewingMode == ViewingMode.eViewingWalk)
				return DrawingOperationMode.WalkthroughMode;
			else
				return DrawingOperationMode.DrawMode;
		}
		/// <summary>
		/// Exactly one of record/erase is enabled: record when the selected folder has no stored
		/// camera, erase when it has one. The handler does nothing if no folder is selected.
		/// </summary>
		private void listBoxLayer_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			// 対象フォルダ取得
			LayerListItem selectLayer = listBoxLayer.SelectedItem as LayerListItem;
			if (null == selectLayer)
			{
				return;
			}

			if (null == selectLayer.Camera)
			{
				contextMenuFolderCameraRec.IsEnabled = true;
				contextMenuFolderCameraErase.IsEnabled = false;
			}
			else
			{
				contextMenuFolderCameraRec.IsEnabled = false;
				contextMenuFolderCameraErase.IsEnabled = true;
			}

			// カラー
			contextMenuFolderColorEnable.IsChecked = m_Camera.LayerColorMode;

			// フォルダ機能制限
			FolderFunctionRestriction(getSelectedDrawingMode());
		}



		/// <summary>
		/// The toolbar toggle is set to match, so the context menu and the button show the same
		/// recording state.
		/// </summary>
		private void contextMenuFolderCameraRec_Click(object sender, RoutedEventArgs e)
		{
			// 処理開始
			Command_CameraRecordingClicked(true);
			buttonCameraRec.IsChecked = true;
		}

		private void contextMenuFolderCameraErase_Click(object sender, RoutedEventArgs e)
		{
			// 処理開始
			Command_CameraRecordingClicked(false);
			buttonCameraRec.IsChecked = false;
		}

		/// <summary>
		/// Every folder is made visible. Adding objects and history are then allowed only if a
		/// folder is selected and it is not locked.
		/// </summary>
		private void contextMenuFolderVisibleAllTrue_Click(object sender, RoutedEventArgs e)
		{
			// すべてのフォルダを表示する
			bool baseEnables;
			foreach( object o in listBoxLayer.Items)
			{
				LayerListItem layer = o as LayerListItem;
				if (null != layer)
				{
					layer.IsLayerVisible = true;
				}
			}
			LayerListItem selectedLayer = listBoxLayer.SelectedItem as LayerListItem;
			baseEnables = (null != selectedLayer) && !selectedLayer.IsLocked;
			tbButtonObjectAdd.IsEnabled = baseEnables;
			menuItemHistory.IsEnabled = baseEnables;
			MenuObjectAdd.IsEnabled = baseEnables;
			disabledMenuItem(baseEnables);

			// 図面中パーツ
			if (false == m_LimitMode)
			{
				// In limit mode the drawing-parts controls are left untouched.
				DrawingPartsEnabled(baseEnables);
			}
			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
			DrawingEdited();
		}

		/// <summary>
		/// The selection is cleared first so that no object in a now-hidden folder stays selected.
		/// With nothing visible, object adding is disabled outright.
		/// </summary>
		private void contextMenuFolderVisibleAllFalse_Click(object sender, RoutedEventArgs e)
		{
			foreach (_2xObject o in m_SelectedModels)
			{
				o.Selected = false;
			}
			m_SelectedModels.Clear();


			// すべてのフォルダを非表示にする
			foreach (object o in listBoxLayer.Items)
			{
				LayerListItem layer = o as LayerListItem;
				if (null != layer)
				{
					layer.IsLayerVisible = false;
				}
			}
			tbButtonObjectAdd.IsEnabled = false;
			menuItemHistory.IsEnabled = false;
			MenuObjectAdd.IsEnabled = false;
			disabledMenuItem(false);

			// 図面中パーツ
			if (false == m_LimitMode)
			{
				DrawingPartsEnabled(false);
			}

			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
			DrawingEdited();
		}

		private void contextMenuFolderAddUp_Click(object sender, RoutedEventArgs e)
		{
			// Passes the selected index for "above" and that index plus one for "below".
			AddFolder(listBoxLayer.SelectedIndex);
		}

		private void contextMenuFolderAddDown_Click(object sender, RoutedEventArgs e)
		{
			AddFolder(listBoxLayer.SelectedIndex+1);
		}

		private void contextMenuFolderDelete_Click(object sender, RoutedEventArgs e)
		{
			buttonDeleteLayer_Click(sender, e);
		}

		/// <summary>
		/// Clones every object in the selected folder, giving each clone a fresh unique ID. If the
		/// folder is empty it returns before any destination folder is created.
		/// </summary>
		private void contextMenuFolderCopy_Click(object sender, RoutedEventArgs e)
		{
			// コピー対象フォルダ取出し
			LayerListItem itemOrig = listBoxLayer.SelectedItem as LayerListItem;

			// 図形コピー
			List<_2xObject> list = new List<_2xObject>();
			foreach (_2xObject model in m_SceneModels)
			{
				if (itemOrig.LayerID == model.Layer)
				{
					_2xObject cloneModel = null;
					model.Clone( ref cloneModel);
					cloneModel.UniqueID = GetObjectUniqueID();
					list.Add(cloneModel);
				}
			}

			if (0 == list.Count)
			{
				// コピーするものがない
				return;
			}

			// コピー先フォルダ取得	複写元の同階層次へ作成する
			int layerCopy = CreateCopyDestinationFolder(itemOrig);
			foreach (_2xObject model in list)
			{
				model.Layer = layerCopy;
			}

			// グループ内が2つ以上ある場合は追加したグループも同じにする。
			m_SelectedModels.Clear();
			foreach (_2xObject model in m_SceneModels)
			{
				model.Selected = false;
			}

			// Copies that share both CommentText and a non-zero SameSetID, in sets of two or more,
			// get a new SameSetID per set, so they stay linked to each other but not to the
			// originals. Single objects keep their ID.
			var addedGroups = list.GroupBy(x => new { x.CommentText, x.SameSetID }).Where(x => x.Count() > 1).Select(g => new { g.Key.CommentText, g.Key.SameSetID }).ToList();

			// グループID
			foreach (var group in addedGroups)
			{
				if (group.SameSetID != 0)
				{
					m_ObjectSameSetID++;
					foreach (_2xObject model in list)
					{
						if (model.CommentText == group.CommentText && model.SameSetID == group.SameSetID)
						{
							model.SameSetID = GetObjectSameSetID();
						}
					}
				}
			}
			m_ObjectSameSetID++;

			foreach (_2xObject model in list)
			{
				model.Selected = true;
				m_SceneModels.Add(model);
				// Copies always start visible, even if the original was hidden.
				if (model.Hide == true)
				{
					model.Hide = false;
				}
				m_SelectedModels.Add(model);
			}
			SelectModelsChanged(true);

			// コピーされたオブジェクトがグループを持っていたら、新しいグループIDで登録し直す
			int groupId = 0;
			// 旧IDに変えられる最大IDを探す
			foreach (_2xObject model in m_SceneModels)
			{
				if (model.GroupID > 0 && groupId < model.GroupID)
				{
					groupId = model.GroupID;
				}
			}
			groupId++;

			// コピーの対象になっていないグループIDを抜き出す
			List<int> destCopyIndex = new List<int>();
			List<int> setCopyIndex = new List<int>();
			foreach (_2xObject model in list)
			{
				bool hit = false;
				if (model.GroupID > 0)
				{
					foreach (int group in destCopyIndex)
					{
						if (group == model.GroupID)
						{
							hit = true;
						}
					}
					if (false == hit)
					{
						destCopyIndex.Add(model.GroupID);
						setCopyIndex.Add(groupId);
						groupId++;
					}
				}
			}

			// 決めた値を入れ込む
			for (int i = 0; i < destCopyIndex.Count; i++)
			{
				// The new IDs are all above every old ID, so a rewritten value can never equal a
				// later entry of destCopyIndex and be remapped twice.
				foreach (_2xObject model in list)
				{
					if (model.GroupID == destCopyIndex[i])
					{
						model.GroupID = setCopyIndex[i];
					}
				}
			}

			Command_OperationMoveMode();

			// 再描画
			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

			// Undo・Redoの初期化
			m_UndoManag.Clear();
			UndoPushExecute(true);
			tbButtonUndo.IsEnabled = false;
			MenuEditUndo.IsEnabled = false;

			// 噴出しエフェクト
			ExecuteEffect(BalloonType.typeCopy);
		}

		/// <summary>
		/// True only for a non-null folder that is unlocked, visible and holds at least one scene
		/// object.
		/// </summary>
		private bool IsProcessFolder(LayerListItem item)
		{
			if (null != item)
			{
				if (item.IsLocked)
				{
					return false;
				}
				if (!item.IsLayerVisible)
				{
					return false;
				}
				foreach (_2xObject model in m_SceneModels)
				{
					if (item.LayerID == model.Layer)
					{
						// フォルダにオブジェクトあり
						return true;
					}
				}
			}
			// 条件不適合
			return false;
		}
		/// <summary>
		/// フォルダ名を考慮してレイヤー変更した時に、
		/// 他のフォルダと重なってしまうと困る問題へ対応。
		/// ここで作るのはコピー用フォルダなので、番号をつけて検索する。
		/// </summary>
		/// <param name="itemOrig">検索基準とするフォルダ</param>
		private int CreateCopyDestinationFolder(LayerListItem itemOrig)
		{
			// 最大番号を探しながら重複チェック
			int nNo = 0;
			// The new LayerID starts one above the highest existing ID, or at 0 when there are no
			// folders. For example, IDs 0, 2 and 5 give nNo=6.
			foreach (object o in listBoxLayer.Items)
			{
				LayerListItem item = o as LayerListItem;
				if ((null != item) && (nNo <= item.LayerID))
				{
					nNo = item.LayerID + 1;
				}
			}

			// コピーフォルダ作成
			string Suffix = caDiy3D.Properties.Resources.MainWindowStandardConstCopySuffix;
			// The name shows nNo+1, so with nNo=6 it is the original name plus the copy suffix and
			// "(7)".
			string result = itemOrig.LayerText + Suffix + "(" + (nNo + 1) + ")";

			// 検索判定
			bool IsDecide;
			// On a name clash both nNo and the name move up by one and the whole list is scanned
			// again. Because nNo only grows, the returned LayerID stays above every existing ID.
			while(true)
			{
				IsDecide = true;
				foreach(object o in listBoxLayer.Items)
				{
					// レイヤーかどうか調査
					LayerListItem item = o as LayerListItem;
					if (null != item)
					{
						if (item.LayerText == result)
						{
							// 存在したら次の番号で再トライ
							nNo++;
							result = itemOrig.LayerText + Suffix + "(" + (nNo + 1) + ")";
							IsDecide = false;
							break;
						}
					}
				}
				if (IsDecide)
				{
					// 決定
					break;
				}
			}

			// The new folder gets the same event handlers as other folders so that it responds to
			// clicks, renames, locking and color changes.
			LayerListItem newItem = new LayerListItem();
			newItem.LayerColor = GetNewFolderColor();
			newItem.LayerID = nNo;
			newItem.LayerText = result;
			newItem.CheckedChanged += listItem_CheckedChanged;
			newItem.LockedChanged += listItem_LockedChanged;
			newItem.ViewClick += listItem_ViewClick;
			newItem.NameChanging += listItem_NameChanging;
			newItem.NameChanged += listItem_NameChanged;

			newItem.LayerClick += listItem_LayerClick;
			newItem.LayerDoubleClick += listItem_LayerDoubleClick;
			newItem.LayerClickUp += listItem_LayerClickUp;
			newItem.FolderColorClick += menuItemFolderColor_Click;

			// The folder is appended to the end of the list and selected, and its ID is returned
			// so the caller can move the copied objects into it.
			listBoxLayer.Items.Add(newItem);
			listBoxLayer.SelectedItem = newItem;
			listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);

			//ComboBox変更
			ResetComboBoxLayer();

			FolderFunctionRestriction(getSelectedDrawingMode());
			DrawingEdited();
			return nNo;
		}

		private void contextMenuFolderColorEnable_Click(object sender, RoutedEventArgs e)
		{
			// Flips the toolbar toggle and then runs its handler, so both controls stay in step.
			buttonLayerColorSwich.IsChecked = !buttonLayerColorSwich.IsChecked;
			buttonLayerColorSwich_Click(sender, e);
		}

		/// <summary>
		/// マウスダブルクリックでフォルダ編集する処理を作る
		/// </summary>
		private void ContextMenuFolderEdit_Click(object sender, RoutedEventArgs e)
		{
			// Reuses the double-click editing path, passing the selected folder as sender and no
			// event args.
			listItem_LayerDoubleClick(listBoxLayer.SelectedItem, null);
		}

		/// <summary>
		/// Shows folders that contain at least one object in bold 14 and empty folders in regular
		/// 12.
		/// </summary>
		private void CheckFolderIncludeObject()
		{
			foreach(object o in listBoxLayer.Items)
			{
				LayerListItem item = o as LayerListItem;
				if( null!=item)
				{
					bool hitFlag = false;
					foreach (_2xObject model in m_SceneModels)
					{
						if (item.LayerID == model.Layer)
						{
							// フォルダにオブジェクトあり
							hitFlag = true;
							break;
						}
					}
					if (hitFlag)
					{
						item.textBlockLayerName.FontWeight = FontWeights.Bold;
						item.textBlockLayerName.FontSize = 14;
					}
					else
					{
						item.textBlockLayerName.FontWeight = FontWeights.Regular;
						item.textBlockLayerName.FontSize = 12;
					}
				}
			}
		}

		private void ButtonCapture_Click(object sender, RoutedEventArgs e)
		{
			if (m_IsTabletMode)
			{
				// In tablet mode the side panel's select button is checked first.
				SidePanel_ButtonSelect.IsChecked = true;
			}
			// Acts as a toggle. Entering capture mode disables the side dock and sets the capture
			// cursor and status text; leaving restores them and returns the manipulator to its
			// previous mode.
			if (m_Manipulator.Mode != ModelingMode.eModelingCapture)
			{
				m_Manipulator.Mode = ModelingMode.eModelingCapture;
				ButtonCapture.IsChecked = true;
				MenuEditCapture.IsChecked = true;

				ButtonWalkthroughCapture.IsChecked = true;

				m_ScreenText = caDiy3D.Properties.Resources.mainmenurbnButtonCaptureStatusBar;
				SideDockPanel.IsEnabled = false;
				SetCursor("cap");
				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
			}
			else
			{
				// 解除
				ManipulatorMode_Return();
				ButtonCapture.IsChecked = false;
				MenuEditCapture.IsChecked = false;

				ButtonWalkthroughCapture.IsChecked = false;

				m_ScreenText = "";
				SideDockPanel.IsEnabled = true;
				SetCursor("");
			}
		}

		/// <summary>
		/// Receives the rectangle chosen in capture mode. It first ends capture by returning to
		/// paint mode when the material toolbar is visible, to continuous drawing-parts adding when
		/// that dialog is open, or otherwise to the normal mode.
		/// </summary>
		private void CaptureExecute(System.Drawing.Rectangle rect)
		{
			// モード終了
			if (ToolBarMaterial.IsVisible)
			{
				SetCursor("paint");
				m_Manipulator.Mode = ModelingMode.eModelingPaint;
			}
			else
			{
				if (null == m_DrawingPartsDialog)
				{
					ManipulatorMode_Return();
				}
				else
				{
					DrawingPartsContinuousAdd_Return();
				}
			}
			MenuEditCapture.IsChecked = false;
			ButtonCapture.IsChecked = false;

			ButtonWalkthroughCapture.IsChecked = false;

			// Rectangles under 5 pixels in either dimension are rejected with a message, and the
			// UI state is restored.
			if (rect.Width < 5 || rect.Height < 5)
			{
				// メッセージ
				CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainmenurbnButtonCaptureMsg1, caDiy3D.Properties.Resources.mainmenurbnButtonCaptureMsgTtl1,
					MessageBoxButton.OK, MessageBoxImage.Hand);
				SideDockPanel.IsEnabled = true;
				m_ScreenText = "";
				return;
			}

			//描画領域をキャプチャする
			IntPtr windowHandle = GetForegroundWindow();
			IntPtr hdc = GetWindowDC(windowHandle);
			RECT aWindowRect = default(RECT);
			GetWindowRect(windowHandle, ref aWindowRect);
			double winHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			double WinWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			// The WinFormsHost origin relative to the window is converted into physical pixels so
			// it matches the rect and GetWindowRect values.
			System.Windows.Point offset = PointFromScreen(WinFormsHost.PointToScreen(new System.Windows.Point(0, 0)));
			offset.X *= m_DpiScale.X;
			offset.Y *= m_DpiScale.Y;
			// The window's screen position is added unless left and top are equal and neither is
			// positive. For example, (-8,-8) or (0,0) is not added, while (0,20) is.
			if (aWindowRect.left > 0 || aWindowRect.top > 0 || aWindowRect.left != aWindowRect.top)
			{
				offset.X += aWindowRect.left;
				offset.Y += aWindowRect.top;
			}

			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(rect.Width, rect.Height);
			Graphics g = Graphics.FromImage(bmp);
			// Copies a rect-sized block of screen pixels, starting at the host offset plus the
			// rect's corner, into the bitmap at (0,0).
			g.CopyFromScreen((int)offset.X + rect.Left, (int)offset.Y + rect.Top, 0, 0, bmp.Size, CopyPixelOperation.SourceCopy);

			g.Dispose();
			ReleaseDC(windowHandle, hdc);

			System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
			// A Bitmap created with only width and height uses a 32-bit ARGB format, so 4 bytes
			// per pixel matches the Bgra32 layout. BitmapSource.Create copies the locked pixels,
			// which is why the bits can be unlocked right after.
			int size = bmp.Width * bmp.Height * 4;
			System.Windows.Media.Imaging.BitmapSource source = System.Windows.Media.Imaging.BitmapSource.Create(bmp.Width, bmp.Height, bmp.HorizontalResolution, bmp.VerticalResolution, System.Windows.Media.PixelFormats.Bgra32, null, bmpdata.Scan0, size, bmpdata.Stride);
			bmp.UnlockBits(bmpdata);

			try
			{
				// The clipboard is cleared and given a short pause before the image is set. Any
				// clipboard failure is logged and reported, and the side dock is re-enabled either
				// way.
				System.Windows.Clipboard.Clear();
				System.Threading.Thread.Sleep(100);
				System.Windows.Clipboard.SetImage(source);
				CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainmenurbnButtonCaptureMsg2, caDiy3D.Properties.Resources.mainmenurbnButtonCaptureMsgTtl2,
					MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
			catch (Exception ex)
			{
				Log.GetInstance().WriteException(new Exception(ex.ToString()));
				CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainMsgCaptureFailure, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			bmpdata = null;

			SideDockPanel.IsEnabled = true;
			m_ScreenText = "";
		}

		/// <summary>
		/// An indeterminate checkbox state is normalized to false. That value is applied to each
		/// selected dimension and protractor whose text visibility differs, and their text is
		/// rebuilt.
		/// </summary>
		private void CheckBoxDimTextVisibled_Click(object sender, RoutedEventArgs e)
		{
			bool isChange = false;
			// チェック無しなら初期値追加
			if (null == CheckBoxDimTextVisibled.IsChecked)
			{
				CheckBoxDimTextVisibled.IsChecked = false;
			}

			bool dimension = false;

			// 処理
			foreach (_2xObject o in m_SelectedModels)
			{
				if (o.ModelType == ModelType.eModelTypeDimension)
				{
					dimension = true;

					_2xDimension d = (_2xDimension)o;
					if (d.TextVisibled != CheckBoxDimTextVisibled.IsChecked.Value)
					{
						d.TextVisibled = CheckBoxDimTextVisibled.IsChecked.Value;
						d.ResetText();
						isChange = true;
					}
				}
				else if (o.ModelType == ModelType.eModelTypeProtractor)
				{
					_2xProtractor p = (_2xProtractor)o;
					if (p.TextVisibled != CheckBoxDimTextVisibled.IsChecked.Value)
					{
						p.TextVisibled = CheckBoxDimTextVisibled.IsChecked.Value;
						p.ResetText();
						isChange = true;
					}
				}
			}

			bool nonGrey = CheckBoxDimTextVisibled.IsChecked.Value;
			// With the drawing-parts dialog open, the value-position and symbol combos follow the
			// checkbox only in dimension mode. Otherwise they follow it only when a dimension (not
			// just a protractor) is selected, and are disabled in all other cases.
			if (null != m_DrawingPartsDialog)
			{
				if (m_Manipulator.Mode == ModelingMode.eModelingDimension)
				{
					comboDimensionValuePosition.IsEnabled = nonGrey;
					comboDimensionSymbol.IsEnabled = nonGrey;
				}
				else
				{
					comboDimensionValuePosition.IsEnabled = false;
					comboDimensionSymbol.IsEnabled = false;
				}
			}
			else if (dimension)
			{
				comboDimensionValuePosition.IsEnabled = nonGrey;
				comboDimensionSymbol.IsEnabled = nonGrey;
			}
			else
			{
				comboDimensionValuePosition.IsEnabled = false;
				comboDimensionSymbol.IsEnabled = false;
			}

			// An undo step is recorded only when at least one object actually changed.
			if( isChange )
			{
				UndoPushExecute(false);
			}
			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
		}

		#region 値取得
		// 与えられたオブジェクトの表面積を求める
		private float GetModelSurfaceArea(_2xObject model)
		{
			// 面積がないものは処理しない
			float Area = 0.0f;
			_2xObject uniModel = new _2xObject();
			if ( model.ModelType >= ModelType.eModelTypeTetra || model.Dummy)
			{
				return Area;
			}

			if (model.ModelType == ModelType.eModelTypePolygon)
			{
				// それぞれのモデルの表示用面情報がない。
				_2xPolygon polygon = model as _2xPolygon;
				polygon.ListPolygon = m_MeshModelMng.GenerateModel(polygon.ModelName);
				if (polygon.ListPolygon < 0)
				{
					return Area;
				}
				MeshInfoItem meshInfoItem = m_MeshModelMng.GetItem(polygon.ListPolygon);
				uniModel = new _2xObject(model);
				uniModel.SetPolygonFaceInfo(meshInfoItem.MeshVertex, meshInfoItem.MeshFaceInfo);
			}
			else if (model.ModelType == ModelType.eModelTypeBoolean)
			{
				// ブロジアンにも表示用面情報がない。
				_2xBoolean booleanModel = model as _2xBoolean;
				List<Vector3> polyVertex = new List<Vector3>();
				foreach (Vector3 onceVertex in booleanModel.MeshVertex)
				{
					polyVertex.Add(onceVertex);
				}
				uniModel = new _2xObject(model);
				uniModel.SetPolygonFaceInfo(polyVertex, booleanModel.MeshFaceInfo);
			}

			// 実面の内外を判定させなくてはいけない。余計で非表示の面を処理しないように。
			else if (model.ModelType == ModelType.eModelTypeDiyMaterial)
			{
				uniModel = new _2xObject(model);
			}
			else
			{
				uniModel = new _2xObject(model);
				uniModel.SetOutlineFaceInfo();
			}

			// 全ての面で処理する
			for (int f = 0; f < uniModel.FaceCount; f++)
			{
				// その面の情報
				FaceInfo fInfo = uniModel.GetFace(f);

				// その面を分割したポリゴンを求める
				for (int p = 0; p < fInfo.nVertex - 2; p++)
				{
					Polygon3 p3 = uniModel.GetWorldFacePolygon(f, p);

					// ポリゴンから面積を求める
					Vector3 vec1 = p3.vertex[1] - p3.vertex[0];
					Vector3 vec2 = p3.vertex[2] - p3.vertex[0];
					float nANow = (Vector3.Cross(vec1, vec2)).Length / 2;

					// 面積を足す
					Area += nANow;
				}
			}

			return Area;
		}
        #endregion
        #region 円形メニュー処理
        /// <summary>
        /// Returns false when the circular menu is hidden. With excute false (a move rather than a
        /// pick), an index of 10 or more closes the menu and returns false, and any other index
        /// returns true. With excute true, a disabled item returns false and leaves the menu open.
        /// </summary>
        private bool CircleMenuItemSelect(bool excute)
		{
			bool ret = false;
			if (m_StumpMenuObject.IsVisibled)
			{
				ret = true;
				// 移動執行時
				if (false == excute)
				{
					// 円形メニュー以外は閉じる
					if (10 <= m_StumpMenuObject.SelectItemIndex)
					{
						m_StumpMenuObject.IsVisibled = false;
						m_StumpMenuObject.IsOpning = false;
						ret = false;
					}
					return ret;
				}

				// 選択時
				if( m_StumpMenuObject.SelectedItem != null && false == m_StumpMenuObject.SelectedItem.IsEnabled)
				{
					return false;
				}

				// 変更履歴の確定
				if (m_StumpMenuObject.IsOpning && m_Executed)
				{
					UndoPushExecute(false);
					m_Executed = false;
				}

				// 解除しておく
				m_StumpMenuObject.IsVisibled = false;

				switch (m_StumpMenuObject.GetItemType(m_StumpMenuObject.SelectItemIndex))
				{
					case StumpItemType_Object.Close:
						// 目とじるは特別に閉じない
						if (m_StumpMenuObject.IsOpning)
						{
							// 継続する
							m_StumpMenuObject.IsVisibled = true;
						}
						break;

					case StumpItemType_Object.MoveMode:
						Command_OperationMoveMode();
						break;

					// Most commands run only if their matching toolbar or menu control is enabled,
					// so the circular menu cannot start what the main UI currently disallows.
					case StumpItemType_Object.SizeMode:
						if(tbButtonEditSize.IsEnabled)
						{
							Command_OperationSizeMode();
						}
						break;

					case StumpItemType_Object.RoundMode:
						if (tbButtonEditRound.IsEnabled)
						{
							Command_OperationRoundMode();
						}
						break;

					case StumpItemType_Object.CutMode:
						if (tbButtonEditCut.IsEnabled)
						{
							Command_OperationCutMode();
						}
						break;

					case StumpItemType_Object.RotateMode:
						if (tbButtonEditFreeRot.IsEnabled)
						{
							Command_OperationRotationMode();
						}
						break;
					case StumpItemType_Object.Copy:
						if(tbButtonEditCopy.IsEnabled || MenuEditCopy.IsEnabled)
						{
							Command_EditCopy();
						}
						break;
					case StumpItemType_Object.ContentCut:
						if(tbButtonEditContentCut.IsEnabled)
						{	
							Command_EditContentCut();
						}
						break;
					case StumpItemType_Object.ContentPaste:
						Command_EditPaste();
						break;
					case StumpItemType_Object.Delete:
						if(MenuEditDelete.IsEnabled)
						{	
							Command_EditDelete(true);
						}
						break;

					case StumpItemType_Object.AddObject:
						if (tbButtonObjectAdd.IsEnabled)
						{
							Command_AddObject();
						}
						break;
					case StumpItemType_Object.ReplaceObject:
						if (MenuObjectReplace.IsEnabled)
						{
							Command_ReplaceObject();
						}
						break;

					case StumpItemType_Object.AddDrawingPart:
						if(tbButtonEditDrawingParts.IsEnabled)
						{
							tbButtonEditDrawingParts.IsChecked = true;
							init_CommandDrawingParts(m_drawingPartsMode);
						}
						break;

					case StumpItemType_Object.AddDimension:
						init_CommandDrawingParts(ModelingMode.eModelingDimension);
						break;

					case StumpItemType_Object.AddProtractor:
						init_CommandDrawingParts(ModelingMode.eModelingProtractor);
						break;
					case StumpItemType_Object.AddComment:
						init_CommandDrawingParts(ModelingMode.eModelingComment);
						break;
					case StumpItemType_Object.AddScrew:
						init_CommandDrawingParts(ModelingMode.eModelingScrew);
						break;
					case StumpItemType_Object.AddPicture:
						init_CommandDrawingParts(ModelingMode.eModelingPicture);
						break;

					case StumpItemType_Object.PutFloor:
						if (toolBarHome_ListViewItem_PutFloor.IsEnabled)
						{
							Command_PutFloor();
						}
						break;
					case StumpItemType_Object.PutDrop:
						if (toolBarHome_ListViewItem_PutDrop.IsEnabled)
						{
							Command_PutDrop();
						}
						break;
					case StumpItemType_Object.PutFloorAll:
						if (toolBarHome_ListViewItem_PutFloorAll.IsEnabled)
						{
							Command_PutFloorAll();
						}
						break;
					case StumpItemType_Object.CheckOverlap:
						if(MenuEdtiCheckOverlap.IsEnabled)
						{
							Command_CheckOverlap(m_SelectedModels, true);
						}
						break;
					case StumpItemType_Object.Hide:
						if (MenuEditHide.IsEnabled)
						{
							Command_EditHide();
						}
						break;

					case StumpItemType_Object.ShowAll:
						if (MenuEditShow.IsEnabled)
						{
							Command_EditShow();
						}
						break;
						
					case StumpItemType_Object.AlignLength:
						if (MenuEditAlignLength.IsEnabled)
						{
							Command_AlignLength();
						}
						break;
					case StumpItemType_Object.SelectAll:
						if (MenuEditSelectAll.IsEnabled)
						{
							Command_EditSelectAll();
						}
						break;
					case StumpItemType_Object.Grouping:
						if (MenuEditGrouping.IsEnabled)
						{
							Command_EditGrouping();
						}
						break;
					case StumpItemType_Object.UnGrouping:
						if (MenuEditUnGrouping.IsEnabled)
						{
							Command_EditUnGrouping();
						}
						break;
					case StumpItemType_Object.ChangeViewEye:
						Command_ChangeViewEye(true);
						break;
					// Unknown item types run nothing and report false.
					default:
						ret = false;
						break;
				}
				m_StumpMenuObject.IsOpning = false;
			}

			return ret;
		}
        #endregion
        #region 家具入替
        /// <summary>
        /// Same action as the Replace entry in the circular menu.
        /// </summary>
        private void MenuObjectReplace_Click(object sender, RoutedEventArgs e)
		{
			Command_ReplaceObject();
		}
        #endregion
    }
}
