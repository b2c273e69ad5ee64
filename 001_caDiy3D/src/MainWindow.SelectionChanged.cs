/*
 * Reacts to a change in the model selection by first pruning m_SelectedModels of models whose
 * layer fails CheckFolderVisibledAndUnlocked, then bringing the remaining ones to the front of
 * m_SceneModels. It then sets the enabled state of toolbar buttons, menu items and
 * Boolean-operation list items from how many models are selected and what type the first one is.
 * Where the current manipulator mode is not allowed for that selection, it falls back to move
 * mode. Finally it updates the layout dialog, the dummy bounding model, the show-all items and the
 * property panel. The context (stump) menu is updated last because its items copy the enabled
 * state of the menu and toolbar items set earlier.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Windows.Interop;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO.Compression;
using System.Windows.Markup;
using System.ServiceModel.Security.Tokens;
using System.Security.Cryptography;
using Microsoft.Web.WebView2.Core;
using System.Windows.Media.TextFormatting;
using System.IO.Ports;
using System.Windows.Ink;
using static _2xMessenger;
using Matrix4 = OpenTK.Matrix4;
using caDiy3D;

namespace caDiy3D
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		/// <summary>
		/// The execute flag only decides whether SetProperty runs near the end; every enable-state
		/// update happens either way.
		/// </summary>
		private void SelectModelsChanged(bool execute = true)
		{
			// バルーン停止
			BalloonDisable();

			// 移動禁止フォルダはモデル選択禁止
			for (int i = m_SelectedModels.Count - 1; i >= 0; i--)
			{
				// The loop runs backwards so that removing an entry does not shift the ones still
				// to be visited. It also makes the front-insert keep selection order: with
				// selection [A,B], B is moved to index 0 first, then A, giving [A,B,...].
				if (!CheckFolderVisibledAndUnlocked(m_SelectedModels[i].Layer))
				{
					// The Selected flag is cleared before the model leaves the list, so the object
					// itself no longer reports being selected.
					m_SelectedModels[i].Selected = false;
					m_SelectedModels.Remove(m_SelectedModels[i]);
				}
				else
				{
					m_SceneModels.Remove(m_SelectedModels[i]);
					m_SceneModels.Insert(0, m_SelectedModels[i]);
				}
			}

			// 寸法値、角度値、ポリゴン辺の光線設定
			SetCriteriaModel();

			// 位置計測終了
			InitMeasurementMode(false, false);

			// Multi-selection branch. Cut and round are always disabled here, and size depends
			// only on the type of the first selected model.
			if (m_SelectedModels.Count > 1)
			{
				// 結合モデル切るサイズ丸み禁止
				if (m_Manipulator.Mode == ModelingMode.eModelingCut || m_Manipulator.Mode == ModelingMode.eModelingRound || m_Manipulator.Mode == ModelingMode.eModelingDimension ||
					m_Manipulator.Mode == ModelingMode.eModelingProtractor || m_Manipulator.Mode == ModelingMode.eModelingComment || m_Manipulator.Mode == ModelingMode.eModelingPicture ||
					m_Manipulator.Mode == ModelingMode.eModelingScrew || m_Manipulator.Mode == ModelingMode.eModelingMeasureDist ||
					(m_Manipulator.Mode == ModelingMode.eModelingSize && (m_SelectedModels[0].ModelType == ModelType.eModelTypeBoolean || m_SelectedModels[0].ModelType == ModelType.eModelTypePolygon || m_SelectedModels[0].ModelType == ModelType.eModelTypeComment)))
				{
					// Changing to move mode happens before Command_OperationMoveMode runs. If the
					// material toolbar is visible, the mode is then overwritten with paint, so
					// paint wins over move.
					m_Manipulator.Mode = ModelingMode.eModelingMove;
					Command_OperationMoveMode();

					if (ToolBarMaterial.IsVisible)
					{
						m_Manipulator.Mode = ModelingMode.eModelingPaint;
					}
				}

				tbButtonEditCut.IsEnabled = false;
				tbButtonEditRound.IsEnabled = false;

				MenuEditCut.IsEnabled = false;
				MenuEditRound.IsEnabled = false;

				// 結合モデル サイズ禁止
				if (m_SelectedModels[0].ModelType == ModelType.eModelTypeBoolean || m_SelectedModels[0].ModelType == ModelType.eModelTypePolygon || m_SelectedModels[0].ModelType == ModelType.eModelTypeComment)
				{
					tbButtonEditSize.IsEnabled = false;
					MenuEditSize.IsEnabled = false;
				}
				else
				{
					tbButtonEditSize.IsEnabled = true;
					MenuEditSize.IsEnabled = true;
				}

				// These counts rely on the ordering of the ModelType values. Types at or below
				// eModelTypeCylinder count as primitives only when ungrouped (GroupID <= 0). Types
				// at or below eModelTypeBoolean count toward Boolean operations.
				int nPrimitiveModel = 0;
				int nBooleanModel = 0;
				foreach (_2xObject model in m_SelectedModels)
				{
					if (model.GroupID <= 0 && model.ModelType <= ModelType.eModelTypeCylinder)
					{
						nPrimitiveModel++;
					}
					if (model.ModelType <= ModelType.eModelTypeBoolean)
					{
						nBooleanModel++;
					}
				}

				// 板部品整列
				MenuEditAlignLength.IsEnabled = (nPrimitiveModel > 1);

				// メニュー ブール演算
				toolBarHome_ListViewItem_ProcessUnion.IsEnabled = nBooleanModel > 1;
				toolBarHome_ListViewItem_ProcessDifference.IsEnabled = nBooleanModel > 1;
				toolBarHome_ListViewItem_ProcessIntersection.IsEnabled = nBooleanModel > 1;
				// The menu entry for Boolean operations also needs m_LimitMode to be off, unlike
				// the three toolbar list items above it.
				MenuEditBoolean.IsEnabled = (nBooleanModel > 1) && !m_LimitMode;

				// モデル整列
				int nLayoutModelCount = CountSlectedModelsNum();
				// Aligning needs at least two models counted by CountSlectedModelsNum, and pitch
				// (even spacing) needs three. For example, a count of 2 enables FB/LR/TB alignment
				// but disables the pitch entries.
				if (nLayoutModelCount >= 2)
				{
					MenuEditLayoutFB.IsEnabled = true;
					MenuEditLayoutLR.IsEnabled = true;
					MenuEditLayoutTB.IsEnabled = true;
					if (nLayoutModelCount >= 3)
					{
						MenuLayoutFBPitch.IsEnabled = true;
						MenuLayoutLRPitch.IsEnabled = true;
						MenuLayoutTBPitch.IsEnabled = true;
					}
					else
					{
						MenuLayoutFBPitch.IsEnabled = false;
						MenuLayoutLRPitch.IsEnabled = false;
						MenuLayoutTBPitch.IsEnabled = false;
					}
				}
				else
				{
					MenuEditLayoutFB.IsEnabled = false;
					MenuEditLayoutLR.IsEnabled = false;
					MenuEditLayoutTB.IsEnabled = false;
				}

				// 分度器
				if (m_SelectedModels[0].ModelType == ModelType.eModelTypeProtractor)
				{
					// The 'as' cast plus null check copies the angle only when the first model
					// really is a _2xProtractor instance, not just tagged with that type.
					_2xProtractor proto = m_SelectedModels[0] as _2xProtractor;
					if (proto != null)
					{
						m_Manipulator.Angle = proto.Angle;
					}
				}
			}
			else
			{
				// Single or empty selection: everything is enabled first, and the type checks
				// below then disable what the first model cannot use.
				tbButtonEditMove.IsEnabled = true;
				tbButtonEditFreeRot.IsEnabled = true;
				tbButtonEditSize.IsEnabled = true;
				tbButtonEditCut.IsEnabled = true;
				tbButtonEditRound.IsEnabled = true;

				MenuEditMove.IsEnabled = true;
				MenuEditFreeRot.IsEnabled = true;
				MenuEditSize.IsEnabled = true;
				MenuEditCut.IsEnabled = true;
				MenuEditRound.IsEnabled = true;

				// メニュー 板部品整列
				MenuEditAlignLength.IsEnabled = false;

				// メニュー ブール演算
				toolBarHome_ListViewItem_ProcessUnion.IsEnabled = false;
				toolBarHome_ListViewItem_ProcessDifference.IsEnabled = false;
				toolBarHome_ListViewItem_ProcessIntersection.IsEnabled = false;
				MenuEditBoolean.IsEnabled = false;
				// Hide is turned off here and turned back on further down whenever at least one
				// model remains selected.
				toolBarHome_ListViewItem_SelectedHide.IsEnabled = false;
				MenuEditHide.IsEnabled = false;

				if (m_SelectedModels.Count > 0)
				{
					_2xObject model = m_SelectedModels[0];

					// 大きさ調整を無効
					if (model.ModelType == ModelType.eModelTypeComment ||
						model.ModelType == ModelType.eModelTypePolygon || model.ModelType == ModelType.eModelTypeBoolean)
					{
						tbButtonEditSize.IsEnabled = false;
						MenuEditSize.IsEnabled = false;
						// If the manipulator is already in size mode for a type that cannot be
						// resized, it is switched back to move mode so it never stays in a
						// disabled mode.
						if (m_Manipulator.Mode == ModelingMode.eModelingSize) Command_OperationMoveMode();
					}

					// 切るモードでの選択不可モデル
					if (model.ModelType == ModelType.eModelTypeScrew || model.ModelType == ModelType.eModelTypeDimension ||
						model.ModelType == ModelType.eModelTypeProtractor || model.ModelType == ModelType.eModelTypeCylinder ||
						model.ModelType == ModelType.eModelTypeRoundBoard || model.ModelType == ModelType.eModelTypePicture ||
						model.ModelType == ModelType.eModelTypeComment || model.ModelType == ModelType.eModelTypePolygon || model.ModelType == ModelType.eModelTypeBoolean)
					{
						tbButtonEditCut.IsEnabled = false;
						MenuEditCut.IsEnabled = false;
						if (m_Manipulator.Mode == ModelingMode.eModelingCut) Command_OperationMoveMode();
					}

					// 曲げモードでの選択不可モデル
					if (model.ModelType == ModelType.eModelTypeScrew || model.ModelType == ModelType.eModelTypeDimension ||
						model.ModelType == ModelType.eModelTypeProtractor || model.ModelType == ModelType.eModelTypePicture ||
						model.ModelType == ModelType.eModelTypeComment || model.ModelType == ModelType.eModelTypePolygon || model.ModelType == ModelType.eModelTypeDiyMaterial || model.ModelType == ModelType.eModelTypeBoolean)
					{
						tbButtonEditRound.IsEnabled = false;
						MenuEditRound.IsEnabled = false;
						if (m_Manipulator.Mode == ModelingMode.eModelingRound) Command_OperationMoveMode();
					}

					// Cylinders and round boards only read RoundModes[0] and RoundModes[2]. Each
					// value is copied to a pair of slots, so RoundModes[0] sets slots 0 and 1 and
					// RoundModes[2] sets slots 2 and 3. Other types set all four slots one to one.
					for (int i = 0; i < 4; i++)
					{
						// 円柱と平面板は斜面を平面、直線を同じ軸に（２面分向き指定）
						if (model.ModelType == ModelType.eModelTypeCylinder || model.ModelType == ModelType.eModelTypeRoundBoard)
						{
							if (i == 0 || i == 2)
							{
								m_Manipulator.SetRoundType(i, model.RoundModes[i]);
								m_Manipulator.SetRoundType(i + 1, model.RoundModes[i]);
							}
						}
						else
						{
							m_Manipulator.SetRoundType(i, model.RoundModes[i]);
						}
					}
				}
				// メニュー モデル整列
				MenuEditLayoutFB.IsEnabled = false;
				MenuEditLayoutLR.IsEnabled = false;
				MenuEditLayoutTB.IsEnabled = false;
			}

			// The dialog receives the same count that the alignment menus were enabled from above.
			if (m_LayoutDialog != null)
			{
				int nSelectedModelsNum = CountSlectedModelsNum();
				m_LayoutDialog.ModelSelectionChange(nSelectedModelsNum);
			}

			if (m_SelectedModels.Count > 0)
			{
				// 選択モデルのバウンディングボックスのダミーを作る
				SetDummyModel();

				// Measurement is reset a second time, after the dummy bounding model is built, but
				// only in select or distance-measure mode.
				if ((m_Manipulator.Mode == ModelingMode.eModelingSelect) || (m_Manipulator.Mode == ModelingMode.eModelingMeasureDist))
				{
					InitMeasurementMode(false, false);
				}

				toolBarHome_ListViewItem_SelectedHide.IsEnabled = true;
				MenuEditHide.IsEnabled = true;
			}
			else
			{
				// With nothing selected, the manipulator's hot (highlighted) state is cleared.
				m_Manipulator.ClearHot();
			}

			// Show-all starts disabled and is enabled as soon as any scene model is hidden; the
			// loop stops at the first hidden one.
			MenuEditShow.IsEnabled = false;
			toolBarHome_ListViewItem_ShowAll.IsEnabled = false;
			foreach (_2xObject itmodel in m_SceneModels)
			{
				if (itmodel.Hide)
				{
					MenuEditShow.IsEnabled = true;
					toolBarHome_ListViewItem_ShowAll.IsEnabled = true;
					break;
				}
			}

			// 最新プロパティー表示
			if (execute) SetProperty();

			// The stump menu is only refreshed when something is selected. Its edit type is the
			// model type for a single selection and null for several.
			if (m_SelectedModels.Count > 0)
			{
				m_StumpMenuObject.EditModelType = (m_SelectedModels.Count == 1 ? m_SelectedModels[0].ModelType : (ModelType?)null);
				for (int i = 0; i < m_StumpMenuObject.StumpItemTypes.Count; i++)
				{
					// The items in the first group keep their current state. Each other item
					// copies the IsEnabled of its matching menu or toolbar control, so this block
					// must stay after every assignment above.
					switch (m_StumpMenuObject.GetItemType(i))
					{
						case StumpItemType_Object.Delete:
						case StumpItemType_Object.AddObject:
						case StumpItemType_Object.ReplaceObject:
						case StumpItemType_Object.PutFloor:
						case StumpItemType_Object.PutDrop:
						case StumpItemType_Object.PutFloorAll:
						case StumpItemType_Object.Hide:
						case StumpItemType_Object.SelectAll:
							break;
						case StumpItemType_Object.ContentPaste:
							m_StumpMenuObject.StumpItem[i].IsEnabled = tbButtonEditPaste.IsEnabled;
							break;
						case StumpItemType_Object.Grouping:
							m_StumpMenuObject.StumpItem[i].IsEnabled = MenuEditGrouping.IsEnabled;
							break;
						case StumpItemType_Object.UnGrouping:
							m_StumpMenuObject.StumpItem[i].IsEnabled = MenuEditUnGrouping.IsEnabled;
							break;
						case StumpItemType_Object.AlignLength:
							m_StumpMenuObject.StumpItem[i].IsEnabled = MenuEditAlignLength.IsEnabled;
							break;
						case StumpItemType_Object.SizeMode:
							m_StumpMenuObject.StumpItem[i].IsEnabled = tbButtonEditSize.IsEnabled;
							break;
						case StumpItemType_Object.ShowAll:
							m_StumpMenuObject.StumpItem[i].IsEnabled = MenuEditShow.IsEnabled;
							break;
						case StumpItemType_Object.CheckOverlap:
							m_StumpMenuObject.StumpItem[i].IsEnabled = MenuEdtiCheckOverlap.IsEnabled;
							break;

						case StumpItemType_Object.AddDrawingPart:
						case StumpItemType_Object.AddDimension:
						case StumpItemType_Object.AddProtractor:
						case StumpItemType_Object.AddComment:
						case StumpItemType_Object.AddScrew:
						case StumpItemType_Object.AddPicture:
							m_StumpMenuObject.StumpItem[i].IsEnabled = tbButtonEditDrawingParts.IsEnabled;
							break;
					}
				}
			}
		}
	}
}
