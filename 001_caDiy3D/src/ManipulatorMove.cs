/*
 * Draws an OpenGL move manipulator around a model: three axis cones, optional face-on cubes and
 * free-move squares, two floor buttons, and small anchor cubes that choose where the gizmo sits.
 * Draw is the entry point; it works out three candidate anchor positions, draws the anchor cubes
 * when allowed, then calls DrawMove at the chosen one. In select mode each pickable part pushes a
 * GL name: 1–3 axis cones, 4–9 face-on cubes and free-move squares, 10–12 anchor cubes, 13–14
 * floor buttons. JudgeHit, Hint and DrawLocation work with indices in that same numbering, and
 * DrawMove leaves screen-space data in m_ScreenLocate and m_ScreenVector for later drag handling.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;



namespace caDiy3D
{
    class ManipulatorMove : ManipulatorMulti
    {
        //2nd location
        Vector3 m_Location2nd;
        Vector3 m_StartLocation;
        Vector3 m_EndLocation;

        /// <summary>
        /// Screen positions as two points; DrawMove writes element 0 from the projected manipulator
        /// origin, and element 1 is the origin used for hot indices above 3.
        /// </summary>
        System.Drawing.Point[] m_ScreenLocate;
        /// <summary>
        /// Screen offset from the origin to the hot arrow's projected position; X is tip minus
        /// origin while Y is origin minus tip, so the Y sign is reversed. Example: origin
        /// (100,200), tip (130,170) gives (30,30).
        /// </summary>
        Vector2 m_ScreenVector;
        public Vector2 ScreenVector
        {
            get {return(m_ScreenVector);}
        }
        public enum ManipuratorMoveMode : int
        { eManiMove1st = 0
        , eManiMove2nd = 1
        , eManiMoveFront = 2
        , eManiMoveBack = 3
        };


        //trueならワールド座標を使う。falseならモデル座標を使う
        bool m_IsWorldCrd;
        /// <summary>
        /// Write-only; when true, DrawMove turns an axis that points along the view direction into
        /// a face-on cube and allows the free-move squares.
        /// </summary>
        public bool IsWorldCrd
        {
            set
            {
                this.m_IsWorldCrd = value;
            }
        }

        /// <summary>
        /// Quaternions (0,0,0,1) are identity rotations, and -1 hot and hit indices mean nothing is
        /// hot or hit yet.
        /// </summary>
        public ManipulatorMove()
            : base()
        {
            this.m_Location = new Vector3(0, 0, 0);
            this.m_Size = new Vector3(0.4f, 0.4f, 0.4f);
            this.m_Ambient = 0.4f;
            this.m_Specular = 0.1f;
            m_ScreenLocate = new System.Drawing.Point[2];
            m_ScreenVector = new Vector2(0, 0);
            this.m_QuatModel = new OpenTK.Quaternion(0, 0, 0, 1);
            this.m_QuatManipulator = new OpenTK.Quaternion(0, 0, 0, 1);

            this.m_Primitive = new _2xPrimitive();
            this.m_HotIndex = -1;
            this.m_PriHitIndex = -1;
            m_CubeDrawing = false;

            // One slot per axis; DrawMove fills these with the arrow positions in world space.
            this.m_DrawLocation = new Vector3[3];
            this.m_ModelAABB = new List<Vector3>();
            this.m_IsVisibled_AABB = true;

            // Two floor-button textures, indexed by k (0 and 1) in DrawMove.
            m_TextureID = new int [2];

            m_ButtonAnimationIndex = 0;
            // The button scale-up reaches its maximum of 1.3 when the animation index equals this
            // value.
            m_ButtonAnimationLastIndex = 10;


            m_DirectionalMove = true;
            m_ChangeMovePosition = true;
            m_PutDropToFloor = true;
        }

        public Vector3 Location2nd
        {
            set
            {
                this.m_Location2nd = value;
            }
        }
        public Vector3 StartLocation
        {
            set
            {
                this.m_StartLocation = value;
            }
        }
        public Vector3 EndLocation
        {
            set
            {
                this.m_EndLocation = value;
            }
        }

        /// <summary>
        /// Valid only after DrawMove has filled m_DrawLocation. m_Index 1–3 maps to the stored
        /// positions for Z, Y and X; zero, negative and 4 or more fall back to m_Location.
        /// </summary>
        public Vector3 DrawLocation
        {
            get
            {
                if (m_Index < 1)
                {
                    return (m_Location);
                }
                else if (m_Index < 4)
                {
                    return (m_DrawLocation[m_Index-1]);
                }
                else
                {
                    return (m_Location);
                }
            }
        }
        /// <summary>
        /// Picks the hint text for the current m_Index: 13 and 14 are the two floor buttons, 10–12
        /// the anchor cubes, and every other value the general move hint.
        /// </summary>
        public string Hint
        {
            get
            {
                string str;
                str = "";
                switch (m_Index)
                {
                    case 13:
                        str = Properties.Resources.manipulatorPuttoFloorhint;
                        break;
                    case 14:
                        str = Properties.Resources.manipulatorDroptoFloorhint;
                        break;
                    case 10:
                    case 11:
                    case 12:
                        str = Properties.Resources.manipulatorChangeLocatehint;
                        break;
                    default:
                        str = Properties.Resources.manipulatorMovehint;
                        break;
                }
                return (str);
            }
        }
        /// <summary>
        /// Keeps the first hit and lets later hits replace it, except while anchor cubes were
        /// drawn, when only indices below 10 may replace it. Example with cubes drawn: 11 is
        /// stored, then 2 replaces it, then 12 is ignored, so 2 is returned.
        /// </summary>
        public int JudgeHit(int Index)
        {
            if (m_PriHitIndex < 0)
            {
                m_PriHitIndex = Index;
            }
            else
            {
                if (this.m_CubeDrawing)
                {
                    if (Index < 10)
                    {
                        m_PriHitIndex = Index;
                    }
                }
                else
                {
                    m_PriHitIndex = Index;
                }
            }
            return (m_PriHitIndex);
        }
        /// <summary>
        /// Locate selects the anchor (0, 1 or 2) and must stay in that range because it indexes
        /// both candidate arrays.
        /// </summary>
        public void Draw(
              ModelDrawOperation Operation
            , int Locate
            , bool multi
            , _2xCamera Camera
            , bool shift_key
            ) {
            // Cleared every frame so JudgeHit applies its anchor-cube rule only when this frame
            // drew the cubes.
            m_CubeDrawing = false;
			// && binds tighter than ||, so a multi-selection always draws the model shape, and a
			// single model draws it unless it is a dimension, protractor or comment.
			if ((m_ModelType != ModelType.eModelTypeDimension) && (m_ModelType != ModelType.eModelTypeProtractor) && (m_ModelType != ModelType.eModelTypeComment) || m_ModelMulti)
			{
				DrawModelShape();
			}

            Matrix4 MatModelMove = new Matrix4();

            // A single comment's anchors are its first point, the midpoint and its second point.
            // They are always offered, with no camera or ChangeMovePosition check.
            if ( (m_ModelType == ModelType.eModelTypeComment) && !this.m_ModelMulti)
            {
                Vector3[] v = new Vector3[3];
                v[0] = m_Location;
                v[1] = (m_Location + m_Location2nd)/2.0f;
                v[2] = m_Location2nd;

                this.m_CubeDrawing = true;
                for (int i = 0; i < 3; ++i)
                {
                    SetCameraFixedSize(v[i], Camera);
                    DrawMovePositionCube(Operation, i, v[i], Locate);
                }
                //draw Locate
                SetCameraFixedSize(v[Locate], Camera);
                // The gizmo itself is drawn after the anchor cubes, at the chosen anchor.
                DrawMove(Operation, v[Locate], Camera, shift_key);
            }
            else
            {
                // Anchors are the model location shifted by plus half, zero and minus half of the
                // model Z size along the model's rotated Z axis. Example: size Z 2, identity
                // rotation, location (1,0,0) gives (1,0,1), (1,0,0) and (1,0,-1).
                Vector3[] pos = new Vector3[3];
                for (int i = 0; i < 3; ++i)
                {
                    Vector3 tempvec = new Vector3(0, 0, 0);
                    if (i == 0)
                    {
                        tempvec.Z = this.m_ModelSize.Z / 2.0f;
                    }
                    if (i == 2)
                    {
                        tempvec.Z = -this.m_ModelSize.Z / 2.0f;
                    }


                    MatModelMove = Matrix4.CreateFromQuaternion(m_QuatModel);
                    pos[i] = Vector3.TransformPosition(tempvec, MatModelMove);
                    pos[i] = pos[i] + m_Location;
                }


                // Anchor choice applies only to single models of other types; dimension, polygon,
                // protractor, screw and multi-selections are forced to the center anchor.
                if (
                    (m_ModelType != ModelType.eModelTypeDimension) &&
                    (m_ModelType != ModelType.eModelTypePolygon) &&
                    (m_ModelType != ModelType.eModelTypeProtractor) &&
                    (m_ModelType != ModelType.eModelTypeScrew) &&
                    (!this.m_ModelMulti)  
                    )
                {
                    // If this test fails, Locate keeps the caller's value even though no anchor
                    // cubes are shown.
                    if (m_ChangeMovePosition && IsDrawMovePositionCube(Camera))
                    {
                        this.m_CubeDrawing = true;
                        for (int i = 0; i < 3; ++i)
                        {
                            SetCameraFixedSize(pos[i], Camera);
                            DrawMovePositionCube(Operation, i, pos[i], Locate);
                        }
                    }
                }
                else
                {
                    Locate = 1;
                }

                //draw Locate
                SetCameraFixedSize(pos[Locate], Camera);
                DrawMove(Operation, pos[Locate], Camera, shift_key);
            }
        }
        /// <summary>
        /// Draws at pos in the current GL matrix and restores the matrix stack on exit. In select
        /// mode it pushes names for picking; in render mode it also records the hot arrow's screen
        /// offset.
        /// </summary>
        public void DrawMove(
              ModelDrawOperation Operation
            , Vector3 pos
            , _2xCamera Camera
            , bool shift_key
            )
        {
            // Diffuse colors per axis in the switch below: red for Z, green for Y, blue for X,
            // with yellow marking a face-on axis.
            Color4 ManiCol1 = new Color4(0.2f, 1.0f, 0.2f, 0.7f);
            Color4 ManiCol2 = new Color4(0.2f, 0.2f, 1.0f, 0.7f);
            Color4 ManiCol3 = new Color4(1.0f, 0.2f, 0.2f, 0.7f);
            Color4 ManiColSelect = new Color4(1.0f, 1.0f, 0.2f, 0.7f);
            Color4 MoveCol = new Color4(0.8f, 0.8f, 1.0f, 0.7f);
            Color4 SpecularCol = new Color4(0.8f, 0.8f, 0.8f, 1.0f);

            float[] projection = new float[16];
            float[] modelview = new float[16];
            int[] viewport = new int[4];


            int HotIndex = this.m_HotIndex;
            float ArrowLength = 0.4f;
            Color4 Ambient = new Color4(this.m_Ambient, this.m_Ambient, this.m_Ambient, 1.0f);
            Color4 Specular = new Color4(this.m_Specular, this.m_Specular, this.m_Specular, 1.0f);

            Matrix4 MatQ;
              MatQ = new Matrix4();
            // Everything up to the final PopMatrix is drawn in gizmo units: translated to pos and
            // scaled by m_Size.
            GL.PushMatrix();
            GL.Translate(pos.X, pos.Y, pos.Z);
            GL.Scale(m_Size.X, m_Size.Y, m_Size.Z);

            if (this.m_PutDropToFloor)
            {
                // The floor buttons are hidden while shift is held.
                if (!shift_key)
                {
                    GL.PushMatrix();
                    // The boards are turned by the camera's theta about Y and phai about -X, then
                    // moved one unit down in that turned frame.
                    GL.Rotate(Camera.theta, new Vector3d(0.0, 1.0, 0.0));
                    GL.Rotate(Camera.phai, new Vector3d(-1, 0, 0));
                    GL.Translate(0, -1, 0);
                    for (int k = 0; k < 2; ++k)
                    {
                        Color4 BoardColor, BoardColorSelect;
                        float OnColor;
                        BoardColor = new Color4(1.0f, 1.0f, 1.0f, 0.5f);
                        BoardColorSelect = new Color4(1.0f, 0.5f, 0.0f, 0.5f);
                        OnColor = 0.8f;
                        GL.PushMatrix();
                        // Pow(-1, k+1) gives -1 for k=0 and +1 for k=1, so the two boards sit 0.2
                        // left and 0.2 right of center.
                        GL.Translate(0.4f * Math.Pow(-1, (k + 1)) * 0.5, 0, 0);
                        if (HotIndex == 13 + k)
                        {
                            if (this.m_ButtonAnimationIndex != 0)
                            {
                                // The float product is formed first, so index 5 of 10 gives 1 +
                                // 0.15 = 1.15.
                                float a = 1.0f + 0.3f * this.m_ButtonAnimationIndex / this.m_ButtonAnimationLastIndex;
                                GL.Scale(a, a, a);
                            }
                            // A hot board is drawn more opaque, at alpha 0.8 instead of 0.5.
                            BoardColor.A = OnColor;
                            BoardColorSelect.A = OnColor;
                        }
                        if (Operation == ModelDrawOperation.eOperationSelect)
                        {
                            GL.PushName(13 + k);
                        }



                        m_Primitive.DrawModelTextureBoard(0.25f, 0.25f, m_TextureID[k], BoardColor, BoardColorSelect);


                        if (Operation == ModelDrawOperation.eOperationSelect)
                        {
                            GL.PopName();
                        }
                        GL.PopMatrix();
                    }
                    GL.PopMatrix();
                }
            }


            // The manipulator rotation is applied only after the floor boards' matrix is popped,
            // so the axes turn with it but the boards do not.
            MatQ = Matrix4.CreateFromQuaternion(m_QuatManipulator);
            GL.MultMatrix(ref MatQ);
            
            GL.GetFloat(GetPName.ModelviewMatrix, modelview);
            GL.GetFloat(GetPName.ProjectionMatrix, projection);
            GL.GetInteger(GetPName.Viewport, viewport);
            Vector3 src = new Vector3();
            Vector3 temp;
            // Projects the local origin; if projection fails, m_ScreenLocate[0] keeps its previous
            // value.
            if (_2xMath.Project(ref src, ref modelview, ref projection, ref viewport, out temp))
            {
                this.m_ScreenLocate[0].X= (int)temp.X;
                this.m_ScreenLocate[0].Y = (int)temp.Y;
            }
            GL.Material(MaterialFace.Front, MaterialParameter.Ambient, Ambient);
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, Specular);

            // Lighting is off so the per-vertex colors apply; each axis line fades from alpha 0.8
            // at the origin to 0.1 at its end.
            GL.Disable(EnableCap.Lighting);


            GL.LineWidth(1.5f);
            GL.Begin(PrimitiveType.Lines);
            Vector3[] vAxis = new Vector3[4];
            vAxis[0] = new Vector3(0, 0, 0);
            vAxis[1] = new Vector3(0, 0, ArrowLength);
            vAxis[2] = new Vector3(0, ArrowLength, 0);
            vAxis[3] = new Vector3(ArrowLength, 0, 0);
            for (int i = 0; i < 3; ++i)
            {
                GL.Color4(0.4f, 0.4f, 0.4f, 0.8f);
                GL.Vertex3(vAxis[0]);
                GL.Color4(0.4f, 0.4f, 0.4f, 0.1f);
                GL.Vertex3(vAxis[i + 1]);
            }
            GL.End();
            GL.Enable(EnableCap.Lighting);

            bool back = false;
            // i = 0, 1, 2 handle the Z, Y and X axes, and their pick names are i + 1.
            for (int i = 0; i < 3; ++i)
            {
                Vector3 v = new Vector3(0, 0, 0);
                if (i == 0)
                {
                    // ArrowLength is scaled by m_Size here because the GL scale does not apply to
                    // this CPU-side position. Example: 0.4 × 0.4 puts the arrow 0.16 from pos
                    // before rotation.
                    v.Z = ArrowLength * this.m_Size.Z;
                }
                if (i == 1)
                {
                    v.Y =  ArrowLength * this.m_Size.Y;
                }
                if (i == 2)
                {
                    v.X = ArrowLength * this.m_Size.X;
                }

                MatQ = Matrix4.CreateFromQuaternion(m_QuatManipulator);
                v = Vector3.TransformPosition(v, MatQ);
                v = v + pos;
                this.m_DrawLocation[i] = v;

                GL.PushMatrix();


                back = false;
                // In world coordinates, an axis that runs along the view direction is marked back:
                // Z in front and back views, Y in top and bottom, X in left and right.
                if (m_IsWorldCrd == true)
                {
                    if (i == 0)
                    {
                        if(Camera.viewMode == ViewMode.eViewFront || Camera.viewMode == ViewMode.eViewBack) { back = true; }
                    }
                    if (i == 1)
                    {
                        if (Camera.viewMode == ViewMode.eViewTop || Camera.viewMode == ViewMode.eViewBottom) { back = true; }
                    }
                    if (i == 2)
                    {
                        if (Camera.viewMode == ViewMode.eViewLeft || Camera.viewMode == ViewMode.eViewRight) { back = true; }
                    }
                }

                switch (i)
                {
                    case 0:
                        GL.Translate(0, 0, ArrowLength);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ManiCol3);
                        break;
                    case 1:
                        GL.Translate(0, ArrowLength, 0);
                        GL.Rotate(-90, 1, 0, 0);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ManiCol1);
                        break;
                    case 2:
                        GL.Translate(ArrowLength, 0, 0);
                        GL.Rotate(90, 0, 1, 0);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ManiCol2);
                        break;
                    default:
                        break;
                }

                if (back)
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, ManiColSelect);
                }
                // An arrow is highlighted when it is hot itself, or when a face-on index 4–9 is
                // hot. Then the two axes lying in that view plane light up, and the third only if
                // the view matches. Example: hot 4 (front) highlights Y and X, and Z only in front
                // view.
                if ((
                        (HotIndex == (i + 1)) ||
                        ((HotIndex == 5) && ((i + 1) != 2 || Camera.viewMode == ViewMode.eViewTop)) ||
                        ((HotIndex == 8) && ((i + 1) != 2 || Camera.viewMode == ViewMode.eViewBottom)) ||
                        ((HotIndex == 6) && ((i + 1) != 3 || Camera.viewMode == ViewMode.eViewLeft)) ||
                        ((HotIndex == 9) && ((i + 1) != 3 || Camera.viewMode == ViewMode.eViewRight)) ||
                        ((HotIndex == 4) && ((i + 1) != 1 || Camera.viewMode == ViewMode.eViewFront)) ||
                        ((HotIndex == 7) && ((i + 1) != 1 || Camera.viewMode == ViewMode.eViewBack))
                    )
                )
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, SpecularCol);
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, MoveCol);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, Ambient);
                }

                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    if (!back)
                    {
                        GL.PushName(i + 1);
                    }
                    else
                    {
                        // Face-on names by view: front 4, top 5, left 6, back 7, bottom 8, right
                        // 9; any other view pushes 0.
                        int tempint = 0;
                        switch (Camera.viewMode)
                        {
                            case ViewMode.eViewFront:
                                tempint = 4;
                                break;
                            case ViewMode.eViewBack:
                                tempint = 7;
                                break;
                            case ViewMode.eViewLeft:
                                tempint = 6;
                                break;
                            case ViewMode.eViewRight:
                                tempint = 9;
                                break;
                            case ViewMode.eViewTop:
                                tempint = 5;
                                break;
                            case ViewMode.eViewBottom:
                                tempint = 8;
                                break;
                            default:
                                break;
                        }
                        GL.PushName(tempint);
                    }

                }

                if (!back)
                {
                    m_Primitive.DrawModelConeMani(0.07f, 0.2f);

                }
                else
                {
                    // A back axis is shown as a cube only when directional movement is on.
                    if (m_DirectionalMove)
                    {
                        m_Primitive.DrawModelCube();
                    }
                }
                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    GL.PopName();
                }


                // Only in render mode, and only for the hot arrow, the arrow's translated origin
                // is projected to build the screen drag vector.
                if (Operation != ModelDrawOperation.eOperationSelect)
                {
                    if (HotIndex == i + 1)
                    {
                        GL.GetFloat(GetPName.ModelviewMatrix, modelview);
                        GL.GetFloat(GetPName.ProjectionMatrix, projection);
                        GL.GetInteger(GetPName.Viewport, viewport);
                        Vector3 temp1 = new Vector3();
                        Vector3 temp1p;
                        if (_2xMath.Project(ref temp1, ref modelview, ref projection, ref viewport, out temp1p))
                        {
                            if (HotIndex <= 3)
                            {
                                m_ScreenVector.X = (int)temp1p.X - m_ScreenLocate[0].X;
                                m_ScreenVector.Y = m_ScreenLocate[0].Y - (int)temp1p.Y;
                            }
                            else
                            {
                                m_ScreenVector.X = (int)temp1p.X - m_ScreenLocate[1].X;
                                m_ScreenVector.Y = m_ScreenLocate[1].Y - (int)temp1p.Y;
                            }
                        }
                    }
                }



                GL.PopMatrix();
            }


            // Free-move squares are shown only in perspective view, with world coordinates and
            // directional movement on.
            if (this.m_DirectionalMove && m_IsWorldCrd && (Camera.viewMode == ViewMode.eViewPerspective ))
            {
                DrawFreeMoveCube(Operation, Camera);
            }

            GL.PopMatrix();



        }

        /// <summary>
        /// Controls both the face-on cubes in DrawMove and whether free-move squares are drawn.
        /// </summary>
        bool m_DirectionalMove;
        public bool DirectionalMove
        {
            set
            {
                m_DirectionalMove = value;
            }
        }

        public bool ChangeMovePosition
        {
            get { return m_ChangeMovePosition; }
            set { m_ChangeMovePosition = value; }
        }
        public bool PutDropToFloor
        {
            set
            {
                m_PutDropToFloor = value;
            }
        }
        /// <summary>
        /// Draws six 0.2 by 0.2 squares, two at 0.7 along each axis facing opposite ways, and only
        /// those whose normal does not point along the camera look vector. Square i is named i + 4,
        /// matching the face-on numbering: +Z 4, +Y 5, -X 6, -Z 7, -Y 8, +X 9.
        /// </summary>
        public void DrawFreeMoveCube(ModelDrawOperation Operation, _2xCamera Camera)
        {
            float[] YellolCol = { 1.0f, 1.0f, 0.0f, 0.1f };
            float[] BlackCol = { 0, 0, 0, 0.4f };
            float[] WhiteCol = { 0.8f, 0.8f, 1.0f, 0.5f };
            float[] SpecularCol = { 0.8f, 0.8f, 0.8f, 1.0f };
            float[] Ambient = { this.m_Ambient, this.m_Ambient, this.m_Ambient, 1.0f };
            for (int i = 0; i < 6; ++i)
            {

                if (this.m_HotIndex == i + 4)
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, WhiteCol);
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, SpecularCol);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, YellolCol);
                    GL.Material(MaterialFace.Front, MaterialParameter.Ambient, Ambient);
                }

                GL.PushMatrix();
                float ul, ur, dh, dw;
                ul = -0.1f;
                ur = 0.1f;
                dh = 0.2f;
                dw = 0.2f;
                // Normal is the quad's local normal passed to GL, while normal tracks the face
                // direction after each case's rotation and is used only for the facing test.
                Vector3 Normal = new Vector3(0, 0, 1);
                Vector3 normal;
                normal = new Vector3(0, 0, 0);
                switch (i)
                {
                    case 0:
                        GL.Translate(0, 0, 0.7);
                        normal.Z = 1;
                        break;
                    case 1:
                        GL.Translate(0, 0.7, 0);
                        GL.Rotate(-90, 1, 0, 0);
                        normal.Y = 1;
                        break;
                    case 2:
                        GL.Translate(0.7, 0, 0);
                        GL.Rotate(-90, 0, 1, 0);
                        normal.X = -1;
                        break;
                    case 3:
                        GL.Translate(0, 0, 0.7);
                        GL.Rotate(180, 0, 1, 0);
                        normal.Z = -1;
                        break;
                    case 4:
                        GL.Translate(0, 0.7, 0);
                        GL.Rotate(90, 1, 0, 0);
                        normal.Y = -1;
                        break;
                    case 5:
                        GL.Translate(0.7, 0, 0);
                        GL.Rotate(90, 0, 1, 0);
                        normal.X = 1;
                        break;
                    default:
                        break;
                }
                float Dot;
                Vector3 CV_Vect = Camera.LookVect();
                Vector3.Dot(ref normal, ref CV_Vect, out Dot);

                // Dot <= 0 keeps squares facing the camera, and edge-on ones at exactly zero.
                if(Dot <= 0)
                {
                    //realy draw
                    if (Operation == ModelDrawOperation.eOperationSelect)
                    {
                        GL.PushName(i + 4);
                    }
                    GL.Begin(PrimitiveType.Quads);
                    GL.Normal3(Normal);
                    // The corners run from (-0.1, 0.1) to (0.1, -0.1), since ul + dh = 0.1 and ur
                    // - dw = -0.1.
                    GL.Vertex3((float)ul, (float)ur, 0);
                    GL.Normal3(Normal);
                    GL.Vertex3((float)ul, (float)(ur - dw), 0);
                    GL.Normal3(Normal);
                    GL.Vertex3((float)(ul + dh), (float)(ur - dw), 0);
                    GL.Normal3(Normal);
                    GL.Vertex3((float)(ul + dh), (float)ur, 0);
                    GL.End();
                    if (Operation == ModelDrawOperation.eOperationSelect)
                    {
                        GL.PopName();
                    }

                    // The black outline is drawn unnamed after PopName, so it is not a separate
                    // pick target.
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, BlackCol);
                    GL.LineWidth(1.0f);
                    GL.Begin(PrimitiveType.LineLoop);
                    GL.Vertex3((float)ul, (float)ur, 0);
                    GL.Vertex3((float)ul, (float)(ur - dw), 0);
                    GL.Vertex3((float)(ul + dh), (float)(ur - dw), 0);
                    GL.Vertex3((float)(ul + dh), (float)ur, 0);
                    GL.End();
                }



                GL.PopMatrix();
            }
        }


        /// <summary>
        /// Draws one small anchor cube, at a quarter of the gizmo size and turned by the
        /// manipulator rotation, named index + 10.
        /// </summary>
        public void DrawMovePositionCube(ModelDrawOperation Operation, int index, Vector3 pos, int Locate)
        {
            // In select mode the current anchor is skipped, so only the other anchors can be
            // picked.
            if( (index == Locate) && (Operation == ModelDrawOperation.eOperationSelect) )
            {
                return;
            }


            Color4 BlackCol = new Color4(0.2f, 0.2f, 1.0f, 0.8f);
            Color4 WhiteCol = new Color4(0.8f, 0.8f, 1.0f, 0.6f);
            Color4 SpecularCol = new Color4(0.8f, 0.8f, 0.8f, 1.0f);

            int HotIndex = this.m_HotIndex;
            Color4 Ambient = new Color4(this.m_Ambient, this.m_Ambient, this.m_Ambient, 1.0f);

            Matrix4 MatQ;
            MatQ = new Matrix4();
            GL.PushMatrix();
            GL.Translate(pos.X, pos.Y, pos.Z);
            MatQ = Matrix4.CreateFromQuaternion(m_QuatManipulator);
            GL.MultMatrix(ref MatQ);
            GL.Scale(m_Size.X * 0.25, m_Size.Y * 0.25, m_Size.Z * 0.25);

            GL.PushMatrix();
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, BlackCol);
            // Highlighted when hot, or when it is the current anchor.
            if ((HotIndex == index + 10) || (index == Locate))
            {
                GL.Material(MaterialFace.Front, MaterialParameter.Ambient, SpecularCol);
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, WhiteCol);
            }
            else
            {
                GL.Material(MaterialFace.Front, MaterialParameter.Ambient, Ambient);
            }
            if (Operation == ModelDrawOperation.eOperationSelect)
            {
                GL.PushName(index + 10);
            }

            m_Primitive.DrawModelCube();
            if (Operation == ModelDrawOperation.eOperationSelect)
            {
                GL.PopName();
            }
            GL.PopMatrix();
            GL.PopMatrix();
        }



        /// <summary>
        /// Set by Draw and read by JudgeHit to give arrows and face-on hits priority over anchor
        /// cubes.
        /// </summary>
        bool m_CubeDrawing;
        /// <summary>
        /// Disables the anchor cubes for non-comment models when false.
        /// </summary>
        bool m_ChangeMovePosition;
        /// <summary>
        /// Shows the two floor buttons in DrawMove when true.
        /// </summary>
        bool m_PutDropToFloor;
    }
}
