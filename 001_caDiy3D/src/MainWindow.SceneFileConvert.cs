/*
 * Converts older scene files, saves the current scene as XML, fills the recent-files menu and
 * drives the walkthrough camera. Older XML files are deserialized into _2xFile, patched, and
 * written back as version 3.0. The older line-based format is parsed block by block straight into
 * the scene list, the layer list box and the camera. Saving gathers objects, layers, camera, paint
 * and text settings into a _2xFile and serializes it as UTF-8 without a byte order mark. The
 * history menu reads each listed file's Thumbnail element back into a tooltip image, and the
 * walkthrough handlers move m_Camera and redraw m_SceneModels through RenderScene.
 */
using OpenTK;
using OpenTK.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;
using Size = System.Windows.Size;


namespace caDiy3D
{
	public partial class MainWindow
	{
		//***********************************************
		/// <summary>
		/// 旧バージョンのシーンファイルをVer.3へ変換
		/// </summary>
		/// <param name="filename">.cadiyファイル名</param>
		/// <returns>成否</returns>
		private bool SceneFileConvertVer3(string filename)
		{
			bool bResult = false;
			// Remembers whether the file was read-only, so the flag can be cleared for the rewrite
			// and set again afterwards.
			bool bReanOnly = false;

			// The wait cursor covers the whole conversion and is reset below, whether the
			// conversion succeeds or an exception sends it to the catch.
			Cursor = Cursors.Wait;
			try
			{
				FileInfo Fl = new FileInfo(filename);
				if (Fl.IsReadOnly)
				{
					bReanOnly = true;
					// Clearing the flag lets the StreamWriter below overwrite the same file.
					Fl.IsReadOnly = false;
				}


				// 読み出し用フォーマットオブジェクト
				_2xFile file = new _2xFile();
				XmlSerializer serializer = new XmlSerializer(typeof(_2xFile));

				// ファイル読み出し
				StreamReader rs = new StreamReader(filename, new UTF8Encoding(false));
				// The whole file is read into one _2xFile graph, so every object is patched in
				// memory before anything is written.
				file = (_2xFile)serializer.Deserialize(rs);
				file.Version = "3.0";
				foreach (_2xObject obj in file.listObject)
				{
					// Polygon models get their ModelName replaced by the result of
					// CsvDealingLanguage.ConvertModelName.
					if (obj.ModelType == ModelType.eModelTypePolygon)
					{
						((obj as _2xPolygon).ModelName) = CsvDealingLanguage.ConvertModelName((obj as _2xPolygon).ModelName);
					}
					if (obj.ModelType == ModelType.eModelTypeDimension)
					{
						_2xDimension dim = obj as _2xDimension;
						if (dim.DimensionValueSet == false)
						{//文字がセットされていなくて場合
							dim.PosDimensionValue = PositionDimensionValue.TopCenter;//上に文字を表示
						}
					}
				}
				// The reader is closed before the writer opens the same path; a reader left open
				// would hold a handle that blocks opening the file for writing.
				rs.Close();

				XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
				// An empty prefix and namespace pair stops XmlSerializer from adding the xsi and
				// xsd namespace declarations to the root element.
				ns.Add(string.Empty, string.Empty);
				serializer = new XmlSerializer(typeof(_2xFile));
				StreamWriter ws = null;
				try
				{
					// The false argument makes the writer overwrite the file rather than append to
					// it.
					ws = new StreamWriter(filename, false, new UTF8Encoding(false));
				}
				catch
				{
					// If the original path cannot be opened for writing, the converted file goes
					// to _2xUtility.TempPath under the same file name. filename now points there,
					// so the read-only flag below is applied to that copy.
					filename = _2xUtility.TempPath + Path.GetFileName(filename);
					ws = new StreamWriter(filename, false, new UTF8Encoding(false));
				}
				serializer.Serialize(ws, file, ns);

				ws.Close();
				if (bReanOnly)
				{
					Fl = new FileInfo(filename);
					Fl.IsReadOnly = true;
				}
				// The result becomes true only once the write has finished; any exception above,
				// including one from deserialization, ends in the catch and returns false.
				bResult = true;
			}
			catch
			{
				bResult = false;
			}

			Cursor = null;
			return bResult;
		}

		//***********************************************
		/// <summary>
		/// CADIYの旧ベータからVer3へ変換
		/// </summary>
		/// <param name="filename">.cadiyファイル名</param>
		/// <param name="scene">シーンオブジェクトリスト</param>
		/// <param name="camera">カメラ</param>
		/// <param name="merge">マージ指定</param>
		private void ConvertTbm2Cadiy(String filename, ref List<_2xObject> scene, ref _2xCamera camera, bool merge, bool Preview = false)
		{

			// Layer IDs start at 1, and each group block increments this before creating its layer
			// item, so the first group gets ID 2. Objects take the ID of the latest group read
			// before them; objects that come before any group stay on layer 1.
			int nNumOfLayer = 1;
			String strRead = "";
			ArrayList ListRead = new ArrayList();
			String[] strParam;

			//シーンをクリア
			foreach (_2xObject obj in scene)
			{
				// Each existing object releases its GL resources before the list is cleared, and
				// the layer list box is emptied too, so the file's content replaces the old scene.
				obj.FinalizeGL();
			}
			scene.Clear();
			listBoxLayer.Items.Clear();

			//一行ずつ取り込み
			using (var sr = new StreamReader(filename, System.Text.Encoding.GetEncoding("Shift_JIS")))
			{
				// All lines are read into memory first, decoded as Shift_JIS, because the block
				// parsers below move the index forward on their own.
				while ((strRead = sr.ReadLine()) != null)
				{
					ListRead.Add(strRead);
				}
			}

			for (int i = 0; i < ListRead.Count; i++)
			{
				strRead = ListRead[i].ToString();
				strRead = strRead.Trim();
				// Each line is trimmed and split on commas; the first field is the key and the
				// rest are its values, so fov,45 gives key fov and value 45.
				strParam = strRead.Split(new char[] { ',' });

				// A block opens on a line whose whole first field is the header text, such as
				// camera {, and runs until a line whose first field is }.
				if (strParam[0] == "camera {")
				{//視点の読み込み
					i++;
					strRead = ListRead[i].ToString();
					strRead = strRead.Trim();
					strParam = strRead.Split(new char[] { ',' });

					while (strParam[0] != "}")
					{
						if (strParam[0] == "center")
						{
							// The three values map to the axes the same way as size and pos.
							camera.vCenter = new Vector3d(Convert.ToDouble(strParam[2], CultureInfo.InvariantCulture), Convert.ToDouble(strParam[3], CultureInfo.InvariantCulture), Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture));
						}
						if (strParam[0] == "fov")
						{
							// Numbers are parsed with the invariant culture, so 1.5 reads the same
							// under a locale that uses a decimal comma.
							camera.fov = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						if (strParam[0] == "nearZ")
						{
							camera.nearZ = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						if (strParam[0] == "farZ")
						{
							camera.farZ = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						if (strParam[0] == "dist")
						{
							camera.dist = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						if (strParam[0] == "theta")
						{
							camera.theta = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						if (strParam[0] == "phai")
						{
							camera.phai = Convert.ToDouble(strParam[1], CultureInfo.InvariantCulture);
						}
						// 次の行にすすむ
						i++;
						strRead = ListRead[i].ToString();
						strRead = strRead.Trim();
						strParam = strRead.Split(new char[] { ',' });
					}

					// Position runs once, after the whole block is read; any field the block does
					// not list keeps its earlier value.
					camera.Position();
				}
				if (strParam[0] == "group {")
				{//レイヤー名の読み込み
					nNumOfLayer++;

					// Each group becomes a LayerListItem with a new folder color, wired to the
					// window's layer event handlers.
					LayerListItem item = new LayerListItem();
					item.LayerColor = GetNewFolderColor();
					item.LayerID = nNumOfLayer;
					item.CheckedChanged += listItem_CheckedChanged;
					item.LockedChanged += listItem_LockedChanged;
					item.ViewClick += listItem_ViewClick;
					item.NameChanging += listItem_NameChanging;
					item.NameChanged += listItem_NameChanged;
					item.LayerClick += listItem_LayerClick;
					item.LayerDoubleClick += listItem_LayerDoubleClick;
					item.LayerClickUp += listItem_LayerClickUp;
					item.FolderColorClick += menuItemFolderColor_Click;
					this.listBoxLayer.Items.Add(item);
					//次のデータへ移動
					i++;
					strRead = ListRead[i].ToString();
					strRead = strRead.Trim();
					strParam = strRead.Split(new char[] { ',' });

					while (strParam[0] != "}")
					{
						if (strParam[0] == "name")
						{
							// Double quotes are stripped, so name,"Frame" yields Frame.
							item.LayerText = strParam[1].Replace("\"", "");

						}
						if (strParam[0] == "hide")
						{
							// Only the quoted string "0" counts as not hidden; any other value
							// hides the layer.
							item.IsLayerVisible = strParam[1] == "\"0\"" ? true : false;

						}
						if (strParam[0] == "locked")
						{
							// In the same way, "0" unlocks the layer and any other value locks it.
							item.IsLocked = strParam[1] == "\"0\"" ? false : true;

						}
						// 次の行にすすむ
						i++;
						strRead = ListRead[i].ToString();
						strRead = strRead.Trim();
						strParam = strRead.Split(new char[] { ',' });
					}

				}
				if (strParam[0] == "wood {")
				{//木材の読み込み
					_2xObject obj = null;
					String strName = "";
					// obj stays null until a type line is seen, so diffuse, size, pos, quat and
					// cut lines that come before type are ignored. The name is kept in strName and
					// reaches CommentText only if its line comes before type.
					int nType = -1;

					//次のデータへ移動
					i++;
					strRead = ListRead[i].ToString();
					strRead = strRead.Trim();
					strParam = strRead.Split(new char[] { ',' });

					while (strParam[0] != "}")
					{
						// The current line is split again at the top of each pass; it is the same
						// line already split before the loop or at the end of the previous pass.
						strRead = ListRead[i].ToString();
						strRead = strRead.Trim();
						strParam = strRead.Split(new char[] { ',' });

						if (strParam[0] == "name")
						{
							strName = strParam[1].Replace("\"", "");
						}
						if (strParam[0] == "type")
						{
							// Type codes 0 and 2 build a _2xLumber, 1 a _2xBoard, 3 a _2xDimension
							// with empty comment text, and 4 a _2xCylinder. Code 5 is handled
							// below, and any other value leaves obj unchanged.
							nType = int.Parse(strParam[1]);
							if (nType == 0 || nType == 2)
							{
								obj = new _2xLumber();
								obj.Layer = nNumOfLayer;
								obj.CommentText = strName;
								scene.Add(obj);
							}
							if (nType == 1)
							{
								obj = new _2xBoard();
								obj.Layer = nNumOfLayer;
								obj.CommentText = strName;
								scene.Add(obj);
							}
							if (nType == 3)
							{
								obj = new _2xDimension();
								obj.Layer = nNumOfLayer;
								obj.CommentText = "";
								(obj).SetHDC(m_ControlDC);
								scene.Add(obj);
							}
							if (nType == 4)
							{
								obj = new _2xCylinder();
								obj.Layer = nNumOfLayer;
								obj.CommentText = strName;
								obj.SetHDC(m_ControlDC);
								scene.Add(obj);
							}
							if (nType == 5)
							{
								// A type 5 object is not added to the scene and gets no layer; it
								// only serves to place a _2xComment once its quat line arrives.
								obj = new _2xObject();
								obj.CommentText = strName;
							}
						}
						if (obj != null)
						{
							if (strParam[0] == "diffuse")
							{
								obj.Diffuse = new Color4(Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture), 1.0f);
							}
							if (strParam[0] == "size")
							{
								// For dimensions, ResetText is called right after the size is set;
								// the axis order is the same as for other objects.
								if (obj is _2xDimension)
								{
									(obj as _2xDimension).Size =
										new Vector3(Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture));
									(obj as _2xDimension).ResetText();
								}
								else
								{
									obj.Size =
										new Vector3(Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture));
								}

							}
							if (strParam[0] == "pos")
							{
								// The file's three values are rotated into the vector, so
								// pos,1,2,3 gives Location (2,3,1).
								obj.Location =
									new Vector3(Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture));
							}
							if (strParam[0] == "quat")
							{
								// The first value becomes W, and the other three follow the same
								// axis rotation as positions: quat,1,0,0,0 yields the identity
								// (0,0,0,1).
								obj.Quaternion = new Quaternion(Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[4], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture), Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture));
								if (nType == 5)
								{//原寸図面の処理
									// The comment sits at world vertex 0 and points its arrow at
									// the object's Location, so the pos line must come before
									// quat. It takes the object's text and the current layer.
									Vector3 vec = obj.GetWorldVertex(0);
									_2xComment item = new _2xComment();
									item.Layer = nNumOfLayer;
									item.Location = vec;
									item.ArrowPoint = obj.Location;
									item.CommentText = obj.CommentText;
									item.SetHDC(m_ControlDC);
									scene.Add(item);
								}
							}
							if (strParam[0] == "cut_angle")
							{//刃付けの処理
								// cut_angle fills cut slot 0 and cut_angle2 fills slot 1. Zero
								// values are skipped, the two Y cuts are negated and the two XZ
								// cuts are passed as read. For example, cut_angle,30,0,0,15 sets
								// PlusY to -30 and MinusXZ to 15. Dimensions ignore both lines.
								if (!(obj is _2xDimension))
								{
									if (Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(0, CutType.eCutPlusY, Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture) * -1);
									}
									if (Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(0, CutType.eCutPlusXZ, Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture));
									}
									if (Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(0, CutType.eCutMinusY, Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture) * -1);
									}
									if (Convert.ToSingle(strParam[4], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(0, CutType.eCutMinusXZ, Convert.ToSingle(strParam[4], CultureInfo.InvariantCulture));
									}
								}
							}
							if (strParam[0] == "cut_angle2")
							{//刃付けの処理
								if (!(obj is _2xDimension))
								{

									if (Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(1, CutType.eCutPlusY, Convert.ToSingle(strParam[1], CultureInfo.InvariantCulture) * -1);
									}
									if (Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(1, CutType.eCutPlusXZ, Convert.ToSingle(strParam[2], CultureInfo.InvariantCulture));
									}
									if (Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(1, CutType.eCutMinusY, Convert.ToSingle(strParam[3], CultureInfo.InvariantCulture) * -1);
									}
									if (Convert.ToSingle(strParam[4], CultureInfo.InvariantCulture) != 0)
									{
										obj.SetCutAngle(1, CutType.eCutMinusXZ, Convert.ToSingle(strParam[4], CultureInfo.InvariantCulture));
									}
								}
							}
						}
						// 次の行にすすむ
						i++;
						strRead = ListRead[i].ToString();
						strRead = strRead.Trim();
						strParam = strRead.Split(new char[] { ',' });
					}
				}
			}
		}

		public static bool HasAccessRight(string fullpath)
		{
			string strMsg = "";

			FileStream fs = null;

			// A path that does not exist yet has nothing to conflict with, so it passes.
			if (!File.Exists(fullpath))
			{
				return true;
			}

			try
			{
				// Opening for read-write with FileShare.None throws IOException while another
				// handle holds the file, and UnauthorizedAccessException when write access is
				// denied. Each case shows its own warning and returns false.
				fs = File.Open(fullpath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
			}
			catch (IOException)
			{
				strMsg = string.Format(caDiy3D.Properties.Resources.mainmsgFileLockError, fullpath);
				CustomMessageBox.Show(Application.Current.MainWindow,
					   strMsg,
					   caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				strMsg = string.Format(caDiy3D.Properties.Resources.mainmsgFileSaveLocationError, fullpath);
				CustomMessageBox.Show(Application.Current.MainWindow,
						strMsg,
						caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			finally
			{
				// The probe stream is closed on every path, including the returns from the catch
				// blocks.
				if (fs != null) fs.Close();
			}
			return true;
		}
		public static string ConfSaveMyDocument(string fullpath)
		{
			string strMsg = caDiy3D.Properties.Resources.mainmsgFileSaveMyDocument;

			// On Yes, the returned path keeps the file name but moves it to Model, under a folder
			// named after the running executable in _2xUtility.MyDocumentsPath. For example,
			// app.exe and D:\w\a.cadiy give MyDocumentsPath\app\Model\a.cadiy. On No, an empty
			// string is returned.
			if (CustomMessageBox.Show(Application.Current.MainWindow,
					 strMsg,
					 caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Information)
					 == MessageBoxResult.Yes)
			{
				var processName = Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
				string tmpPath = _2xUtility.MyDocumentsPath + @"\" + processName + @"\Model";
				string filename = Path.GetFileName(fullpath);
				return Path.Combine(tmpPath, filename);
			}
			else
			{
				return "";
			}
		}

		//***********************************************
		/// <summary>
		/// シーンファイル（XMLファイル）保存処理
		/// </summary>
		/// <param name="filename">ファイル名</param>
		private void SceneFileSave(string filename)
		{
			// The thumbnail is cleared first, and CreateThumbnail is skipped for the path held in
			// m_SceneTemp. Unless something else sets the thumbnail, a save to that path writes an
			// empty thumbnail.
			m_ThumbnailBase64 = "";
			if (filename != m_SceneTemp)
			{
				CreateThumbnail();
			}


			_2xFile file = new _2xFile();
			// The account name is written only when the label's Tag is true.
			var labelTag = (bool)this.labelUserAccount.Tag;
			if (labelTag)
			{
				file.user = (string)this.labelUserAccount.Content;
			}
			List<_2xBooleanMeshInfo> listBooleanMeshInfo = new List<_2xBooleanMeshInfo>();
			List<_2xPictureImageInfo> listPictureImageInfo = new List<_2xPictureImageInfo>();
			// The helper fills the two info lists through ref and returns the object list; all
			// three are stored in the file together.
			List<_2xObject> listObjects = getObjectListWithMeshAndImageInfoEmpty(m_SceneModels, ref listBooleanMeshInfo, ref listPictureImageInfo);
			file.listBooleanMeshInfo = listBooleanMeshInfo;
			file.listPictureImageInfo = listPictureImageInfo;
			file.listObject = listObjects;
			file.thumbnail = this.m_ThumbnailBase64;
			file.camera = this.m_Camera;
			file.listPaint = m_UsingPaintSet.PaintList;
			file.ObjectTextSize = m_Settings.ObjectTextSize;
			file.ObjectTextBillboard = m_Settings.ObjectTextBillboard;
			file.ObjectTextStyle = m_Settings.ObjectTextStyle;
			file.ObjectTextFont = m_Settings.ObjectTextFont;

			int CmbIndex = cmbStatusBarPers.SelectedIndex;
			// Indexes 1 to 3 map to weak, medium and strong perspective and also update
			// m_Settings. Index 0 or any other value leaves the stored setting unchanged, and that
			// stored value is what gets saved.
			switch (CmbIndex)
			{
				default:
					break;
				case 1:
					m_Settings.Perspective = PersMode.e_PersWeak;
					break;
				case 2:
					m_Settings.Perspective = PersMode.e_PersMedium;
					break;
				case 3:
					m_Settings.Perspective = PersMode.e_PersStrong;
					break;
			}
			file.Perspective = m_Settings.Perspective;

			foreach (object item in listBoxLayer.Items)
			{
				// Only entries that are LayerListItem are saved, in list order.
				LayerListItem wk_item = item as LayerListItem;
				if (wk_item != null)
				{
					_2xLayerInfoItem layerinfo = new _2xLayerInfoItem();
					layerinfo.SetInfo(wk_item);
					file.listLayer.Add(layerinfo);
				}
			}

			// The cut list writes into the same _2xFile before the version is stamped and the
			// object is serialized.
			m_CutListManager.Save(file);
			file.Version = CADIY_FILE_VERSION;


			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add(string.Empty, string.Empty);
			XmlSerializer serializer = new XmlSerializer(typeof(_2xFile));
			// The file is overwritten, not appended, as UTF-8 without a byte order mark, the same
			// encoding the converter reads and writes.
			StreamWriter sw = new StreamWriter(filename, false, new UTF8Encoding(false));
			serializer.Serialize(sw, file, ns);
			sw.Close();
		}
		private void MenuOpenFile_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			MenuItem m = sender as MenuItem;
			// One handler serves both the open-file menu and its history submenu; the sender's
			// Name tells them apart.
			if (m != null && m.Name == "MenuOpenFile")
			{
				// Settings are reloaded from their XML file and m_Settings is reassigned to
				// _2xSettings.Instance, so the history matches what is stored now.
				m_Settings.LoadFromXmlFile();
				m_Settings = _2xSettings.Instance;

				List<string> settingHistory = m_Settings.FilesHistory;

				if (settingHistory.Count == 0)			// 履歴がゼロの場合
				{
					MenuFileHistory.IsEnabled = false;
					return;
				}
				else if (MenuFileHistory.Items.Count == 0)
				{//履歴リストが空なら作成して保持しておく
					// A blank placeholder gives the history item a child, so WPF treats it as a
					// submenu that can open. SetHistoryListItem clears it and builds the real
					// entries when that submenu opens.
					MenuItem fileEntry = new MenuItem();
					MenuFileHistory.Items.Add(fileEntry);
				}

				MenuFileHistory.IsEnabled = true;
			}
			else if (m != null && m.Name == "MenuFileHistory")
			{
				// The wait cursor is forced for the whole rebuild, which opens every listed file.
				Mouse.OverrideCursor = Cursors.Wait;

				SetHistoryListItem();

				Mouse.OverrideCursor = null;
			}
		}
		private void SetHistoryListItem()
		{
			m_Settings.LoadFromXmlFile();
			m_Settings = _2xSettings.Instance;

			List<string> settingHistory = m_Settings.FilesHistory;
			List<string> removeHistory = new List<string>();
			if (settingHistory.Count == 0)			// 履歴がゼロの場合
			{
				MenuFileHistory.IsEnabled = false;
			}
			// The menu is rebuilt from scratch on every call.
			MenuFileHistory.Items.Clear();
			foreach (string path in settingHistory)
			{
				bool bExists = File.Exists(path);
				if (bExists)
				{
					var fileEntry = new MenuItem();
					// Underscores are doubled because WPF reads a single _ in a menu header as an
					// access key marker; MenuFileHistoryItem_Click reverses this to recover the
					// path.
					fileEntry.Header = path.Replace("_", "__");
					fileEntry.Click += MenuFileHistoryItem_Click;
					bool bSucess = false;

					try
					{
						using (StreamReader sr = new StreamReader(path))
						{
							//Xmlを生成
							XmlDocument xmlData = new XmlDocument();
							try
							{
								// A file that exists but does not load as XML is treated like an
								// absent one: it gets no menu entry and is removed from the
								// history.
								xmlData.Load(sr);
							}
							catch
							{
								bExists = false;
							}
							if (bExists)
							{
								//エレメントを取得
								XmlNodeList root = xmlData.DocumentElement.GetElementsByTagName("Thumbnail");
								String text_thumbnail = "";
								// A Thumbnail element is decoded into the tooltip image. When the
								// element is absent or decoding fails, bSucess stays false and the
								// fallback tooltip below replaces it.
								if (root.Count > 0)
								{
									text_thumbnail = root.Item(0).InnerText;

									Image img = new Image();
									BitmapSource src = CreateThumbnailFromFile(text_thumbnail, out bSucess);

									if (bSucess)
									{
										img.Source = src;
									}
									ToolTip tt = new ToolTip();
									tt.Content = img;
									fileEntry.ToolTip = tt;

								}
								if (!bSucess)
								{
									ToolTip tmpTollTip = null;
									StackPanel panel1 = new StackPanel();
									StackPanel panel2 = new StackPanel();
									Image img = new Image();
									TextBlock textBlock = new TextBlock();
									TextBlock textBody = new TextBlock();
									Separator separator = new Separator();

									// The fallback tooltip shows a 64 by 64 icon beside a header
									// with the file name, a separator and a fixed description.
									System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(ResourceImage.FigIcon64, 64, 64);
									IntPtr hBitmap = bmp.GetHbitmap();
									img.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
										hBitmap,
										IntPtr.Zero,
										Int32Rect.Empty,
										BitmapSizeOptions.FromEmptyOptions());
									textBlock.Text = string.Format(caDiy3D.Properties.Resources.mainWindowFileHistoryTtipHeader, Path.GetFileName(path));
									textBody.Text = caDiy3D.Properties.Resources.mainWindowFileHistoryTtipDescription;

									panel1.Orientation = System.Windows.Controls.Orientation.Horizontal;
									panel1.Children.Add(img);
									panel1.Children.Add(panel2);
									panel2.Children.Add(textBlock);
									panel2.Children.Add(separator);
									panel2.Children.Add(textBody);


									tmpTollTip = new ToolTip();
									tmpTollTip.Content = panel1;
									fileEntry.ToolTip = tmpTollTip;
								}

								// The entry is added, and the submenu re-enabled, only for files
								// that loaded.
								MenuFileHistory.Items.Add(fileEntry);
								MenuFileHistory.IsEnabled = true;
							}
						}
					}
					catch
					{
						// Any other failure while reading the file also drops it from the history.
						bExists = false;
					}
				}

				if (!bExists)
				{
					removeHistory.Add(path);
				}
			}
			// Removal runs after the loop, once the enumeration of settingHistory has finished.
			foreach (string removePath in removeHistory)
			{
				m_Settings.RemoveHistory(removePath);
			}
		}
		System.Windows.Media.Imaging.BitmapSource CreateThumbnailFromFile(String text_thumbnail, out bool success)
		{
			// success stays false unless every step completes; empty text and any exception both
			// return null.
			success = false;
			BitmapSource result = null;
			if (String.IsNullOrEmpty(text_thumbnail))
			{
				return result;
			}
			try
			{
				System.Drawing.Bitmap bmpSrc = new System.Drawing.Bitmap(512, 512, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

				// The text is Base64 of deflate-compressed image bytes; it is inflated 1024 bytes
				// at a time into outStream until Read returns 0.
				byte[] data = Convert.FromBase64String(text_thumbnail);

				byte[] buffer = new byte[1024];
				MemoryStream inStream = new MemoryStream(data);
				MemoryStream outStream = new MemoryStream();
				DeflateStream deflate = new DeflateStream(inStream, CompressionMode.Decompress);

				while (true)
				{
					int readCount = deflate.Read(buffer, 0, buffer.Length);
					if (readCount == 0)
					{
						break;
					}
					outStream.Write(buffer, 0, readCount);
				}
				deflate.Close();
				byte[] outData = outStream.ToArray();

				System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
				// ImageConverter turns the inflated bytes into a Bitmap, so those bytes must hold
				// an encoded image format it accepts.
				System.Drawing.Bitmap bmpSrc2 = (System.Drawing.Bitmap)converter.ConvertFrom(outData);


				// The image is redrawn at 256 by 256 with bicubic interpolation, whatever its
				// source size.
				Size dest = new Size(256, 256);
				System.Drawing.Bitmap bmpDest = new System.Drawing.Bitmap((int)dest.Width, (int)dest.Height);

				// 新しい画像へ描画しなおす
				using (System.Drawing.Graphics gs = System.Drawing.Graphics.FromImage(bmpDest))
				{
					gs.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					gs.DrawImage(bmpSrc2, 0, 0, (int)dest.Width, (int)dest.Height);
					gs.Dispose();
				}

				// The GDI bitmap handle is wrapped as a WPF BitmapSource so it can serve as an
				// Image source.
				result =
					System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					bmpDest.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty,
					BitmapSizeOptions.FromEmptyOptions());
				success = true;
				return result;
			}
			catch
			{
				return result;
			}
		}
		private void MenuFileHistoryItem_Click(object sender, RoutedEventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if (item != null)
			{
				// Undoes the underscore doubling applied when the entry was built.
				string filePath = ((string)item.Header).Replace("__", "_");
				bool bExists = File.Exists(filePath);
				// If the file has gone since the menu was built, a warning is shown and the entry
				// is dropped; the submenu is disabled once no entries remain.
				if (!bExists)
				{
					string strMsg = string.Format(caDiy3D.Properties.Resources.mainmsgFileHistoryfileNotFound, filePath);
					CustomMessageBox.Show(this, strMsg,
										caDiy3D.Properties.Resources.mainmsgTtlConf,
										MessageBoxButton.OK, MessageBoxImage.Warning);
					MenuFileHistory.Items.Remove(item);
					if (MenuFileHistory.Items.Count == 0)
					{
						MenuFileHistory.IsEnabled = false;
					}
					return;
				}
				//アプリ起動時であっても履歴選択時はその図面のフォルダが起点となる

				CloseToolsWindows();
				SaveTutorialWindowsettings(false);      //チュートリアルウィンドウの表示状態を保存
				// Settings are saved with the new folder before StartCadiyProcess is called with
				// the path.
				m_DrawingFolder = Path.GetDirectoryName(filePath);
				SaveSettingsInfo();
				StartCadiyProcess(filePath, false);
				_2xUpdates.Instance = m_Updates;
				m_Updates.TakesPrecedenceLocalVersion();
			}
		}
		private void m_AddPreModelTimer_Tick(Object sender, EventArgs e)
		{
			// Runs only while the object-add toolbar is visible, preview models exist and the
			// capture window is not shown.
			if (ToolBarObjectAdd.IsVisible && m_AddPreModel.Count > 0 && !m_CaptureWindowVisibled)
			{
				float fRotate = MathHelper.DegreesToRadians(2.0f);
				// Each tick turns every preview model 2 degrees about the world Y axis, so 180
				// ticks make a full turn. Multiplying on the left applies the turn after the
				// model's current orientation.
				Quaternion rotXZ = Quaternion.FromAxisAngle(Vector3.UnitY, fRotate);

				foreach (var obj in m_AddPreModel)
				{
					obj.AutoCalculation = false;
					obj.Quaternion = rotXZ * obj.Quaternion;
					obj.AutoCalculation = true;
				}
				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}
		private void m_ZoomScrollTimer_Tick(object sender, EventArgs e)
		{
			// A positive m_WalkthroughMoveGoBack moves forward and a negative one moves back,
			// scaled by 0.01 per unit; zero skips movement.
			if (m_WalkthroughMoveGoBack > 0 || m_WalkthroughMoveGoBack < 0)
			{
				// Without the floor check, the camera simply zooms toward or away from its center.
				if (toggleButtonWTFloorCheck.IsChecked == false)//通常
				{
					if (m_WalkthroughMoveGoBack > 0) m_Camera.ZoomIn(0.01f * m_WalkthroughMoveGoBack);
					if (m_WalkthroughMoveGoBack < 0) m_Camera.ZoomOut(0.01f * -m_WalkthroughMoveGoBack);
				}
				else
				{
					Vector3d newPos = m_Camera.vPosition;
					// Floor mode moves on the horizontal plane. The view direction has its Y
					// zeroed and is scaled by 0.01 times the magnitude, so magnitude 5 and
					// direction (0.6, y, 0.8) give a step of (0.03, 0, 0.04).
					Vector3d newCenter = Vector3d.Normalize(Vector3d.Subtract(m_Camera.vCenter, m_Camera.vPosition));
					if (m_WalkthroughMoveGoBack > 0)
					{
						newCenter.X *= 0.01f * m_WalkthroughMoveGoBack;
						newCenter.Y = 0.0f;
						newCenter.Z *= 0.01f * m_WalkthroughMoveGoBack;
					}
					else
					{
						newCenter.X *= 0.01f * -m_WalkthroughMoveGoBack;
						newCenter.Y = 0.0f;
						newCenter.Z *= 0.01f * -m_WalkthroughMoveGoBack;
					}
					newPos.X += newCenter.X;
					newPos.Z += newCenter.Z;

					// 当たり判定
					List<_2xObject> objInBox = new List<_2xObject>();
					float lineOfSight = (float)sliderWalkthroughEye.Value / 100.0f;
					Vector3d vecObject = newPos;
					// The test point sits 0.15 above the new position. chkObb is a 0.3 cube around
					// it, and posObb is 0.4 wide with a height of twice the point's Y.
					vecObject.Y += 0.15f;

					OBB chkObb = new OBB();
					OBB posObb = new OBB();
					chkObb.Set((Vector3)vecObject, new Quaternion(0, 0, 0, 1), new Vector3(0.3f, 0.3f, 0.3f), false);
					posObb.Set((Vector3)vecObject, new Quaternion(0, 0, 0, 1), new Vector3(0.4f, (float)vecObject.Y * 2.0f, 0.4f), false);

					// GetCollisionDist returns the floor height used below and receives objInBox,
					// which is then checked for blocking objects.
					float floorY = GetCollisionDist(posObb, (float)newPos.Y, chkObb, objInBox);
					FaceInfo chkFace;
					Polygon3 chkPoly = new Polygon3();
					Vector3d normalVecter = default;

					// When something blocks the move, only the first object in objInBox is
					// examined.
					if (objInBox.Count > 0)
					{
						_2xObject chkObj = objInBox[0];
						Polygon3 face = null;
						double maxDis = 99999999.0;
						for (int i = 0; i < chkObj.FaceCount; ++i)
						{
							chkFace = chkObj.GetFace(i);

							// Each face is visited as nVertex-2 triangles taken from
							// GetWorldFacePolygon.
							for (int j = 0; j < chkFace.nVertex - 2; j++)
							{
								chkPoly = chkObj.GetWorldFacePolygon(i, j);
								normalVecter = (Vector3d)chkPoly.normalize();
								//重心位置を求める
								Vector3d vertex = (Vector3d)chkPoly.vertex[0];
								double amount = Vector3d.Dot(vertex, normalVecter);
								vertex.X = normalVecter.X * amount;
								vertex.Y = normalVecter.Y * amount;
								vertex.Z = normalVecter.Z * amount;

								var calcPoint = new Vector3d() { X = vecObject.X - vertex.X, Y = vecObject.Y - vertex.Y, Z = vecObject.Z - vertex.Z };
								var tt = Math.Abs(Vector3d.Dot(calcPoint, normalVecter));
								amount = Vector3d.Dot(newCenter, normalVecter);
								// Only triangles facing the movement, with a direction-normal dot
								// product below 0, are candidates, and the nearest plane wins.
								if (amount < 0)
								{//向かっている面
									if (maxDis > tt)
									{
										maxDis = tt;
										face = chkPoly;
									}
								}

							}
						}
						if (face != null)
						{
							normalVecter = (Vector3d)face.normalize();
							// Removing the component along the wall normal leaves a slide
							// direction, and half of it is applied at the current height, so the
							// eye moves along the wall rather than into it. This branch runs no
							// zoom step.
							newCenter -= Vector3d.Dot(newCenter, normalVecter) * normalVecter;

							vecObject.X += newCenter.X / 2;
							vecObject.Z += newCenter.Z / 2;
							vecObject.Y = newPos.Y;

							m_Camera.vPosition = vecObject;

						}
					}
					else
					{
						// nowDiv is the height above the floor found by GetCollisionDist, and
						// divDif is its change since the last level adjustment stored in
						// m_LastLevelDiv.
						float nowDiv = (float)newPos.Y - floorY;
						float divDif = nowDiv - m_LastLevelDiv;
						float absDiv = Math.Abs(divDif);

						if (absDiv > 0.0001f || absDiv < lineOfSight / 3)
						{
							// Changes over 0.1 are eased. With m_Settings.Animation on, seven
							// frames 30 ms apart each rise by an eighth of the change; with it
							// off, one frame is drawn after 10 ms. Both end at floor height plus
							// eye height, so a change from 0 to 0.4 draws 0, 0.05 … 0.30 above eye
							// height, then 0.4.
							if (absDiv > 0.1f)
							{
								float TripDif = (divDif) / 8;
								if (m_Settings.Animation)
								{
									for (int i = 0; i < 7; i++)
									{
										vecObject.Y = TripDif * i + lineOfSight + m_LastLevelDiv;
										m_Camera.vPosition = vecObject;
										MinimumSleep(30);
										RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
									}
								}
								else
								{
									vecObject.Y = nowDiv + lineOfSight;
									m_Camera.vPosition = vecObject;
									MinimumSleep(10);
									RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
								}
								vecObject.Y = nowDiv + lineOfSight;
								m_Camera.vPosition = vecObject;
								m_LastLevelDiv = nowDiv;
							}
							else if (absDiv > 0.001f)
							{
								// Changes between 0.001 and 0.1 snap at once; smaller ones leave
								// the height as it is.
								vecObject.Y = nowDiv + lineOfSight;
								m_Camera.vPosition = vecObject;

								RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
								m_LastLevelDiv = nowDiv;
							}
						}
						// After any height adjustment, the usual zoom step still moves the camera
						// forward or back.
						if (m_WalkthroughMoveGoBack > 0) m_Camera.ZoomIn(0.01f * m_WalkthroughMoveGoBack);
						if (m_WalkthroughMoveGoBack < 0) m_Camera.ZoomOut(0.01f * -m_WalkthroughMoveGoBack);
					}
				}
			}
			// A nonzero m_WalkthroughMoveHead turns the view by its negated value each tick; the
			// scene is redrawn on every tick either way.
			if (m_WalkthroughMoveHead != 0)
			{
				m_Camera.Rotation(-m_WalkthroughMoveHead, 0);
			}
			RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, true);
		}

		private void scrollBarWalkthroughEye_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The null checks cover ValueChanged firing while the window is still initializing,
			// before the label or the camera exists.
			if (LabelWalkthroughEye != null && m_Camera != null)
			{
				// カメラ視線のテキスト指示器を更新する
				LabelWalkthroughEye.Content = string.Format("{0:0}cm", (int)sliderWalkthroughEye.Value);

				// カメラの視点位置を変更する
				Vector3d cameraVec = m_Camera.vPosition;
				// Slider values are centimetres, as the label shows, and are divided by 100 for
				// the camera, so 125 puts the eye at Y 1.25.
				cameraVec.Y = sliderWalkthroughEye.Value / 100;

				m_Camera.vPosition = cameraVec;

				RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
			}
		}
		private void comboWalkthroughLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				// Indexes 0, 1 and 2 set the slider to eye heights of 95, 125 and 165; any other
				// index leaves it unchanged.
				switch (comboBox.SelectedIndex)
				{
					case 0: // 低い 
						this.sliderWalkthroughEye.Value = 95;
						break;
					case 1: // 標準 
						this.sliderWalkthroughEye.Value = 125;
						break;
					case 2: // 高い
						this.sliderWalkthroughEye.Value = 165;
						break;
					default:
						break;
				}
			}
		}
		private void MenuSaveAs_Click(object sender, RoutedEventArgs e)
		{
			SaveAsExecute();
		}

	}
}
