/*
 * Handles mouse editing in the 3D viewport: double-clicks, dragging the move manipulator, and
 * vertex snapping for moves and resizes. A left double-click on one comment or picture opens the
 * comment input window or runs the picture load handler; otherwise it changes the view eye.
 * ModelMove turns drag deltas into a stepped move vector, moves the selection, then calls
 * SearchMoveSnap. SearchMoveSnap and SearchSizeSnap store the nearest vertex pair in m_SnapObject,
 * which ExecuteMoveSnap and ExecuteSizeSnap later read and clear to apply the snap and reset the
 * manipulator. The two rotation helpers record a start angle on screen around the manipulator
 * centre and reset m_TotalAngle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using System.Windows.Forms;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Collections.Generic;



using caDiy3D.Properties;

using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;

using System.IO.Compression;

#region WebView2 WPF Control set
using Microsoft.Web.WebView2;
using Microsoft.Web.WebView2.Core;
#endregion


namespace caDiy3D
{
	public partial class MainWindow : MetroWindow
	{
		#region オブジェクトのダブルクリックイベント処理
		// ビューポートでのオブジェクトのダブルクリックイベント処理
		private void glControl1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// System.Windows.Forms.Keysで左右判定
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// Double-clicks only act in plain select mode, not in walkthrough. Any hot setting,
				// hot index or locked hot control ignores them.
				if (m_Camera.ViewingMode == ViewingMode.eViewingWalk)
				{
					return;
				}

				// モードは選択モードだけ
				if (m_Navigation.HotSetting != SettingIconType.settingTypeNone)
				{
					return;
				}

				// モードは選択モードだけ
				if (m_Navigation.HotIndex > 0)
				{
					return;
				}

				// 操作はホットコントロールロック中全て受け付けません
				if (m_Manipulator.Operation > 0 || m_Navigation.HotControl != ControlIconType.ctrlTypeNone)
				{
					return;
				}

				// 単独選択だけコメントパネルを出す
				if (m_SelectedModels.Count == 1)
				{
					// Only a single selection can open a panel; any other count goes straight to
					// Command_ChangeViewEye(true) in the outer else.
					_2xObject m_Object0 = m_SelectedModels[0];

					// The grouping means a comment always qualifies, while a picture qualifies
					// only when ImageMode is false and m_LimitMode is false.
					if (m_Object0.ModelType == ModelType.eModelTypeComment ||
						(m_Object0.ModelType == ModelType.eModelTypePicture &&
						((_2xPicture)m_Object0).ImageMode == false && m_LimitMode == false)
						)
					{
						// テブレットタイプ ＆ 通常モード
						if (m_IsTabletMode)
						{
							// In tablet mode, any side-panel mode other than none or multi-select
							// turns the double-click into a view change and returns before the
							// window is touched.
							if (m_SidePanel_ModeSelection != SP_ModeSelection.e_None && m_SidePanel_ModeSelection != SP_ModeSelection.e_MultiSelect)
							{
								Command_ChangeViewEye(true);	// テブレット時の通常モードは、ビュー変更におき換え
								return;
							}
						}


						// テクストボード中央表示位置
						System.Drawing.Point screenpoint = WorldToScreen(m_Object0.Location);

						// スクリーンの位置
						System.Drawing.Point offset = glControl1.PointToScreen(new System.Drawing.Point(0, 0));

						// The window is reused: its type, text and the typed object reference are
						// refilled from the selected object on each double-click.
						m_CmtInputWindow.Owner = this;
						if (m_Object0.ModelType == ModelType.eModelTypeComment)
						{
							m_CmtInputWindow.Comment = (_2xComment)m_Object0;
						}
						else if (m_Object0.ModelType == ModelType.eModelTypePicture)
						{
							m_CmtInputWindow.Picture = (_2xPicture)m_Object0;
						}
						m_CmtInputWindow.ModelType = m_Object0.ModelType;
						m_CmtInputWindow.textBoxComment.Text = m_Object0.CommentText;

						// 画面左下
						m_CmtInputWindow.Left = (screenpoint.X + offset.X) / m_DpiScale.X;
						// Y is flipped against the control height, so WorldToScreen's Y is treated
						// as counted from the bottom. Dividing by the DPI scale converts pixels to
						// WPF units, and subtracting the window height puts the window's
						// bottom-left corner at the object. Example: height 600, screenpoint.Y
						// 100, offset.Y 50, scale 1.25 gives 440, minus a 200-unit window gives
						// Top 240.
						m_CmtInputWindow.Top = (glControl1.Height - screenpoint.Y + offset.Y) / m_DpiScale.Y - m_CmtInputWindow.Height;

						// Setting Visibility shows the window without blocking, so the handler
						// returns while the panel stays open above other windows.
						m_CmtInputWindow.Topmost = true;
						m_CmtInputWindow.Visibility = Visibility.Visible;
					}

					// 画像投下タイプ、且つ、フル機能の場合は、ファイル選択ウインドウを開く
					else if (m_Object0.ModelType == ModelType.eModelTypePicture && ((_2xPicture)m_Object0).ImageMode && m_LimitMode == false)
					{
						// 画像投下尋問[btnPictureFileLoad]のイベント処理に同じ

						// テブレットタイプ ＆ 通常モード
						if (m_IsTabletMode)
						{
							// An image-mode picture in full mode runs the picture load button's
							// handler with a dummy sender, after the same tablet check as above.
							if (m_SidePanel_ModeSelection != SP_ModeSelection.e_None && m_SidePanel_ModeSelection != SP_ModeSelection.e_MultiSelect)
							{
								Command_ChangeViewEye(true);    // テブレット時の通常モードは、ビュー変更におき換え
								return;
							}
						}

						//============================= 
						// 【画像投下】 
						//============================= 
						btnPictureFileLoad_Click(new object(), new RoutedEventArgs());

						// After the load handler returns, the manipulator is set idle, its hot
						// state is cleared, and the scene is redrawn in that state.
						m_Manipulator.Operation = (int)Manipulator.eState.NONE;
						m_Manipulator.ClearHot();

						RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
					}
					else
					{
						// Any other single object, including a picture while m_LimitMode is set,
						// falls back to a view change.
						Command_ChangeViewEye(true);
					}
				}
				else
				{
					Command_ChangeViewEye(true);
				}
			}
		}


		#endregion








		#region MoveManipulator
		// ビューポートで矢印を移動
		private bool ModelMove(float divX, float divY, bool snap_cancel = false)
		{
			// Returns false when nothing is selected or when the stepped displacement is zero
			// without snap_cancel; otherwise it moves the selection and returns true. divX and
			// divY are the screen drag deltas.
			bool ret = false;
			float real_x = 0;
			float real_y = 0;

			if (m_SelectedModels.Count == 0)
			{
				return ret;
			}

			float divX2;
			float divY2;

			divX2 = divX;
			divY2 = divY;

			// 真上・真下からのビュー平面でのホットコントロールの座標軸調整
			if ((m_Camera.viewMode == ViewMode.eViewTop && m_Manipulator.Operation == 2) ||
				m_Manipulator.Operation == 5)
			{
				// The drag is rotated by 360 - theta degrees for top view with operation 2, or for
				// operation 5. Example: theta 90 gives c = 270°, so divX2 = divY and divY2 =
				// -divX. The bottom-view case below rotates by +theta instead.
				double c = 360 - m_Camera.theta;
				c = c * Math.PI / 180;

				divX2 = (float)(divX * Math.Cos(c) - divY * Math.Sin(c));
				divY2 = (float)(divX * Math.Sin(c) + divY * Math.Cos(c));
			}
			if ((m_Camera.viewMode == ViewMode.eViewBottom && m_Manipulator.Operation == 2) ||
				m_Manipulator.Operation == 8)
			{
				double c = m_Camera.theta;
				c = c * Math.PI / 180;

				divX2 = (float)(divX * Math.Cos(c) - divY * Math.Sin(c));
				divY2 = (float)(divX * Math.Sin(c) + divY * Math.Cos(c));
			}

			// 左右からのビューでローカル座標の場合の方向調整
			if ((m_Camera.viewMode == ViewMode.eViewLeft && m_Manipulator.Operation == 3) ||
				(m_Camera.viewMode == ViewMode.eViewRight && m_Manipulator.Operation == 3))
			{
				// ローカル座標
				if (tbRadioAxisWorld.IsChecked == true)
				{
					// With tbRadioAxisWorld checked, left and right views with operation 3 reverse
					// the horizontal drag direction.
					divX2 *= -1;
				}
			}

			// coneDragStandardValue scales the screen delta into the units that _2xMath.f1mm
			// receives; the results are stepped and divided by 1000 below.
			float temp = coneDragStandardValue();
			real_x = divX2 * temp;
			real_y = divY2 * temp;

			float newX = _2xMath.f1mm(real_x);
			float newY = _2xMath.f1mm(real_y);

			// 「Shift」キー押下なら変位上限を 1/2mm 単位に
			// 「Alt」キー押下なら変位上限を 10mm 単位に
			float mod_value;
			// Shift is tested before Alt, so Shift+Alt uses the 0.5 step.
			if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				mod_value = 0.5f;
			}
			else if ((System.Windows.Forms.Control.ModifierKeys & Keys.Alt) == Keys.Alt)
			{
				mod_value = 10;
			}
			else
			{
				mod_value = 1;
			}

			OpenTK.Vector3 orgLocation = m_Manipulator.Location;

			bool rand = false;
			float diff= 0;
			OpenTK.Vector2 screenVector = m_Manipulator.ScreenVector;
			// The larger component of the manipulator's screen vector picks which drag component
			// drives a single-axis move. A negative component sets rand. Example: ScreenVector
			// (-0.8, 0.3) uses newX with rand true.
			if (Math.Abs(screenVector.X) > Math.Abs(screenVector.Y))
			{
				diff = newX;
				if (screenVector.X < 0)
				{
					rand = true;
				}
			}
			else
			{
				diff = newY;
				if (screenVector.Y < 0)
				{
					rand = true;
				}
			}

			// The int cast truncates toward zero, so moves smaller than one step become 0.
			// Example: 7.8 with step 0.5 gives 15.6, then 15, then 7.5, then 0.0075.
			diff = (int)(diff / mod_value);
			diff *= mod_value;
			diff /= 1000;

			newX = (int)(newX / mod_value);
			newX *= mod_value;
			newX /= 1000;
			newY = (int)(newY / mod_value);
			newY *= mod_value;
			newY /= 1000;

			// m_Executed is set before the zero-move check, so it is true even when the method
			// returns false next.
			m_Executed = true;

			OpenTK.Vector3 moveVec = new OpenTK.Vector3();

			// 移動なしでは、何もしない
			if (diff == 0 && newX == 0 && newY == 0 && snap_cancel == false)
			{
				// With snap_cancel true, a zero step still runs on, so the snap search is repeated
				// on the unchanged position.
				return false;
			}

			// Each single-axis operation puts diff on its own axis: rand keeps the sign and
			// otherwise it is negated. An operation matching no branch leaves moveVec at zero.
			if (m_Manipulator.Operation == (int)Manipulator.eState.Z)
			{
				if (rand)
				{
					moveVec = new OpenTK.Vector3(0, 0, diff);
				}
				else
				{
					moveVec = new OpenTK.Vector3(0, 0, -diff);
				}
			}

			if (m_Manipulator.Operation == (int)Manipulator.eState.Y)
			{
				if (rand)
				{
					moveVec = new OpenTK.Vector3(0, diff, 0);
				}
				else
				{
					moveVec = new OpenTK.Vector3(0, -diff, 0);
				}
			}

			if (m_Manipulator.Operation == (int)Manipulator.eState.X)
			{
				if (rand)
				{
					moveVec = new OpenTK.Vector3(diff, 0, 0);
				}
				else
				{
					moveVec = new OpenTK.Vector3(-diff, 0, 0);
				}
			}

			// ローカル座標
			if (tbRadioAxisWorld.IsChecked == true)
			{
				// The plane operations use both stepped components; each _opp variant flips the
				// sign of one of them relative to its pair.
				if (m_Manipulator.Operation == (int)Manipulator.eState.YZ_surface)
				{
					moveVec = new OpenTK.Vector3(-newX, newY, 0);
				}

				if (m_Manipulator.Operation == (int)Manipulator.eState.YZ_surface_opp)
				{
					moveVec = new OpenTK.Vector3(newX, newY, 0);
				}

				if (m_Manipulator.Operation == (int)Manipulator.eState.XZ_surface)
				{
					moveVec = new OpenTK.Vector3(-newX, 0, -newY);
				}
				if (m_Manipulator.Operation == (int)Manipulator.eState.XZ_surface_opp)
				{
					moveVec = new OpenTK.Vector3(-newX, 0, newY);
				}

				if (m_Manipulator.Operation == (int)Manipulator.eState.XY_surface)
				{
					moveVec = new OpenTK.Vector3(0, newY, -newX);
				}

				if (m_Manipulator.Operation == (int)Manipulator.eState.XY_surface_opp)
				{
					moveVec = new OpenTK.Vector3(0, newY, newX);
				}
			}

			// １つだけ選んだとき
			if (m_SelectedModels.Count == 1 && m_SelectedModels[0] is _2xComment)
			{
				// For a lone comment, the vector is rotated by the manipulator quaternion.
				// ManiLocate then picks whether the whole comment, only its text, or its arrow
				// point moves.
				OpenTK.Matrix4 mat = new OpenTK.Matrix4();
				mat = OpenTK.Matrix4.CreateFromQuaternion(m_Manipulator.ManipulatorQuate);

				// ベクトルを回転（ワールド・ローカル適正化）
				moveVec = OpenTK.Vector3.TransformPosition(moveVec, mat);

				_2xComment m_Object = m_SelectedModels[0] as _2xComment;
				if (m_Object != null)
				{
					if (m_Manipulator.ManiLocate == (int)Manipulator.eManiLocate.ML_BODY)
					{
						m_Object.Location = m_Object.Location + moveVec;
					}
					else if (m_Manipulator.ManiLocate == (int)Manipulator.eManiLocate.ML_TEXT)
					{
						// テキスト位置だけ移動
						m_Object.LocationMove(moveVec);
					}
					else
					{
						m_Object.ArrowPoint = m_Object.ArrowPoint + moveVec;
					}


					string message = "";

					// The short-circuit skips SearchMoveSnap for body moves, so their info text is
					// always empty.
					if (m_Manipulator.ManiLocate != (int)Manipulator.eManiLocate.ML_BODY && SearchMoveSnap())
					{
						message = "Snap!";
					}
					m_Manipulator.Infomation = message;
				}
			}
			else
			{
				// ２個以上のモデルが選択されている場合の移動操作

				bool showInformation = true;

				// ローカル座標
				if (tbRadioAxisWorld.IsChecked == true)
				{
					// 操作ベクトル値に直交する移動ベクトルは存在しない
					if (m_Camera.viewMode != ViewMode.eViewPerspective)
					{
						// This branch also handles a single object that is not a _2xComment. With
						// tbRadioAxisWorld checked, the readout is hidden for an axis that points
						// along the line of sight of an orthographic view, and for any plane
						// operation in perspective.
						if ((m_Camera.viewMode == ViewMode.eViewFront && m_Manipulator.Operation == (int)Manipulator.eState.Z) ||
							(m_Camera.viewMode == ViewMode.eViewBack && m_Manipulator.Operation == (int)Manipulator.eState.Z) ||
							(m_Camera.viewMode == ViewMode.eViewTop && m_Manipulator.Operation == (int)Manipulator.eState.Y) ||
							(m_Camera.viewMode == ViewMode.eViewBottom && m_Manipulator.Operation == (int)Manipulator.eState.Y) ||
							(m_Camera.viewMode == ViewMode.eViewLeft && m_Manipulator.Operation == (int)Manipulator.eState.X) ||
							(m_Camera.viewMode == ViewMode.eViewRight && m_Manipulator.Operation == (int)Manipulator.eState.X))
						{
							showInformation = false;
						}
					}
					else if (m_Manipulator.Operation >= (int)Manipulator.eState.YZ_surface)
					{
						showInformation = false;
					}
				}

				// 変位計の移動量を蓄積
				m_ManipulatorMoved += (rand ? diff : -diff);

				// 回転ベクトルを計算後、移動ベクトルに回転ベクトルを適用し移動
				OpenTK.Matrix4 mat = new OpenTK.Matrix4();
				// m_ManipulatorMoved has just taken the signed diff, with the same sign the axis
				// move used; next, the vector is rotated into world space.
				mat = OpenTK.Matrix4.CreateFromQuaternion(m_Manipulator.ManipulatorQuate);

				// ベクトルを回転（ワールド・ローカル適正化）
				moveVec = OpenTK.Vector3.TransformPosition(moveVec, mat);

				// Every selected model is shifted by the same world vector.
				foreach (_2xObject model in m_SelectedModels)
				{
					model.LocationMove(moveVec);
				}

				// 親オブジェクトである操作コントロールも位置移動
				orgLocation += moveVec;

				// スナップなどの解析
				bool ret1;
				// The search runs after the move, so it sees the new positions; it may write each
				// model's SnapVector.
				ret1 = SearchMoveSnap();

				// バーテックス（ダミーモデル位置）：これらは、必ずワールド位置だ（ローカル相対でない）
				OpenTK.Vector3 orgLocation_selectName = m_DummyModel.Location;

				// 実際のモデル位置：これらは、必ずワールド位置だ（ローカル相対でない）
				OpenTK.Vector3 NewLocation_selectModel = GetSelectedModelPos(true);

				// ワールド位置での移動量＝算出
				OpenTK.Vector3 diff_moveMM;

				// The displayed displacement is GetSelectedModelPos(true) minus
				// m_DummyModel.Location, both world positions. It is then rotated by the inverse
				// manipulator quaternion so the X/Y/Z boxes read along the manipulator's own axes.
				diff_moveMM = NewLocation_selectModel - orgLocation_selectName;

				// 変位計の向きに戻す
				mat = OpenTK.Matrix4.CreateFromQuaternion(m_Manipulator.ManipulatorQuate.Inverted());
				diff_moveMM = OpenTK.Vector3.TransformPosition(diff_moveMM, mat);

				textBoxMoveX.Text = _2xMath.f1mmStrFullmm(diff_moveMM.X);
				textBoxMoveY.Text = _2xMath.f1mmStrFullmm(diff_moveMM.Y);
				textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(diff_moveMM.Z);

				if (showInformation)
				{
					string informat = "";
					// With no snap, the readout shows "0.0" for zero length, the matching
					// component for single-axis moves, and the total length for plane moves.
					if (ret1 == false)					// スナップ見つからず
					{
						if (diff_moveMM.Length == 0)
						{
							informat = "0.0";
						}
						else if (m_Manipulator.Operation == (int)Manipulator.eState.X)
						{
							informat = string.Format("{0:F1}", _2xMath.f1mm(diff_moveMM.X));
						}
						else if (m_Manipulator.Operation == (int)Manipulator.eState.Y)
						{
							informat = string.Format("{0:F1}", _2xMath.f1mm(diff_moveMM.Y));
						}
						else if (m_Manipulator.Operation == (int)Manipulator.eState.Z)
						{
							informat = string.Format("{0:F1}", _2xMath.f1mm(diff_moveMM.Z));
						}
						else
						{
							informat = string.Format("{0:F1}", _2xMath.f1mm(diff_moveMM.Length));
						}
					}
					else                               // スナップ見つかった
					{
						informat = "Snap!";
					}

					m_Manipulator.Infomation = informat;
				}
			}

			return true;
		}



		// スナップ情報を作成する：移動ベーシック編
		private bool SearchMoveSnap()
		{
			// Returns true only when auto-snap is on, Shift is up and a vertex pair within offset
			// was found. In that case every selected model's SnapVector, or SnapVector2 for a
			// comment's arrow, holds the correction.
			bool ret = false;
			float shortDist = 0;
			float shortDist2 = const_DISABLE_VALUE;

			List<_2xObject> orgModels = new List<_2xObject>();
			List<_2xObject> removeModel = new List<_2xObject>();
			List<_2xObject> selectMODEL = new List<_2xObject>();

			m_SnapObject.ClearVertex();

			// 全体用のOBB（座標変換済み）を作る
			OBB orgOBB;
			OBB destOBB;


			// 近距離検索画面サイズの1%、最大0.2以内
			float offset;
			// The search radius is 1% of the camera distance, capped at 0.2. Example: dist 5 gives
			// 0.05, and dist 50 gives 0.5, capped to 0.2.
			offset = (float)m_Camera.dist * 0.01f;
			if (offset > 0.2f)
			{
				offset = 0.2f;
			}

			// orgModels is a working copy of the scene. Overlapping models are removed from it, so
			// each candidate enters selectMODEL once even if several selected models overlap it.
			foreach (_2xObject src_model in m_SceneModels)
			{
				orgModels.Add(src_model);
			}

			// 他のモデルとの衝突判定
			foreach (_2xObject src_model in m_SelectedModels)
			{
				// 移動元の全体用OBBを作る
				orgOBB = src_model.GetOBB();

				foreach (_2xObject dest_model in orgModels)
				{
					// Candidates must be unselected, on a visible layer and not hidden; the
					// oriented bounding boxes must overlap before any vertices are compared.
					if (dest_model.Selected == false &&
						CheckVisibleLayer(dest_model.Layer) && (!dest_model.Hide))
					{
						destOBB = dest_model.GetOBB();

						// OBB衝突判定
						if (CollisionOBB(orgOBB, destOBB))
						{
							selectMODEL.Add(dest_model);
							removeModel.Add(dest_model);
						}
					}
				}
				// 処理済みのデータをリストから削除する
				foreach (_2xObject del_model in removeModel)
				{
					orgModels.Remove(del_model);
				}
				removeModel.Clear();
			}


			// Returning here leaves m_SnapObject already cleared but m_ScreenText untouched.
			if (selectMODEL.Count == 0)
			{
				return ret;
			}

			// The selected models have just moved, so their world vertices are refreshed before
			// WorldVertex reads them.
			foreach (_2xObject model in m_SelectedModels)
			{
				model.SetWorldVertex();
			}

			// 頂点リスト（X座標で並び替える）
			List<SnapSearchObj> sortList = new List<SnapSearchObj>();

			// スナップ結果の集まり
			List<SnapSearchPair> pairList = new List<SnapSearchPair>();

			SnapSearchObj top_so = null;
			SnapSearchObj itr_so = null;

			OpenTK.Vector3 src_pos;     // 移動元
			OpenTK.Vector3 dest_pos;    // 移動先

			foreach (_2xObject so in m_SelectedModels)
			{
				for (int i = 0; i < so.VertexCount; ++i)
				{
					src_pos = so.WorldVertex(i);
					// Type 0 marks a vertex of a moving model and type 1 a vertex of a target;
					// only mixed pairs are kept below.
					sortList.Add(new SnapSearchObj(0, so, i, src_pos));
				}
			}
			foreach (_2xObject so in selectMODEL)
			{
				for (int i = 0; i < so.VertexCount; ++i)
				{
					dest_pos = so.WorldVertex(i);
					sortList.Add(new SnapSearchObj(1, so, i, dest_pos));
				}
			}

			// Sorting by X lets the pair loop stop scanning once the X gap exceeds offset.
			sortList.Sort((SnapSearchObj a, SnapSearchObj b) =>
			{
				if (a.value.X < b.value.X) return -1;
				else if (a.value.X > b.value.X) return 1;
				else return 0;
			});

			// オブジェクトペアを作る
			for (int i = 0; i < sortList.Count - 1; ++i)
			{
				top_so = sortList[i];

				for (int j = i + 1; j < sortList.Count; ++j)
				{
					itr_so = sortList[j];

					// Pairs from the same object, or two moving or two target vertices, are
					// skipped.
					if (top_so.obj == itr_so.obj || top_so.type == itr_so.type)
					{
						continue;
					}

					if ((itr_so.value.X - top_so.value.X) < offset &&
						Math.Abs(itr_so.value.Y - top_so.value.Y) < offset &&
						Math.Abs(itr_so.value.Z - top_so.value.Z) < offset)
					{
						// Before this point the X test needs no Abs because j > i and the list is
						// ascending; Y and Z are tested in both directions. The pair is stored
						// with the moving vertex as src.
						SnapSearchPair so_pair = new SnapSearchPair();
						if (itr_so.type == 0)
						{
							so_pair.dest_obj = top_so;
							so_pair.src_obj = itr_so;
						}
						else
						{
							so_pair.dest_obj = itr_so;
							so_pair.src_obj = top_so;
						}
						pairList.Add(so_pair);
					}
					// Later entries only have larger X. Example: offset 0.05 and top X 1.00; an
					// entry at 1.03 is tested and one at 1.06 ends the scan.
					if ((itr_so.value.X - top_so.value.X) > offset)
					{
						break;
					}
				}
			}

			// 全てのペアについて距離検索する
			foreach (SnapSearchPair it in pairList)
			{
				_2xObject src_model = it.src_obj.obj;
				_2xObject dest_model = it.dest_obj.obj;
				src_pos = src_model.WorldVertex(it.src_obj.index);
				dest_pos = dest_model.WorldVertex(it.dest_obj.index);
				// This is the squared distance, and it is compared with offset and with
				// shortDist2, which also holds squared values. Example: points 0.1 apart give
				// 0.01.
				shortDist = (float)(((dest_pos.X - src_pos.X) *
									(dest_pos.X - src_pos.X) +
									(dest_pos.Y - src_pos.Y) *
									(dest_pos.Y - src_pos.Y) +
									(dest_pos.Z - src_pos.Z) *
									(dest_pos.Z - src_pos.Z)));
				if (shortDist > offset)
				{
					continue;
				}
				// A strictly shorter pair restarts the stored list; an equal one is appended, so
				// ties keep several pairs in m_SnapObject.
				if (shortDist < shortDist2)
				{
					shortDist2 = shortDist;
					m_SnapObject.ClearVertex();
					m_ScreenText = "";
				}
				if (shortDist <= shortDist2)
				{
					m_SnapObject.SetVertex(src_pos, dest_pos);
					m_ScreenText = caDiy3D.Properties.Resources.mainWSmsgSnapJikko;
				}
			}

			// With auto-snap off or Shift held, the pairs found stay in m_SnapObject and
			// m_ScreenText, but no SnapVector is written and the result is false.
			if (StatusBarToggleAutoSnap.IsChecked == false || (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				return ret;
			}


			if (shortDist2 > offset)          // スナップ無し
			{
				// スナップが見つからなかった時は、クリアしておく
				OpenTK.Vector3 pos = new OpenTK.Vector3();
				// shortDist2 keeps const_DISABLE_VALUE when no pair passed. Every selected model
				// then gets a zero snap vector, in SnapVector2 for a comment whose arrow is being
				// moved.
				m_SnapObject.ClearVertex();
				m_ScreenText = "";
				foreach (_2xObject model in m_SelectedModels)
				{
					_2xComment comm = model as _2xComment;
					if (comm != null)
					{
						if (m_Manipulator.ManiLocate == (int)Manipulator.eManiLocate.ML_ARROW)
						{
							comm.SnapVector2 = pos;
						}
						else
						{
							comm.SnapVector = pos;
						}
					}
					else
					{
						model.SnapVector = pos;
					}
				}
			}
			else
			{
				src_pos = new OpenTK.Vector3();
				dest_pos = new OpenTK.Vector3();

				// スナップ先を取得
				if (m_SnapObject.GetVertex(ref src_pos, ref dest_pos))
				{
					// newSnap is the offset that would carry the moving vertex onto the target.
					// Every selected model gets the same value.
					OpenTK.Vector3 newSnap = dest_pos - src_pos;
					foreach (_2xObject model in m_SelectedModels)
					{
						_2xComment comm = model as _2xComment;
						if (comm != null)
						{
							if (m_Manipulator.ManiLocate == (int)Manipulator.eManiLocate.ML_ARROW)
							{
								comm.SnapVector2 = newSnap;
							}
							else
							{
								comm.SnapVector = newSnap;
							}
						}
						else
						{
							model.SnapVector = newSnap;
						}
					}
					ret = true;
				}
			}
			return ret;
		}


		/// <summary>
		/// Applies the pair left in m_SnapObject by SearchMoveSnap and returns false, with pos
		/// unchanged, when there is none. Example: src (1,0,0) and dest (1.02,0,0) move every
		/// selected model +0.02 in X.
		/// </summary>
		private bool ExecuteMoveSnap(ref OpenTK.Vector3 pos)
		{
			// 移動のスナップ
			OpenTK.Vector3 src_pos = new OpenTK.Vector3();
			OpenTK.Vector3 dest_pos = new OpenTK.Vector3();
			// スナップ先を取得
			if (m_SnapObject.GetVertex(ref src_pos, ref dest_pos))
			{
				OpenTK.Vector3 diff = dest_pos - src_pos;
				foreach (_2xObject model in m_SelectedModels)
				{
					if (m_SelectedModels.Count == 1 && (model.ModelType == ModelType.eModelTypeComment))
					{
						_2xComment comm = model as _2xComment;
						if (comm != null)
						{
							// A lone comment whose arrow is being moved has its ArrowPoint placed
							// exactly on the target rather than shifted.
							if (m_Manipulator.ManiLocate == (int)Manipulator.eManiLocate.ML_ARROW)
							{
								comm.ArrowPoint = dest_pos;
							}
							else
							{
								model.LocationMove(diff);
							}
						}
					}
					else
					{
						model.LocationMove(diff);
					}
				}
				// After applying the snap, the stored pair, the screen text, the operation, the
				// move counter and the three move boxes are all reset.
				m_SnapObject.ClearVertex();
				m_ScreenText = "";
				m_Executed = true;
				m_Manipulator.Operation = (int)Manipulator.eState.NONE;
				m_ManipulatorMoved = 0;
				textBoxMoveX.Text = _2xMath.f1mmStrFullmm(0.0f);
				textBoxMoveY.Text = _2xMath.f1mmStrFullmm(0.0f);
				textBoxMoveZ.Text = _2xMath.f1mmStrFullmm(0.0f);
				pos = dest_pos;

				return true;
			}
			return false;
		}


		// スナップ情報を作成する：サイズのスナップ
		private bool SearchSizeSnap(int operation)
		{
			// operation indexes m_Manipulator.SizeChangeObject; a negative value means no snap.
			// Index 0 of m_SelectedModels is read without a check, so at least one model must be
			// selected.
			if (operation < 0)
			{
				return false;
			}

			bool ret = false;						// 戻り値：成功/失敗

			float shortDist = 0;					// 距離
			float snapLength = const_DISABLE_VALUE;	// 成功時の値調整

			OBB orgOBB, destOBB;					// 頂点データ（行列変換で平行移動後）

			List<_2xObject> orgModels = new List<_2xObject>();
			List<_2xObject> rmv = new List<_2xObject>();
			List<_2xObject> select = new List<_2xObject>();

			// コーナーチェック用の対象頂点のインデックス
			int[][] ptVtxIdxList = new int[][]
			{
				new int[] {1,2,5,6,9,14,15,17,25}, 
				new int[] {0,3,4,7,11,12,13,19,24}, 
				new int[] {4,5,6,7,10,13,15,18,21}, 
				new int[] {0,1,2,3,8,12,14,16,20} 
			};

			_2xObject src_model = m_SelectedModels[0];
			orgOBB = src_model.GetOBB();

			m_SnapObject.ClearVertex();
			m_ScreenText = "";
			// The stored pair and the model's SnapSize and SnapVector are reset before searching,
			// so a failed search leaves no stale snap.
			src_model.SnapSize = new OpenTK.Vector3();
			src_model.SnapVector = new OpenTK.Vector3();


			// リストに自身以外を作る
			foreach (_2xObject dest_model in m_SceneModels)
			{
				// Candidates are other models on visible layers, not hidden, whose bounding boxes
				// overlap the resized model.
				if (dest_model.UniqueID != src_model.UniqueID &&
					CheckVisibleLayer(dest_model.Layer) && (!dest_model.Hide))
				{
					destOBB = dest_model.GetOBB();

					// OBB衝突判定
					if (CollisionOBB(orgOBB, destOBB))
					{
						select.Add(dest_model);
						rmv.Add(dest_model);
					}
				}
			}

			// 処理済みのデータをリストから削除する
			foreach (_2xObject del_model in rmv)
			{
				orgModels.Remove(del_model);
			}
			rmv.Clear();

			// 衝突対象がなかったら何もしない
			if (select.Count == 0)
			{
				return ret;
			}


			// 更新前の近距離スナップ検索値
			float offset;
			// The search radius here is 5% of the camera distance, capped at 0.2, but a match is
			// only applied within the 1% radius computed after the search. Example: dist 2
			// searches within 0.1 and applies only within 0.02.
			offset = (float)m_Camera.dist * 0.05f;
			if (offset > 0.2f)
			{
				offset = 0.2f;
			}


			_2xObject newObject = m_SelectedModels[0];

			// count and rev are the vertex count and the number of passes passed to
			// GetWorldSizeChangeVertex. The defaults are 9 and 1; round boards and cylinders use 8
			// or 5, ModelType values up to 2 use two passes, protractors use 3, and DIY materials
			// use 5 for a tube or else 4, with two passes.
			int count = 9;
			int rev = 1;

			if (newObject.ModelType == ModelType.eModelTypeRoundBoard ||
				newObject.ModelType == ModelType.eModelTypeCylinder)
			{
				if (m_Manipulator.Operation <= 2)
				{
					count = 8;
				}
				else
				{
					count = 5;
				}
			}
			else if ((int)newObject.ModelType <= 2)
			{
				rev = 2;
			}
			else if (newObject.ModelType == ModelType.eModelTypeProtractor)
			{
				count = 3;
			}
			else if (newObject.ModelType == ModelType.eModelTypeDiyMaterial)
			{
				_2xDiyMaterial mate = newObject as _2xDiyMaterial;

				if (mate != null)
				{
					if (mate.GetShapeType() == DiyMaterialShapeType.tube)
					{
						count = 5;
					}
					else
					{
						count = 4;
					}
					rev = 2;
				}
			}


			for (int k = 0; k < rev; ++k)
			{
				for (int i = 0; i < count; ++i)
				{
					bool vtx_ret; // 頂点存在判定

					// GetWorldSizeChangeVertex reports through vtx_ret whether vertex i of pass k
					// moves with this operation; vertices that do not move are skipped.
					OpenTK.Vector3 newVertex = newObject.GetWorldSizeChangeVertex
						(m_Manipulator.Operation, i, k, out vtx_ret);

					if (vtx_ret == false)
					{
						continue;                       // サイズ変更しない頂点はスルー
					}

					foreach (_2xObject dest_model in select)
					{
						if (CheckVisibleLayer(dest_model.Layer) && (!dest_model.Hide))
						{
							int op = -1;
							ModelType mt = ModelType.eModelTypeLumber;

							// The candidate's entry is looked up by its index in m_SelectedModels.
							// IndexOf gives -1 for an unselected model, so op stays -1 unless an
							// entry carries that index.
							foreach (MultiSizeChangeObject it2 in m_Manipulator.SizeChangeObject[operation])
							{
								if (m_SelectedModels.IndexOf(dest_model) == it2.ObjectSelectIndex)
								{
									mt = it2.ObjectType;
									op = it2.SizeChangeOperation;
									break;
								}
							}

							for (int j = 0; j < dest_model.VertexCount; j++)
							{
								// A vertex is tested when the candidate has no entry (op < 0).
								// Otherwise it is tested only if the type is not a protractor, the
								// type is not a round board or op is 2 or more, and j is listed in
								// row op of ptVtxIdxList.
								if (!(op < 0 ||
									(mt != ModelType.eModelTypeProtractor &&
									((mt != ModelType.eModelTypeProtractor && mt != ModelType.eModelTypeRoundBoard) || (op != 0 && op != 1))
									&& Array.IndexOf(ptVtxIdxList[op], j) >= 0)))
								{
									continue;
								}

								OpenTK.Vector3 dest_pos = dest_model.GetWorldVertex(j);
								// Unlike the move search, this uses the true distance, not its
								// square.
								shortDist = (float)Math.Sqrt((dest_pos.X - newVertex.X) *
									(dest_pos.X - newVertex.X) +
									(dest_pos.Y - newVertex.Y) *
									(dest_pos.Y - newVertex.Y) +
									(dest_pos.Z - newVertex.Z) *
									(dest_pos.Z - newVertex.Z));
								if (shortDist > offset)
								{
									continue;
								}

								if (shortDist < snapLength)
								{
									snapLength = shortDist;
									m_SnapObject.ClearVertex();
									m_ScreenText = "";
								}
								if (shortDist <= snapLength)
								{
									// The gap is rotated into the model's local frame and reduced
									// to the sizing axis, keeping X for Operation up to 2 and Z
									// for 3 and 4. It is then rotated back, so the stored target
									// lies on that axis. Example: local gap (0.03, 0.01, 0.02)
									// with Operation 1 becomes (0.03, 0, 0).
									OpenTK.Vector3 tmp = newVertex - dest_pos;
									OpenTK.Matrix4 mat = OpenTK.Matrix4.CreateFromQuaternion(newObject.Quaternion.Inverted());
									tmp = OpenTK.Vector3.TransformPosition(tmp, mat);

									if (m_Manipulator.Operation <= 2)
									{
										tmp.Y = 0;
										tmp.Z = 0;
									}
									else if (m_Manipulator.Operation <= 4)
									{
										tmp.X = 0;
										tmp.Y = 0;
									}

									mat = OpenTK.Matrix4.CreateFromQuaternion(newObject.Quaternion);
									tmp = OpenTK.Vector3.TransformPosition(tmp, mat);

									// 回転を考慮して、最初の頂点から差し引いて座標を補正する
									dest_pos = newVertex - tmp;
									m_SnapObject.SetVertex(newVertex, dest_pos);
									m_ScreenText = caDiy3D.Properties.Resources.mainWSmsgSnapJikko;
								}
							}
						}
					}
				}
			}

			if (StatusBarToggleAutoSnap.IsChecked == false || (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				return ret;
			}

			// 近距離スナップ検索値
			offset = (float)m_Camera.dist * 0.01f;
			// The tighter acceptance radius is applied after the search. A pair found within the
			// search radius but outside this one is cleared along with the screen text.
			if (offset > 0.2f)
			{
				offset = 0.2f;
			}

			// スナップ無し
			if (snapLength > offset)
			{
				// スナップが見つからなかったときは、クリアしておく
				m_SnapObject.ClearVertex();
				m_ScreenText = "";
			}
			else
			{
				OpenTK.Vector3 src_pos = new OpenTK.Vector3();
				OpenTK.Vector3 dest_pos = new OpenTK.Vector3();
				OpenTK.Vector3 dist = new OpenTK.Vector3();
				float value = 0;

				if (m_SnapObject.GetVertex(ref src_pos, ref dest_pos))
				{
					// shortDist is the length of the gap along the axis. The size grows when the
					// target is farther from the model's Location than the moving vertex, and
					// shrinks otherwise. Example: Size.X 0.6 with a gap of 0.02 moving outward
					// gives 0.62, or 0.64 for a cylinder, whose gap is doubled.
					dist = (dest_pos - src_pos);
					shortDist = dist.Length;

					dist = src_model.Location - src_pos;
					float srcLen = dist.Length;
					dist = src_model.Location - dest_pos;
					float destLen = dist.Length;

					// 長さ寸法より大きか小さかでX軸Z軸を切り替える
					if (m_Manipulator.Operation < 3)
					{
						// On the X branch, protractors, cylinders, round boards and dimensions
						// double the gap; on the Z branch only protractors do.
						if (src_model.ModelType == ModelType.eModelTypeProtractor ||
							src_model.ModelType == ModelType.eModelTypeCylinder ||
							src_model.ModelType == ModelType.eModelTypeRoundBoard ||
							src_model.ModelType == ModelType.eModelTypeDimension
							)
						{
							shortDist *= 2;
						}
						if (srcLen < destLen)
						{
							value = src_model.Size.X + shortDist;
						}
						else
						{
							value = src_model.Size.X - shortDist;
						}
					}
					else
					{
						if (src_model.ModelType == ModelType.eModelTypeProtractor)
						{
							shortDist *= 2;
						}

						if (srcLen < destLen)
						{
							value = src_model.Size.Z + shortDist;
						}
						else
						{
							value = src_model.Size.Z - shortDist;
						}
					}
					// Only the virtual length is set here, with axis argument Operation - 1;
					// ExecuteSizeSnap later calls SetLength with the same rule.
					src_model.SetVirtualLength(value, m_Manipulator.Operation - 1);
					ret = true;
				}
			}
			return ret;
		}





		// マニピュレーターで移動させたときスナップのみを検索して実際に移動させる
		private bool ExecuteSizeSnap(ref OpenTK.Vector3 pos)
		{
			// サイズ変更のスナップ


			OpenTK.Vector3 src_pos = new OpenTK.Vector3();
			// Applies the pair stored by SearchSizeSnap, using the same grow or shrink rule. It
			// returns false with nothing changed when no pair is stored.
			OpenTK.Vector3 dest_pos = new OpenTK.Vector3();
			OpenTK.Vector3 dist = new OpenTK.Vector3();
			float value = 0;

			if (m_SnapObject.GetVertex(ref src_pos, ref dest_pos))
			{
				// pos is set to the target before the resize, so the caller receives the snap
				// point.
				pos = dest_pos;

				dist = (dest_pos - src_pos);
				float shortDist;

				shortDist = dist.Length;

				_2xObject newObject = m_SelectedModels[0];

				dist = newObject.Location - src_pos;
				float srcLen = dist.Length;
				dist = newObject.Location - dest_pos;
				float destLen = dist.Length;

				// 長さ寸法より大きか小さかでX軸Z軸を切り替える
				if (m_Manipulator.Operation < 3)
				{
					if (newObject.ModelType == ModelType.eModelTypeProtractor ||
						newObject.ModelType == ModelType.eModelTypeCylinder ||
						newObject.ModelType == ModelType.eModelTypeRoundBoard ||
						newObject.ModelType == ModelType.eModelTypeDimension)
					{
						shortDist *= 2;
					}
					if (srcLen < destLen)
					{
						value = newObject.Size.X + shortDist;
					}
					else
					{
						value = newObject.Size.X - shortDist;
					}
					// The new X size is committed with SetLength and echoed to the manipulator
					// info and both X size boxes.
					newObject.SetLength(value, m_Manipulator.Operation - 1);

					m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(newObject.Size.X));

					if (newObject.ModelType != ModelType.eModelTypeDimension)
					{
						textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(newObject.Size.X);
						textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(newObject.Size.X);
					}
					else
					{
						// For a dimension, both X boxes show half of Size.X.
						textBoxSizeX1.Text = _2xMath.f1mmStrFullmm(newObject.Size.X / 2);
						textBoxSizeX2.Text = _2xMath.f1mmStrFullmm(newObject.Size.X / 2);
					}
				}
				else
				{
					if (newObject.ModelType == ModelType.eModelTypeProtractor)
					{
						shortDist *= 2;
					}

					if (srcLen < destLen)
					{
						value = newObject.Size.Z + shortDist;
					}
					else
					{
						value = newObject.Size.Z - shortDist;
					}
					newObject.SetLength(value, m_Manipulator.Operation - 1);

					m_Manipulator.Infomation = String.Format("{0:F1}", _2xMath.f1mm(newObject.Size.Z));

					textBoxSizeZ1.Text = _2xMath.f1mmStrFullmm(newObject.Size.Z);
					textBoxSizeZ2.Text = _2xMath.f1mmStrFullmm(newObject.Size.Z);
				}
				// Once the snap is applied, the pair and the screen text are cleared, the
				// manipulator operation is reset to 0 and the model's SnapVector is zeroed.
				m_SnapObject.ClearVertex();
				m_ScreenText = "";
				m_Manipulator.Operation = 0;
				newObject.SnapVector = new OpenTK.Vector3();
				m_Executed = true;

				return true;
			}
			return false;
		}
		#endregion




		#region RotateManipulator
		// マニピュレータの、回転の開始位置の角度を決める
		private void SetRotationStartAngle(System.Drawing.Point mouse)
		{
			// The start angle is the screen angle of the mouse around the manipulator's drawn
			// centre, in degrees within [-180, 180).
			if (m_SelectedModels.Count == 0)
			{
				return;
			}

			OpenTK.Vector3 loc_cen = m_Manipulator.DrawLocation();
			System.Drawing.Point center = WorldToScreen(loc_cen);

			double src_x = mouse.X - center.X;
			double src_y = mouse.Y - center.Y;
			double normX = 0;

			// Atan alone covers only ±90°, so 180 is subtracted when src_x is negative and 360
			// added back below -180. Example: offset (-10, -10) gives 45 - 180 = -135. A zero
			// src_x gives ±90 by the sign of src_y, and -90 when both are zero.
			if (src_x != 0.0)
			{
				normX = Math.Atan(src_y / src_x);
				m_RotationStartAngle = normX * 180 / Math.PI;
				if (src_x < 0)
				{
					m_RotationStartAngle -= 180;
				}
				if (m_RotationStartAngle < -180)
				{
					m_RotationStartAngle += 360;
				}
			}
			else if (src_y > 0)
			{
				m_RotationStartAngle = 90;
			}
			else
			{
				m_RotationStartAngle = -90;
			}

			// For operations up to eState.X the angle's sign is flipped.
			if (m_Manipulator.Operation <= (int)Manipulator.eState.X)
			{
				m_RotationStartAngle *= -1;
			}

			// The running total restarts at 0 for each new rotation drag.
			m_TotalAngle = 0;
		}

		// マニピュレータの、切断プレビューの開始位置の角度を決める
		private void SetCutStartAngle(System.Drawing.Point mouse)
		{
			if (m_SelectedModels.Count == 0)
			{
				return;
			}

			// The angle is measured from the drawn centre to the projected OrgLocation rather than
			// to the mouse point, and its sign is not flipped.
			OpenTK.Vector3 loc_cen = m_Manipulator.DrawLocation();
			OpenTK.Vector3 loc_org = m_Manipulator.OrgLocation();

			System.Drawing.Point center = WorldToScreen(loc_cen);
			System.Drawing.Point org = WorldToScreen(loc_org);

			// The same quadrant correction as the rotation start angle keeps m_CutStartAngle
			// within [-180, 180).
			double src_x = org.X - center.X;
			double src_y = org.Y - center.Y;
			double normX = 0;

			if (src_x != 0.0)
			{
				normX = Math.Atan(src_y / src_x);
				m_CutStartAngle = normX * 180 / Math.PI;
				if (src_x < 0)
				{
					m_CutStartAngle -= 180;
				}
				if (m_CutStartAngle < -180)
				{
					m_CutStartAngle += 360;
				}
			}
			else if (src_y > 0)
			{
				m_CutStartAngle = 90;
			}
			else
			{
				m_CutStartAngle = -90;
			}

			// The cut preview shares m_TotalAngle with rotation, so this call also restarts that
			// total.
			m_TotalAngle = 0;
		}
		#endregion
	}
}
