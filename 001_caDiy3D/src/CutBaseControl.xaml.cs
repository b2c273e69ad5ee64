/*
 * Shows one stock piece in a cut-list view and manages the CutPartsControl parts laid out on it,
 * held in m_PartsList. Add and SnapSearch decide whether a part may join: the model type, the
 * comment text and the cross-section must match. In long-rod mode, LayoutRemake packs parts end to
 * end along the length, nesting shaped ends by polygon overlap tests, and Remain reports the
 * leftover length. Otherwise parts sit freely in two dimensions, and SnapSearch snaps a dragged
 * part to a neighbour's corner. Every part is positioned on a canvas at GetLocation() plus
 * gridBaseWidth.Width plus its own Position, and sizes are multiplied by m_Zoom to get pixels.
 */
using OpenTK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace caDiy3D {
	/// <summary>
	/// CutBaseControl.xaml の相互作用ロジック
	/// </summary>
	public partial class CutBaseControl : UserControl {

		#region 型定義

		#endregion

		#region 静的メンバ変数

		/// <summary>
		/// Fixed padding added to the control's height in makeShape, below the drawn stock
		/// rectangle.
		/// </summary>
		const int BaseMargin = 22;
		const int PointShareTwo = 2;
		const int PointShareThree = 3;
		#endregion

		#region プロパティ

		public List<CutPartsControl> PartsList {
			get {
				return m_PartsList;
			}
			set {
				m_PartsList = value;
			}
		}

		/// <summary>
		/// Write-only; it pushes the flag to every part. Parts left with Alive false after IsObject
		/// or IsOtherModelsObject are the ones DeleteDieParts later removes.
		/// </summary>
		public bool Alive {
			set {
				foreach (CutPartsControl parts in m_PartsList) {
					parts.Alive = value;
				}
			}
		}

		/// <summary>
		/// The incoming value is scaled by 0.001 (3 becomes 0.003) into the same units as Location
		/// and Size. This kerf is inserted between neighbouring parts. Only the part positions are
		/// recomputed here; the frame is not rebuilt.
		/// </summary>
		public float CutOffset {
			set {
				m_CutOffset = (value * 0.001f);
				LayoutRemake();
			}
		}

		/// <summary>
		/// Each part gets the new scale first, then makeShape resizes the frame. The long-rod path
		/// of makeShape also recomputes the width through Remain.
		/// </summary>
		public float Zoom {
			set {
				m_Zoom = value;
				foreach (CutPartsControl parts in m_PartsList) {
					parts.Zoom = m_Zoom;
				}
				makeShape();
			}
		}

		/// <summary>
		/// Filled lazily from the first part's CommentText and cached. With no parts it stays "",
		/// and Add compares every incoming part against this value.
		/// </summary>
		public string PartsName {
			get {
				if (m_PartsName == null || m_PartsName == "") {
					if (PartsList != null && PartsList.Count() > 0) {
						m_PartsName = PartsList[0].Object.CommentText;
					}
				}
				return m_PartsName;
			}
			set {
				m_PartsName = value;
			}
		}

		/// <summary>
		/// Size holds the two cross-section dimensions in X and Y and the stock length in Z; round
		/// boards use X as the diameter. Setting it rebuilds the frame.
		/// </summary>
		public Vector3 Size {
			get {
				return m_MaxSize;
			}
			set {
				m_MaxSize = value;
				makeShape();
			}
		}

		public float UnitPrice {
			get {
				return m_UnitPrice;
			}
			set {
				m_UnitPrice = value;
			}
		}

		public float Weight { get; set; }

		public float SpecificGravity { get; set; }

		public ModelType ModelType {
			get {
				return m_ModelType;
			}
			set {
				m_ModelType = value;
			}
		}

		/// <summary>
		/// The chosen resource brush is copied to each part's two length labels so that they blend
		/// with the new background.
		/// </summary>
		public bool IsSelected {
			get {
				return m_IsSelected;
			}
			set {
				m_IsSelected = value;
				if (m_IsSelected == true) {
					Background = (SolidColorBrush)FindResource("MaterialDesignSelection");
				} else {
					Background = (SolidColorBrush)FindResource("MaterialDesignPaper");
				}

				foreach (var parts in m_PartsList) {
					parts.textLength1.Background = Background;
					parts.textLength2.Background = Background;
					parts.UpdateLayout();
				}
			}
		}

		public int ChildCount => m_PartsList.Count;

		/// <summary>
		/// Same lazy caching as PartsName, taken from the first part's BrandName.
		/// </summary>
		public string BrandName {
			get {
				if (m_BrandName == null || m_BrandName == "") {
					if (PartsList != null && PartsList.Count() > 0) {
						m_BrandName = PartsList[0].Object.BrandName;
					}
				}
				return m_BrandName;
			}
			set {
				m_BrandName = value;
			}
		}

		#endregion

		#region メンバ変数

		private List<CutPartsControl> m_PartsList;
		private float m_CutOffset;
		/// <summary>
		/// Pixels per model unit; makeShape and Remain multiply sizes by it. For example, a length
		/// of 1.82 at zoom 400 draws 728 pixels wide.
		/// </summary>
		private float m_Zoom = 400f;
		private string m_PartsName;
		private Vector3 m_MaxSize;
		protected float m_UnitPrice;
		private ModelType m_ModelType;
		private bool m_IsSelected;
		private string m_BrandName;
		/// <summary>
		/// Set only by the print copy constructor; Remain then colours the leftover text black
		/// instead of using the theme brush.
		/// </summary>
		private bool m_Printed;
		/// <summary>
		/// Chooses long-rod layout (linear packing plus a leftover label) over free two-dimensional
		/// placement. It is read by makeShape, LayoutRemake and SnapSearch, so a change takes
		/// effect on their next call.
		/// </summary>
		private bool m_IsDisplayLongRodTypeParts;

		#endregion

		#region メソッドの定義

		public CutBaseControl() {
			InitializeComponent();
			m_PartsList = new List<CutPartsControl>();
			m_PartsName = "";
			m_BrandName = "";
		}

		/// <summary>
		/// Deep-copies the parts through the CutPartsControl copy constructor and gives each copied
		/// part print colours. UnitPrice, Weight and SpecificGravity are not copied, so they start
		/// at zero. The copies are not placed on any canvas; SetPartsPrintCanvas does that.
		/// </summary>
		public CutBaseControl(CutBaseControl copy) {
			InitializeComponent();
			m_PartsList = new List<CutPartsControl>();
			m_CutOffset = copy.m_CutOffset;
			m_Zoom = copy.m_Zoom;
			m_IsDisplayLongRodTypeParts = copy.m_IsDisplayLongRodTypeParts;
			m_MaxSize = copy.m_MaxSize;
			m_ModelType = copy.m_ModelType;
			m_PartsName = copy.m_PartsName;
			m_BrandName = copy.m_BrandName;
			foreach (CutPartsControl parts in copy.m_PartsList) {
				CutPartsControl newparts = new CutPartsControl(parts);
				newparts.PrintedColor();
				m_PartsList.Add(newparts);
			}
			makeShape();
		}

		/// <summary>
		/// Marks the copy as printed whatever IsPrint is; IsPrint only decides whether this base
		/// and its parts get print colours.
		/// </summary>
		public CutBaseControl(CutBaseControl copy, bool IsPrint) {
			InitializeComponent();
			m_PartsList = new List<CutPartsControl>();
			m_Printed = true;
			m_CutOffset = copy.m_CutOffset;
			m_Zoom = copy.m_Zoom;
			m_IsDisplayLongRodTypeParts = copy.m_IsDisplayLongRodTypeParts;
			m_MaxSize = copy.m_MaxSize;
			m_ModelType = copy.m_ModelType;
			m_PartsName = copy.m_PartsName;
			m_BrandName = copy.m_BrandName;
			if (IsPrint) {
				PrintedColor();
			}
			foreach (CutPartsControl parts in copy.m_PartsList) {
				CutPartsControl newparts = new CutPartsControl(parts);
				if (IsPrint) {
					newparts.PrintedColor();
				}
				m_PartsList.Add(newparts);
			}
			makeShape();
		}

		public bool IsChild(CutPartsControl parts) {
			foreach (CutPartsControl child in m_PartsList) {
				if (child.Equals(parts) == true) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the part built from model, matching CutID with UniqueID plus comment text and
		/// paint. It then checks that the part still fits this base. A cross-section that no longer
		/// matches the separator marks the part dead and returns false. A matching part whose
		/// shape, paint or name changed gets the new model and is redrawn. Returns false when no
		/// part matches.
		/// </summary>
		public bool IsObject(_2xObject model, Canvas canvas, CutBaseSeparator separator, PartsNameDisplayType displayType) {
			ModelType modelType = CutListManager.GetObjectModelType(model);
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.CutID == model.UniqueID && parts.Object.CommentText == model.CommentText && parts.Object.PaintID == model.PaintID) {
					bool IsUpdate = false;
					if (modelType != ModelType.eModelTypeRoundBoard) {
						if (modelType != ModelType.eModelTypeCylinder) {
							// Cut stock compares the separator with StandardSize; cylinders
							// compare it with the actual Size.
							if (!_2xUtility.floatEqual(separator.Size.X, model.StandardSize.X) ||
								!_2xUtility.floatEqual(separator.Size.Y, model.StandardSize.Y)
							   ) {
								parts.Alive = false;
								return false;
							}
							if (!parts.CompareShape(model) ||
								parts.Object.PaintDiffuse != model.PaintDiffuse ||
								parts.Object.PaintSpecular != model.PaintSpecular ||
								(parts.PartsText != "" && model.PartsName == null)
							   ) {
								parts.Object = model;
								IsUpdate = true;
							}
						} else {
							if (!_2xUtility.floatEqual(separator.Size.X, model.Size.X) ||
								!_2xUtility.floatEqual(separator.Size.Y, model.Size.Y)
							   ) {
								parts.Alive = false;
								return false;
							}
							// A cylinder may only be refreshed in place when its held diameter and
							// length and its paint are unchanged. Otherwise the part is deleted
							// from this base and the canvas straight away.
							if (_2xUtility.floatEqual(parts.HoldSize.X, model.Size.X) &&
								_2xUtility.floatEqual(parts.HoldSize.Z, model.Size.Z) &&
								parts.Object.PaintDiffuse == model.PaintDiffuse &&
								parts.Object.PaintSpecular == model.PaintSpecular
							   ) {
								parts.Object = model;
								IsUpdate = true;
							} else {
								parts.Alive = false;
								Delete(parts.Object, canvas);
								return false;
							}
						}
					} else if (parts.HoldSize != model.Size) {
						parts.Alive = false;
						return false;
					}

					// The label is empty when the model has no parts name or display is turned
					// off. Update runs only when the label or the object actually changed.
					string partsText = "";
					if (model.PartsName != null) {
						if (displayType != PartsNameDisplayType.eNameDisplayType_DoNotDisplay) {
							partsText = model.GetPartsNameText(displayType);
						}
					}
					if (parts.PartsText != partsText) {
						parts.PartsText = partsText;
						IsUpdate = true;
					}
					if (IsUpdate) {
						parts.Update();
					}
					parts.Alive = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same match as IsObject, but the cross-section is checked against another base's Size.
		/// The part is redrawn only when its shape differs.
		/// </summary>
		public bool IsOtherModelsObject(_2xObject model, CutBaseControl cut_base) {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.CutID == model.UniqueID && parts.Object.CommentText == model.CommentText && parts.Object.PaintID == model.PaintID) {
					if (!_2xUtility.floatEqual(cut_base.Size.X, model.StandardSize.X) ||
						!_2xUtility.floatEqual(cut_base.Size.Y, model.StandardSize.Y)
					   ) {
						parts.Alive = false;
						return false;
					}
					parts.Alive = true;
					if (!parts.CompareShape(model)) {
						parts.Object = model;
						parts.Update();
					}
					return true;
				}
			}
			return false;
		}

		public void PrintedColor() {
			Background = Brushes.White;
			Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x44, 0x44, 0x44));
		}

		/// <summary>
		/// Places each part at location plus its own Position, shifted right by the dimension
		/// column, and adds it to the given canvas.
		/// </summary>
		public void SetPartsPrintCanvas(Canvas canvas, Point location) {
			foreach (CutPartsControl parts in m_PartsList) {
				Point p = parts.Position;
				Canvas.SetLeft(parts, location.X + p.X + gridBaseWidth.Width);
				Canvas.SetTop(parts, location.Y + p.Y);
				canvas.Children.Add(parts);
			}
		}

		/// <summary>
		/// Shrinks the stock length to the furthest part end, found as the largest Position.X
		/// divided by zoom plus the part length. The price is scaled in proportion: unit price 1000
		/// on length 1.82 trimmed to 0.91 gives 500. For lumber and boards, weight is X times Y
		/// times the length times 1,000,000 times SpecificGravity. For example, 0.038 by 0.089 by
		/// 0.91 at 0.5 gives round(1538.8), which is 1539. Returns the new length.
		/// </summary>
		public float FitSize() {
			float size = 0;
			foreach (CutPartsControl parts in m_PartsList) {
				float x = (float)parts.Position.X / m_Zoom + parts.Object.Size.Z;
				if (x > size) {
					size = x;
				}
			}
			float price = (m_UnitPrice / m_MaxSize.Z) * size;
			float Weight;
			if (m_ModelType == ModelType.eModelTypeLumber ||
				m_ModelType == ModelType.eModelTypePineBoard ||
				m_ModelType == ModelType.eModelTypePlyWood) {
				Weight = (float)Math.Round(Size.X * Size.Y * size * 100 * 100 * 100 * SpecificGravity);
			} else if (m_ModelType == ModelType.eModelTypeDiyMaterial) {
				Vector3 sizeVector = new Vector3(Size.X, Size.Y, size);
				// The price is passed by ref, so MainWindow may replace it as well as returning
				// the weight.
				Weight = MainWindow.GetWeightAndPriceValueAfterSizeChange(this, sizeVector, ref price);
			} else {
				// The round case uses the trimmed length, since Size.Z is still the untrimmed
				// length here because m_MaxSize.Z is only updated afterwards.
				Weight = (float)Math.Round(Math.Pow((Size.X / 2), 2) * Math.PI * size * 100 * 100 * 100 * SpecificGravity);
			}
			m_MaxSize.Z = size;
			m_UnitPrice = price;
			this.Weight = Weight;
			makeShape();
			return size;
		}

		/// <summary>
		/// Accepts a part only when its model type and comment text match the base. Cut stock and
		/// DIY material must also match StandardSize X and Y, round boards Size X and Z, and the
		/// remaining types Size X. When check_limit is true, it also requires room left on the
		/// stock. On success the part is positioned, added and laid out.
		/// </summary>
		public bool Add(CutPartsControl model, bool check_limit) {
			bool IsDiyBoard = false;
			ModelType modelType = CutListManager.GetObjectModelType(model.Object);
			if (modelType != m_ModelType) {
				return false;
			}

			if (model.Object.CommentText != PartsName) {
				return false;
			}
			if (modelType != ModelType.eModelTypeRoundBoard && modelType != ModelType.eModelTypeCylinder && modelType != ModelType.eModelTypeDiyMaterial) {
				if (!_2xUtility.floatEqual(model.Object.StandardSize.X, m_MaxSize.X)) {
					return false;
				}
				if (!_2xUtility.floatEqual(model.Object.StandardSize.Y, m_MaxSize.Y)) {
					return false;
				}
			} else if (modelType == ModelType.eModelTypeRoundBoard) {
				if (!_2xUtility.floatEqual(model.Object.Size.X, m_MaxSize.X)) {
					return false;
				}
				if (!_2xUtility.floatEqual(model.Object.Size.Z, m_MaxSize.Z)) {
					return false;
				}
			} else if (modelType == ModelType.eModelTypeDiyMaterial) {
				_2xDiyMaterial dmmodel = model.Object as _2xDiyMaterial;
				if (dmmodel != null) {
					if (!_2xUtility.floatEqual(model.Object.StandardSize.X, m_MaxSize.X) ||
						!_2xUtility.floatEqual(model.Object.StandardSize.Y, m_MaxSize.Y)
					   ) {
						return false;
					}
				} else {
					_2xDiyMaterial dm = GetDiyBaseControlModel();
					if (dm != null && dmmodel != null) {
						if (CutListManager.IsSameBasedDiyMaterail(model.Object, dm)) {
							if (!_2xUtility.floatEqual(model.Object.StandardSize.X, m_MaxSize.X) ||
								!_2xUtility.floatEqual(model.Object.StandardSize.Y, m_MaxSize.Y)
							   ) {
								return false;
							}
						}
					} else if (!_2xUtility.floatEqual(model.Object.StandardSize.X, m_MaxSize.X) ||
						!_2xUtility.floatEqual(model.Object.StandardSize.Y, m_MaxSize.Y)
					   ) {
						return false;
					}
				}
				if (model.Object.GetCutListShapeType() == CutListShapeType.board) {
					IsDiyBoard = true;
				}
			} else {
				if (!_2xUtility.floatEqual(model.Object.Size.X, m_MaxSize.X)) {
					return false;
				}
			}

			Vector2 p = new Vector2();
			if (modelType == ModelType.eModelTypePineBoard ||
				modelType == ModelType.eModelTypePlyWood ||
				IsDiyBoard == true
			) {
				// Board placement: across all existing parts, first try the slot just below a part
				// (h is 0), then the slot to its right (h is 1). A slot is accepted when it stays
				// inside length Z by width X and does not intersect any other part. With no parts,
				// or with check_limit false, the part goes to the origin.
				if (m_PartsList.Count > 0) {

					if (check_limit == true) {
						bool IsSpace = true;
						for (int h = 0; h < 2; h++) {
							foreach (CutPartsControl p1 in m_PartsList) {
								System.Drawing.RectangleF ret;
								if (h == 1) {
									ret = new System.Drawing.RectangleF(
									p1.Location.X + p1.Size.X + m_CutOffset,
									p1.Location.Y,
									model.Size.X,
									model.Size.Y
									);
								} else {
									ret = new System.Drawing.RectangleF(
									p1.Location.X,
									p1.Location.Y + p1.Size.Y + m_CutOffset,
									model.Size.X,
									model.Size.Y
									);
								}

								if (ret.X + ret.Width > m_MaxSize.Z ||
									ret.Y + ret.Height > m_MaxSize.X
									) {
									IsSpace = false;
								} else {
									IsSpace = true;
									foreach (CutPartsControl parts in m_PartsList) {
										if (p1 != parts) {
											System.Drawing.RectangleF lect = new System.Drawing.RectangleF(
											parts.Location.X,
											parts.Location.Y,
											parts.Size.X,
											parts.Size.Y
											);
											if (ret.IntersectsWith(lect)) {

												IsSpace = false;
												break;
											}
										}
									}
									if (IsSpace) {
										p = new Vector2(ret.X, ret.Y);
										break;
									}
								}
							}
							if (IsSpace) {
								break;
							}
						}
						if (IsSpace == false) {
							return false;
						}
					}
				}
			} else {
				// Long placement: the part starts after the furthest existing end plus one kerf.
				// For example, Z 1.82 with a part covering 0 to 0.9 and kerf 0.003 gives a start
				// of 0.903, so 0.917 is free and a 0.95 part is rejected.
				float total = 0;
				float ret;
				foreach (CutPartsControl parts in m_PartsList) {
					ret = parts.Location.X;
					ret += parts.Size.X;
					ret += m_CutOffset;
					if (total < ret) {
						total = ret;
					}
				}
				if (check_limit == true) {
					if ((m_MaxSize.Z - total) < model.Object.Size.Z) {
						return false;
					}
				}
				p = new Vector2(total, 0);
			}
			model.Zoom = m_Zoom;
			model.Location = p;

			m_ModelType = CutListManager.GetObjectModelType(model.Object);
			m_PartsList.Add(model);

			// The canvas position is set straight away; LayoutRemake then recomputes it, and in
			// long-rod mode it may also move the part along the rod.
			Point location = GetLocation();
			model.SetValue(Canvas.LeftProperty, location.X + model.Position.X + gridBaseWidth.Width);
			model.SetValue(Canvas.TopProperty, location.Y + model.Position.Y);
			LayoutRemake();
			return true;
		}

		/// <summary>
		/// The mouse point is shifted out of the dimension column and top margin into base
		/// coordinates; CheckHit then divides by zoom.
		/// </summary>
		public UIElement SearchChild(Point mouse) {
			mouse.X -= gridBaseWidth.Width;
			mouse.Y -= rectMargin.Height;
			foreach (CutPartsControl parts in m_PartsList) {
				if (CheckHit(parts, mouse) == true) {
					return parts;
				}
			}
			return null;
		}

		public void Select(CutPartsControl model) {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.Equals(model) == true) {
					parts.Select = true;
				} else {
					parts.Select = false;
				}
			}
		}

		/// <summary>
		/// Removes the part from the list only, not from any canvas; Delete also removes it from
		/// the canvas. The loop breaks right after removal, so the enumeration is not continued on
		/// a changed list.
		/// </summary>
		public bool Remove(CutPartsControl model) {
			bool ret = false;
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.Equals(model) == true) {
					m_PartsList.Remove(parts);
					ret = true;
					break;
				}
			}
			LayoutRemake();
			return ret;
		}

		/// <summary>
		/// Matches on CutID and comment text only, without paint, and removes at most one part from
		/// both the list and the canvas.
		/// </summary>
		public bool Delete(_2xObject model, Canvas canvas) {
			bool Delet = false;
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.CutID == model.UniqueID && parts.Object.CommentText == model.CommentText) {
					m_PartsList.Remove(parts);
					canvas.Children.Remove(parts);
					Delet = true;
					break;
				}
			}
			LayoutRemake();
			return Delet;
		}

		/// <summary>
		/// Walks backwards so that removing an entry does not shift the entries still to be
		/// visited. Returns false when no parts remain, meaning the base is now empty.
		/// </summary>
		public bool DeleteDieParts(Canvas canvas) {
			bool Delet = true;
			for (int i = m_PartsList.Count - 1; i >= 0; i--) {
				if (m_PartsList[i].Alive == false) {
					CutPartsControl parts = m_PartsList[i];
					canvas.Children.Remove(parts);
					m_PartsList.Remove(parts);
				}
			}
			if (m_PartsList.Count == 0) {
				Delet = false;
			}
			return Delet;
		}

		public void Clear() {
			m_PartsList.Clear();
		}

		/// <summary>
		/// This and the two flip/rotate methods below act only on the first selected part, then
		/// re-lay out the base.
		/// </summary>
		public bool ReverceTB() {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.Select == true) {
					parts.PartsReverseTB();
					LayoutRemake();
					return true;
				}
			}
			return false;
		}

		public bool ReverceLR() {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.Select == true) {
					parts.PartsReverseLR();
					LayoutRemake();
					return true;
				}
			}
			return false;
		}

		public bool Rotation90() {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.Select == true) {
					parts.PartsRotation();
					LayoutRemake();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Offset of this control from its parent StackPanel in device-independent units: both
		/// screen points are divided by the DPI scale before subtracting. The result is (0,0) when
		/// the parent is not a StackPanel.
		/// </summary>
		public Point GetLocation() {
			Point back = new Point();
			StackPanel panel = this.Parent as StackPanel;
			if (panel != null) {
				Point zoom = _2xUtility.GetDpiScaleFactor(this);
				Point pt1 = this.PointToScreen(new Point(0, 0));
				Point pt2 = panel.PointToScreen(new Point(0, 0));
				pt1.X = pt1.X / zoom.X;
				pt1.Y = pt1.Y / zoom.Y;
				pt2.X = pt2.X / zoom.X;
				pt2.Y = pt2.Y / zoom.Y;
				back.X = pt1.X - pt2.X;
				back.Y = pt1.Y - pt2.Y;
			}
			return back;
		}

		/// <summary>
		/// In long-rod mode, slides a window over the parts in list order: a, b and c are the part
		/// before last, the previous part and the current part. The first part goes at 0. Each next
		/// part c is pulled left into b as far as their polygons allow, and further checked against
		/// a. The result is rounded out to 0.001 steps, plus one kerf. Otherwise the stored
		/// Locations are only converted to canvas positions.
		/// </summary>
		public void LayoutRemake() {
			Point ba = GetLocation();
			if (m_IsDisplayLongRodTypeParts == true) {
				float locationX = 0;
				CutPartsControl b = null;
				CutPartsControl c = null;
				CutPartsControl a = null;
				foreach (CutPartsControl parts in m_PartsList) {
					if (c == null) {
						c = parts;
					} else {
						a = b;
						b = c;
						c = parts;
					}
					if (b == null) {
						parts.Location = new Vector2(0, 0);
						parts.SetValue(Canvas.LeftProperty, ba.X + parts.Position.X + gridBaseWidth.Width);
						parts.SetValue(Canvas.TopProperty, ba.Y + parts.Position.Y);
					} else {
						// Steps the offset of c relative to b down from b's full length in 0.001
						// steps. ret ends as the last offset with no overlap. For example, if
						// overlap first appears at 0.399, ret is 0.4.
						locationX = b.Location.X;
						float lect = b.Size.X;

						float ret = lect;
						while (lect > 0) {
							lect -= 0.001f;
							if (CheckOverlap(b, c, lect) == true) {
								break;
							}
							ret = lect;
						}

						// No step was possible because even the first smaller offset overlapped,
						// so c simply butts against b's end plus the kerf.
						if (ret == b.Size.X) {
							c.Location = new Vector2(locationX + ret + m_CutOffset, 0);
							c.SetValue(Canvas.LeftProperty, ba.X + c.Position.X + gridBaseWidth.Width);
							c.SetValue(Canvas.TopProperty, ba.Y + c.Position.Y);
						} else if (a == null) {
							if (ret > 0) {
								locationX += ret + m_CutOffset;
							}
							c.Location = new Vector2(locationX, 0);
							c.SetValue(Canvas.LeftProperty, ba.X + c.Position.X + gridBaseWidth.Width);
							c.SetValue(Canvas.TopProperty, ba.Y + c.Position.Y);
						} else {
							// lect is c's offset relative to a. While c still overlaps a and lies
							// within a's length, the offset is pushed right in 0.001 steps, and
							// ret2 gains the same amount over ret.
							lect = (ret + (b.Location.X - a.Location.X));
							float ret2 = ret;
							while (lect < a.Object.Size.Z) {
								lect += 0.001f;
								if (CheckOverlap(a, c, lect) == false) {
									break;
								}
								ret2 += 0.001f;
							}
							if (ret2 > 0) {
								locationX += ret2 + m_CutOffset;
							}
							c.Location = new Vector2(locationX, 0);
							c.SetValue(Canvas.LeftProperty, ba.X + c.Position.X + gridBaseWidth.Width);
							c.SetValue(Canvas.TopProperty, ba.Y + c.Position.Y);
						}
					}
				}
				Remain();
			} else {
				foreach (CutPartsControl parts in m_PartsList) {
					parts.SetValue(Canvas.LeftProperty, ba.X + parts.Position.X + gridBaseWidth.Width);
					parts.SetValue(Canvas.TopProperty, ba.Y + parts.Position.Y);
				}
			}
		}

		/// <summary>
		/// Leftover = stock length minus the furthest part end, with the trailing kerf removed. For
		/// example, Z 1.82 with parts ending at 0.9 and 1.8 and kerf 0.003 gives width 1.8 and
		/// leftover 0.02. The label shows the stock length and, when the leftover is non-zero, the
		/// leftover in brackets. The control is also widened to fit.
		/// </summary>
		public void Remain() {

			float locationX = 0;
			float width = 0;
			foreach (CutPartsControl parts in m_PartsList) {
				locationX = parts.Location.X;
				locationX += parts.Size.X;
				locationX += m_CutOffset;
				if (width < locationX) {
					width = locationX;
				}
			}
			if (width != 0) {
				width -= m_CutOffset;
			}

			float Remain = m_MaxSize.Z - width;

			string tbRemainSizeText = "";
			if (Remain != 0) {
				tbRemainSizeText = _2xMath.ShowDisplayWithoutZero(m_MaxSize.Z) + "mm\r (" +
						_2xMath.ShowDisplayWithoutZero(Remain) + "mm)";
			} else {
				tbRemainSizeText = _2xMath.ShowDisplayWithoutZero(m_MaxSize.Z) + "mm";
			}
			tbRemainSize.Text = tbRemainSizeText;

			Typeface tf = _2xUtility.GetTypeface(tbRemainSize);
			Size size = _2xUtility.MeasureString(tbRemainSize.Text, tbRemainSize.FontSize, tf);
			Canvas.SetTop(tbRemainSize, ((this.Height - size.Height) / 2));

			double width2 = m_MaxSize.Z * m_Zoom;
			// Overflow case at zoom 400: a leftover of -0.1 widens the margin to 5+40, so 45
			// pixels, and the control width becomes Z times 400 plus 40 plus 200.
			if (Remain >= 0) {
				//余りがあるとき
				if (m_Printed == false) {
					tbRemainSize.Foreground = (SolidColorBrush)FindResource("MaterialDesignBody");
				} else {
					tbRemainSize.Foreground = Brushes.Black;
				}
				gridMargin.Width = 5;
				this.Width = width2 + 200;
			} else {
				//足りないとき
				tbRemainSize.Foreground = Brushes.Red;
				gridMargin.Width = 5 + (Remain * m_Zoom * -1);
				this.Width = width2 + (Math.Abs(Remain) * m_Zoom) + 200;
			}

			//画面幅以下にならないようにする
			StackPanel panel = this.Parent as StackPanel;
			// The control is never narrower than the panel holding it.
			if (panel != null) {
				if (this.Width < panel.ActualWidth) {
					this.Width = panel.ActualWidth;
				}
			}
		}

		public void LayerColorMode(bool mode) {
			foreach (CutPartsControl parts in m_PartsList) {
				parts.ColorMode = mode;
			}
		}

		/// <summary>
		/// Sizes the stock rectangle in pixels: length Z by width X, or diameter by diameter for
		/// round boards. The control is made 200 pixels wider than the rectangle and tall enough
		/// for the margin, the rectangle and BaseMargin. It then picks the normal or the small
		/// width label and shows either the leftover label or a centred length label.
		/// </summary>
		private void makeShape() {
			Typeface tf = null;
			double width;
			double height;
			if (m_ModelType != ModelType.eModelTypeRoundBoard) {
				width = m_MaxSize.Z * m_Zoom;
				height = m_MaxSize.X * m_Zoom;
			} else {
				width = m_MaxSize.X * m_Zoom;
				height = m_MaxSize.X * m_Zoom;
			}


			//横幅寸法計算
			string textWidthText = _2xMath.ShowDisplayWithoutZero(m_MaxSize.X);

			//テキスト幅の取得デフォルトMS＆ゴシック
			tf = _2xUtility.GetTypeface(textWidth);
			Size size = _2xUtility.MeasureString(textWidthText, textWidth.FontSize, tf);
			rectBase.Width = width;
			rectBase.Height = height;
			this.Width = width + 200;
			this.Height = rectMargin.Height + height + BaseMargin;

			gridBaseWidth.Height = this.Height;
			gridBaseWidthDim.Width = height;
			//一定寸法以下なら小さい表示に切り替える
			if (height > (size.Width + 8) || size.Width > 20) {
				textWidth.Text = textWidthText;
				textWidth.Visibility = Visibility.Visible;
				textSmallWidth.Visibility = Visibility.Collapsed;
			} else {
				textSmallWidth.Text = textWidthText;
				textSmallWidth.Visibility = Visibility.Visible;
				textWidth.Visibility = Visibility.Collapsed;
			}

			if (m_IsDisplayLongRodTypeParts == true) {
				tbRemainSize.Visibility = Visibility.Visible;
				gridDispLength.Visibility = Visibility.Collapsed;
				Remain();
			} else {
				tbRemainSize.Visibility = Visibility.Collapsed;
				gridDispLength.Visibility = Visibility.Visible;
				if (m_ModelType == ModelType.eModelTypeRoundBoard) {
					textLength.Text = _2xMath.ShowDisplayWithoutZero(m_MaxSize.X);
				} else {
					textLength.Text = _2xMath.ShowDisplayWithoutZero(m_MaxSize.Z);
				}
				tf = _2xUtility.GetTypeface(textLength);
				size = _2xUtility.MeasureString(textLength.Text, textLength.FontSize, tf);
				Canvas.SetLeft(textLength, (width - size.Width) / 2);
			}

		}

		/// <summary>
		/// Returns true only when parts is not yet a child and may join this base. For a part
		/// already on the base it moves the part and returns false. In long-rod mode it reorders
		/// the part to the slot under the mouse; otherwise it drops the part at the pointer or
		/// snaps it to the nearest neighbour corner.
		/// </summary>
		public bool SnapSearch(CutPartsControl parts, Point mouse, Point location) {
			ModelType modelType = CutListManager.GetObjectModelType(parts.Object);
			if (modelType != m_ModelType) {
				return false;
			}

			bool IsChild = false;
			foreach (CutPartsControl child in m_PartsList) {
				if (child.Equals(parts)) {
					IsChild = true;
				}
			}

			if (IsChild) {
				if (m_IsDisplayLongRodTypeParts == true) {
					double locationX = 0;
					int index = 0;
					// Pixel spans are accumulated per child, dragged part included, so index is
					// the list position to insert at; each span is the width minus the shape
					// padding plus a kerf.
					foreach (CutPartsControl child in m_PartsList) {
						if (!child.Equals(parts)) {
							if (mouse.X > locationX && mouse.X < locationX + child.Width) {
								m_PartsList.Remove(parts);
								m_PartsList.Insert(index, parts);
								this.LayoutRemake();
								return false;
							}
						}
						index++;
						locationX += child.Width - (child.ShapeOffset.X * 2);
						locationX += (m_CutOffset * m_Zoom);
					}
					return false;
				} else {
					Point ba = this.GetLocation();
					float X = (float)(location.X - ba.X - this.gridBaseWidth.Width);
					float Y = (float)(location.Y - ba.Y);
					Vector2 pos = new Vector2(X / m_Zoom, Y / m_Zoom);

					Vector2 size = parts.Size;

					Vector2 target = new Vector2();
					float lect = 0;
					float min = 10000000;
					Vector2 sub = new Vector2();
					// Corners of the dragged part: its top-left, then its right, bottom and
					// bottom-right edges each pushed out by one kerf. Each is compared with the
					// same four corners of every other part.
					Vector2[] source = new Vector2[] { new Vector2(pos.X , pos.Y),
														new Vector2(pos.X + size.X + m_CutOffset , pos.Y),
														new Vector2(pos.X , pos.Y + size.Y + m_CutOffset),
														new Vector2(pos.X + size.X + m_CutOffset , pos.Y + size.Y + m_CutOffset)
														};
					foreach (CutPartsControl child in m_PartsList) {
						if (!child.Equals(parts)) {
							pos = child.Location;
							size = child.Size;

							Vector2 subtract = new Vector2();

							Vector2[] vs = new Vector2[] { new Vector2(pos.X , pos.Y),
											new Vector2(pos.X + size.X + m_CutOffset , pos.Y),
											new Vector2(pos.X , pos.Y + size.Y + m_CutOffset),
											new Vector2(pos.X + size.X + m_CutOffset, pos.Y + size.Y +m_CutOffset)
											};
							for (int i = 0; i < 4; i++) {
								for (int j = 0; j < 4; j++) {
									subtract = source[i] - vs[j];
									lect = subtract.Length;
									if (lect < min) {
										min = lect;
										target = vs[j];
										sub = source[i] - source[0];
									}
								}
							}
						}
					}
					// Within 0.05 the part is placed so that its nearest corner lands on the
					// target corner; sub is that corner's offset from the top-left. Otherwise it
					// goes to the pointer, clamped to non-negative coordinates.
					if (min < 0.05f) {
						Vector2 ret = target - sub;
						parts.Location = ret;
					} else {
						if (Y < 0) {
							Y = 0;
						}
						if (X < 0) {
							X = 0;
						}
						parts.Location = new Vector2(X / m_Zoom, Y / m_Zoom);
					}
					parts.SetValue(Canvas.LeftProperty, ba.X + this.gridBaseWidth.Width + parts.Position.X);
					parts.SetValue(Canvas.TopProperty, ba.Y + parts.Position.Y);
					return false;
				}
			}

			// An empty base name accepts any comment text; cylinders are matched on Size X only.
			if (parts.Object.CommentText != m_PartsName && m_PartsName != "") {
				return false;
			}

			if (modelType != ModelType.eModelTypeCylinder) {
				if (!_2xUtility.floatEqual(parts.Object.StandardSize.X, m_MaxSize.X)) {
					return false;
				}
				if (!_2xUtility.floatEqual(parts.Object.StandardSize.Y, m_MaxSize.Y)) {
					return false;
				}
			} else {
				if (!_2xUtility.floatEqual(parts.Object.Size.X, m_MaxSize.X)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Tests the parts in their own polygon coordinates, ignoring Location, with parts2 shifted
		/// right by offset. Returns true when any polygon pair overlaps.
		/// </summary>
		public bool CheckOverlap(CutPartsControl parts1, CutPartsControl parts2, float offset) {
			List<Vector2> v1 = new List<Vector2>();
			List<Vector2> v2 = new List<Vector2>();

			for (int i = 0; i < parts1.GetPolyCount(); i++) {
				PartsPolygon vs1 = parts1.GetPolygon(i);
				v1.Clear();
				for (int j = 0; j < vs1.Vertexes.Count; j++) {
					float x = vs1.Vertexes[j].X;
					float y = vs1.Vertexes[j].Y;
					v1.Add(new Vector2(x, y));
				}

				for (int k = 0; k < parts2.GetPolyCount(); k++) {
					PartsPolygon vs2 = parts2.GetPolygon(k);
					v2.Clear();
					for (int j = 0; j < vs2.Vertexes.Count; j++) {
						float x = (vs2.Vertexes[j].X + offset);
						float y = (vs2.Vertexes[j].Y);
						v2.Add(new Vector2(x, y));
					}

					if (PolygonOverlap(v1, v2) == true) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The point is converted from pixels by dividing by zoom, and the polygons are moved to
		/// the part's Location. Round boards count as hit anywhere.
		/// </summary>
		public bool CheckHit(CutPartsControl parts, Point point) {
			List<Vector2> ps = new List<Vector2>();
			Vector2 p = new Vector2((float)point.X / m_Zoom, (float)point.Y / m_Zoom);
			Vector2 center = parts.Location;
			if (CutListManager.GetObjectModelType(parts.Object) != ModelType.eModelTypeRoundBoard) {
				for (int i = 0; i < parts.GetPolyCount(); i++) {
					PartsPolygon vs = parts.GetPolygon(i);
					ps.Clear();
					for (int j = 0; j < vs.Vertexes.Count; j++) {
						float x = center.X + vs.Vertexes[j].X;
						float y = center.Y + vs.Vertexes[j].Y;
						ps.Add(new Vector2(x, y));
					}

					if (CheckPolygonHitTest(ps, p) == true) {
						return true;
					}
				}
			} else {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tests vertices only: true when some vertex of one polygon lies inside or on an edge of
		/// the other.
		/// </summary>
		public bool PolygonOverlap(List<Vector2> v1, List<Vector2> v2) {
			for (int i = 0; i < v2.Count; i++) {
				if (CheckPolygonHitTest(v1, v2[i]) == true) {
					return true;
				}
			}

			for (int i = 0; i < v1.Count; i++) {
				if (CheckPolygonHitTest(v2, v1[i]) == true) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Even-odd ray test along +X from p. A point exactly on an edge counts as inside, found by
		/// a zero cross product plus a bounding-box check. An odd number of crossings means inside.
		/// Edges with two equal end points are skipped.
		/// </summary>
		private bool CheckPolygonHitTest(List<Vector2> v1, Vector2 p) {

			int i, j, ret;
			Vector2[] line1 = new Vector2[2];
			Vector2[] line2 = new Vector2[2];

			ret = 0;
			line2[0].X = p.X;
			line2[0].Y = p.Y;
			line2[1].X = 999999;
			line2[1].Y = p.Y;
			for (i = 0; i < v1.Count; i++) {
				if (i == (v1.Count - 1)) {
					line1[0] = v1[i];
					line1[1] = v1[0];
				} else {
					line1[0] = v1[i];
					line1[1] = v1[i + 1];
				}
				if (line1[0].X != line1[1].X || line1[0].Y != line1[1].Y) {


					if ((line1[0].X - line1[1].X) * (p.Y - line1[0].Y) == (line1[0].Y - line1[1].Y) * (p.X - line1[0].X)) {
						bool onEdge = true;

						if (line1[0].X < line1[1].X) {
							if (line1[0].X > p.X || line1[1].X < p.X) {
								onEdge = false;
							}
						} else {
							if (line1[1].X > p.X || line1[0].X < p.X) {
								onEdge = false;
							}
						}
						if (line1[0].Y < line1[1].Y) {
							if (line1[0].Y > p.Y || line1[1].Y < p.Y) {
								onEdge = false;
							}
						} else {
							if (line1[1].Y > p.Y || line1[0].Y < p.Y) {
								onEdge = false;
							}
						}
						if (onEdge) {
							return true;
						}
					}
					// The crossing is counted with a half-open rule on the edge heights, so a
					// vertex on the ray is counted once; it only ever yields 0 or 1, so the
					// PointShareTwo/PointShareThree branch below is never reached from here.
					int crossPt = ((line1[0].Y > p.Y) != (line1[1].Y > p.Y) &&
						p.X < line1[0].X + (p.Y - line1[0].Y) * (line1[1].X - line1[0].X) / (line1[1].Y - line1[0].Y)) ? 1 : 0;
					if (crossPt == 0) {
						continue;
					} else if (crossPt == 1) {
						ret++;
						continue;
					} else if (crossPt == PointShareTwo || crossPt == PointShareThree) {
						Vector2 pt1 = v1[i];
						if (i == 0 && pt1.Y == line2[0].Y) { //重複点が始点の場合
							int n;
							for (n = v1.Count() - 1; n >= 0; n--) {
								if (_2xUtility.floatEqual(v1[n].Y, line2[0].Y) == false) {
									pt1 = v1[n];
									break;
								}
							}
						}
						for (j = i + 1; j < v1.Count - 1; j++) {
							float v = (v1[j + 1].Y - p.Y) * (pt1.Y - p.Y);
							if (v > 0) {
								i = j;
								break;
							} else if (v < 0) {
								i = j;
								ret++;
								break;
							}
						}
					}

				}
			}
			if (ret % 2 != 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the part's name label with the same rules as IsObject, but always redraws.
		/// Returns false when no part matches.
		/// </summary>
		public bool SerchParts_UpdatePartsText(_2xObject model, PartsNameDisplayType displayType) {
			foreach (CutPartsControl parts in m_PartsList) {
				if (parts.CutID == model.UniqueID && parts.Object.CommentText == model.CommentText && parts.Object.PaintID == model.PaintID) {
					string partsText = "";
					if(model.PartsName != null) {
						if (displayType != PartsNameDisplayType.eNameDisplayType_DoNotDisplay) {
							partsText = model.GetPartsNameText(displayType);
						}
					}
					parts.PartsText = partsText;
					parts.Update();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the first part's object; the result is null when the base is empty or that object
		/// is not a _2xDiyMaterial. The Boolean variant below works the same way.
		/// </summary>
		public _2xDiyMaterial GetDiyBaseControlModel() {
			_2xDiyMaterial model = null;
			if (PartsList != null && PartsList.Count() > 0) {
				model = PartsList[0].Object as _2xDiyMaterial;
			}
			return model;
		}

		public _2xBoolean GetDiyBasedBooleanModel() {
			_2xBoolean model = null;
			if (PartsList != null && PartsList.Count() > 0) {
				model = PartsList[0].Object as _2xBoolean;
			}
			return model;
		}

		/// <summary>
		/// Sets the layout mode only; nothing is redrawn until makeShape or LayoutRemake runs.
		/// </summary>
		public void SetMaterialDisplayTypeLongOrBoard(_2xObject partsObject) {
			m_IsDisplayLongRodTypeParts = CutListManager.IsPartsDisplayTypeLongRodType(partsObject);
		}
		#endregion

		#region プロパティの定義
		/// <summary>
		/// Taken from the first part; 'other' when the base is empty.
		/// </summary>
		public CutListShapeType BaseCutListShapeType {
			get {
				_2xObject obj = null;
				if (PartsList.Count > 0 ) {
					obj = PartsList[0].Object;
				}
				if (obj != null ) {
					return obj.GetCutListShapeType();
				}
				return CutListShapeType.other;
			}
		}
		#endregion
	}
}
