/*
 * Draws one part's outline on a cut-list material. Setting Object, flipping or rotating rebuilds
 * the outline polygons and size from the model through PartsPolygon.FromObject; zoom, colour and
 * selection changes only redraw. Drawing scales the polygons from metres to pixels by Zoom and
 * pads them by ShapeOffset. Margin then places the control so the outline starts at Position,
 * which is Location times Zoom, on the material rectangle.
 */
using OpenTK;
using OpenTK.Graphics;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace caDiy3D
{
    /// <summary>
    /// 木取り表の材の上に置かれる 1 つのパーツ（モデルの外形）。
    /// Location・Size は材の上の位置と大きさ（m）で、Zoom（画面 px / m）で描く。
    /// </summary>
    public partial class CutPartsControl : UserControl
    {
        // CutBaseControl の材の矩形の上にある寸法表示の高さ（rectMargin）
        const double BaseTopMargin = 20;

        private _2xObject m_Object;
        /// <summary>
        /// Outline polygons in metres, already rotated and mirrored as the flags say.
        /// </summary>
        private List<PartsPolygon> m_Polygons = new List<PartsPolygon>();
        private Vector2 m_Size;
        private bool m_Rotated;
        private CutListPartsArrangeLR m_ArrangeLR = CutListPartsArrangeLR.partsArrangeLeft;
        private CutListPartsArrangeTB m_ArrangeTB = CutListPartsArrangeTB.partsArrangeTop;
        /// <summary>
        /// Pixels per metre; at the default 400, a 0.6 m part is 240 px long before padding.
        /// </summary>
        private float m_Zoom = 400f;
        private bool m_Select;
        private bool m_ColorMode;
        private bool m_Printed;
        private Color4 m_LayerColor;

        #region プロパティ

        /// <summary>
        /// 設定すると外形を作り直す
        /// </summary>
        public _2xObject Object
        {
            get { return m_Object; }
            set
            {
                m_Object = value;
                makeShape();
            }
        }

        public int CutID { get; set; }

        /// <summary>
        /// Position on the material in metres; it is set from outside and never changed by this
        /// control.
        /// </summary>
        public Vector2 Location { get; set; }

        /// <summary>
        /// 材の上での大きさ（X が長さ方向、Y が幅方向、m）
        /// </summary>
        public Vector2 Size
        {
            get { return m_Size; }
        }

        /// <summary>
        /// 外形を作ったときのモデルのサイズ
        /// </summary>
        public Vector3 HoldSize { get; set; }

        /// <summary>
        /// 外形の周りの余白（px）。コントロールの幅は外形の幅 + 2 × ShapeOffset.X
        /// </summary>
        public Vector3 ShapeOffset { get; set; } = new Vector3(2, 2, 0);

        /// <summary>
        /// 材の矩形の上での位置（px）。Location × Zoom
        /// </summary>
        public Point Position
        {
            // Example: Location (0.25, 0.05) at zoom 400 gives (100, 20).
            get { return new Point(Location.X * m_Zoom, Location.Y * m_Zoom); }
        }

        public string PartsText
        {
            get { return textPartsText.Text; }
            set { textPartsText.Text = value ?? ""; }
        }

        public CutListPartsArrangeLR ArrangeLR
        {
            get { return m_ArrangeLR; }
            set
            {
                m_ArrangeLR = value;
                makeShape();
            }
        }

        public CutListPartsArrangeTB ArrangeTB
        {
            get { return m_ArrangeTB; }
            set
            {
                m_ArrangeTB = value;
                makeShape();
            }
        }

        /// <summary>
        /// 90°回転しているか（PartsRotation で切り替える）
        /// </summary>
        public bool Rotated
        {
            get { return m_Rotated; }
        }

        public float Zoom
        {
            get { return m_Zoom; }
            set
            {
                m_Zoom = value;
                draw();
            }
        }

        public Color4 LayerColor
        {
            get { return m_LayerColor; }
            set
            {
                m_LayerColor = value;
                draw();
            }
        }

        /// <summary>
        /// true ならレイヤー（フォルダ）の色で塗る
        /// </summary>
        public bool ColorMode
        {
            get { return m_ColorMode; }
            set
            {
                m_ColorMode = value;
                draw();
            }
        }

        public bool Select
        {
            get { return m_Select; }
            set
            {
                m_Select = value;
                draw();
            }
        }

        // 照合で見つかったか（見つからないパーツは削除される）
        public bool Alive { get; set; } = true;

        public bool Editing { get; set; }

        #endregion

        public CutPartsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 印刷用などの複製。モデルは共有する。
        /// </summary>
        public CutPartsControl(CutPartsControl copy)
        {
            InitializeComponent();
            CutID = copy.CutID;
            Location = copy.Location;
            ShapeOffset = copy.ShapeOffset;
            PartsText = copy.PartsText;
            Alive = copy.Alive;
            // Fields are set directly, so no rebuild runs until Object is assigned last, when
            // makeShape uses all the copied flags; m_Printed and Editing are not copied.
            m_Rotated = copy.m_Rotated;
            m_ArrangeLR = copy.m_ArrangeLR;
            m_ArrangeTB = copy.m_ArrangeTB;
            m_Zoom = copy.m_Zoom;
            m_ColorMode = copy.m_ColorMode;
            m_LayerColor = copy.m_LayerColor;
            m_Select = copy.m_Select;
            Object = copy.Object;
        }

        public int GetPolyCount()
        {
            return m_Polygons.Count;
        }

        public PartsPolygon GetPolygon(int index)
        {
            return m_Polygons[index];
        }

        /// <summary>
        /// モデルの今の形が、このパーツの外形と同じか
        /// </summary>
        public bool CompareShape(_2xObject model)
        {
            Vector2 size;
            // The model is outlined with this part's current rotation and flips, and its size
            // output is discarded; only the polygons are compared.
            return PartsPolygon.SameShape(m_Polygons, PartsPolygon.FromObject(model, isRound(model), m_Rotated,
                m_ArrangeLR == CutListPartsArrangeLR.partsArrangeRight, m_ArrangeTB == CutListPartsArrangeTB.partsArrangeBottom, out size));
        }

        public bool IsLongRodTypeParts()
        {
            return CutListManager.IsPartsDisplayTypeLongRodType(m_Object);
        }

        public void PartsReverseLR()
        {
            // Going through the property rebuilds the outline with the new flip.
            ArrangeLR = (m_ArrangeLR == CutListPartsArrangeLR.partsArrangeLeft) ? CutListPartsArrangeLR.partsArrangeRight : CutListPartsArrangeLR.partsArrangeLeft;
        }

        public void PartsReverseTB()
        {
            ArrangeTB = (m_ArrangeTB == CutListPartsArrangeTB.partsArrangeTop) ? CutListPartsArrangeTB.partsArrangeBottom : CutListPartsArrangeTB.partsArrangeTop;
        }

        // 90°回転（縦横の入れ替え）
        public void PartsRotation()
        {
            m_Rotated = !m_Rotated;
            // The outline and Size are rebuilt from the model with the toggled flag.
            makeShape();
        }

        /// <summary>
        /// 印刷用の色（白地に濃い灰色）
        /// </summary>
        public void PrintedColor()
        {
            m_Printed = true;
            // Foreground is used as the stroke only while m_Printed is set and the part is not
            // selected.
            Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x44, 0x44, 0x44));
            draw();
        }

        /// <summary>
        /// モデルの変更（形・色・名前）を表示に反映する
        /// </summary>
        public void Update()
        {
            makeShape();
        }

        private static bool isRound(_2xObject model)
        {
            // The only thing passed on to PartsPolygon.FromObject about the model type is whether
            // it is a round board.
            return CutListManager.GetObjectModelType(model) == ModelType.eModelTypeRoundBoard;
        }

        private void makeShape()
        {
            if (m_Object == null)
            {
                // Without a model nothing is rebuilt, and the previous outline, size and texts
                // stay.
                return;
            }
            m_Polygons = PartsPolygon.FromObject(m_Object, isRound(m_Object), m_Rotated,
                m_ArrangeLR == CutListPartsArrangeLR.partsArrangeRight, m_ArrangeTB == CutListPartsArrangeTB.partsArrangeBottom, out m_Size);
            // HoldSize records the model size at every rebuild, and the two length texts show the
            // new outline size.
            HoldSize = m_Object.Size;
            textLength1.Text = _2xMath.ShowDisplayWithoutZero(m_Size.X);
            textLength2.Text = _2xMath.ShowDisplayWithoutZero(m_Size.Y);
            draw();
        }

        private static byte toByte(float value)
        {
            // Clamps a 0–1 colour channel and scales it to 0–255: 0.5 becomes 128 (127.5 rounds to
            // even), 1.2 becomes 255 and -0.1 becomes 0.
            return (byte)Math.Round(Math.Max(0.0f, Math.Min(1.0f, value)) * 255);
        }

        private void draw()
        {
            canvasShape.Children.Clear();
            // 余白と寸法表示の高さの分は Margin でずらす（Position は材の上の位置そのもの）
            Margin = new Thickness(-ShapeOffset.X, BaseTopMargin - ShapeOffset.Y, 0, 0);
            // Example: a 0.6 × 0.09 m outline at zoom 400 gives a 244 × 40 px control.
            Width = m_Size.X * m_Zoom + ShapeOffset.X * 2;
            Height = m_Size.Y * m_Zoom + ShapeOffset.Y * 2;
            if (m_Object == null)
            {
                return;
            }

            // The fill uses the layer colour in ColorMode. Otherwise it uses the paint colour when
            // PaintID is 0 or more, and the model's diffuse colour if not; alpha is always opaque.
            Color4 c = m_ColorMode ? m_LayerColor : (m_Object.PaintID >= 0 ? m_Object.PaintDiffuse : m_Object.Diffuse);
            Brush fill = new SolidColorBrush(Color.FromArgb(255, toByte(c.R), toByte(c.G), toByte(c.B)));
            // Selected parts get a thicker red stroke, which takes priority over the printed
            // colour.
            Brush stroke = m_Select ? Brushes.Red : (m_Printed ? Foreground : Brushes.Gray);
            foreach (PartsPolygon polygon in m_Polygons)
            {
                Polygon shape = new Polygon { Fill = fill, Stroke = stroke, StrokeThickness = m_Select ? 2 : 0.5 };
                foreach (Vector2 v in polygon.Vertexes)
                {
                    // Each vertex is scaled from metres to pixels and shifted by the padding.
                    shape.Points.Add(new Point(v.X * m_Zoom + ShapeOffset.X, v.Y * m_Zoom + ShapeOffset.Y));
                }
                canvasShape.Children.Add(shape);
            }
        }
    }
}
