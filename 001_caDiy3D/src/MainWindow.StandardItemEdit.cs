/*
 * Event handlers for the main window's standard-editing panel. They cover editing, deleting and
 * reordering standards held in tree views, editing DIY material list entries through a modal
 * StandardEditWindow, building unique names, a debounced search across every standard view, and
 * moving polygon genre groups. The handlers share the window's state: m_SelectedTabStandardType
 * picks which view a button acts on, m_DiyMaterialList holds the material records that list items
 * point to by index, and m_AddPreModel[0] holds the preview object. Most handlers that change data
 * set m_StandardEdited. The edit and delete handlers then call UpdateSet_EditAndDeleteProcess with
 * the same tree view and tab type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Security.AccessControl;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using MahApps.Metro.Controls;
using caDiy3D.Properties;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using ToolTip = System.Windows.Controls.ToolTip;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace caDiy3D
{
	public partial class MainWindow : MetroWindow
	{
		/// <summary>
		/// Runs up to three separate blocks in turn: the tree-view block whenever
		/// GetSelectedTreeView returns a view, then the DIY-material block or the polygon block,
		/// depending on the selected tab type. They are not exclusive; the tab checks still run
		/// after the tree block finishes.
		/// </summary>
		private void buttonStandardValueEdit_Click(object sender, RoutedEventArgs e)
		{
			StandardEditWindow standardWindow = null;
			TreeView tree_view = GetSelectedTreeView();
			if(tree_view != null )
			{
				TreeViewItem tvi = (TreeViewItem) tree_view.SelectedItem;
				// Returning here also skips the DIY-material and polygon blocks below.
				if(tvi == null)
					return;
				// A node whose parent is not a TreeViewItem sits directly in the TreeView, which
				// makes it a top-level type node. Such a node opens the dialog in type-edit mode.
				// A child node opens it in standard-edit mode. Both casts expect the node's Tag to
				// hold a _2xStandard.
				if(!(tvi.Parent is TreeViewItem))
				{
					// Type-edit mode listens for genre, type, material and OK-button events raised
					// while the dialog is open.
					standardWindow = new StandardEditWindow( (_2xStandard) tvi.Tag, StandardEditMode.stdEditModeTypeEdit  );
					standardWindow.SetGenre(tree_view);
					standardWindow.ComboStdGenreSelectionChanged += new EventHandler<EventArgs>( StdEditWnd_ComboStdGenreSelectionChanged );
					standardWindow.StandardTypeChanged += new EventHandler<EventArgs>( StdEditWnd_StandardTypeChanged );
					standardWindow.StandardMaterialChanged += new EventHandler<EventArgs>( StdEditWnd_StandardMaterialChanged );
					standardWindow.OKButtonClicked += new EventHandler<EventArgs>( StdEditWnd_ValueChanged_OKButtonClicked );
				} else
				{
					// Standard-edit mode listens only for genre and text/number changes.
					standardWindow = new StandardEditWindow( (_2xStandard) tvi.Tag, StandardEditMode.stdEditModeStandardEdit  );
					standardWindow.SetGenre(tree_view);
					standardWindow.ComboStdGenreSelectionChanged += new EventHandler<EventArgs>( StdEditWnd_ComboStdGenreSelectionChanged );
					standardWindow.StandardTextNumChanged += new EventHandler<EventArgs>( StdEditWnd_StandardTextNumChanged );
				}

				// The owner must be set before ShowDialog so the dialog stays modal over this
				// window.
				standardWindow.Owner = this;
				Nullable<bool> result = standardWindow.ShowDialog();
				// Changes are applied only when the dialog returns true. Cancel or close leaves
				// the data as it was, but the preview below is still refreshed.
				if(result== true)
				{
					if( !(tvi.Parent is TreeViewItem) )
					{
						// An empty name leaves the type node and its children untouched, even when
						// OK was pressed.
						if(standardWindow.StandardName.Length >0)
						{
							// Copies the dialog's name, texture, diffuse, information and brand
							// onto the standard of every child under the type node, so all
							// children share them. The header is set to the same text on each
							// pass. A type node with no children keeps its old header.
							foreach (TreeViewItem genre_node in tvi.Items)
							{
								_2xStandard standard = genre_node.Tag as _2xStandard;
								standard.Text = standardWindow.StandardName;
								standard.TextureNo = standardWindow.Standard.TextureNo;
								standard.Diffuse = standardWindow.Standard.Diffuse;
								tvi.Header = standard.Text;
								standard.Information = standardWindow.Standard.Information;
								standard.BrandName = standardWindow.BrandName;
							}
							//物件メモによるToolTip設定
							if(standardWindow.Standard.Information.Length >0)
							{
								// Builds a right-placed tooltip holding the information text.
								// Empty information removes any earlier tooltip.
								ToolTip st = new ToolTip();
								StackPanel sp = new StackPanel();
								TextBlock tblk = new TextBlock();
								tblk.Text = standardWindow.Standard.Information;
								sp.Children.Add( tblk );
								st.Content = sp;
								st.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
								tvi.ToolTip = st;
							}
							else
							{
								tvi.ToolTip = null;
							}
						}
					}

					else
					{
						// Fallback values used when the dialog's property input fails validation.
						Vector3 standard_size = new Vector3(0.1f, 0.1f, 0.1f);
						float standard_unitprice = 0f;
						float standard_weight = 0f;
						string remarks = "";	//備考欄サポート
						// When the check returns false, each size component that is zero or
						// negative becomes 0.1. A non-positive price or weight becomes 100. Values
						// the check wrote through ref that are positive are kept.
						if(standardWindow.CheckStandardPropertyInput(ref standard_size, ref standard_unitprice, ref standard_weight, ref remarks, false )==false)
						{
							if(standard_size.X <= 0)
								standard_size.X = 0.1f;
							if(standard_size.Y <= 0)
								standard_size.Y = 0.1f;
							if(standard_size.Z <= 0)
								standard_size.Z = 0.1f;
							if( standard_unitprice <= 0)
								standard_unitprice = 100f;
							if( standard_weight <= 0)
								standard_weight = 100f;
						}
						_2xStandard standard = tvi.Tag as _2xStandard;
						standard.Size = standard_size;
						standard.UnitPrice = standard_unitprice;
						standard.Remarks = remarks;	//備考欄サポート
						// Types up to Plywood are treated as boxes, with volume X*Y*Z. Later types
						// treat Y as a diameter, with volume π(Y/2)²·Z. Example: a 0.1×0.1×0.1 box
						// weighing 100 gives 100/(0.001·1e6) = 0.1. A cylinder with Y=0.1 and
						// Z=0.1 gives 100/(0.0025·π·0.1·1e6) ≈ 0.127.
						if( (int) standard.Type <= (int)StandardType.eStandardTypePlywood )
						{
							standard.SpecificGravity = (standard_weight) / (standard_size.X * standard_size.Y * standard_size.Z * 1000000f );
						}
						else
						{
							standard.SpecificGravity = (float) ((standard_weight) / (Math.Pow((standard_size.Y / 2), 2) * Math.PI * standard_size.Z * 1000000f));
						}
						// A throwaway item lets SetStandardTreeViewItemStyle compute the header
						// text. Only that header is copied, so the existing node keeps its
						// position, children and selection.
						TreeViewItem new_tvi = new TreeViewItem();
						SetStandardTreeViewItemStyle(new_tvi, standard, false);
						tvi.Header = new_tvi.Header;
						new_tvi = null;

					}
					// m_Standard is pointed at the edited node's standard so later preview and
					// edit calls use the updated values.
					m_StandardEdited = true;
					UpdateSet_EditAndDeleteProcess(tree_view,m_SelectedTabStandardType);
					m_Standard = tvi.Tag as _2xStandard;
				}
				// The preview is rebuilt whether or not the dialog was confirmed.
				SetPreviewModel();

			}
			if( m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial )
			{
				WrapPanel wp = new WrapPanel();
				// wp is only a placeholder filled through ref. The panel holding the selected item
				// comes back in it.
				ModelListItem_DiyMat li = (ModelListItem_DiyMat) GetSelectedListItem( spanelDiyMaterialList, ref wp, ModelListItemType.eTypeDiyMat );
				//選択リストがない場合は１番を強制的に選択
				if(li == null)
				{
					// With nothing selected, the edit is abandoned while spanelReplaxeButton is
					// visible. Otherwise list item 1 is selected and edited.
					if(spanelReplaxeButton.IsVisible==true)
						return;
					li = (ModelListItem_DiyMat) SetListItemSelect(spanelDiyMaterialList, 1);
				}
				// Items of type eTypeOther cannot be edited here.
				if(li.Type == ModelListItemType.eTypeOther)
					return;
				// The list item stores an index into m_DiyMaterialList. matInfo is that shared
				// record, and the code below changes it in place.
				DiyMaterialInfo matInfo = m_DiyMaterialList[li.DiyMatInfoIndex];

				standardWindow = new StandardEditWindow( matInfo, StandardEditMode.stdEditModeStandardEdit  );
				standardWindow.Owner = this;
				standardWindow.DiyMatCustom_TextChanged += new EventHandler<EventArgs>( StdEditWnd_DiyMatCustom_TextChanged );
				standardWindow.DiyMatCustom_MaterialChanged += new EventHandler<EventArgs>( SrdEditWnd_DiyMatCustom_MaterialChanged );

				Nullable<bool> result = standardWindow.ShowDialog();
				// On cancel, the preview object in m_AddPreModel[0] is rebuilt from matInfo.
				// Wire-mesh types become _2xWireMesh and every other type becomes _2xDiyMaterial.
				if(result== false)
				{
					_2xObject diyMatNew = null;
					DiyMaterialType type = matInfo.Type;
					switch(type)
					{
						case DiyMaterialType.diyMatTypeWireMesh1:
						case DiyMaterialType.diyMatTypeWireMesh2:
						case DiyMaterialType.diyMatTypeWireMesh3:
							diyMatNew = new _2xWireMesh( m_AddPreModel[0], matInfo );
							break;
						default:
							diyMatNew = new _2xDiyMaterial( m_AddPreModel[0], matInfo );
							break;
					}


					// Frees the old preview's GL resources before the new object takes slot 0.
					if( m_AddPreModel.Count > 0 )
						m_AddPreModel[0]?.FinalizeGL();
					m_AddPreModel[0] = diyMatNew;
				}
				else
				{
					// Dimensions are read in millimetres and converted to metres further down.
					// Opacity and specular are read as percentages.
					float width = standardWindow.DiyMatWidth;
					float height = standardWindow.DiyMatHeight;
					float length = standardWindow.DiyMatLength;
					float thickness = standardWindow.DiyMatTickness;
					float unitprice = standardWindow.DiyMatPrice;
					float wirePitch = standardWindow.DiyMatWirePitch;
					float weight = standardWindow.DiyMatWeight;
					Color color = standardWindow.DiyMatColor;
					int alpha = standardWindow.DiyMatOpacity;
					int specular = standardWindow.DiyMatSpecular;
					string remarks = standardWindow.DiyMatRemarks.TrimEnd();

					//断面寸法サポート
					string name = matInfo.Name.Split( '\n' )[0];
					switch(matInfo.Type)
					{
						case DiyMaterialType.diyMatTypeWaveBoard1:
						case DiyMaterialType.diyMatTypeWaveBoard2:
							// For wave boards, height and thickness come from the stored material,
							// not from the dialog. They are scaled back to millimetres so the
							// common conversion below treats them the same way.
							height = matInfo.Size.Y * 1000f;
							thickness = matInfo.Thickness * 1000f;
							name = standardWindow.DiyMatName;
							break;
						// Wire meshes take their name from the mesh field and use the wire size as
						// thickness. Height is twice the wire size, so a 3 mm wire gives a 6 mm
						// height.
						case DiyMaterialType.diyMatTypeWireMesh1:
						case DiyMaterialType.diyMatTypeWireMesh2:
						case DiyMaterialType.diyMatTypeWireMesh3:
							name = standardWindow.WireMeshName;
							thickness = standardWindow.DiyMatWireSize;
							height = thickness * 2.0f;
							break;
						default:
							break;
					}

					// Maps 0–255 colour channels to 0–1. Alpha is inverted from the percentage: an
					// opacity value of 30 gives A = 0.7. Specular 50 gives 0.5.
					Color4 col = new Color4();
					col.R = (float)(color.R / 255f);
					col.G = (float)(color.G / 255f);
					col.B = (float)(color.B / 255f);
					col.A = (float)(1 - alpha * 0.01f);
					matInfo.Speculer = (float) (specular * 0.01f);
					matInfo.ImageName = GetCustomDiyImage( matInfo );

					//鋼材名称から密度出す。
					string[] splitName = matInfo.Group.Split(' ');
					// The first word of the group picks a density factor: 7.8 for the steel group
					// and 2.7 for the aluminium group. The switch further down multiplies this
					// factor by a cross-section volume. A tube group gets a full weight here from
					// metre-scaled sizes.
					if (splitName[0] == Properties.Resources.MainWindowStandarddiyConstMatCustomSteel)		//「鋼材」
					{
						matInfo.Weight = (float)7.8;
					}
					else if (splitName[0] == Properties.Resources.MainWindowStandarddiyMatConstCustomAluminium)	//「アルミ」
					{
						matInfo.Weight = (float)2.7;
					}
					else if (matInfo.Group == Properties.Resources.grpdiyMatTube)	//「パイプ」
					{
						Vector3 size = new Vector3(width * 0.001f, height * 0.001f, length * 0.001f);
						float density = _2xUtility.GetDiyTubeMaterialDensity(matInfo.Type);
						matInfo.Weight = _2xUtility.GetWeightDiyTubeMaterial(density, thickness * 0.001f, size);
					}

					// The name is built before the millimetre-to-metre conversion, so
					// GetDiyMaterialName receives millimetre values.
					matInfo.Name = GetDiyMaterialName( matInfo, name, width, length, thickness, wirePitch );
					matInfo.Color = DiyCustomColor(matInfo, col);

					// Converts every dimension from millimetres to metres before it is stored in
					// matInfo.
					width = ( float) width * 0.001f;
					height = ( float) height * 0.001f;
					length = ( float) length * 0.001f;
					thickness = ( float) thickness * 0.001f;
					wirePitch = ( float) wirePitch * 0.001f;

					matInfo.Thickness = (float) thickness;
					matInfo.Size = new Vector3( width, height, length );
					matInfo.Price = unitprice;
					matInfo.Pitch = wirePitch;
					matInfo.Remarks = remarks;

					//材料規格値からの重量算出
					switch (matInfo.Type)
					{
						// Wave boards and wire meshes take the weight typed in the dialog as is.
						case DiyMaterialType.diyMatTypeWaveBoard1:
						case DiyMaterialType.diyMatTypeWaveBoard2:
						case DiyMaterialType.diyMatTypeWireMesh1:
						case DiyMaterialType.diyMatTypeWireMesh2:
						case DiyMaterialType.diyMatTypeWireMesh3:
							matInfo.Weight = weight;
							break;
						// Cross-section h·t + w·t − t², in m² scaled by 10000 to cm², times length
						// in m scaled by 100 to cm, times the density factor. Example: h=w=0.03,
						// t=0.003, length 1 gives 1.71 cm² · 100 = 171, and 171 · 7.8 = 1333.8.
						case DiyMaterialType.diyMatTypeSteelMaterial1:
						case DiyMaterialType.diyMatTypeAlumiMaterial1:
							matInfo.Weight *= (height * thickness * 10000.0f + width * thickness * 10000.0f - thickness * thickness * 10000.0f) * length * 100;
							break;
						// Single rectangle: area w·t only.
						case DiyMaterialType.diyMatTypeSteelMaterial2:
						case DiyMaterialType.diyMatTypeAlumiMaterial2:
							matInfo.Weight *= (width * thickness * 10000.0f) * length * 100;
							break;
						// Cross-section 2·h·t + 2·w·t − 4·t², which subtracts four overlapping t×t
						// corners.
						case DiyMaterialType.diyMatTypeSteelMaterial3:
						case DiyMaterialType.diyMatTypeAlumiMaterial3:
							matInfo.Weight *= (height * thickness * 20000 + width * thickness * 20000 - thickness * thickness * 40000) * length * 100;
							break;
						// Cross-section 2·h·t + w·t − 2·t², which subtracts two overlapping
						// corners. Steel types 5, 6 and 7 use the same formula.
						case DiyMaterialType.diyMatTypeAlumiMaterial4:
							matInfo.Weight *= (height * thickness * 20000 + width * thickness * 10000 - thickness * thickness* 20000) * length * 100;
							break;
						case DiyMaterialType.diyMatTypeSteelMaterial5:
							matInfo.Weight *= (height * thickness * 20000 + width * thickness * 10000 - thickness * thickness * 20000) * length * 100;
							break;
						case DiyMaterialType.diyMatTypeSteelMaterial6:
							matInfo.Weight *= (height * thickness * 20000 + width * thickness * 10000 - thickness * thickness * 20000) * length * 100;
							break;
						case DiyMaterialType.diyMatTypeSteelMaterial7:
							matInfo.Weight *= (height * thickness * 20000 + width * thickness * 10000 - thickness * thickness * 20000) * length * 100;
							break;
						//パイプ
						case DiyMaterialType.diyTubeMaterial1:
						// Tube types recompute the weight from the stored metre values. They also
						// replace the colour and specular set earlier with values from _2xUtility.
						case DiyMaterialType.diyTubeMaterial2:
						case DiyMaterialType.diyTubeMaterial3:
						case DiyMaterialType.diyTubeMaterial4:
						case DiyMaterialType.diyTubeMaterialCustom1:
						case DiyMaterialType.diyTubeMaterialCustom2:
						case DiyMaterialType.diyTubeMaterialCustom3:
						case DiyMaterialType.diyTubeMaterialCustom4:
							float density = _2xUtility.GetDiyTubeMaterialDensity(matInfo.Type);
							matInfo.Weight = _2xUtility.GetWeightDiyTubeMaterial(density, matInfo.Thickness, matInfo.Size);
							matInfo.Color = _2xUtility.GetDiyTubeMaterialColor(matInfo);
							matInfo.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(matInfo);
							break;
						default:
							break;
					}

					// Refreshes the list item's label and tooltip, then unchecks it before the
					// list view is redrawn.
					li.ModelName = matInfo.Name;
					li.ToolTip = matInfo.Name;
					li.IsChecked = false;
					StandardDiyMetarialListItemView(li);

					m_StandardEdited = true;
					UpdateSet_EditAndDeleteProcess(null,m_SelectedTabStandardType);
				}
			}
			if( m_SelectedTabStandardType == ModelType.eModelTypePolygon )
			{
				CustomPolygonModelEdit();
			}
		}

		/// <summary>
		/// Deletes the selected standard after the user confirms. Tab types up to Cylinder act on
		/// tree views. Later tab types act on the DIY-material or polygon list panels.
		/// </summary>
		private void buttonStandardDelete_Click(object sender, RoutedEventArgs e)
		{
			List<string> strDels = new List<string>();
			TreeView tree_view = null;
			if ( (int) m_SelectedTabStandardType <= (int) ModelType.eModelTypeCylinder)
			{
				tree_view = GetSelectedTreeView();
				if (tree_view == null)
				{
					return;
				}
				TreeViewItem tvi = tree_view.SelectedItem as TreeViewItem;
				if(tvi == null)
				{
					return;
				}
				string msg = string.Format(Properties.Resources.MainWindowStandardmsgDeleteconf, tvi.Header);
				MessageBoxResult ret = CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Warning);
				if (ret != MessageBoxResult.Yes)
				{
					return;
				}

				// History entries are collected while the node is still attached. They are removed
				// from the menu only after the view has been updated.
				strDels = getHistoryListItemsToDeleteSTD(tvi);

				// A top-level node is removed from the tree itself. A child is found by scanning
				// each genre and removed from its own parent.
				if( (tvi.Parent is TreeViewItem) == false )
				{
					tree_view.Items.Remove(tvi);
				}
				else
				{
					bool find = false;
					foreach( TreeViewItem genre in tree_view.Items )
					{
						foreach(TreeViewItem child in genre.Items )
						{
							if( child == tvi )
							{
								genre.Items.Remove(tvi);
								find = true;
								break;
							}
						}
						if( find == true )
							break;
					}
				}
			}
			else if( (int) m_SelectedTabStandardType > (int) ModelType.eModelTypeCylinder )
			{
				WrapPanel wp = new WrapPanel();
				ModelListItem li = new ModelListItem();
				if( m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial )
				{
					li = GetSelectedListItem( spanelDiyMaterialList, ref wp, ModelListItemType.eTypeDiyMat );
				}
				else
				{
					li = GetSelectedListItem( spanelPolygonList, ref wp, ModelListItemType.eTypePolygon );
				}
				if (li == null)
					return;
				// The position is recorded before removal so a neighbour can be selected
				// afterwards.
				int index = wp.Children.IndexOf(li);
				//ボックスとポールは削除できない
				string msg = "";
				string strModelName = li.ModelName.Replace("\n", " ");

				// Items of type eTypeOther and eTypePolygon are refused with a message and never
				// deleted.
				if( li.Type == ModelListItemType.eTypeOther ||  li.Type == ModelListItemType.eTypePolygon)
				{
					msg = string.Format(Properties.Resources.MainWindowStandardmsgPresetOnly, strModelName);
					MessageBoxResult ret3 = CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Stop);
					return;
				}
				msg = string.Format(Properties.Resources.MainWindowStandardmsgDeleteconf, strModelName);
				MessageBoxResult ret2 = CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Warning);
				if (ret2 != MessageBoxResult.Yes)
				{
					return;
				}
				strDels = getHistoryListItemsToDeleteDIY_PARTS(li);
				wp.Children.Remove(li);
				// Clamps the index to the new last item. Example: deleting index 2 of 3 leaves 2
				// items, so item 1 is selected. An empty panel gives -1, which falls through to
				// selecting list item 1.
				if (index > wp.Children.Count - 1)
					index = wp.Children.Count - 1;
				ModelListItem newli = new ModelListItem();
				if (index >= 0)
				{
					newli = (ModelListItem)wp.Children[index];
				}
				else
				{
					//削除項目がすべてなくなった時
					if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
					{
						newli = SetListItemSelect(spanelDiyMaterialList, 1);
					}
					else
					{
						newli = SetListItemSelect(spanelPolygonList, 1);
					}
				}
				newli.IsChecked = true;
				newli.BringIntoView();

				// The DIY view is redrawn with no item. The polygon view unchecks the neighbour
				// first, then shows it.
				if( m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial )
				{
					StandardDiyMetarialListItemView(null);
				}
				else
				{
					newli.IsChecked = false;
					StandardPolygonListItemView(false, true, newli as ModelListItem_Polygon);
				}
			}
			// Runs for both branches, so the tree view is null for list deletions.
			m_StandardEdited = true;
			UpdateSet_EditAndDeleteProcess(tree_view,m_SelectedTabStandardType);
			if(strDels.Count > 0)
			{
				DeleteHistoryMenuItems(strDels);
			}
		}

		/// <summary>
		/// Returns new_name if no top-level header equals it or has the form new_name(n). Otherwise
		/// it appends (highest n + 1). Example: "Pine" and "Pine(3)" give "Pine(4)". "Pine" alone
		/// gives "Pine(2)". "Pine(1)" alone leaves "Pine" unchanged.
		/// </summary>
		private string GetNewStandardTitle(TreeView tree_view, string new_name)
		{
			int new_index = 1;
			bool standard_exist = false;
			foreach (TreeViewItem genre_node in tree_view.Items)
			{
				string existName = (string) genre_node.Header;
				if (existName.Length < new_name.Length)
					continue;
				if (existName.Substring(0, new_name.Length) != new_name )
					continue;
				if (existName == new_name )
					standard_exist = true;

				// The opening bracket must come right after the prefix, so "Pine x(2)" is not
				// counted.
				int test = existName.LastIndexOf("(");
				if (test != new_name.Length )
					continue;

				// The closing bracket must be the last character.
				int last = existName.LastIndexOf(")");
				if (last != existName.Length - 1)
					continue;

				int num = 0;
				// Text between the brackets that is not a number, such as "Pine(a)", is ignored.
				bool ret = int.TryParse(existName.Substring( test + 1, last - test - 1), out num  );
				if(ret == false)
					continue;
				if(num > new_index)
					new_index = num;
			}
			if(standard_exist == true || new_index >1)
				new_name += "(" +  (new_index+1).ToString() + ")";
			return new_name;
		}

		/// <summary>
		/// Applies the same numbering rule to the titles of the polygon genre expanders.
		/// </summary>
		private string GetNewGenreTitle( string new_name)
		{
			int new_index = 1;
			bool standard_exist = false;
			foreach (Expander genre_node in spanelPolygonList.Children)
			{
				string existName = ((EditableTitleGrid)genre_node.Header).Title;
				if (existName.Length < new_name.Length)
					continue;
				if (existName.Substring(0, new_name.Length) != new_name )
					continue;
				if (existName == new_name )
					standard_exist = true;

				int test = existName.LastIndexOf("(");
				if (test != new_name.Length )
					continue;

				int last = existName.LastIndexOf(")");
				if (last != existName.Length - 1)
					continue;

				int num = 0;
				bool ret = int.TryParse(existName.Substring( test + 1, last - test - 1), out num  );
				if(ret == false)
					continue;
				if(num > new_index)
					new_index = num;
			}
			if(standard_exist == true || new_index >1)
				new_name += "(" +  (new_index+1).ToString() + ")";
			return new_name;
		}

		/// <summary>
		/// Moves the selected node up one place among its siblings. The first node returns without
		/// marking anything as edited.
		/// </summary>
		private void buttonStandardMoveUp_Click(object sender, RoutedEventArgs e)
		{
			TreeView tree_view = GetSelectedTreeView();
			if (tree_view == null)
			{
				return;
			}
			TreeViewItem tvi = (TreeViewItem)tree_view.SelectedItem;
			if (tvi == null)
			{
				return;
			}
			// A top-level node moves within the tree view. A child moves only within its own
			// genre, never across genres.
			if( (tvi.Parent is TreeViewItem) == false )
			{
				for (int i = 0; i < tree_view.Items.Count; i++)
				{
					if (tree_view.Items[i] == tvi)
					{
						if ( i == 0 )
							return;
						tree_view.Items.Remove(tvi);
						tree_view.Items.Insert(i - 1, tvi);
						break;
					}
				}
			}
			else
			{
				foreach( TreeViewItem genre in tree_view.Items )
				{
					for (int i = 0; i < genre.Items.Count; i++)
					{
						if (genre.Items[i] == tvi)
						{
							if ( i == 0 )
								return;
							genre.Items.Remove(tvi);
							genre.Items.Insert(i - 1, tvi);
							break;
						}
					}
				}
			}
			// Removing and reinserting the node can drop the selection, so it is selected again
			// and scrolled into view.
			tvi.IsSelected = true;
			tvi.BringIntoView();
			m_StandardEdited = true;
		}

		/// <summary>
		/// Mirror of the move-up handler. The last sibling returns without changes.
		/// </summary>
		private void buttonStandardMoveDown_Click(object sender, RoutedEventArgs e)
		{
			TreeView tree_view = GetSelectedTreeView();
			if (tree_view == null)
			{
				return;
			}
			TreeViewItem tvi = (TreeViewItem) tree_view.SelectedItem;
			if (tvi == null)
			{
				return;
			}
			// A top-level node moves within the tree view. A child moves only within its own
			// genre.
			if( (tvi.Parent is TreeViewItem) == false )
			{
				for (int i = 0; i < tree_view.Items.Count; i++)
				{
					if (tree_view.Items[i] == tvi)
					{
						if ( i == tree_view.Items.Count -1 )
							return;
						tree_view.Items.Remove(tvi);
						tree_view.Items.Insert(i + 1, tvi);
						break;
					}
				}
			}
			else
			{
				foreach( TreeViewItem genre in tree_view.Items )
				{
					for (int i = 0; i < genre.Items.Count; i++)
					{
						if (genre.Items[i] == tvi)
						{
							if ( i == genre.Items.Count -1 )
								return;
							genre.Items.Remove(tvi);
							genre.Items.Insert(i + 1, tvi);
							break;
						}
					}
				}
			}

			// Selects the moved node again after removal and reinsertion.
			tvi.IsSelected = true;
			tvi.BringIntoView();
			m_StandardEdited = true;
		}

		//規格名検索（日本語）
		private void textBoxStandardSearch_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Restarting the timer on each keystroke makes the search run only after typing
			// pauses. Whitespace-only text does not restart it.
			if(textBoxStandardSearch.Text.Trim() == "")
				return;
			m_StandardSearchTimer.Stop();
			m_StandardSearchTimer.Enabled = true;
		}

		private void m_StandardSearchTimer_Tick(object sender, EventArgs e)
		{
			// Disabling the timer first makes each pause trigger a single search.
			m_StandardSearchTimer.Enabled = false;
			if (textBoxStandardSearch.Text == "")
				return;

			// An empty view is filled before it is searched.
			if (treeView_Lumber.Items.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypeLumber);
			}
			// Views are searched in a fixed order: Lumber, PineBoard, Plywood, Cylinder,
			// RoundBoard, then DIY materials and polygons. The first match wins. Top-level nodes
			// match on their header and child nodes match on Remarks, using case-sensitive
			// IndexOf.
			foreach (TreeViewItem ti in treeView_Lumber.Items)	//最上位は階層
			{
				if ( ((string)ti.Header).Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
				{
					// Checks the toggle and calls its click handler so the matching tab is shown
					// before the node is selected.
					ToggleButtonLumber.IsChecked = true;
					StandardTypeButton_Click( ToggleButtonLumber, new RoutedEventArgs() );
					ti.IsSelected = true;
					ti.BringIntoView();
					return;
				}
				foreach(TreeViewItem child in ti.Items)			//次の階層
				{
					if ( (child.Tag as _2xStandard).Remarks.Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
					{
						ToggleButtonLumber.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonLumber, new RoutedEventArgs() );
						child.IsSelected = true;
						child.BringIntoView();
						return;
					}
				}
			}

			if (treeView_PineBoard.Items.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypePineBoard);
			}
			foreach (TreeViewItem ti in treeView_PineBoard.Items)	//最上位は階層
			{
				if ( ((string)ti.Header).Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
				{
					ToggleButtonPineBoard.IsChecked = true;
					StandardTypeButton_Click( ToggleButtonPineBoard, new RoutedEventArgs() );
					ti.IsSelected = true;
					ti.BringIntoView();
					return;
				}
				foreach(TreeViewItem child in ti.Items)			//次の階層
				{
					if ( (child.Tag as _2xStandard).Remarks.Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
					{
						ToggleButtonPineBoard.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonPineBoard, new RoutedEventArgs() );
						child.IsSelected = true;
						child.BringIntoView();
						return;
					}
				}
			}
			if (treeView_Plywood.Items.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypePlywood);
			}
			foreach (TreeViewItem ti in treeView_Plywood.Items)	//最上位は階層
			{
				if ( ((string)ti.Header).Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
				{
					ToggleButtonPlywood.IsChecked = true;
					StandardTypeButton_Click( ToggleButtonPlywood, new RoutedEventArgs() );
					ti.IsSelected = true;
					ti.BringIntoView();
					return;
				}
				foreach(TreeViewItem child in ti.Items)			//次の階層
				{
					if ( (child.Tag as _2xStandard).Remarks.Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
					{
						ToggleButtonPlywood.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonPlywood, new RoutedEventArgs() );
						child.IsSelected = true;
						child.BringIntoView();
						return;
					}
				}
			}
			if (treeView_Cylinder.Items.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypeCylinder);
			}
			foreach (TreeViewItem ti in treeView_Cylinder.Items)	//最上位は階層
			{
				if ( ((string)ti.Header).Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
				{
					ToggleButtonCylinder.IsChecked = true;
					StandardTypeButton_Click( ToggleButtonCylinder, new RoutedEventArgs() );
					ti.IsSelected = true;
					ti.BringIntoView();
					return;
				}
				foreach(TreeViewItem child in ti.Items)			//次の階層
				{
					if ( (child.Tag as _2xStandard).Remarks.Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
					{
						ToggleButtonCylinder.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonCylinder, new RoutedEventArgs() );
						child.IsSelected = true;
						child.BringIntoView();
						return;
					}
				}
			}
			if (treeView_RoundBoard.Items.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypeRoundBoard);
			}
			foreach (TreeViewItem ti in treeView_RoundBoard.Items)	//最上位は階層
			{
				if ( ((string)ti.Header).Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
				{
					ToggleButtonRoundBoard.IsChecked = true;
					StandardTypeButton_Click( ToggleButtonRoundBoard, new RoutedEventArgs() );
					ti.IsSelected = true;
					ti.BringIntoView();
					return;
				}
				foreach(TreeViewItem child in ti.Items)			//次の階層
				{
					if ( (child.Tag as _2xStandard).Remarks.Trim().IndexOf(textBoxStandardSearch.Text) >= 0)
					{
						ToggleButtonRoundBoard.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonRoundBoard, new RoutedEventArgs() );
						child.IsSelected = true;
						child.BringIntoView();
						return;
					}
				}
			}

			if (spanelDiyMaterialList.Children.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypeDiyMaterial);
			}
			foreach(Expander genre in spanelDiyMaterialList.Children)
			{
				// Each genre expander is expected to hold a StackPanel whose first child is the
				// WrapPanel of items.
				WrapPanel wpDiyMat = (WrapPanel) ((StackPanel)(genre.Content)).Children[0];
				foreach(ModelListItem_DiyMat child in wpDiyMat.Children)
				{
					string modelName = child.ModelName.Trim();
					DiyMaterialInfo matInfo = m_DiyMaterialList[child.DiyMatInfoIndex];

					// Only items that are visible and flagged ItemVisibled can match. The name is
					// tested before the remarks.
					if ( child.Visibility == Visibility.Visible &&  matInfo.ItemVisibled == true && modelName.IndexOf(textBoxStandardSearch.Text) >= 0 )
					{
						ToggleButtonDiyMaterial.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonDiyMaterial, new RoutedEventArgs() );
						StandardDiyMetarialListItemView( child );
						return;
					}
					if ( child.Visibility == Visibility.Visible &&  matInfo.ItemVisibled == true && matInfo.Remarks.IndexOf(textBoxStandardSearch.Text) >= 0 )
					{
						ToggleButtonDiyMaterial.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonDiyMaterial, new RoutedEventArgs() );
						StandardDiyMetarialListItemView( child );
						return;
					}
				}
			}

			if (spanelPolygonList.Children.Count == 0)
			{
				DisplayStandardData(StandardType.eStandardTypePolygon);
			}
			foreach(Expander genre in spanelPolygonList.Children)
			{
				WrapPanel wpPolygon = (WrapPanel) ((StackPanel)(genre.Content)).Children[0];
				foreach(ModelListItem_Polygon child in wpPolygon.Children)
				{
					string modelName = child.ModelName.Trim();

					if ( child.Visibility == Visibility.Visible &&  child.Property.ItemVisibled == true && modelName.IndexOf(textBoxStandardSearch.Text) >= 0 )
					{
						ToggleButtonPolygon.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonPolygon, new RoutedEventArgs() );
						StandardPolygonListItemView( true, true, child);
						return;
					}
					// Items of type eTypePolygon are matched on name only, never on remarks.
					if(child.Type == ModelListItemType.eTypePolygon)
						continue;
					string remarks = child.Property.Remarks.Trim();
					if ( child.Visibility == Visibility.Visible &&  child.Property.ItemVisibled == true && remarks.IndexOf(textBoxStandardSearch.Text) >= 0 )
					{
						ToggleButtonPolygon.IsChecked = true;
						StandardTypeButton_Click( ToggleButtonPolygon, new RoutedEventArgs() );
						StandardPolygonListItemView( true, true, child);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Acts only on the polygon tab. GetSelectedGenreExpander fills li through ref with the
		/// selected item, which is shown again after its genre moves up.
		/// </summary>
		private void buttonModelGroupUp_Click(object sender, RoutedEventArgs e)
		{
			if( m_SelectedTabStandardType != ModelType.eModelTypePolygon )
				return;
			ModelListItem_Polygon li = new ModelListItem_Polygon();
			Expander mine = GetSelectedGenreExpander( ref li);
			ExpanederGenreMove( mine, true);
			StandardPolygonListItemView(false, true, li);
			m_StandardEdited = true;
		}

		/// <summary>
		/// Mirror of the group-up handler: moves the selected genre down, then shows the selected
		/// item again.
		/// </summary>
		private void buttonModelGroupDown_Click(object sender, RoutedEventArgs e)
		{
			if( m_SelectedTabStandardType != ModelType.eModelTypePolygon )
				return;
			ModelListItem_Polygon li = new ModelListItem_Polygon();
			Expander mine = GetSelectedGenreExpander( ref li);
			ExpanederGenreMove( mine, false);
			StandardPolygonListItemView(false, true, li);
			m_StandardEdited = true;
		}
	}
}
