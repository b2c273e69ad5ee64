/*
 * Draws the handles used to round a model's corners and records where they appear, so that a drag
 * can be traced back to a corner. Draw walks eight handles. Indices 0 to 3 are cone arrows with a
 * fading guide line. Indices 4 to 7 sit on the same four corners and are each a sphere or a cube
 * marker, chosen by that corner's round type. Each handle's pick name is its index plus one, the
 * same numbering the hot index, Hint and ScreenVector use. World corner positions are stored on
 * every pass, but ScreenVector and BasePoint are refreshed only on a pass that is not a selection
 * pass.
 */
using System;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    class ManipulatorRound : ManipulatorBase
    {
        private double       m_Angle;
        /// <summary>
        /// One entry per corner, read by Draw for handles 4 to 7: zero draws a sphere marker, any
        /// other value a cube edge marker.
        /// </summary>
        private int[]        m_RoundType;
        /// <summary>
        /// Screen-space drag direction of each cone handle, filled by Draw from the projected
        /// handle base and tip.
        /// </summary>
        private Vector2[]    m_ScreenVector;
        /// <summary>
        /// Projected tip of the first cone handle, set together with its screen vector.
        /// </summary>
        private System.Drawing.Point m_BasePoint;
        private Vector3      m_Edited;
        public int           LastHotIndex;

        public double        Angle
        {
            set
            {
                m_Angle = value;
            }
        }
        public Vector3       DrawLocation
        {
            get
            {
                // Maps the active handle number to a position. Below 1 gives the manipulator
                // location, 1 to 4 give the world position Draw stored for that corner, and
                // anything higher gives the fifth slot.
                if (m_Index < 1)
                {
                    return m_Location;
                }
                else if (m_Index < 5)
                {
                    return m_DrawLocation[m_Index - 1];
                }
                else
                {
                    return m_DrawLocation[4];
                }
            }
        }

        /// <summary>
        /// Indices outside 0 to 3 are ignored. The size sets how far Draw pulls that corner's
        /// handles in from the box corner.
        /// </summary>
        public void SetRoundSize(int index, float value)
        {
            if (index >= 0 && index < 4)
            {
                m_RoundSize[index] = value;
            }
        }
        /// <summary>
        /// Returns 0 for an index outside 0 to 3.
        /// </summary>
        public float GetRoundSize(int index)
        {
            if (index >= 0 && index < 4)
            {
                return m_RoundSize[index];
            }

            return 0.0f;
        }
        /// <summary>
        /// Indices outside the four-entry type array are ignored.
        /// </summary>
        public void SetRoundType(int index, int value)
        {
            if (index >= 0 && index < m_RoundType.Length)
            {
                m_RoundType[index] = value;
            }
        }
        public int GetRoundType(int index)
        {
            if (index >= 0 && index < m_RoundType.Length)
            {
                return m_RoundType[index];
            }

            return 0;
        }
        public Vector2       ScreenVector
        {
            get
            {
                Vector2 vec = new Vector2();
                // Only handle numbers 1 to 4, the cones, have a screen vector; any other number
                // yields a zero vector.
                if (m_Index > 0 && m_Index <= 4)
                {
                    vec = m_ScreenVector[m_Index - 1];
                }

                return vec;
            }
        }
        public System.Drawing.Point BasePoint
        {
            get
            {
                return m_BasePoint;
            }
        }
        public Vector3       Edited { set { m_Edited = value; } }
        public string        Hint
        {
            get
            {
                string strHint = "";
                // Hot numbers up to 4 are the cone handles and higher ones the corner markers,
                // matching the names Draw pushes. The no-hot value -1 also takes the first branch.
                if (m_HotIndex <= 4)
                {
                    strHint = Properties.Resources.manipulatorRoundhint;
                }
                else
                {
                    strHint = Properties.Resources.manipulatorCornerRoundhint;
                }

                return strHint;
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor, so all four sizes start at zero,
        /// which places every handle exactly on the box corners.
        /// </summary>
        private float[]      m_RoundSize = new float[4];
        public ManipulatorRound()
        {
            m_Location = new Vector3(0.0f, 0.0f, 0.0f);
            m_Size = new Vector3(0.5f, 0.5f, 0.5f);
            m_ModelSize = new Vector3(0.0f, 0.0f, 0.0f);
            m_ModelType = ModelType.eModelTypeLumber;
            m_ScreenVector = new Vector2[4];
            // Five slots: Draw fills slots 0 to 3, and the DrawLocation getter falls back to slot
            // 4 for handle numbers above 4.
            m_DrawLocation = new Vector3[5];

            m_QuatModel = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
            m_Primitive = new _2xPrimitive();
            m_Ambient = 0.4f;
            m_Specular = 0.1f;
            // -1 means no handle is hot, so nothing is highlighted until a pick sets it to a
            // number from 1 to 8.
            m_HotIndex = -1;
            
            m_Angle = 45.0f;
            m_BasePoint = new System.Drawing.Point();
            m_IsVisibled_AABB = true;

            LastHotIndex = 0;
            m_TextureID = new int[1];
            m_PriHitIndex = -1;

            m_RoundType = new int[4];
        }

        /// <summary>
        /// Operation chooses between a visible pass and a selection pass. Only the visible pass
        /// computes screen vectors and the base point, while world corner positions are stored on
        /// both.
        /// </summary>
        public void Draw(ModelDrawOperation Operation, _2xCamera camera)
        {
            Color4 clrColorX = new Color4(0.2f, 0.2f, 1.0f, 0.7f);
            Color4 clrColorY = new Color4(0.2f, 1.0f, 0.2f, 0.7f);
            Color4 clrColorZ = new Color4(1.0f, 0.2f, 0.2f, 0.7f);
            Color4 clrColorO = new Color4(1.0f, 1.0f, 0.2f, 0.7f); // for planer
            Color4 clrHightLight = new Color4(0.8f, 0.8f, 1.0f, 0.7f);
            Color4 clrAmbient = new Color4(0.8f, 0.8f, 0.8f, 1.0f);
            float[] modelview = new float[16];
            float[] projection = new float[16];
            int[] viewport = new int[4];
            Vector3[] sVector = new Vector3[4];
            Color4 clrSelect = new Color4(m_Ambient, m_Ambient, m_Ambient, 1.0f);
            Matrix4 tempQuat = new Matrix4();
            Vector3 vecTransform = new Vector3();
            System.Drawing.Point pntStart = new System.Drawing.Point();
            System.Drawing.Point pntEnd = new System.Drawing.Point();

            // The model shape is drawn first and the handles on top of it.
            DrawModelShape();

            // Four cone handles are followed by four corner markers, so handle i and handle i + 4
            // share corner i % 4 and its round size.
            int nMax = 8;

            float width = m_ModelSize.X / 2.0f;
            float depth = m_ModelSize.Z / 2.0f;
            for (int i = 0; i < nMax; ++i)
            {
                Vector3 vec = new Vector3();
                float roundsize = (i < 4) ? m_RoundSize[i] : m_RoundSize[i - 4]; 
                // diff = r(1 - cos 45°). With round size 2, diff is 2 - 1.414 = 0.586, so the
                // handle sits 0.586 in from the corner on both X and Z, which is where the 45°
                // point of a radius-2 arc fitted into that corner lies.
                float diff = roundsize - (float)Math.Cos(45 * (Math.PI / 180)) * roundsize;

                // Corner order in the model's local frame at height 0: 0 is +X +Z, 1 is -X +Z, 2
                // is -X -Z, 3 is +X -Z.
                if (i == 0 || i == 4)
                {
                    vec = new Vector3(width - diff, 0, depth - diff);
                }
                if (i == 1 || i == 5)
                {
                    vec = new Vector3(-width + diff, 0, depth - diff);
                }
                if (i == 2 || i == 6)
                {
                    vec = new Vector3(-width + diff, 0, -depth + diff);
                }
                if (i == 3 || i == 7)
                {
                    vec = new Vector3(width - diff, 0, -depth + diff);
                }

                // The local offset is rotated by the model orientation and moved to the model
                // location to give a world position, which is stored for the cone handles only.
                tempQuat = Matrix4.CreateFromQuaternion(m_QuatModel);
                vecTransform = Vector3.TransformPosition(vec, tempQuat);
                vecTransform = vecTransform + m_Location;

                SetCameraFixedSize(vecTransform, camera);
                if (i < 4)
                {
                    m_DrawLocation[i] = vecTransform;   
                }

                // The GL stack repeats that transform (location, rotation, corner offset) and then
                // scales by the handle size, so the geometry below is in handle-local units.
                GL.PushMatrix();
                {
                    GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);
                    tempQuat = Matrix4.CreateFromQuaternion(m_QuatModel);
                    GL.MultMatrix(ref tempQuat);
                    GL.Translate(vec.X, vec.Y, vec.Z);
                    GL.Scale(m_Size.X, m_Size.Y, m_Size.Z);

                    // Outside selection mode the corner's own origin is projected to screen as the
                    // start of the drag vector. If projection fails, pntStart keeps the value from
                    // an earlier corner.
                    if (Operation != ModelDrawOperation.eOperationSelect)
                    {
                        GL.GetFloat(GetPName.ModelviewMatrix, modelview);
                        GL.GetFloat(GetPName.ProjectionMatrix, projection);
                        GL.GetInteger(GetPName.Viewport, viewport);
                        Vector3 orgPnt = new Vector3();
                        Vector3 projectPnt;

                        if (_2xMath.Project(ref orgPnt, ref modelview, ref projection, ref viewport, out projectPnt))
                        {
                            pntStart.X = (int)(projectPnt.X);
                            pntStart.Y = (int)(projectPnt.Y);
                        } 
                    }

                    // Lines mode pairs the four vertices into two segments: one from inside the
                    // box up to the corner, and one outside beyond the cone. Alpha is 0 at the far
                    // ends and 0.8 at the near ends, so the guide fades out. Lighting is off while
                    // drawing it so the vertex colours show.
                    if (i < 4)
                    {
                        GL.Disable(EnableCap.Lighting);
                        GL.LineWidth(1.5f);
                        GL.Begin(PrimitiveType.Lines);
                        sVector[0] = Vector3.Zero;
                        sVector[1] = Vector3.Zero;
                        sVector[2] = Vector3.Zero;
                        if (i == 0)
                        {
                            sVector[0].X = -0.2f;
                            sVector[0].Z = -0.2f;
                            sVector[2].X = 0.15f;
                            sVector[2].Z = 0.15f;
                            sVector[3].X = 0.25f;
                            sVector[3].Z = 0.25f;
                        }
                        if (i == 1)
                        {
                            sVector[0].X = 0.2f;
                            sVector[0].Z = -0.2f;
                            sVector[2].X = -0.15f;
                            sVector[2].Z = 0.15f;
                            sVector[3].X = -0.25f;
                            sVector[3].Z = 0.25f;
                        }
                        if (i == 2)
                        {
                            sVector[0].X = 0.2f;
                            sVector[0].Z = 0.2f;
                            sVector[2].X = -0.15f;
                            sVector[2].Z = -0.15f;
                            sVector[3].X = -0.25f;
                            sVector[3].Z = -0.25f;
                        }
                        if (i == 3)
                        {
                            sVector[0].X = -0.2f;
                            sVector[0].Z = 0.2f;
                            sVector[2].X = 0.15f;
                            sVector[2].Z = -0.15f;
                            sVector[3].X = 0.25f;
                            sVector[3].Z = -0.25f;
                        }
                        GL.Color4(0.4f, 0.4f, 0.4f, 0.0f);
                        GL.Vertex3(sVector[0]);
                        GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
                        GL.Vertex3(sVector[1]);
                        GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
                        GL.Vertex3(sVector[2]);
                        GL.Color4(0.4f, 0.4f, 0.4f, 0.0f);
                        GL.Vertex3(sVector[3]);

                        GL.End();

                        GL.Enable(EnableCap.Lighting);
                    }

                    // Each handle is pushed out along its corner's diagonal, 0.2 units for cones
                    // (0.2 × sin 45° ≈ 0.141 on X and on Z) and 0.5 for markers. It is then turned
                    // about Y by an angle that depends only on the corner.
                    GL.PushMatrix();
                    {
                        switch (i)
                        {
                            case 0:
                                GL.Translate(0.2 * Math.Sin(45 * (Math.PI / 180)), 0.0f, 0.2 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(-135, 0, 1, 0); 
                                break;
                            case 1:
                                GL.Translate(-0.2 * Math.Sin(45 * (Math.PI / 180)), 0.0f, 0.2 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(135, 0, 1, 0);
                                break;
                            case 2:
                                GL.Translate(-0.2 * Math.Sin(45 * (Math.PI / 180)), 0.0f, -0.2 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(45, 0, 1, 0);
                                break;
                            case 3:
                                GL.Translate(0.2 * Math.Sin(45 * (Math.PI / 180)), 0.0f, -0.2 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(-45, 0, 1, 0);
                                break;
                            case 4:
                                GL.Translate(0.5 * Math.Sin(45 * (Math.PI / 180)), 0.0f, 0.5 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(-135, 0, 1, 0); 
                                break;
                            case 5:
                                GL.Translate(-0.5 * Math.Sin(45 * (Math.PI / 180)), 0.0f, 0.5 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(135, 0, 1, 0);
                                break;
                            case 6:
                                GL.Translate(-0.5 * Math.Sin(45 * (Math.PI / 180)), 0.0f, -0.5 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(45, 0, 1, 0);
                                break;
                            case 7:
                                GL.Translate(0.5 * Math.Sin(45 * (Math.PI / 180)), 0.0f, -0.5 * Math.Sin(45 * (Math.PI / 180)));
                                GL.Rotate(-45, 0, 1, 0);
                                break;
                        }
                        {
                            // The comparison uses i + 1 because pick names and hot numbers start
                            // at 1.
                            if (m_HotIndex == i + 1)
                            {
                                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, clrAmbient);
                                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, clrHightLight);
                            }
                            else
                            {
                                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, clrSelect);

                                if (i == 0 || i == 4)
                                {
                                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, clrColorX);
                                }
                                if (i == 1 || i == 5)
                                {
                                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, clrColorY);
                                }
                                if (i == 2 || i == 6)
                                {
                                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, clrColorZ);
                                }
                                if (i == 3 || i == 7)
                                {
                                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, clrColorO);
                                }
                            }
                        }

                        // In selection mode each handle is wrapped in its own name, 1 to 8, so a
                        // hit record identifies which handle was picked.
                        if (Operation == ModelDrawOperation.eOperationSelect)
                        {
                            GL.PushName(i + 1);
                        }

                        if (i < 4)
                        {
                            m_Primitive.DrawModelConeMani(0.07f, 0.2f);
                        }
                        else
                        {
                            if (m_RoundType[i - 4] == 0)
                            {
                                m_Primitive.DrawSphere(0.05f, 16, 16);
                            }
                            else
                            {
                                m_Primitive.DrawModelCubeEdge(0.07f);
                            }
                        }

                        if (Operation == ModelDrawOperation.eOperationSelect)
                        {
                            GL.PopName();
                        }

                        // Projecting the origin again, now at the cone's offset position, gives
                        // the end point. The stored vector is (start.X - end.X, end.Y - start.Y),
                        // so a start of (100, 200) and an end of (110, 190) give (-10, -10).
                        if (i < 4 && Operation != ModelDrawOperation.eOperationSelect)
                        {
                            GL.GetFloat(GetPName.ModelviewMatrix, modelview);
                            GL.GetFloat(GetPName.ProjectionMatrix, projection);
                            GL.GetInteger(GetPName.Viewport, viewport);
                            Vector3 orgPnt = new Vector3();
                            Vector3 projectPnt;

                            if (_2xMath.Project(ref orgPnt, ref modelview, ref projection, ref viewport, out projectPnt))
                            {
                                pntEnd.X = (int)(projectPnt.X);
                                pntEnd.Y = (int)(projectPnt.Y);

                                m_ScreenVector[i].X = pntStart.X - pntEnd.X;
                                m_ScreenVector[i].Y = pntEnd.Y - pntStart.Y;

                                // The first cone's end point also becomes BasePoint.
                                if (i == 0)
                                {
                                    m_BasePoint.X = (int)(projectPnt.X);
                                    m_BasePoint.Y = (int)(projectPnt.Y);
                                }
                            }
                        }
                    }

                    // Drops the handle offset and rotation; the outer pop below then restores the
                    // matrix as it was before this corner.
                    GL.PopMatrix();
                }

                GL.PopMatrix();
            }
        }
    }//class
}//namespace
