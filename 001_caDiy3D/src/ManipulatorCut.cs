/*
 * Draws and picks an on-screen cutting gizmo around a model's bounding box, which is given by
 * ModelSize, m_Location and the rotation m_QuatModel. Draw renders four protractor handles on the
 * box face that the current cutting mode selects, and stores their world positions for the
 * DrawLocation and OrgLocation getters. It then calls DrawCutCone, which outlines up to four box
 * faces and places a cone just outside each one. Picking uses the OpenGL name stack: handles push
 * names 1 to 4, with sub-names 1 and 2 for their two parts, and cones push 5 to 8. m_HotIndex uses
 * the same numbering to choose what is highlighted, and JudgeHit merges several picked names into
 * one.
 */
using System;
using System.Windows;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using caDiy3D.Properties;

namespace caDiy3D
{
    /// <summary>
    /// Relies on location, size, rotation, material and primitive fields from ManipulatorBase; the
    /// constructor sets them to the defaults this gizmo draws with.
    /// </summary>
    class ManipulatorCut : ManipulatorBase
    {

        public enum CutBaseAxis
        {
            eCutAxisY = 0,
            eCutAxisXZ
        }
        public enum CutDirection
        {
            eCutAxisPlus,
            eCutAxisMinus,
        }
        /// <summary>
        /// World position of the point mirrored through the face centre from each handle, filled by
        /// Draw at the same time as m_DrawLocation; there is one entry per handle.
        /// </summary>
        private Vector3[] m_OrgLocation;
        /// <summary>
        /// Chooses the row of the anchor tables in Draw by its integer value, so that value must
        /// stay within 0 to 3.
        /// </summary>
        private CuttingMode m_CuttingMode;
        /// <summary>
        /// Cut angle in degrees for each of the four handles; it turns that handle's arrows and
        /// sets the angle line on the hot handle.
        /// </summary>
        private float[] m_CutAngles;
        private int m_SubIndex;
        /// <summary>
        /// Indexed 0 to 3 by DrawCutCone to hide a face's cone and outline.
        /// </summary>
        private bool[] m_VisibledCuttingModes;
        /// <summary>
        /// Indexed 0 to 3 by Draw: entries 0 and 1 gate handles in front and right modes, and
        /// entries 2 and 3 gate them in back and left modes.
        /// </summary>
        private bool[] m_VisibledCutTypes;
        public ManipulatorCut()
        {

            m_Location = new Vector3(0.0f, 0.0f, 0.0f);
            // Handle scale; DrawCutCone uses half of it for cones and 0.1 times its Z as the gap
            // between face and cone, which is 0.04 with this default.
            m_Size = new Vector3(0.4f, 0.4f, 0.4f);
            ModelSize = new Vector3(0.0f, 0.0f, 0.0f);
            m_Ambient = 0.4f;
            m_Specular = 0.10f;
            // Four entries each, one per handle; both arrays hold zero vectors until Draw fills
            // them.
            m_DrawLocation = new Vector3[4];
            m_OrgLocation = new Vector3[4];
            // Identity rotation, so the gizmo starts aligned with the world axes.
            m_QuatModel = new Quaternion(0f, 0f, 0f, 1.0f);//xyzw
            m_Primitive = new _2xPrimitive();
            // A value below 1 means no handle is hot, which lets Draw show the arrows of every
            // handle.
            m_HotIndex = -1;
            m_CuttingMode = CuttingMode.eCutFront;
            // Negative, so the first JudgeHit call takes whatever index it is given.
            m_PriHitIndex = -1;
            // One angle per handle, each starting at 0 degrees.
            m_CutAngles = new float[4];
            m_IsVisibled_AABB = true;
            this.m_TextureID = new int[1];
            // Sized from the enum's name count so each mode has its own flag; every flag starts
            // true.
            m_VisibledCuttingModes = new bool[Enum.GetNames(typeof(CuttingMode)).Length];
            for (int i = 0; i < m_VisibledCuttingModes.Length; i++)
            {
                m_VisibledCuttingModes[i] = true;
            }
            m_VisibledCutTypes = new bool[Enum.GetNames(typeof(CutType)).Length];
            for (int i = 0; i < m_VisibledCutTypes.Length; i++)
            {
                m_VisibledCutTypes[i] = true;
            }
        }

        /// <summary>
        /// Merges picked names into one hit. The first call keeps any index, and later calls
        /// replace it only with an index of 4 or less, so a protractor handle (1 to 4) wins over a
        /// cone (5 to 8). For example, hits 6, then 2, then 7 return 6, 2 and 2. The method treats
        /// the stored hit as empty only while m_PriHitIndex is negative.
        /// </summary>
        public int JudgeHit(int Index)
        {
            if (m_PriHitIndex < 0)
            {
                m_PriHitIndex = Index;
            }
            else
            {
                if (Index > 4)
                {
                }
                else
                {
                    m_PriHitIndex = Index;
                }
            }

            return m_PriHitIndex;
        }
        /// <summary>
        /// Returns the world position Draw last stored for handle m_Index - 1 when m_Index is 1 to
        /// 4, and the model location otherwise.
        /// </summary>
        public Vector3 DrawLocation
        {
            get
            {
                if (m_Index < 1)
                {
                    return m_Location;
                }
                else if ((m_Index >= 1) && (m_Index < 5))
                {
                    return m_DrawLocation[m_Index - 1];
                }
                else
                {
                    return m_Location;
                }
            }
        }
        /// <summary>
        /// Uses the same lookup as DrawLocation but returns the point mirrored through the face
        /// centre from that handle; for a handle on the +X edge, this is the -X edge midpoint.
        /// </summary>
        public Vector3 OrgLocation
        {
            get
            {
                if (m_Index < 1)
                {
                    return m_Location;
                }
                else if ((m_Index >= 1) && (m_Index < 5))
                {
                    return m_OrgLocation[m_Index - 1];
                }
                else
                {
                    return m_Location;
                }
            }
        }
        /// <summary>
        /// Write-only; Draw reads the mode on each call, so a change shows on the next Draw.
        /// </summary>
        public CuttingMode CuttingMode
        {
            set { m_CuttingMode = value; }
        }
        /// <summary>
        /// The array reference is stored as given, and Draw reads entries 0 to 3, so any
        /// replacement needs at least four elements.
        /// </summary>
        public float[] CutAngles
        {
            get { return m_CutAngles; }
            set { m_CutAngles = value; }
        }
        public int SubIndex
        {
            get { return m_SubIndex; }
            set { m_SubIndex = value; }
        }
        /// <summary>
        /// Replaces the flag array by reference; DrawCutCone reads entries 0 to 3.
        /// </summary>
        public bool[] VisibledCuttingModes
        {
            set { m_VisibledCuttingModes = value; }
        }
        /// <summary>
        /// Replaces the flag array by reference; Draw reads entries 0 to 3.
        /// </summary>
        public bool[] VisibledCutTypes
        {
            set { m_VisibledCutTypes = value; }
        }
        /// <summary>
        /// Draws the handles for the current cutting mode and then the face cones. Handle names are
        /// pushed on every call and not only in a select pass, so one code path serves both
        /// rendering and picking.
        /// </summary>
        public void Draw(ModelDrawOperation Operation, _2xCamera camera)
        {
            Color4 colorAxisRed = new Color4(0.2f, 0.2f, 1.0f, 0.7f);
            Color4 colorAxisGreen = new Color4(0.2f, 1.0f, 0.2f, 0.7f);
            Color4 colorAxisBlue = new Color4(1.0f, 0.2f, 0.2f, 0.7f);
            Color4 colorAxisYellow = new Color4(1.0f, 1.0f, 0.2f, 0.7f);
            Color4 colorSelected = new Color4(0.8f, 0.8f, 1.0f, 0.4f);
            Color4 colorNormal = new Color4(0.8f, 0.8f, 0.8f, 0.4f);

            Vector3[] axis = new Vector3[2];
            Color4 colorAmbient = new Color4(m_Ambient, m_Ambient, m_Ambient, 1.0f);
            Color4 colorSpecular = new Color4(m_Specular, m_Specular, m_Specular, 1.0f);
            Matrix4 matModel = new Matrix4();
            Vector3 apexOfCuttingPlane = new Vector3();//平面的顶点
            Vector3 pointOfProtractor = new Vector3();

            float AngleLabelSize = 1.0f;
            float halfModelSizeX = m_ModelSize.X / 2.0f;
            float halfModelSizeY = m_ModelSize.Y / 2.0f;
            float halfModelSizeZ = m_ModelSize.Z / 2.0f;

            // Handles 0 and 1 sit at the side edge midpoints (Y = 0) of the active face, and
            // handles 2 and 3 sit at its top and bottom edge midpoints.
            for (int index = 0; index < 4; index++)
            {
                // Handles 0 and 1 are gated by cut type 0 in front and right modes and by cut type
                // 2 in back and left modes; handles 2 and 3 use types 1 and 3 in the same way. A
                // skipped handle also keeps the positions stored for it by an earlier call.
                if ((index == 0) || (index == 1))
                {
                    if ((m_VisibledCutTypes[0] == false) && ((m_CuttingMode == CuttingMode.eCutFront) || (m_CuttingMode == CuttingMode.eCutRight)))
                    {
                        continue;
                    }
                    if ((m_VisibledCutTypes[2] == false) && ((m_CuttingMode == CuttingMode.eCutBack) || (m_CuttingMode == CuttingMode.eCutLeft)))
                    {
                        continue;
                    }
                }
                else if ((index == 2) || (index == 3))
                {
                    if ((m_VisibledCutTypes[1] == false) && ((m_CuttingMode == CuttingMode.eCutFront) || (m_CuttingMode == CuttingMode.eCutRight)))
                    {
                        continue;
                    }
                    if ((m_VisibledCutTypes[3] == false) && ((m_CuttingMode == CuttingMode.eCutBack) || (m_CuttingMode == CuttingMode.eCutLeft)))
                    {
                        continue;
                    }

                }
                // Every skip happens before this push, so it always pairs with the PopMatrix at
                // the end of the loop body.
                GL.PushMatrix();

                // Handle anchors in model space, with one row per cutting mode and one column per
                // handle. Rows 0 and 1 lie on the +Z and -Z faces, and rows 2 and 3 on the +X and
                // -X faces. With ModelSize (2, 4, 6), row 0 column 2 is (0, 2, 3), the top edge
                // midpoint of the +Z face.
                Vector3[,] align = new Vector3[,]
                        {{new Vector3(halfModelSizeX, 0, halfModelSizeZ),
                        new Vector3(-halfModelSizeX, 0, halfModelSizeZ),
                        new Vector3(0,halfModelSizeY,halfModelSizeZ),
                        new Vector3(0,-halfModelSizeY,halfModelSizeZ)},

                        {new Vector3(halfModelSizeX, 0, -halfModelSizeZ),
                        new Vector3(-halfModelSizeX, 0, -halfModelSizeZ),
                        new Vector3(0,halfModelSizeY,-halfModelSizeZ),
                        new Vector3(0,-halfModelSizeY,-halfModelSizeZ)},

                        {new Vector3(halfModelSizeX, 0, -halfModelSizeZ),
                        new Vector3(halfModelSizeX, 0,halfModelSizeZ),
                        new Vector3(halfModelSizeX,halfModelSizeY,0),
                        new Vector3(halfModelSizeX,-halfModelSizeY,0)},

                        {new Vector3(-halfModelSizeX, 0, -halfModelSizeZ),
                        new Vector3(-halfModelSizeX, 0, halfModelSizeZ),
                        new Vector3(-halfModelSizeX,halfModelSizeY,0),
                        new Vector3(-halfModelSizeX,-halfModelSizeY,0)},};

                // Mirror of align through the centre of the same face; in the same example, row 0
                // column 2 becomes (0, -2, 3), and its world position is what OrgLocation returns.
                Vector3[,] axisFlag = new Vector3[,]
                                        {{new Vector3(-halfModelSizeX, 0, halfModelSizeZ),//z
                                        new Vector3(halfModelSizeX, 0, halfModelSizeZ),
                                        new Vector3(0,-halfModelSizeY,halfModelSizeZ),
                                        new Vector3(0,halfModelSizeY,halfModelSizeZ)},

                                        {new Vector3(-halfModelSizeX, 0, -halfModelSizeZ),//z
                                        new Vector3(halfModelSizeX, 0, -halfModelSizeZ),
                                        new Vector3(0,-halfModelSizeY,-halfModelSizeZ),
                                        new Vector3(0,halfModelSizeY,-halfModelSizeZ) },

                                        {new Vector3(halfModelSizeX, 0, halfModelSizeZ),
                                        new Vector3(halfModelSizeX, 0,-halfModelSizeZ),
                                        new Vector3(halfModelSizeX,-halfModelSizeY,0),
                                        new Vector3(halfModelSizeX,halfModelSizeY,0)},

                                        {new Vector3(-halfModelSizeX, 0, halfModelSizeZ),
                                        new Vector3(-halfModelSizeX, 0, -halfModelSizeZ),
                                        new Vector3(-halfModelSizeX,-halfModelSizeY,0),
                                        new Vector3(-halfModelSizeX,halfModelSizeY,0)},};

                // Anchors go to world space by rotating with m_QuatModel and then adding
                // m_Location, which matches the order of the GL transforms below, so the stored
                // positions agree with what is drawn.
                matModel = Matrix4.CreateFromQuaternion(m_QuatModel);
                pointOfProtractor = Vector3.TransformPosition(align[(int)m_CuttingMode, index], matModel);
                axis[0] = Vector3.TransformPosition(axisFlag[(int)m_CuttingMode, index], matModel);

                pointOfProtractor += m_Location;
                axis[0] += m_Location;

                SetCameraFixedSize(pointOfProtractor, camera);
                m_DrawLocation[index] = pointOfProtractor;

                m_OrgLocation[index] = axis[0];

                // The transforms are composed as translate, rotate, translate to the anchor, then
                // scale, so m_Size scales the handle about its own anchor and not about the box.
                GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);

                matModel = Matrix4.CreateFromQuaternion(m_QuatModel);
                GL.MultMatrix(ref matModel);
                GL.Translate(align[(int)m_CuttingMode, index]);
                GL.Scale(m_Size.X, m_Size.Y, m_Size.Z);
                // These rotations act after the scale, in the handle's own frame, and differ by
                // mode and handle so that one primitive can be reused at all sixteen anchors.
                if (m_CuttingMode == CuttingMode.eCutFront)
                {
                    if (index == 0) GL.Rotate(180, 0, 1, 0);
                    if (index == 1) GL.Rotate(180, 1, 0, 0);
                    if (index == 2)
                    {
                        GL.Rotate(-90, 0, 0, 1);
                        GL.Rotate(180, 1, 0, 0);
                    }
                    if (index == 3)
                    {
                        GL.Rotate(90, 0, 0, 1);
                        GL.Rotate(180, 1, 0, 0);
                    }
                }
                else if (m_CuttingMode == CuttingMode.eCutBack)
                {
                    if (index == 0) GL.Rotate(180, 0, 0, 1);
                    if (index == 2)
                    {
                        GL.Rotate(-90, 0, 0, 1);
                    }
                    if (index == 3)
                    {
                        GL.Rotate(90, 0, 0, 1);
                    }
                }
                else if (m_CuttingMode == CuttingMode.eCutLeft)
                {
                    if (index == 0) GL.Rotate(-90, 0, 1, 0);
                    if (index == 1)
                    {
                        GL.Rotate(180, 1, 0, 0);
                        GL.Rotate(-90, 0, 1, 0);
                    }
                    if (index == 2)
                    {
                        GL.Rotate(90, 1, 0, 0);
                        GL.Rotate(-90, 0, 1, 0);
                    }
                    if (index == 3)
                    {
                        GL.Rotate(-90, 1, 0, 0);
                        GL.Rotate(-90, 0, 1, 0);
                    }
                }
                else
                {
                    if (index == 0)
                    {
                        GL.Rotate(90, 0, 1, 0);
                        GL.Rotate(180, 0, 0, 1);
                    }
                    if (index == 1) GL.Rotate(90, 0, 1, 0);
                    if (index == 2)
                    {
                        GL.Rotate(-90, 1, 0, 0);
                        GL.Rotate(90, 0, 1, 0);
                    }
                    if (index == 3)
                    {
                        GL.Rotate(90, 1, 0, 0);
                        GL.Rotate(90, 0, 1, 0);
                    }
                }
                // Each handle gets its own emission colour; for the hot handle, colorSelected and
                // a brighter ambient then replace them.
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, colorAmbient);

                if (index == 0)
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorAxisRed);
                }
                else if (index == 1)
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorAxisGreen);
                }
                else if (index == 2)
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorAxisBlue);
                }
                else
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorAxisYellow);
                }
                // m_HotIndex is 1-based for handles, so handle index 2 is hot when m_HotIndex is
                // 3.
                if (m_HotIndex == index + 1)
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorSelected);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, colorNormal);
                }

                // Only the hot handle draws its angle line at m_CutAngles[index] and two
                // protractor halves, picked as sub-names 1 and 2 under the handle's name; the
                // second half is turned 180 degrees about Z and then -90 about Y.
                if (m_HotIndex == index + 1)
                {
                    m_Primitive.DrawProtoractorAngleLine(AngleLabelSize, m_CutAngles[index]);
                    GL.PushMatrix();
                    GL.PushName(index + 1);
                    GL.PushName(1);
                    m_Primitive.DrawProtoractorAngle(AngleLabelSize, true);
                    GL.PopName();
                    GL.PushName(2);
                    GL.Rotate(180, 0, 0, 1);
                    GL.Rotate(-90, 0, 1, 0);
                    m_Primitive.DrawProtoractorAngle(AngleLabelSize, true);
                    GL.PopName();
                    GL.PopName();
                    GL.PopMatrix();
                }
                // With no hot handle, every handle draws its protractor and arrows. Once one
                // handle is hot, the others only change GL material state and draw nothing, so
                // they cannot be picked either.
                if ((m_HotIndex < 1) || (m_HotIndex == (index + 1)))
                {
                    // Drawn before this handle's name is pushed, so it carries none of the
                    // handle's pick names.
                    m_Primitive.DrawProtoractorAngle(AngleLabelSize, false);
                    GL.PushMatrix();
                    GL.PushName(index + 1);
                    // Arrows follow the cut angle by turning about the negative local Y axis, so
                    // 30 degrees here is the same as -30 about +Y. Arrow 1 is drawn as is, and
                    // arrow 2 is flipped 180 degrees about X; they are picked as sub-names 1 and
                    // 2.
                    GL.Rotate(m_CutAngles[index], 0, -1, 0);
                    GL.PushName(1);
                    m_Primitive.DrawModelCutArrow(AngleLabelSize, true);
                    GL.PopName();
                    GL.PushName(2);
                    GL.Rotate(180, 1, 0, 0);
                    m_Primitive.DrawModelCutArrow(AngleLabelSize, false);
                    GL.PopName();
                    GL.PopName();
                    GL.PopMatrix();

                }
                GL.PopMatrix();
            }
            // Cones are drawn after the loop, outside any handle's matrix push.
            DrawCutCone(Operation, camera);
        }
        /// <summary>
        /// For each of four candidate cut faces, draws a grey outline of that box face and a cone
        /// just outside it. In the select pass each cone carries name i + 5, so faces 0 to 3 map to
        /// hit names 5 to 8.
        /// </summary>
        public void DrawCutCone(ModelDrawOperation Operation, _2xCamera camera)
        {
            Color4 colorAxisBlue = new Color4(0.2f, 0.2f, 1.0f, 0.8f);
            Color4 colorSelected = new Color4(0.8f, 0.8f, 1.0f, 0.6f);
            Color4 colorNormal = new Color4(0.8f, 0.8f, 0.8f, 1.0f);

            double[] model = new double[16];
            double[] projection = new double[16];
            int[] viewport = new int[4];

            Matrix4 matRotate;

            // Copy of m_HotIndex, compared against cone names 5 to 8 below.
            int index = m_HotIndex;
            Color4 colorAmbient = new Color4(m_Ambient, m_Ambient, m_Ambient, 1.0f);
            Color4 colorSpecular = new Color4(m_Specular, m_Specular, m_Specular, 1.0f);
            matRotate = new Matrix4();
            Vector3[] rectMesh = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                // Face i is 0 for +Z, 1 for -Z, 2 for +X and 3 for -X, and pairs with the front,
                // back, left and right modes in that order.
                if (m_VisibledCuttingModes[i] == false) continue;
                // During picking, the cone of the mode already active is left out, so only a
                // switch to another face can be hit.
                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    if ((i == 0) && (m_CuttingMode == CuttingMode.eCutFront)) continue;
                    if ((i == 1) && (m_CuttingMode == CuttingMode.eCutBack)) continue;
                    if ((i == 2) && (m_CuttingMode == CuttingMode.eCutLeft)) continue;
                    if ((i == 3) && (m_CuttingMode == CuttingMode.eCutRight)) continue;
                }
                Vector3 offset = new Vector3(0f, 0f, 0f);
                // Gap between the face and the cone centre, 0.1 times m_Size.Z; with the default
                // 0.4 this is 0.04, so a model 2 deep puts cone 0 at Z = 1.04.
                float diskAngleSize = (float)0.2 * m_Size.Z * 0.5f;

                float halfModelX = ModelSize.X / 2;
                float halfModelY = ModelSize.Y / 2;
                float halfModelZ = ModelSize.Z / 2;

                // Corners of the chosen face in order around its edge, as the LineLoop below
                // needs.
                if (i == 0)
                {
                    offset.Z = halfModelZ + diskAngleSize;
                    rectMesh[0] = new Vector3(halfModelX, halfModelY, halfModelZ);
                    rectMesh[1] = new Vector3(-halfModelX, halfModelY, halfModelZ);
                    rectMesh[2] = new Vector3(-halfModelX, -halfModelY, halfModelZ);
                    rectMesh[3] = new Vector3(halfModelX, -halfModelY, halfModelZ);
                }
                if (i == 1)
                {
                    offset.Z = 0.0f - (halfModelZ + diskAngleSize);
                    rectMesh[0] = new Vector3(halfModelX, halfModelY, -halfModelZ);
                    rectMesh[1] = new Vector3(-halfModelX, halfModelY, -halfModelZ);
                    rectMesh[2] = new Vector3(-halfModelX, -halfModelY, -halfModelZ);
                    rectMesh[3] = new Vector3(halfModelX, -halfModelY, -halfModelZ);
                }
                if (i == 2)
                {
                    offset.X = halfModelX + diskAngleSize;
                    rectMesh[0] = new Vector3(halfModelX, halfModelY, halfModelZ);
                    rectMesh[1] = new Vector3(halfModelX, -halfModelY, halfModelZ);
                    rectMesh[2] = new Vector3(halfModelX, -halfModelY, -halfModelZ);
                    rectMesh[3] = new Vector3(halfModelX, halfModelY, -halfModelZ);
                }
                if (i == 3)
                {
                    offset.X = 0.0f - (halfModelX + diskAngleSize);
                    rectMesh[0] = new Vector3(-halfModelX, halfModelY, halfModelZ);
                    rectMesh[1] = new Vector3(-halfModelX, halfModelY, -halfModelZ);
                    rectMesh[2] = new Vector3(-halfModelX, -halfModelY, -halfModelZ);
                    rectMesh[3] = new Vector3(-halfModelX, -halfModelY, halfModelZ);
                }
                // World centre of the cone, found the same way as the handle positions in Draw.
                Vector3 orientCenter = Vector3.TransformPosition(offset, Matrix4.CreateFromQuaternion(m_QuatModel)) + m_Location;

                SetCameraFixedSize(orientCenter, camera);
                GL.PushMatrix();
                GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);

                matRotate = Matrix4.CreateFromQuaternion(m_QuatModel);
                GL.MultMatrix(ref matRotate);//先模型旋转，然后再摆放旋转箭头 

                // Lighting is off while the outline is drawn so that GL.Color4 sets its colour
                // directly, and it is back on before the lit cone is drawn.
                GL.Disable(EnableCap.Lighting);
                GL.Color4(0.5f, 0.5f, 0.5f, 0.5f);
                GL.LineWidth(1f);
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex3(rectMesh[0]);
                GL.Vertex3(rectMesh[1]);
                GL.Vertex3(rectMesh[2]);
                GL.Vertex3(rectMesh[3]);
                GL.End();
                GL.Enable(EnableCap.Lighting);
                // The outline is drawn before this translate and scale, so it stays at box size,
                // while the cone is moved to the offset and drawn at half the handle size.
                GL.Translate(offset);
                GL.Scale(m_Size.X * 0.5, m_Size.Y * 0.5, m_Size.Z * 0.5);

                // Turns the cone for its face: face 1 keeps the primitive's unrotated orientation,
                // and faces 0, 2 and 3 turn 180, -90 and 90 degrees about Y.
                if (i == 0) GL.Rotate(180, 0, 1, 0);
                if (i == 2) GL.Rotate(-90, 0, 1, 0);
                if (i == 3) GL.Rotate(90, 0, 1, 0);

                // Wraps only the cone, inside the outer push for this face.
                GL.PushMatrix();
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorAxisBlue);
                // A cone is highlighted when it is hot (name i + 5) or when its face is the active
                // cutting mode, so the current face stays marked even when nothing is hovered.
                if ((i + 5 == index) ||
                    ((i == 0) && (m_CuttingMode == CuttingMode.eCutFront)) ||
                    ((i == 1) && (m_CuttingMode == CuttingMode.eCutBack)) ||
                    ((i == 2) && (m_CuttingMode == CuttingMode.eCutLeft)) ||
                    ((i == 3) && (m_CuttingMode == CuttingMode.eCutRight)))
                {

                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, colorNormal);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorSelected);
                }
                else
                {
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, colorAmbient);
                }
                // Here names are pushed only in the select pass, unlike the handle names in Draw.
                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    GL.PushName(i + 5);
                }
                m_Primitive.DrawModelCone(0.07f, 0.20f);

                if (Operation == ModelDrawOperation.eOperationSelect) GL.PopName();
                GL.PopMatrix();

                GL.PopMatrix();
            }
        }
        /// <summary>
        /// Read from the project resources on each access.
        /// </summary>
        public string Hint
        {
            get { return Resources.manipulatorCuthint; }
        }
    }
}
