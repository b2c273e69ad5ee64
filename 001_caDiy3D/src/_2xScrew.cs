/*
 * Models a screw as a rectangular box that carries dimension labels and layout-specific snap
 * points, all rendered through legacy OpenGL display lists. A resize enters through SetLengthExec,
 * which changes the real size and location, or through SetVirtualLengthExec, which changes only
 * the m_SnapSize preview copy. Either way the box corners are rebuilt through SetSquareVertex, the
 * oriented bounding box is reset, and ResetText frees the label lists. CreateTextDisplayList later
 * rebuilds them lazily when slot 0 of m_ListText is zero, and then SetScrewVertex appends the snap
 * points. The six-slot arrays m_ListText, m_SizeText and m_TextSize are indexed in parallel, and
 * FinalizeGL releases every list while a GL context is current.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Xml.Serialization;


namespace caDiy3D {
    public partial class _2xScrew : _2xObject
    {
        /* その他 */
        public int LinePattern1 { get { return m_LinePattern1; } set { m_LinePattern1 = value; } }
        public int LinePattern2 { get { return m_LinePattern2; } set { m_LinePattern2 = value; } }
        public float LineWidth { get { return m_LineWidth; } set { m_LineWidth = value; } }
        public Color4 LineColor { get { return m_LineColor; } set { m_LineColor = value; } }
        public Color4 ScrewColor { get { return m_ScrewColor; } set { m_ScrewColor = value; } }
        /// <summary>
        /// Changing the layout frees the built label lists so the next CreateTextDisplayList call
        /// regenerates both the labels and the snap points for the new layout.
        /// </summary>
        public ScrewLayout ScrewLayout { get { return m_ScrewLayout; }
                                         set {
                                             m_ScrewLayout = value;
                                             ResetText();
                                         }
                                       }
        /// <summary>
        /// The plot and move limits are derived from the length: the default 0.025 gives m_Ymin
        /// -0.0375, m_Ymax 0.0375, m_YminMove -0.0125 and m_YmaxMove 0.0375, so the move range is
        /// asymmetric about zero.
        /// </summary>
        public float ScrewLength {
            get { return m_ScrewLength; }
            set {  m_ScrewLength = value;
                        m_Ymin = -(m_ScrewLength * 1.5f);
                        m_Ymax = m_ScrewLength * 1.5f;
                        m_YminMove = -m_ScrewLength * 0.5f;
                        m_YmaxMove = m_ScrewLength * 1.5f;
                }
        }
        public float ScrewPosition { get { return m_ScrewPosition; } set { m_ScrewPosition = value; } }
        public bool DispDimension { get { return m_DispDimension; } set { m_DispDimension = value; } }
        public ScrewType ScrewType { get { return m_ScrewType; } set { m_ScrewType = value; } }

        /// <summary>
        /// XmlSerializer skips these two, so a deserialized screw keeps the font family and style
        /// that the parameterless constructor assigns.
        /// </summary>
        [XmlIgnore]
        public string FontFamily { get { return m_FontFamily; } set { m_FontFamily = value; } }
        [XmlIgnore]
        public FontStyle FontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public float ScrewDiameter { get { return m_ScrewDiameter; } set { m_ScrewDiameter = value; } }

        /// <summary>
        /// The hole radius is derived from the head diameter, not from ScrewDiameter, so it follows
        /// whichever table row GetScrewDrawInformationIndex selects.
        /// </summary>
        public float ScrewHoleRadius
        {
            get
            {
                return ScrewHeadDiameter / 2;
            }
        }

        public float ScrewHeadDiameter
        {
            get
            {
                // The row index comes from GetScrewDrawInformationIndex, and column 0 of that
                // ScrewInformation row is divided by 1000 before the result is converted to float.
                Int32 size = GetScrewDrawInformationIndex();
                return (float)(ScrewInformation[size, 0] / 1000);
            }
        }

        private string m_FontFamily;
        private int m_FontSize;
        private FontStyle m_FontStyle;
        /// <summary>
        /// m_ListText holds the base display-list ID per label slot, with 0 meaning not built.
        /// m_SizeText holds the label string whose length is later used as the list count to
        /// delete. m_TextSize receives the measured extent from TextOutline.
        /// </summary>
        private uint[] m_ListText;
        private PointF[] m_TextSize;
        private string[] m_SizeText;

        /* 左端、右端のz値 */
        private float m_Ymin, m_Ymax;
        /* 移動時左右制限値 */
        private float m_YminMove, m_YmaxMove;

        /* Ｙ位置（ビス３原則のため +0.00025f する） */
        private float m_Yposition;

        /* 表示線情報 */
        private int m_LinePattern1;
        private int m_LinePattern2;
        private float m_LineWidth;
        private Color4 m_LineColor;
        private Color4 m_ScrewColor;
        private ScrewLayout m_ScrewLayout;
        /* 四角の外形寸法とネジ本体に相違が起こるのでプロット範囲のためのサイズ設定 */
        private float m_ScrewLength;
        /* 開始位置を格納しておくバッファー。プロット範囲の変動を防ぐためのバッファー */
        private float m_ScrewPosition;
        private bool m_DispDimension;
        private ScrewType m_ScrewType;
        private float m_ScrewDiameter = SCREW_DIAMETER_DEFAULT_VALUE;
        /// <summary>
        /// The default screw diameter is shared by both constructors and by the field initializer
        /// above.
        /// </summary>
        public const float SCREW_DIAMETER_DEFAULT_VALUE = 0.0033f;

        /// <summary>
        /// The parameterless constructor is the one XmlSerializer needs, and it sets every screw
        /// default.
        /// </summary>
        public _2xScrew() {
            m_ModelType = ModelType.eModelTypeScrew;
            m_Primitive = new _2xPrimitive();
            m_TextMng = new _2xText();
            m_FontFamily = "Meiryo UI";
            m_FontSize = 12;
            m_FontStyle = FontStyle.Regular;
            m_ListText = new uint[6];
            m_SizeText = new string[6];
            m_TextSize = new PointF[6];
            m_LinePattern1 = 1;
            m_LinePattern2 = 0;
            m_LineWidth = 1.0f;
            m_LineColor = new Color4(0.2f, 0.2f, 0.2f, 1.0f);
            m_ScrewColor = getScrewDefaultColor();
            m_ScrewLayout = ScrewLayout.eScrewLayout1;
            m_ScrewType = ScrewType.Screw;
            m_ScrewLength = 0.025f;
            m_ScrewDiameter = SCREW_DIAMETER_DEFAULT_VALUE;
            m_ScrewPosition = 0f;
            m_DispDimension = true;
            // These bounds repeat the ScrewLength setter's formulas because the field is assigned
            // directly here, so the setter does not run.
            m_Ymin = -(m_ScrewLength * 1.5f); 
            m_Ymax = (m_ScrewLength * 1.5f);
            m_YminMove = -(m_ScrewLength * 0.5f); 
            m_YmaxMove = (m_ScrewLength * 1.5f);
            m_Yposition = 0f;
            m_AutoCalculation = false;
            // This is the two-argument overload, not the three-argument one declared below, so
            // only corner vertices are set and no face or edge display lists are drawn yet.
            SetSquareVertex(m_Size, ref m_Vertex);
            m_AutoCalculation = false;
            m_AABB_Max = new Vector3();
            m_AABB_Min = new Vector3();
            m_SurfaceArea = 0.0f;
        }

        /// <summary>
        /// Face and edge lists are deleted only when their ID is positive, and each ID is set to -1
        /// afterward so a second call skips them.
        /// </summary>
        public override void FinalizeGL () {
            if (m_ModelFaceListID > 0) {
                GL.DeleteLists(m_ModelFaceListID, 1);
                m_ModelFaceListID = -1;
            }
            if (m_ModelEdgeListID1 > 0) {
                GL.DeleteLists(m_ModelEdgeListID1, 1);
                m_ModelEdgeListID1 = -1;
            }
            if (m_ModelEdgeListID2 > 0) {
                GL.DeleteLists(m_ModelEdgeListID2, 1);
                m_ModelEdgeListID2 = -1;
            }
            // Each built label slot owns a range of lists as long as its label string, so
            // DeleteLists is given that string length as the count.
            for (int i = 0; i < 6; i++) {
                if (m_ListText[i] != 0)
                    GL.DeleteLists(m_ListText[i], m_SizeText[i].Length);
            }
        }

        /// <summary>
        /// The base constructor copies the shared object state first. If the source is also a
        /// screw, its screw-specific settings are copied; otherwise the same defaults as the
        /// parameterless constructor are used, apart from m_LinePattern1, which is 0 here.
        /// </summary>
        public _2xScrew(_2xObject model) : base(model) {
            _2xScrew model2 = model as _2xScrew;
            m_ModelType = ModelType.eModelTypeScrew;
            if (model2 != null) {
                m_Primitive = model2.m_Primitive;
                m_TextMng = model2.m_TextMng;
                m_FontFamily = model2.m_FontFamily;
                m_FontSize = model2.m_FontSize;
                m_FontStyle = model2.m_FontStyle;
                // Fresh label arrays are allocated, so the new instance holds no display-list IDs
                // from the source. Its labels are built on first use by CreateTextDisplayList.
                m_ListText = new uint[6];
                m_SizeText = new string[6];
                m_TextSize = new PointF[6];
                m_LinePattern1 = model2.m_LinePattern1;
                m_LinePattern2 = model2.m_LinePattern2;
                m_ScrewLayout = model2.m_ScrewLayout;
                m_ScrewType = model2.ScrewType;
                m_LineWidth = model2.m_LineWidth;
                m_LineColor = model2.m_LineColor;
                m_ScrewDiameter = model2.ScrewDiameter;
                m_ScrewColor = model2.m_ScrewColor;
                m_ScrewLength = model2.m_ScrewLength;
                m_ScrewPosition = model2.m_ScrewPosition;
                m_DispDimension = model2.m_DispDimension;
                // ResetText finds every slot of the new arrays at zero, so this call deletes
                // nothing and leaves the labels pending a rebuild.
                ResetText();
                m_AutoCalculation = false;
                m_AABB_Max = new Vector3();
                m_AABB_Min = new Vector3();
                m_SurfaceArea = 0.0f;
                m_AutoCalculation = false;
            } else {
                m_Primitive = new _2xPrimitive();
                m_TextMng = new _2xText();
                m_FontFamily = "Meiryo UI";
                m_FontSize = 12;
                m_FontStyle = FontStyle.Regular;
                m_ListText = new uint[6];
                m_SizeText = new string[6];
                m_TextSize = new PointF[6];
                m_LinePattern1 = 0;
                m_LinePattern2 = 0;
                m_LineWidth = 1.0f;
                m_ScrewLayout = ScrewLayout.eScrewLayout1;
                m_ScrewType = ScrewType.Screw;
                m_LineColor = new Color4(0.2f, 0.2f, 0.2f, 1.0f);
                m_ScrewColor = getScrewDefaultColor();
                m_ScrewLength = 0.025f;
                m_ScrewDiameter = SCREW_DIAMETER_DEFAULT_VALUE;
                m_ScrewPosition = 0f;
                m_DispDimension = true;
                ResetText();
                m_AutoCalculation = false;
                m_AABB_Max = new Vector3();
                m_AABB_Min = new Vector3();
                m_SurfaceArea = 0.0f;
                m_AutoCalculation = false;
            }

            /* 表示ブロックの準備 */
            m_Ymin = -(m_ScrewLength * 1.5f);
            // The limits are recomputed from whichever length was just chosen, for example ±0.0375
            // for the default 0.025.
            m_Ymax = (m_ScrewLength * 1.5f);
            m_YminMove = -(m_ScrewLength * 0.5f);
            m_YmaxMove = (m_ScrewLength * 1.5f);
            // The Y position is the stored start position plus 0.00025, so a ScrewPosition of 0
            // gives 0.00025.
            m_Yposition = (m_ScrewPosition + 0.00025f);
        }

        /// <summary>
        /// This deletes each built label range and zeroes its slot. The zero in slot 0 is what
        /// makes CreateTextDisplayList rebuild, and zeroing also makes repeated calls harmless.
        /// m_SizeText must still hold the string the list was built from, because its length sets
        /// the delete count.
        /// </summary>
        public override void ResetText() {

            for (int i = 0; i < 6; i++) {
                if (m_ListText[i] != 0) {
                    GL.DeleteLists(m_ListText[i], m_SizeText[i].Length);
                    m_ListText[i] = 0;
                }
            }
        }

        //20180119 スナッピングミスを防止するため拡大
        private void SetScrewVertex() {


            // The first eight box corners are kept and a larger array is built with extra snap
            // points on the y = 0 plane, placed at fractions of m_Size. The layouts produce 13,
            // 16, 20, 19, 21, 20 and 25 vertices in case order. An unmatched layout leaves
            // m_Vertex unchanged.
            switch (m_ScrewLayout) {

                case ScrewLayout.eScrewLayout1: {
                    Vector3[] Vertex = new Vector3[13];
                    // Only the first eight entries are copied, so repeated calls replace earlier
                    // snap points instead of piling them up. m_Vertex must already hold at least
                    // eight corners.
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // For a box of 0.3 by 0.1 this adds the edge midpoints (±0.15, 0, 0) and (0,
                    // 0, ±0.05), and the centre follows at index 12.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, 0);         //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / -2.0f, 0, 0);        //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(0, 0, m_Size.Z / 2.0f);        //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(0, 0, m_Size.Z / -2.0f);       //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(0, 0, 0);                      //20180119 スナッピングミスを防止するために拡大
                    break;
                }
                case ScrewLayout.eScrewLayout2: {
                    Vector3[] Vertex = new Vector3[16];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // Besides the side midpoints, points sit on the quarter lines x = ±X/4 at the
                    // top edge, the bottom edge and z = 0. For X = 0.4 that is x = ±0.1.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, 0);         //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / -2.0f, 0, 0);        //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / 4.0f, 0, m_Size.Z / 2.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / 4.0f, 0, m_Size.Z / -2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / 4.0f, 0, 0);                  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / -4.0f, 0, m_Size.Z / 2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / -4.0f, 0, m_Size.Z / -2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / -4.0f, 0, 0);                 //20180119 スナッピングミスを防止するために拡大
                    break;
                }
                case ScrewLayout.eScrewLayout2B: {
                    Vector3[] Vertex = new Vector3[20];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // The side edges get points at z = ±Z/3, the front and back edges get points
                    // at x = ±X/3, and four interior points form the ±X/3, ±Z/3 grid. There is no
                    // centre point.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / 3.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / -3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 2.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[16] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[17] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[18] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[19] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    break;
                }
                case ScrewLayout.eScrewLayout3A: {
                    Vector3[] Vertex = new Vector3[19];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // Side midpoints plus the thirds lines x = ±X/3, each at both edges and at z =
                    // 0, plus the centre line points at index 16 to 18.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, 0);               //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / -2.0f, 0, 0);              //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -2.0f); //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / 3.0f, 0, 0);                 //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -2.0f); //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / -3.0f, 0, 0);                //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[16] = new Vector3(0, 0, m_Size.Z / 2.0f);              //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[17] = new Vector3(0, 0, m_Size.Z / -2.0f);             //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[18] = new Vector3(0, 0, 0);                            //20180119 スナッピングミスを防止するために拡大
                    break;
                }
                case ScrewLayout.eScrewLayout3B: {
                    Vector3[] Vertex = new Vector3[21];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // The side points sit at z = ±Z/6. The thirds lines carry points at the edges
                    // and at Z/6, with the -Z/6 interior point of the right line at index 20
                    // instead.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z /  6.0f);      //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / -6.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / 6.0f);      //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / -6.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 2.0f);      //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -2.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 6.0f);      //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 2.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[16] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -2.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[17] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 6.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[18] = new Vector3(0, 0, m_Size.Z / 2.0f);                 //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[19] = new Vector3(0, 0, m_Size.Z / -2.0f);                //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[20] = new Vector3(0, 0, m_Size.Z / -6.0f);                 //20180119 スナッピングミスを防止するために拡大
                  break;
                }
                case ScrewLayout.eScrewLayout4: {
                    Vector3[] Vertex = new Vector3[20];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // This builds the same twenty points, in the same order, as eScrewLayout2B.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / 3.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / -3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 2.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[16] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[17] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[18] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[19] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    break;
                }
                case ScrewLayout.eScrewLayout5: {
                    Vector3[] Vertex = new Vector3[25];
                    Array.Copy(m_Vertex, Vertex, 8);
                    m_Vertex = Vertex;
                    // This is the 2B point set extended with the side midpoints at indices 10 and
                    // 13 and with the centre line points at index 22 to 24.
                    m_Vertex[8] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / 3.0f);     //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[9] = new Vector3(m_Size.X / 2.0f, 0, m_Size.Z / -3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[10] = new Vector3(m_Size.X / 2.0f, 0, 0);                  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[11] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[12] = new Vector3(m_Size.X / -2.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[13] = new Vector3(m_Size.X / -2.0f, 0, 0);                 //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[14] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 2.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[15] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[16] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / 3.0f);    //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[17] = new Vector3(m_Size.X / 3.0f, 0, m_Size.Z / -3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[18] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 2.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[19] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -2.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[20] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / 3.0f);   //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[21] = new Vector3(m_Size.X / -3.0f, 0, m_Size.Z / -3.0f);  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[22] = new Vector3(0, 0, m_Size.Z / 2.0f);                  //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[23] = new Vector3(0, 0, m_Size.Z / -2.0f);                 //20180119 スナッピングミスを防止するために拡大
                    m_Vertex[24] = new Vector3(0, 0, 0);                                //20180119 スナッピングミスを防止するために拡大
                    break;
                }
            }
        }

        //20180119 スナッピングポイントをスクリュー表示範囲まで拡大
        private void CreateTextDisplayList() {
            // Everything here runs only while slot 0 is unbuilt, and ResetText is what clears it.
            if (m_ListText[0] == 0) {
                float offsetX = 0f;
                // While a virtual resize is pending, m_SnapSize is non-zero and the labels show
                // the previewed size. A zero-length snap size means no preview, so the real size
                // is used.
                Vector3 size = (m_SnapSize.Length == 0f) ? m_Size : m_SnapSize;
                switch (m_ScrewLayout) {
                    case ScrewLayout.eScrewLayout1: {
                        // The labels give half the width and half the depth. A 0.3 by 0.1 box
                        // yields 0.15 and 0.05, formatted by ShowDisplayWithoutZero.
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(size.X / 2.0f);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.Z / 2.0f);
                        // Empty strings mark unused slots so the build loop skips them and leaves
                        // their IDs at zero.
                        m_SizeText[2] = m_SizeText[3] = m_SizeText[4] = m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout2: {
                        // The labels give the quarter and three-quarter width. For X = 0.4 they
                        // are 0.1 and 0.3.
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(size.X / 4.0f);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X / 4.0f * 3);
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(size.Z / 2.0f);
                        m_SizeText[3] = m_SizeText[4] = m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout2B: {
                        // Each axis gets the offset returned by GetLayout2BOffsetValue and its
                        // remainder, size minus offset, so the two values sum to the full width or
                        // depth.
                        offsetX = GetLayout2BOffsetValue(size.X, 6);
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X - offsetX);
                        offsetX = GetLayout2BOffsetValue(size.Z, 6);
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[3] = _2xMath.ShowDisplayWithoutZero(size.Z - offsetX);
                        m_SizeText[4] = m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout3A: {
                        // The labels give the sixth, half and five-sixths of the width. For X =
                        // 0.6 they are 0.1, 0.3 and 0.5.
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(size.X / 6.0f);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X / 2.0f);
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(size.X / 6.0f * 5);
                        m_SizeText[3] = _2xMath.ShowDisplayWithoutZero(size.Z / 2.0f);
                        m_SizeText[4] = m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout3B: {
                        offsetX = size.X / 6.0f;
                        // For X = 0.048 the sixth is 0.008, which is raised to 0.01, so the third
                        // label becomes 0.038.
                        offsetX = (offsetX < 0.01f) ? 0.01f : offsetX;  //20180131 10mm以下の場合は10mmに変更
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X / 2.0f);
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(size.X - offsetX);
                        // The depth is split into thirds. For Z = 0.3 the labels are 0.1 and 0.2.
                        m_SizeText[3] = _2xMath.ShowDisplayWithoutZero(size.Z / 3.0f);
                        m_SizeText[4] = _2xMath.ShowDisplayWithoutZero(size.Z / 3.0f * 2);
                        m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout4: {
                        // Each axis gets a clamped sixth and the remainder. For X = 0.6 the labels
                        // are 0.1 and 0.5.
                        offsetX = size.X / 6.0f;
                        offsetX = (offsetX < 0.01f) ? 0.01f : offsetX;  //20180131 10mm以下の場合は10mmに変更
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X - offsetX);
                        offsetX = size.Z / 6.0f;
                        offsetX = (offsetX < 0.01f) ? 0.01f : offsetX;  //20180131 10mm以下の場合は10mmに変更
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[3] = _2xMath.ShowDisplayWithoutZero(size.Z - offsetX);
                        m_SizeText[4] = m_SizeText[5] = "";
                        break;
                    }
                    case ScrewLayout.eScrewLayout5: {
                        // Each axis gets three labels: the clamped sixth, the half and the
                        // remainder. This fills all six slots, which no other layout does.
                        offsetX = size.X / 6.0f;
                        offsetX = (offsetX < 0.01f) ? 0.01f : offsetX;  //20180131 10mm以下の場合は10mmに変更
                        m_SizeText[0] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[1] = _2xMath.ShowDisplayWithoutZero(size.X / 2.0f);
                        m_SizeText[2] = _2xMath.ShowDisplayWithoutZero(size.X - offsetX);
                        offsetX = size.Z / 6.0f;
                        offsetX = (offsetX < 0.01f) ? 0.01f : offsetX;  //20180131 10mm以下の場合は10mmに変更
                        m_SizeText[3] = _2xMath.ShowDisplayWithoutZero(offsetX);
                        m_SizeText[4] = _2xMath.ShowDisplayWithoutZero(size.Z / 2.0f);
                        m_SizeText[5] = _2xMath.ShowDisplayWithoutZero(size.Z - offsetX);
                        break;
                    }
                }
                // The font is created for each rebuild and disposed by the using block. offsetX is
                // reused as a ref argument, so TextOutline may overwrite it and it no longer holds
                // the layout offset after this point.
                using (Font textFont = new Font(m_FontFamily, (float)m_FontSize, m_FontStyle)) {
                    for (int i = 0; i < 6; i++) {
                        if (m_SizeText[i].Length > 0) {
                            // TextOutline writes the measured text size into the matching
                            // m_TextSize slot and the new list base ID into m_ListText, pairing
                            // the three arrays by index.
                            m_TextMng.TextOutline(m_SizeText[i], textFont, ref m_TextSize[i], ref offsetX, out m_ListText[i]);
                        }
                    }
                }
                // The snap points are rebuilt after the labels and are taken from m_Size even
                // while a preview size is active, so every label rebuild also refreshes them.
                SetScrewVertex();
            }
        }

        /// <summary>
        /// 寸法変更時
        /// </summary>
        /// <param name="length"></param>
        public override void SetLengthExec(float length, int mode) {
            // Modes 0 and 1 resize the width (X) and modes 2 and 3 resize the depth (Z). Other
            // modes leave the size unchanged and the offset at zero. A negative length becomes
            // 0.001, but zero passes through unchanged.
            float backup = 0.0f;
            Vector3 OffsetPosition = new Vector3();
            if (length < 0f) { length = 0.0010f; }
            switch (mode) {
                case  0: case  1: backup = m_Size.X; m_Size.X = length; break;
                case  2: case  3: backup = m_Size.Z; m_Size.Z = length; break;
            }
            // 基準ポイントことなるためオフセット取得
            switch (mode) {
                // The location moves by half the size change so the opposite edge stays put. For
                // mode 0 with a backup of 0.3 and a length of 0.4 the offset is +0.05 on local X,
                // while mode 1 gives -0.05.
                case  0: { OffsetPosition = new Vector3(((length - backup) / 2), 0, 0); break; } // left
                case  1: { OffsetPosition = new Vector3(((backup - length) / 2), 0, 0); break; } // Right
                case  2: { OffsetPosition = new Vector3(0, 0, ((length - backup) / 2)); break; } // Up
                case  3: { OffsetPosition = new Vector3(0, 0, ((backup - length) / 2)); break; } // Down
            }
            Matrix4 matrix = new Matrix4();
            // The local offset is rotated by the screw's orientation before it is added, so a
            // rotated screw slides along its own axes.
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);

            // 移動先の点を計算
            Vector3 destPos = Vector3.TransformPosition(OffsetPosition, matrix);
            m_Location += destPos;

            ResetText();
            // Display lists are redrawn only when no preview size is active. Otherwise only the
            // corners are recomputed, and the preview's own lists stay in use.
            if (m_SnapSize.Length == 0f){
                SetSquareVertex(m_Size, ref m_Vertex, true);
            } else {
                SetSquareVertex(m_Size, ref m_Vertex, false);
            }
            // The bounding box is padded by 0.1 on every axis beyond the real size.
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
        }

        /// <summary>
        /// This previews a resize without committing it. m_Size is copied into m_SnapSize and only
        /// the copy changes, and the location shift is stored in m_SnapVector instead of being
        /// applied to m_Location. Modes and clamping match SetLengthExec.
        /// </summary>
        public override void SetVirtualLengthExec(float length, int mode) {
            float backup = 0.0f;
            Vector3 OffsetPosition = new Vector3();
            m_SnapSize = m_Size;
            if (length < 0f) { length = 0.0010f; }
            switch (mode) {
                case 0: case 1: backup = m_Size.X; m_SnapSize.X = length; break;
                case 2: case 3: backup = m_Size.Z; m_SnapSize.Z = length; break;
            }
            // 基準ポイントことなるためオフセット取得
            switch (mode) {
                case 0: { OffsetPosition = new Vector3(((length - backup) / 2), 0, 0); break; } // left
                case 1: { OffsetPosition = new Vector3(((backup - length) / 2), 0, 0); break; } // Right
                case 2: { OffsetPosition = new Vector3(0, 0, ((length - backup) / 2)); break; } // Up
                case 3: { OffsetPosition = new Vector3(0, 0, ((backup - length) / 2)); break; } // Down
            }
            Matrix4 matrix = new Matrix4();
            matrix = Matrix4.CreateFromQuaternion(m_Quaternion);

            // 移動先の点を計算
            Vector3 destPos = Vector3.TransformPosition(OffsetPosition, matrix);
            m_SnapVector = destPos;

            // The corners and display lists are rebuilt from the preview size, so the drawn box
            // reflects the virtual length while m_Size keeps the old one.
            SetSquareVertex(m_SnapSize, ref m_Vertex, true);
            m_Obb.Set(Location, m_Quaternion, m_SnapSize + new Vector3(0.1f, 0.1f, 0.1f), false);
            // Freeing the labels here makes the next CreateTextDisplayList call read the non-zero
            // m_SnapSize, so the dimension text shows the previewed values.
            ResetText();
        }

        /// <summary>
        /// 四角い形の頂点座標をセット
        /// </summary>
        private void SetSquareVertex(Vector3 Size, ref Vector3[] Vertexes, bool remakeDisplayList) {
            // The corners are computed first by the two-argument overload. Then, when asked, the
            // face list and both edge passes (true and false) are redrawn from those same
            // vertices.
            SetSquareVertex(Size, ref Vertexes);
            if (remakeDisplayList == true) {
                DrawFace(ModelDrawMode.eDrawFaceOnly, ref Vertexes, m_FaceInfo);
                DrawEdge(true, ref Vertexes, m_FaceInfo);
                DrawEdge(false, ref Vertexes, m_FaceInfo);
            }
        }

        /// <summary>
        /// The corners are restored from the committed m_Size without redrawing display lists, and
        /// the bounding box is reset with the same 0.1 padding.
        /// </summary>
        public override void ResetShapeExec() {
            SetSquareVertex(m_Size, ref m_Vertex);
            m_Obb.Set(m_Location, m_Quaternion, m_Size + new Vector3(0.1f, 0.1f, 0.1f), false);
        }
    }
}
