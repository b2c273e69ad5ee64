/*
 * Draws screen-space snap markers and up to three dimension previews for measuring the distance
 * between two points. Mode chooses start or end search, and DrawMode chooses how the end phase is
 * shown: SpecificDirection marks both ends, XYZDirection marks only the start and previews three
 * dimensions, and NoMeasurementPoints shows no end-phase markers and no preview. The constructor
 * and Initial both reset state through InitProperty, and Initial also creates the three preview
 * dimensions if they are missing. DrawPreview turns a TextSize into a draw rate, skips dimensions
 * whose Size.Z is zero and, for XYZDirection, uses IsDisplayable to test each one against the
 * camera.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xMeasureDistance : _2xSnap
    {
        /// <summary>
        /// The start postion of the dimension line.
        /// </summary>
        private Vector3 m_VertexStart;

        /// <summary>
        /// The end position of the dimension line.
        /// </summary>
        private Vector3 m_VertexEnd;

        /// <summary>
        /// The search mode of measure distance.
        /// </summary>
        private MeasureDistSearchMode m_SnapMode;
        
        /// <summary>
        /// Visible the snap of measure distance.
        /// </summary>
        private bool m_Visible;

        /// <summary>
        /// Visible the preview of measure distance.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The dimension1.
        /// </summary>
        private _2xDimension m_PreviewDimension1;

        /// <summary>
        /// The dimension2.
        /// </summary>
        private _2xDimension m_PreviewDimension2;

        /// <summary>
        /// The dimension3.
        /// </summary>
        private _2xDimension m_PreviewDimension3;

        /// <summary>
        /// The distance meadure mode.
        /// </summary>
        private DistanceDrawMode m_DrawMode;

        /// <summary>
        /// The start postion of the measure distance.
        /// </summary>
        public Vector3 Start { get { return m_VertexStart; } set { m_VertexStart = value; } }

        /// <summary>
        /// The end position of the measure distance.
        /// </summary>
        public Vector3 End { get { return m_VertexEnd; } set { m_VertexEnd = value; } }

        /// <summary>
        /// The search mode of measure distance.
        /// </summary>
        public MeasureDistSearchMode Mode { get { return m_SnapMode; } set { m_SnapMode = value; } }

        /// <summary>
        /// Visible the snap of measure distance.
        /// </summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>
        /// Visible the preview of measure distance.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The dimension1.
        /// </summary>
        public _2xDimension PreviewDimension1 { get { return m_PreviewDimension1; } set { m_PreviewDimension1 = value; } }

        /// <summary>
        /// The dimension2.
        /// </summary>
        public _2xDimension PreviewDimension2 { get { return m_PreviewDimension2; } set { m_PreviewDimension2 = value; } }

        /// <summary>
        /// The dimension3.
        /// </summary>
        public _2xDimension PreviewDimension3 { get { return m_PreviewDimension3; } set { m_PreviewDimension3 = value; } }

        /// <summary>
        /// The distance meadure mode.
        /// </summary>
        public DistanceDrawMode DrawMode { get { return m_DrawMode; } set { m_DrawMode = value; } }

        public _2xMeasureDistance()
        {
            // Uses the same reset as Initial, so a new object starts in start-point search with
            // NoMeasurementPoints and nothing visible. The preview dimensions stay null until
            // Initial runs.
            InitProperty();

            m_PreviewDimension1 = null;
            m_PreviewDimension2 = null;
            m_PreviewDimension3 = null;
        }

        public void Initial()
        {
            InitProperty();

            // Existing preview dimensions are kept and only missing ones are created, so objects
            // assigned through the properties survive Initial.
            if (m_PreviewDimension1 == null)
            {
                m_PreviewDimension1 = CreateDimensionModel();
            }
            if (m_PreviewDimension2 == null)
            {
                m_PreviewDimension2 = CreateDimensionModel();
            }
            if (m_PreviewDimension3 == null)
            {
                m_PreviewDimension3 = CreateDimensionModel();
            }
        }

        /// <summary>
        /// Resets the points to the origin and the modes and visibility flags to their starting
        /// values, leaving the preview dimensions untouched.
        /// </summary>
        private void InitProperty()
        {
            m_VertexStart = new Vector3();
            m_VertexEnd = new Vector3();
            m_SnapMode = MeasureDistSearchMode.MeasureStartPoint;
            m_DrawMode = DistanceDrawMode.NoMeasurementPoints;
            m_Visible = false;
            m_PreviewVisible = false;
        }

        /// <summary>
        /// Every preview dimension is built the same way, with its value placed at the Top position
        /// and drawn as a billboard.
        /// </summary>
        private _2xDimension CreateDimensionModel()
        {
            return new _2xDimension()
            {
                PosDimensionValue = PositionDimensionValue.Top,
                DimensionDrawBillboard = true
            };
        }

        public override void Draw(int width, int height)
        {
            // Initialize runs on any draw made while the base flag m_initial is false.
            if (m_initial == false)
            {
                Initialize();
            }

            Vector2 StartPos = new Vector2();
            Vector2 EndPos = new Vector2();

            StartPos = Get2DCoordinate(m_VertexStart);
            EndPos = Get2DCoordinate(m_VertexEnd);

            // GL.Ortho with bottom = height and top = 0 gives a pixel-space projection with y = 0
            // at the top edge. DrawSnapPoint relies on this when it flips y.
            GL.PushMatrix();
            GL.Viewport(0, 0, width, height);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0, width, height, 0, 0, 1000);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            GL.LoadIdentity();

            Lighting(1);

            float[] color = { 1f, 1f, 1f, 0.95f };
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, color);

            GL.Enable(EnableCap.Texture2D);

            // The marker texture is bound and configured once here, and every DrawSnapPoint call
            // below draws with it.
            GL.BindTexture(TextureTarget.Texture2D, m_idTex);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            // In the start phase the marker depends only on Visible; the draw mode plays no part
            // yet.
            if (m_SnapMode == MeasureDistSearchMode.MeasureStartPoint && m_Visible)
            {
                DrawSnapPoint(StartPos, width, height);
            }

            if (m_SnapMode == MeasureDistSearchMode.MeasureEndPoint)
            {
                // In the end phase the draw mode picks the markers. NoMeasurementPoints, and any
                // other value, falls to the default case and draws none.
                switch (m_DrawMode)
                {
                    case DistanceDrawMode.SpecificDirection:
                        // The end marker follows Visible, and the start marker is then drawn green
                        // whatever Visible is. The colour is set after the end marker, so the end
                        // marker stays white.
                        if (m_Visible)
                        {
                            DrawSnapPoint(EndPos, width, height);
                        }
                        float[] colorDim1 = { 0f, 1f, 0f, 0.95f };
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, colorDim1);
                        DrawSnapPoint(StartPos, width, height);
                        break;

                    case DistanceDrawMode.XYZDirection:
                        // XYZDirection marks only the start, in the white material, whatever
                        // Visible is.
                        DrawSnapPoint(StartPos, width, height);
                        break;

                    default:
                        break;
                }
            }

            GL.Disable(EnableCap.Texture2D);

            Lighting(0);
            GL.PopMatrix();
        }

        /// <summary>
        /// Draws one m_TexW by m_TexH textured quad centred on a window position, flipping y
        /// against height. For example, height 480, posSnap (50, 40) and a 20 by 20 texture give a
        /// quad from (40, 430) to (60, 450). The caller must already have bound the texture and set
        /// up the ortho projection.
        /// </summary>
        private void DrawSnapPoint(Vector2 posSnap, int width, int height)
        {
            Vector2 RectPos = new Vector2();
            GL.Begin(PrimitiveType.Quads);

            RectPos.X = posSnap.X - m_TexW / 2;
            RectPos.Y = height - posSnap.Y - m_TexH / 2;

            GL.TexCoord2(Vector2.Zero);
            GL.Vertex2(RectPos.X, RectPos.Y);
            GL.TexCoord2(Vector2.UnitY);
            GL.Vertex2(RectPos.X, RectPos.Y + m_TexH);
            GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
            GL.Vertex2(RectPos.X + m_TexW, RectPos.Y + m_TexH);
            GL.TexCoord2(Vector2.UnitX);
            GL.Vertex2(RectPos.X + m_TexW, RectPos.Y);

            GL.End();
        }
        
        public void DrawPreview(_2xCamera camera, TextSize textSize)
        {
            if (m_initial == false)
            {
                Initialize();
            }
            // Both checks return before any preview dimension is touched, so the dimensions can
            // still be null while the preview is hidden or NoMeasurementPoints is set.
            if (m_PreviewVisible == false)
            {
                return;
            }
            if (m_DrawMode == DistanceDrawMode.NoMeasurementPoints)
            {
                return;
            }

            // GetTextRate turns the TextSize into one rate, and that rate is applied to each
            // dimension before it draws.
            float drawRate = _2xUtility.GetTextRate(textSize);

            switch (m_DrawMode)
            {
                case DistanceDrawMode.SpecificDirection:
                    m_PreviewDimension1.DimensionDrawRate = drawRate;

                    // A dimension whose Size.Z is zero is skipped; Math.Abs lets a negative Size.Z
                    // draw too.
                    if (Math.Abs(m_PreviewDimension1.Size.Z) > 0f)
                    {
                        m_PreviewDimension1.PreviewDraw(camera, true, m_DrawMode);
                    }
                    break;

                case DistanceDrawMode.XYZDirection:
                    m_PreviewDimension1.DimensionDrawRate = drawRate;

                    // Each axis dimension passes the Size.Z check and IsDisplayable on its own, so
                    // any of the three can be skipped while the others still draw.
                    if (Math.Abs(m_PreviewDimension1.Size.Z) > 0f && IsDisplayable(m_PreviewDimension1, camera))
                    {
                        m_PreviewDimension1.PreviewDraw(camera, true, DistanceDrawMode.XYZDirection);
                    }
                    m_PreviewDimension2.DimensionDrawRate = drawRate;

                    if (Math.Abs(m_PreviewDimension2.Size.Z) > 0f && IsDisplayable(m_PreviewDimension2, camera))
                    {
                        m_PreviewDimension2.PreviewDraw(camera, true, DistanceDrawMode.XYZDirection);
                    }
                    m_PreviewDimension3.DimensionDrawRate = drawRate;

                    if (Math.Abs(m_PreviewDimension3.Size.Z) > 0f && IsDisplayable(m_PreviewDimension3, camera))
                    {
                        m_PreviewDimension3.PreviewDraw(camera, true, DistanceDrawMode.XYZDirection);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Rotates the unit Y vector by the dimension's quaternion to get its arrow direction and
        /// asks Object2DFaceView whether that direction suits the camera. In the front and back
        /// views the first preview dimension is shown regardless of that test; every other case
        /// returns the test result.
        /// </summary>
        private bool IsDisplayable(_2xDimension objectDim, _2xCamera camera)
        {
            Matrix4 matrix = Matrix4.CreateFromQuaternion(objectDim.Quaternion);
            Vector3 arrowDirection = Vector3.TransformPosition(Vector3.UnitY, matrix);

            bool visible = objectDim.Object2DFaceView(arrowDirection, camera);
            bool previewDim1 = objectDim.Equals(m_PreviewDimension1);

            switch (camera.viewMode)
            {
                case ViewMode.eViewBack:
                case ViewMode.eViewFront:
                    if (previewDim1)
                    {
                        return true;
                    }
                    return visible;

                default:
                    return visible;
            }
        }
    }
}
