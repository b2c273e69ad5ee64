/*
 * Draws a sizing manipulator around a model. It places up to four cone arrows along the
 * manipulator's local X and Z axes and, for the protractor model type, a cube handle on a circle
 * at m_Angle. Draw draws the model shape first for some model types, then the handles. Each pass
 * writes every drawn handle's world position into m_DrawLocation; outside select mode it also
 * records each arrow's screen vector and m_BasePoint. DrawLocation and ScreenVector read these by
 * m_Index, so they reflect the most recent draw. In select mode the arrows carry GL names 1–4 and
 * the cube carries 7, the same numbers that m_HotIndex is compared against for highlighting.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Input;
using OpenTK.Graphics.OpenGL;
using caDiy3D.Properties;

namespace caDiy3D
{
    class ManipulatorSize : ManipulatorMulti
    {
        /// <summary>
        /// Only X and Z are read: half of X offsets arrows 0 and 1 along local X, half of Z offsets
        /// arrows 2 and 3 along local Z, and X also sets the protractor circle radius.
        /// </summary>
        Vector3 m_CriteriaModelSize;
        /// <summary>
        /// Degrees, converted with PI/180 in DrawSizeProtractor; the constructor sets 45.
        /// </summary>
        Double m_Angle;
        /// <summary>
        /// Slot ia holds the screen vector of arrow ia (0..3), written only in non-select passes of
        /// DrawSize.
        /// </summary>
        Vector2[] m_ScreenVector = new Vector2[4];  //スクリーン座標
        /// <summary>
        /// Set from arrow 0's projected tip position only.
        /// </summary>
        Point m_BasePoint;  //表示寸法位置
        /// <summary>
        /// Read only for the DiyMaterial type: X == 0 hides arrows 0 and 1, Z == 0 hides arrows 2
        /// and 3.
        /// </summary>
        Vector3 m_Edited;  //反映寸法(XZ)1:有効、0:無効

        public int LastHotIndex;

        public Vector3 CriteriaModelSize
        {
            set
            {
                m_CriteriaModelSize = value;
            }
        }

        public double Angle
        {
            set
            {
                m_Angle = value;
            }
        }

        public Vector3 DrawLocation
        {
            get
            {
                // m_Index below 1 falls back to the manipulator centre; 1..4 map to arrow slots
                // 0..3; anything from 5 up, such as the protractor name 7, maps to slot 4, the
                // protractor cube.
                if (m_Index < 1) return m_Location;

                if (m_Index < 5) return m_DrawLocation[m_Index - 1];
                else return m_DrawLocation[4];
            }
        }

        public Vector2 ScreenVector  //screen座標系でのベクトル取得（右手系）
        {
            get
            {
                Vector2 Ret = new Vector2();
                // Indexes outside 1..4, including 7 for the protractor cube, give a zero vector.
                if (m_Index > 0 && m_Index <= 4)
                {
                    Ret = m_ScreenVector[m_Index - 1];
                }
                return Ret;
            }
        }

        public Point BasePoint
        {
            get
            {
                return m_BasePoint;
            }
        }

        public Vector3 Edited
        {
            set
            {
                m_Edited = value;
            }
        }

        public string Hint
        {
            get
            {
                return Resources.manipulatorSizehint;
            }
        }

        public ManipulatorSize()
        {
            m_Location = new Vector3();
            m_Size = new Vector3(0.5f, 0.5f, 0.5f);
            m_ModelSize = new Vector3();
            m_Ambient = 0.4f;
            m_Specular = 0.1f;

            m_ScreenVector = new Vector2[4];
            // Five slots: four arrows plus the protractor cube at index 4.
            m_DrawLocation = new Vector3[5];
            m_QuatModel = new Quaternion(0, 0, 0, 1);

            m_Primitive = new _2xPrimitive();
            // -1 matches none of the names 1–4 or 7, so no handle starts highlighted.
            m_HotIndex = -1;

            m_ModelType = ModelType.eModelTypeLumber;

            m_Angle = 45;
            m_BasePoint = new Point();

            m_IsVisibled_AABB = true;

            LastHotIndex = 0;

            m_TextureID = new int[1];

            m_PriHitIndex = -1;
        }

        //--------------------------------------------------------------------
        // 模型の形状描画
        //--------------------------------------------------------------------
        public void Draw(caDiy3D.ModelDrawOperation Operation, bool multi, _2xCamera camera, bool shift_key)
        {
            //模型は先に描く
            if ((this.m_ModelType != ModelType.eModelTypeDimension &&
                this.m_ModelType != ModelType.eModelTypeProtractor &&
                this.m_ModelType != ModelType.eModelTypeComment)
                || m_ModelMulti)
                this.DrawModelShape();

            // For the protractor the cube is drawn before the arrows; DrawSize then skips arrow 3
            // for this type.
            if (m_ModelType == ModelType.eModelTypeProtractor)
            {
                DrawSizeProtractor(Operation, camera);
                DrawSize(Operation, camera);
            }
            else
                DrawSize(Operation, camera);
        }

        public void DrawSize(caDiy3D.ModelDrawOperation Operation, _2xCamera camera)
        {
            //寸法器具色
            Color4 BlueColor = new Color4(0.2f, 0.2f, 1.0f, 0.7f);
            Color4 GreenColor = new Color4(0.2f, 1.0f, 0.2f, 0.7f);
            Color4 RedColor = new Color4(1.0f, 0.2f, 0.2f, 0.7f);
            Color4 YellowColor = new Color4(1.0f, 1.0f, 0.2f, 0.7f);
            Color4 HLBlueColor = new Color4(0.8f, 0.8f, 1.0f, 0.7f);
            Color4 GrayColor = new Color4(0.8f, 0.8f, 0.8f, 1.0f);

            float[] ModelViewMatrix = new float[16];
            float[] ProjectionMatrix = new float[16];
            int[] Viewport = new int[4];
            Vector3[] Position = new Vector3[2];

            Color4 Ambient = new Color4(m_Ambient, m_Ambient, m_Ambient, 1.0f);
            Color4 Specular = new Color4(m_Specular, m_Specular, m_Specular, 1.0f);

            Matrix4 mat = new Matrix4();
            Vector3 pos = new Vector3();
            Point point = new Point();
            Point center = new Point();

            // Skips: the Dimension type has no arrow 1, the Protractor type has no arrow 3, and
            // the DiyMaterial type drops arrow pairs according to m_Edited.
            for (int ia = 0, ic = 4; ia < ic; ia++)
            {
                if (!(this.ModelType == ModelType.eModelTypeDimension && ia == 1))
                {
                    if (!(this.ModelType == ModelType.eModelTypeProtractor && ia == 3))
                    {
                        if (!(this.ModelType == ModelType.eModelTypeDiyMaterial &&
                            ((m_Edited.X == 0 && ia < 2) || (m_Edited.Z == 0 && ia >= 2))))
                        {
                            Vector3 vol = new Vector3(0, 0, 0);
                            if (this.ModelType == ModelType.eModelTypeDimension)
                            {
                                // For Dimension, arrows 2 and 3 also get X = +half, so they sit at
                                // a corner. Example: size (2,_,4) puts arrow 2 at (1,0,2) and
                                // arrow 3 at (1,0,-2).
                                if (ia != 1) vol.X = m_CriteriaModelSize.X / 2;
                                if (ia == 1) vol.X = -m_CriteriaModelSize.X / 2;
                                if (ia == 2) vol.Z = m_CriteriaModelSize.Z / 2;
                                if (ia == 3) vol.Z = -m_CriteriaModelSize.Z / 2;
                            }
                            else
                            {
                                if (ia == 0) vol.X = m_CriteriaModelSize.X / 2;
                                if (ia == 1) vol.X = -m_CriteriaModelSize.X / 2;
                                if (ia == 2) vol.Z = m_CriteriaModelSize.Z / 2;
                                if (ia == 3) vol.Z = -m_CriteriaModelSize.Z / 2;
                            }

                            // Rotates the local offset by the manipulator quaternion and adds
                            // m_Location to get the world position stored for DrawLocation. That
                            // position is passed to SetCameraFixedSize before the GL matrix is
                            // built.
                            mat = Matrix4.CreateFromQuaternion(m_QuatManipulator);
                            pos = Vector3.TransformPosition(vol, mat);
                            pos += m_Location;
                            m_DrawLocation[ia] = pos;
                            SetCameraFixedSize(pos, camera);

                            // Rebuilds the same offset on the GL matrix stack, so the arrow is
                            // drawn where m_DrawLocation says it is.
                            GL.PushMatrix();
                            GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);
                            mat = Matrix4.CreateFromQuaternion(m_QuatManipulator);
                            GL.MultMatrix(ref mat);

                            if (ia == 0) GL.Translate(m_CriteriaModelSize.X / 2, 0, 0);
                            if (ia == 1) GL.Translate(-m_CriteriaModelSize.X / 2, 0, 0);

                            if (this.ModelType != ModelType.eModelTypeDimension)
                            {
                                if (ia == 2) GL.Translate(0, 0, m_CriteriaModelSize.Z / 2);
                                if (ia == 3) GL.Translate(0, 0, -m_CriteriaModelSize.Z / 2);
                            }
                            else
                            {
                                // Dimension corner arrows use X - 0.01 here, slightly inward of
                                // the stored position, which uses the full half-width.
                                if (ia == 2) GL.Translate(m_CriteriaModelSize.X / 2 - 0.01f, 0, m_CriteriaModelSize.Z / 2);
                                if (ia == 3) GL.Translate(m_CriteriaModelSize.X / 2 - 0.01f, 0, -m_CriteriaModelSize.Z / 2);
                            }

                            GL.Scale(m_Size.X, m_Size.Y, m_Size.Z);

                            // Projects the local origin, the base of this arrow's line, to window
                            // coordinates in point. If Project fails, point keeps the value from
                            // an earlier iteration or zero.
                            if (Operation != ModelDrawOperation.eOperationSelect)
                            {
                                GL.GetFloat(GetPName.ModelviewMatrix, ModelViewMatrix);
                                GL.GetFloat(GetPName.ProjectionMatrix, ProjectionMatrix);
                                GL.GetInteger(GetPName.Viewport, Viewport);

                                Vector3 Pos1 = new Vector3();
                                Vector3 Pos2;
                                if (_2xMath.Project(ref Pos1, ref ModelViewMatrix, ref ProjectionMatrix, ref Viewport, out Pos2) == true)
                                {
                                    point.X = (int)Pos2.X;
                                    point.Y = (int)Pos2.Y;
                                }
                            }
                            // 寸法線を引く
                            GL.Disable(EnableCap.Lighting);
                            // Lighting is off so the vertex colours show. The 0.2-long line fades
                            // from alpha 0 at the base to 0.8 at the tip.
                            GL.LineWidth(1.5f);
                            GL.Begin(PrimitiveType.Lines);

                            Position[0] = Vector3.Zero;
                            Position[1] = Vector3.Zero;
                            if (ia == 0) Position[1].X = 0.2f;
                            if (ia == 1) Position[1].X = -0.2f;
                            if (ia == 2) Position[1].Z = 0.2f;
                            if (ia == 3) Position[1].Z = -0.2f;

                            GL.Color4(new Color4(0.4f, 0.4f, 0.4f, 0.0f));
                            GL.Vertex3(Position[0]);
                            GL.Color4(new Color4(0.4f, 0.4f, 0.4f, 0.8f));
                            GL.Vertex3(Position[1]);
                            GL.End();

                            GL.Enable(EnableCap.Lighting);

                            // Moves to the line's tip and turns about Y so that the local +Z
                            // direction faces outward. +90 maps +Z to +X, -90 to -X and 180 to -Z;
                            // arrow 2 already points along +Z.
                            GL.PushMatrix();
                            if (ia == 0) { GL.Translate(0.2f, 0, 0); GL.Rotate(90, 0, 1, 0); }
                            if (ia == 1) { GL.Translate(-0.2f, 0, 0); GL.Rotate(-90, 0, 1, 0); }
                            if (ia == 2) { GL.Translate(0, 0, 0.2f); }
                            if (ia == 3) { GL.Translate(0, 0, -0.2f); GL.Rotate(-180, 0, 1, 0); }

                            // 表示用寸法矢印色
                            if (m_HotIndex == (ia + 1))
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, GrayColor);
                                GL.Material(MaterialFace.Front, MaterialParameter.Specular, HLBlueColor);
                            }
                            else
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, Ambient);
                                if (ia == 0) GL.Material(MaterialFace.Front, MaterialParameter.Specular, BlueColor);
                                if (ia == 1) GL.Material(MaterialFace.Front, MaterialParameter.Specular, GreenColor);
                                if (ia == 2) GL.Material(MaterialFace.Front, MaterialParameter.Specular, RedColor);
                                if (ia == 3) GL.Material(MaterialFace.Front, MaterialParameter.Specular, YellowColor);
                            }

                            // The name ia+1 is what picking returns; it matches the m_HotIndex
                            // test above and the index scheme of DrawLocation and ScreenVector.
                            if (Operation == ModelDrawOperation.eOperationSelect) GL.PushName(ia + 1);
                            m_Primitive.DrawModelConeMani(0.07f, 0.2f);
                            if (Operation == ModelDrawOperation.eOperationSelect) GL.PopName();

                            if (ia < 4 && Operation != ModelDrawOperation.eOperationSelect)
                            {
                                // Projects the tip, where the cone sits, to window coordinates in
                                // center.
                                GL.GetFloat(GetPName.ModelviewMatrix, ModelViewMatrix);
                                GL.GetFloat(GetPName.ProjectionMatrix, ProjectionMatrix);
                                GL.GetInteger(GetPName.Viewport, Viewport);

                                Vector3 ScreenPos1 = new Vector3();
                                Vector3 ScreenPos2;
                                if (_2xMath.Project(ref ScreenPos1, ref ModelViewMatrix, ref ProjectionMatrix, ref Viewport, out ScreenPos2) == true)
                                {
                                    center.X = (int)ScreenPos2.X;
                                    center.Y = (int)ScreenPos2.Y;

                                    // The vector runs from tip to base on screen, with Y negated.
                                    // Example: base point (100,200) and tip center (110,190) give
                                    // (-10,10).
                                    m_ScreenVector[ia].X = (point.X - center.X);
                                    m_ScreenVector[ia].Y = (center.Y - point.Y);

                                    if (ia == 0)
                                    {
                                        // Arrow 0's tip screen position becomes the base point for
                                        // the displayed size value.
                                        m_BasePoint.X = (int)ScreenPos2.X;
                                        m_BasePoint.Y = (int)ScreenPos2.Y;
                                    }
                                }
                            }
                            // These two pops match the pushes made for the tip offset and for the
                            // manipulator transform.
                            GL.PopMatrix();
                            GL.PopMatrix();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// protractorの寸法描画
        /// </summary>
        /// <param name="Operation"></param>
        /// <param name="camera"></param>
        public void DrawSizeProtractor(caDiy3D.ModelDrawOperation Operation, _2xCamera camera)
        {
            //寸法器具色
            Color4 BlueColor = new Color4(0.2f, 0.2f, 1.0f, 0.8f);
            Color4 HLBlueColor = new Color4(0.8f, 0.8f, 1.0f, 0.5f);
            Color4 GrayColor = new Color4(0.8f, 0.8f, 0.8f, 1.0f);

            double[] ModelViewMatrix = new double[16];
            double[] ProjectionMatrix = new double[16];
            int[] Viewport = new int[4];
            Vector3[] Position = new Vector3[2];

            Color4 Ambient = new Color4(m_Ambient, m_Ambient, m_Ambient, 1.0f);
            Color4 Specular = new Color4(m_Specular, m_Specular, m_Specular, 1.0f);

            Matrix4 mat = new Matrix4();
            Vector3 pos = new Vector3();

            //寸法矢印の位置算出
            //円形な生地の直径
            double radius = m_CriteriaModelSize.X / 2 * 1.1;

            //直径からの位置算出
            Vector3 vol = new Vector3((float)(radius * Math.Cos(m_Angle * Math.PI / 180)), 0,
                                      (float)(radius * Math.Sin(m_Angle * Math.PI / 180)));


            // The radius is 1.1 times half of the criteria X, and m_Angle sets the direction in
            // the XZ plane. Example: X = 2 and angle 45 give radius 1.1 and an offset of about
            // (0.778, 0, 0.778).
            mat = Matrix4.CreateFromQuaternion(m_QuatManipulator);
            pos = Vector3.TransformPosition(vol, mat);
            pos += m_Location;
            m_DrawLocation[4] = pos;  //寸法値表示用座標配列に記録

            SetCameraFixedSize(pos, camera);

            GL.PushMatrix();
            GL.Translate(m_Location.X, m_Location.Y, m_Location.Z);
            mat = Matrix4.CreateFromQuaternion(m_QuatManipulator);
            GL.MultMatrix(ref mat);
            // Rotating by m_Angle about -Y turns local +X into (cos, 0, sin), the same direction
            // as vol above, so the cube lands on m_DrawLocation[4].
            GL.Rotate(m_Angle, 0, -1, 0);
            GL.Translate(m_CriteriaModelSize.X / 2 * 1.1, 0, 0);
            // The cube is scaled to 40% of the manipulator size.
            GL.Scale(m_Size.X * 0.4, m_Size.Y * 0.4, m_Size.Z * 0.4);

            GL.PushMatrix();

            // 表示用寸法矢印色
            if (m_HotIndex == 7)
            {
                // The cube is highlighted when m_HotIndex is 7, the same name it is given in
                // select mode below.
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, GrayColor);
                GL.Material(MaterialFace.Front, MaterialParameter.Specular, HLBlueColor);
            }
            else
            {
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, Ambient);
                GL.Material(MaterialFace.Front, MaterialParameter.Specular, BlueColor);
            }

            // Name 7 sits outside the arrow range 1–4, so DrawLocation maps a pick of the cube to
            // slot 4.
            if (Operation == ModelDrawOperation.eOperationSelect) GL.PushName(7);
            m_Primitive.DrawModelCube();
            if (Operation == ModelDrawOperation.eOperationSelect) GL.PopName();

            GL.PopMatrix();

            GL.PopMatrix();//真ん中に戻る

        }

    }
}
