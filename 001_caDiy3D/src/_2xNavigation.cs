/*
 * Draws and hit-tests the navigation widgets of a 3D view in immediate-mode OpenGL: a small view
 * cube with coloured axes in a 100×100 corner viewport, plus flat textured buttons placed in
 * window pixels. SetHDC must run first, with a current GL context, because it loads the icon and
 * cube-face bitmaps into textures and sets the flag DrawNavigation checks. DrawNavigation copies
 * the view camera's angles into a private camera and draws the cube, then the buttons.
 * HotSelection reuses that camera state to pick a cube face, HotSelectionControl tests button
 * rectangles, and both store hover state in fields that the next draw reads for highlighting.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;

namespace caDiy3D
{
    /// <summary>
    /// View(ComeraController)の構成要素
    /// 画像はサブウィンドウとして描画されます
    /// </summary>
    class _2xNavigation
    {
        //反射光
        private float m_Specular;
        //環境光
        private float m_Ambient;
        //ハイライト
        private float m_Highlight;
        //各カメラ情報
        private _2xCamera m_NaviCam;        //ナビゲータ生成用
        private _2xCamera m_OpeCam;
        /// <summary>
        /// Only its device-context handle is used here; SetHDC passes it on before the textures are
        /// loaded.
        /// </summary>
        private _2xText m_TextMng;          //ナビゲータに描画する文字情報
        private _2xPrimitive m_Primitive;   //ナビゲータに描画する形状情報
        //描画する3Dウィンドウの視点
        private ViewingMode m_nowViewingMode;

        //テクスチャID保管場所
        private int[] m_idTexture;
        /// <summary>
        /// Six GL texture names for the cube-face label images, indexed by (int)TexNavigation;
        /// m_idTexture above holds thirteen, indexed by (int)TexIconType. Both stay zero until
        /// Initialize fills them.
        /// </summary>
        private int[] m_idTexNavi;
        //ウィンドウの横幅
        private int m_ViewWidth;
        //ウィンドウの縦幅
        private int m_ViewHeight;
        //の描画されているオブジェクトの数によって可変にする必要があります
        //objectにたくさんのオブジェクトがあると、selectionBuffを大きめに
        //しないと、（Overflowしないように）きただめです。
        private const int SelectionBuffSize = 4096;
        /// <summary>
        /// Receives OpenGL select-mode hit records in HotSelection; GL.SelectBuffer is handed its
        /// full length, SelectionBuffSize ints.
        /// </summary>
        private int[] m_SelectionBuff;

        //テクスチャ(ナビゲータ画像)の初期化を行た場合はtrue
        private bool Initialized;
        private bool m_LimitMode;
        //文字表記が黒(false)か白(true)か
        private bool m_IsFontBlack;
        //ナビゲータの位置情報格納
        private Vector3d m_vPosition;
        //ナビゲータの向き情報格納
        private Vector3d m_vEuler;
        //ナビゲータの大きさ情報格納
        private Vector3d m_vSize;
        //ナビゲータのホットインデックス番号
        private int m_HotIndex;
        //サウンドが再生出来るかのフラグ
        private bool m_IsSoundEnable;
        //フィギュアモードかウォークスルーモードかのフラグ
        private bool m_IsFigureMode;
        //ナビゲータのホットコントロール種類
        private ControlIconType m_HotControl;
        //ナビゲータのホット状態の設定
        private SettingIconType m_HotSetting;
        //ナビゲータのコントロールボタンのクリックフラグ
        private bool m_IsControlExecute;



        //----プロパティ

        /// <summary>
        /// リミットモードを設定します
        /// </summary>
        public bool IsLimitMode { set { m_LimitMode = value; } }

        /// <summary>
        /// 文字表記を変更します
        /// </summary>
        public bool IsFontBlack { get { return m_IsFontBlack; } set { m_IsFontBlack = value; } }
        /// <summary>
        /// ナビゲータの位置情報格納、取得
        /// </summary>
        public Vector3d Position { get { return m_vPosition; } set { m_vPosition = value; } }
        /// <summary>
        /// ナビゲータの向き情報格納、取得
        /// </summary>
        public Vector3d Euler { get { return m_vEuler; } set { m_vEuler = value; } }
        /// <summary>
        /// ナビゲータの大きさ情報格納、取得
        /// </summary>
        public Vector3d Size { get { return m_vSize; } set { m_vSize = value; } }
        /// <summary>
        /// ナビゲータのホットインデックス番号取得
        /// </summary>
        public int HotIndex { get { return m_HotIndex; } set { m_HotIndex = value; } }

        /// <summary>
        /// カメラが選択されているフラグ
        /// </summary>
        public bool Selected { get; set; } = false;
        /// <summary>
        /// サウンドが再生出来るかのフラグ
        /// </summary>
        public bool IsSoundEnable { get { return m_IsSoundEnable; } set { m_IsSoundEnable = value; } }
        /// <summary>
        /// フィギュアモードかウォークスルーモードかのフラグ
        /// </summary>
        public bool IsFigureMode
        {
            get { return m_IsFigureMode; }
            set
            {
                m_IsFigureMode = value;
                // The event is raised on every assignment, including one that keeps the same
                // value.
                OnFigureModeChanged(new EventArgs());
            }
        }
        /// <summary>
        /// Raised from the IsFigureMode setter with an empty EventArgs; handlers run synchronously
        /// on the thread that assigned the property.
        /// </summary>
        public event EventHandler<System.EventArgs> FigureModeChanged;
        //イベント発生メソッド
        protected virtual void OnFigureModeChanged(EventArgs e)
        {
            // Skips raising when no handler is subscribed, since invoking a null delegate would
            // throw.
            if (FigureModeChanged != null)
            {
                //値が変化した事を通知
                FigureModeChanged(this, e); // ここでイベント発生
            }
        }
        /// <summary>
        /// ナビバーのコントロール種類
        /// </summary>
        public ControlIconType HotControl { get { return m_HotControl; } set { m_HotControl = value; } }
        /// <summary>
        /// ナビバーのホット状態の設定
        /// </summary>
        public SettingIconType HotSetting { get { return m_HotSetting; } set { m_HotSetting = value; } }
        /// <summary>
        /// ナビバーのコントロールボタンのクリックフラグ
        /// </summary>
        public bool IsControlExecute { get { return m_IsControlExecute; } set { m_IsControlExecute = value; } }

        //----パブリックメンバー

        /// <summary>
        /// ウィンドウの横幅を設定します
        /// </summary>
        public int ViewWidth { set { m_ViewWidth = value; } }
        /// <summary>
        /// ウィンドウの縦幅を設定します
        /// </summary>
        public int ViewHeight { set { m_ViewHeight = value; } }

        /// <summary>
        /// _2xNavigationクラスのコンストラクタ
        /// </summary>
        public _2xNavigation()
        {
            // 変数の初期化
            m_vPosition = new Vector3d(0, 0, 0);
            m_vSize = new Vector3d(0.75, 0.75, 0.75);
            // Kept apart from the view's own camera: DrawNavigationMain copies only the view's
            // angles and mode into it, so this camera's distance stays fixed.
            m_NaviCam = new _2xCamera();
            m_OpeCam = new _2xCamera();
            m_TextMng = new _2xText();
            m_Primitive = new _2xPrimitive();
            // Overwritten from the view camera by DrawNavigationMain; HotSelection compares it
            // with 0 to decide whether picking runs at all.
            m_nowViewingMode = ViewingMode.eViewingEye;
            // m_Ambient and m_Specular fill the arrays passed as material specular and emission by
            // the cone and button drawing, and m_Highlight is the shininess.
            m_Ambient = 0.4f;
            m_Specular = 0.1f;
            m_Highlight = 1.0f;
            m_IsFontBlack = true;
            Selected = false;
            // Stays false until SetHDC runs Initialize; DrawNavigation draws nothing before then.
            Initialized = false;
            m_IsSoundEnable = true;
            // 100×100 until the ViewWidth/ViewHeight setters run; every pixel-space button
            // position and hit rectangle is computed from these two values.
            m_ViewWidth = 100;
            m_ViewHeight = 100;
            m_HotControl = ControlIconType.ctrlTypeNone;
            m_HotSetting = SettingIconType.settingTypeNone;
            m_IsControlExecute = false;
            m_IsFigureMode = true;
            m_LimitMode = true;
            // Sizes must cover each enum value below the sentinels that end the loops in
            // Initialize: 13 icon images and 6 face images. A value past those counts would index
            // outside these arrays.
            m_idTexture = new int[13];
            m_idTexNavi = new int[6];
            m_SelectionBuff = new int[SelectionBuffSize];
        }

        /// <summary>
        /// ナビゲーターを描画するのに必要な処理
        /// IDを作成し、そのIDで利用するメモリに画像を読み込む処理
        /// </summary>
        private void Initialize()
        {
            // テクスチャIDを生成する
            // BitmapDataによる画像の生データの登録。
            //画像ロード。
            Bitmap bitmap = null;
            //テクスチャアイコンをすべて作成する処理
            foreach (TexIconType everyType in Enum.GetValues(typeof(TexIconType)))
            {
                // Enum.GetValues returns the values in numeric order, so stopping at the count
                // sentinel loads only the values below it, each used directly as an index into
                // m_idTexture.
                if (everyType == TexIconType.numTexIconType)
                {
                    break;
                }

                // Needs a current GL context; the name is stored at the enum's own index so the
                // draw methods can bind by (int)TexIconType.
                m_idTexture[(int)everyType] = GL.GenTexture();

                switch (everyType)
                {
                    case TexIconType.texIconTypePanNormal:
                        bitmap = new Bitmap(ResourceImage.ImagePanNormal);
                        break;

                    case TexIconType.texIconTypePanActive:
                        bitmap = new Bitmap(ResourceImage.ImagePanActive);
                        break;

                    case TexIconType.texIconTypeZoomNormal:
                        bitmap = new Bitmap(ResourceImage.ImageZoomNormal);
                        break;

                    case TexIconType.texIconTypeZoomActive:
                        bitmap = new Bitmap(ResourceImage.ImageZoomActive);
                        break;

                    case TexIconType.texIconTypeMoveNormal:
                        bitmap = new Bitmap(ResourceImage.ImageMoveNormal);
                        break;

                    case TexIconType.texIconTypeMoveActive:
                        bitmap = new Bitmap(ResourceImage.ImageMoveActive);
                        break;

                    case TexIconType.texIconTypeSoundOn:
                        bitmap = new Bitmap(ResourceImage.ImageSoundEnable);
                        break;

                    case TexIconType.texIconTypeSoundOff:
                        bitmap = new Bitmap(ResourceImage.ImageSoundDisable);
                        break;

                    case TexIconType.texIconTypeModeChange:
                        bitmap = new Bitmap(ResourceImage.ImageChangeMode);
                        break;

                    case TexIconType.texIconTypeWalkthrough:
                        bitmap = new Bitmap(ResourceImage.ImageWalk);
                        break;

                    case TexIconType.texIconTypeFigure:
                        bitmap = new Bitmap(ResourceImage.ImageFig);
                        break;

                    case TexIconType.texIconTypeHome:
                        bitmap = new Bitmap(ResourceImage.ImageHome);
                        break;

                    case TexIconType.texIconTypeAddObject:
                        bitmap = new Bitmap(ResourceImage.ImageObjectIcon);
                        break;

                    // A value with no case keeps whatever bitmap was assigned before it, so a new
                    // TexIconType value also needs its own case here.
                    default:
                        break;
                }
                //作成されテクスチャを指定します
                GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)everyType]);

                //生データを渡し、BitmapDataを作成する
                var btmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                     System.Drawing.Imaging.ImageLockMode.ReadOnly,
                     System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                //OpenGLに画像データを登録
                GL.TexImage2D(TextureTarget.Texture2D,
                        0,
                        PixelInternalFormat.Rgba,
                        btmpData.Width, btmpData.Height,
                        0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, //テクスチャー上にBitmapデータを渡す
                        OpenTK.Graphics.OpenGL.PixelType.UnsignedByte,  //Byteごとにそのデータ
                        btmpData.Scan0);
                // Format32bppArgb keeps each pixel in memory as B, G, R, A bytes, which is why the
                // upload names Bgra with UnsignedByte. Only level 0 is uploaded.
                bitmap.Dispose();
            }
            //ナビゲーターのテクスチャの作成
            foreach (TexNavigation everyType in Enum.GetValues(typeof(TexNavigation)))
            {
                // Same sentinel rule as above: only TexNavigation values below the count are
                // loaded.
                if (everyType == TexNavigation.numTexNaviText)
                {
                    break;
                }

                m_idTexNavi[(int)everyType] = GL.GenTexture();
                // DrawSpaceNavigation later reads these slots by literal index, so the numeric
                // values of TexNavigation decide which image ends up on which cube face.
                switch (everyType)
                {
                    case TexNavigation.texNaviFront:
                        bitmap = new Bitmap(ResourceImage.ImageTextFront);
                        break;

                    case TexNavigation.texNaviBack:
                        bitmap = new Bitmap(ResourceImage.ImageTextBack);
                        break;

                    case TexNavigation.texNaviLeft:
                        bitmap = new Bitmap(ResourceImage.ImageTextLeft);
                        break;

                    case TexNavigation.texNaviRight:
                        bitmap = new Bitmap(ResourceImage.ImageTextRight);
                        break;

                    case TexNavigation.texNaviTop:
                        bitmap = new Bitmap(ResourceImage.ImageTextTop);
                        break;

                    case TexNavigation.texNaviBottom:
                        bitmap = new Bitmap(ResourceImage.ImageTextBottom);
                        break;
                }
                GL.BindTexture(TextureTarget.Texture2D, m_idTexNavi[(int)everyType]);

                //生データを渡し、BitmapDataを作成する
                var btmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                     System.Drawing.Imaging.ImageLockMode.ReadOnly,
                     System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                //OpenGLに画像データを登録
                GL.TexImage2D(TextureTarget.Texture2D,
                        0,
                        PixelInternalFormat.Rgba,
                        btmpData.Width, btmpData.Height,
                        0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                        OpenTK.Graphics.OpenGL.PixelType.UnsignedByte,
                        btmpData.Scan0);
                // As with the icons, no mipmap levels exist; the draw methods set the min filter
                // to Nearest each time, which a texture with only level 0 needs in order to be
                // sampled.
                bitmap.Dispose();
            }

            // Set only after both loops complete, so an exception while loading a resource leaves
            // DrawNavigation disabled.
            Initialized = true;
        }

        /// <summary>
        /// _2xText内のメンバー変数m_hDCにコントロールのデバイスコンテキストを
        /// 渡すメソッド
        /// </summary>
        /// <param name="hdc">デバイスコンテキストへのポインタ</param>
        public void SetHDC(IntPtr hdc)
        {
            //デバイスコンテキストを設定
            m_TextMng.hDC = hdc;

            //テクスチャの初期化
            this.Initialize();
        }

        /// <summary>
        /// ナビゲータに適用する光源の初期化
        /// </summary>
        private void NavigationLighting(int mode)
        {
            // 画像シェーディングを行うとき
            if (mode == 1)
            {
                // 現在の光源設定
                GL.Enable(EnableCap.Lighting);              // ライティングを使う
                // Mode 1 swaps the scene's lights 0 and 1 for lights 2 and 3; any other value
                // swaps them back.
                GL.Disable(EnableCap.Light0);              // ライト0は使わない
                GL.Disable(EnableCap.Light1);              // ライト1は使わない
                GL.Enable(EnableCap.Light2);               // ライト2は使う
                GL.Enable(EnableCap.Light3);               // ライト3は使う

                // 光源設定用
                float[] diffuse, specular, ambient, position;

                diffuse = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };   // 拡散光
                specular = new float[] { 0.3f, 0.3f, 0.3f, 1.0f };   // 鏡面反射光
                ambient = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };   // 環境光
                // w = 0 makes this a directional light; GL transforms the direction by the
                // modelview matrix current when GL.Light is called.
                position = new float[] { 0f, 0f, -2.5f, 0f }; // 方向

                // 光源の方向
                GL.Light(LightName.Light2, LightParameter.Position, position);
                GL.Light(LightName.Light3, LightParameter.Position, position);

                // 光源2に入力
                GL.Light(LightName.Light2, LightParameter.Diffuse, diffuse);
                GL.Light(LightName.Light2, LightParameter.Specular, specular);
                GL.Light(LightName.Light2, LightParameter.Ambient, ambient);

                // 光源3に入力
                GL.Light(LightName.Light3, LightParameter.Diffuse, diffuse);
                GL.Light(LightName.Light3, LightParameter.Specular, specular);
                GL.Light(LightName.Light3, LightParameter.Ambient, ambient);

            }
            // 通常のシェーディングを行うとき
            else
            {
                // 現在の光源設定
                GL.Disable(EnableCap.Light2);
                // This branch only switches lights; the parameters of lights 2 and 3 remain as
                // last set, which DrawSpaceNavigation overwrites anyway.
                GL.Disable(EnableCap.Light3);

                GL.Enable(EnableCap.Light0);              // ライト0は使う
                GL.Enable(EnableCap.Light1);              // ライト1は使う
                GL.Enable(EnableCap.Lighting);
            }
        }

        public void DrawNavigation(ModelDrawOperation Operation, _2xCamera Camera, bool IsTabletMode)
        {
            //初期化ができてない場合は抜ける
            if (!Initialized) return;
           
            // Must run before HotSelection on later mouse moves: it copies the view camera's
            // angles and viewing mode into the fields that picking reads.
            DrawNavigationMain(Camera);   //ナビゲータ本体を描画
            // Only the home setting button is drawn here; the sound and mode buttons appear only
            // when a caller draws them through DrawSettingIcon.
            DrawSettingIcon(SettingIconType.settingTypeHome);
            // In tablet mode the pan and zoom buttons are not drawn, and HotSelectionControl does
            // not hit-test them either.
            if (IsTabletMode == false)
            {
                DrawViewControlIcon(ControlIconType.ctrlTypePan);   //ナビゲータコントロール（Pan(移動）)を描画
                DrawViewControlIcon(ControlIconType.ctrlTypeZoom);  //ナビゲータコントロール（Zoom(拡大)）を描画
            }
 
        }

        /// <summary>
        /// ナビゲータの本体を描画するメソッド
        /// </summary>
        private void DrawNavigationMain(_2xCamera Camera)
        {
            //渡された3Dカメラの情報
            m_NaviCam.dist = 3;
            // Only view mode and angles are copied; the fixed distance of 3 keeps the cube the
            // same size on screen whatever the main camera's zoom.
            m_NaviCam.viewMode = Camera.viewMode;
            m_NaviCam.theta = Camera.theta;
            m_NaviCam.phai = Camera.phai;
            m_NaviCam.Position();

            // HotSelection reads this copy to decide whether face picking is enabled.
            m_nowViewingMode = Camera.ViewingMode;

            GL.PushMatrix();

            float h;    // 表示エリアのアスペクト比（横/縦）

            //ウィンドウサイズからナビゲータのビューサイズを作成
            float width = 100;
            // A fixed 100×100 square at the window's bottom-left (GL viewport origin), not scaled
            // with the window; HotSelection repeats the same numbers so picks line up with what is
            // drawn.
            float height = 100;

            // ナビゲータ生成のためのカメラ設定
            GL.Viewport(0, 0, (int)width, (int)height);    // ビュー空間の生成
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();

            // アスペクト比
            h = width / height;

            // ナビゲータカメラの情報セット
            m_NaviCam.ViewSet(h);

            // The navigation camera's view matrix is multiplied onto an identity modelview so the
            // cube rotates with the view but stays centred.
            Matrix4 mCam = m_NaviCam.LookAt();

            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.MultMatrix(ref mCam);

            // ナビゲータの座標軸の描画
            DrawSpaceNavigation(ModelDrawOperation.eOperationDraw);

            // 変換の初期化
            GL.PopMatrix();

        }

        /// <summary>
        /// ナビゲータ本体の描画
        /// </summary>
        /// <param name="Operation"></param>
        private void DrawSpaceNavigation(ModelDrawOperation Operation)
        {

            float[][] vertex = new float[10][];

            // Cone diffuse colours: X blue, Y green, Z red, matching the line colours below.
            float[] xColor = new float[4] { 0.2f, 0.2f, 1f, 0.1f };
            float[] yColor = new float[4] { 0.2f, 1f, 0.2f, 0.1f };
            float[] zColor = new float[4] { 1f, 0.2f, 0.2f, 0.1f };
            float[] ambient = new float[4] { m_Ambient, m_Ambient, m_Ambient, 1f };
            float[] specular = new float[4] { m_Specular, m_Specular, m_Specular, 1f };


            //描画するナビゲータの中心位置を取得し、
            //ナビゲータ軸表示の中心点として平行移動
            GL.PushMatrix();
            // Everything below is drawn relative to m_vPosition, the origin unless a caller sets
            // Position.
            GL.Translate(m_vPosition.X, m_vPosition.Y, m_vPosition.Z);

            // ナビゲータ軸の描画
            GL.Disable(EnableCap.Lighting);
            // Lighting is off so the Color3 calls colour the axis lines directly.
            GL.LineWidth(2.0f);
            GL.Begin(PrimitiveType.Lines);
            // 軸の位置決め
            vertex[0] = new float[3] { 0, 0, 0 };
            vertex[1] = new float[3] { 0.3f, 0.0f, 0.0f };
            vertex[2] = new float[3] { 0.0f, 0.3f, 0.0f };
            vertex[3] = new float[3] { 0.0f, 0.0f, 0.3f };

            // 各軸の描画
            GL.Color3(1f, 0.2f, 0.2f);
            // Each segment runs from the origin to 0.3 along its axis, where the matching cone is
            // placed: Z red, X blue, Y green.
            GL.Vertex3(vertex[0]);
            GL.Vertex3(vertex[3]);
            GL.Color3(0.2f, 0.2f, 1f);
            GL.Vertex3(vertex[0]);
            GL.Vertex3(vertex[1]);
            GL.Color3(0.2f, 1f, 0.2f);
            GL.Vertex3(vertex[0]);
            GL.Vertex3(vertex[2]);
            GL.End();
            //3本の円錐の描画
            NavigationLighting(1);   //光源の処理
            float[] diffuse2, specular2, ambient2, position;

            diffuse2 = new float[] { 0.5f, 0.5f, 0.5f, 1.0f };   // 拡散光
            specular2 = new float[] { 0.6f, 0.6f, 0.6f, 1.0f };   // 鏡面反射光
            ambient2 = new float[] { 0.0f, 0.0f, 0.0f, 0.0f };   // 環境光
            position = new float[] { 0f, 0f, 5f, 0f };        // 光源の方向



            // The light direction is the navigation camera's position scaled by 3 with w = 0, so
            // the cones are lit from the viewer's side at any rotation.
            position[0] = (float)m_NaviCam.vPosition[0] * 3f;
            position[1] = (float)m_NaviCam.vPosition[1] * 3f;
            position[2] = (float)m_NaviCam.vPosition[2] * 3f;


            GL.Light(LightName.Light2, LightParameter.Position, position);
            GL.Light(LightName.Light3, LightParameter.Position, position);

            // 光源2に入力
            GL.Light(LightName.Light2, LightParameter.Diffuse, diffuse2);
            GL.Light(LightName.Light2, LightParameter.Specular, specular2);
            GL.Light(LightName.Light2, LightParameter.Ambient, ambient2);


            // 光源3に入力
            GL.Light(LightName.Light3, LightParameter.Diffuse, diffuse2);
            GL.Light(LightName.Light3, LightParameter.Specular, specular2);
            GL.Light(LightName.Light3, LightParameter.Ambient, ambient2);

            // マテリアルの設定
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, ambient);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, specular);
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, m_Highlight);

            // One pass per axis, each inside its own push/pop so translations and rotations do not
            // accumulate.
            for (int i = 0; i < 3; i++)
            {
                GL.PushMatrix();
                switch (i)
                {
                    case 0:
                        // Cones sit at the ends of the axis lines, 0.3 from the origin.
                        GL.Translate(0f, 0f, 0.3f);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, zColor);
                        break;

                    case 1:
                        GL.Translate(0f, 0.3f, 0f);
                        // -90° about X turns local +Z onto +Y, and in the next case 90° about Y
                        // turns +Z onto +X, so the same cone call is oriented along each axis the
                        // way the Z case is.
                        GL.Rotate(-90f, 1, 0, 0);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, yColor);
                        break;

                    case 2:
                        GL.Translate(0.3f, 0f, 0f);
                        GL.Rotate(90f, 0, 1, 0);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, xColor);
                        break;
                }
                m_Primitive.DrawModelCone(0.07f, 0.2f);
                GL.PopMatrix();
            }

            // 以下ナビゲーターのボックスと文字の描画

            // ボックスの光源を変える
            float[] diffuseLightBox, specularLightBox, ambientLightBox, colorBox, colorBoxHot, positionBox;
            diffuseLightBox = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };   // 拡散光
            specularLightBox = new float[] { 0.3f, 0.3f, 0.3f, 1.0f };   // 鏡面反射光
            ambientLightBox = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };   // 環境光
            // Faces are translucent: alpha 0.6 normally, 0.9 for the hovered face; Blend is
            // enabled below so the alpha takes effect.
            colorBox = new float[] { 1.0f, 1.0f, 1.0f, 0.6f };   // 通常時の面の色
            colorBoxHot = new float[] { 1.0f, 1.0f, 1.0f, 0.9f };   // ハイライト時の面の色
            // Direction along -Z, replacing the camera-based direction used for the cones.
            positionBox = new float[] { 0f, 0f, -5f, 0f }; // 方向

            // 裏面は表示しない
            GL.CullFace(CullFaceMode.Back);
            // アルファ値を効かせるため
            GL.Enable(EnableCap.Blend);

            // 光源2に入力
            GL.Light(LightName.Light2, LightParameter.Diffuse, diffuseLightBox);
            GL.Light(LightName.Light2, LightParameter.Specular, specularLightBox);
            GL.Light(LightName.Light2, LightParameter.Ambient, ambientLightBox);
            GL.Light(LightName.Light2, LightParameter.Position, positionBox);

            // 光源3に入力
            GL.Light(LightName.Light3, LightParameter.Diffuse, diffuseLightBox);
            GL.Light(LightName.Light3, LightParameter.Specular, specularLightBox);
            GL.Light(LightName.Light3, LightParameter.Ambient, ambientLightBox);
            GL.Light(LightName.Light3, LightParameter.Position, positionBox);

            // テクスチャの貼り付け処理
            int id = 0;
            // Each quad is built in its own face space facing +Z, so one normal serves all six
            // faces.
            Vector3 normals = new Vector3(0f, 0f, 1f);
            GL.Enable(EnableCap.Texture2D);
            // Face k gets selection name k+1, so 0 in m_HotIndex means no face; e.g. k = 1 (Top)
            // is name 2 and highlights when HotIndex is 2.
            for (int k = 0; k < 6; k++)
            {
                // ナビゲータの面ごとにハイライトさせるための処理
                if (m_HotIndex == k + 1)
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorBoxHot);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorBox);
                }

                // Names are pushed only while picking; in normal draw mode the name stack is
                // untouched.
                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    // SelectParts
                    GL.PushName(k + 1);
                }

                GL.PushMatrix();

                // 当たり判定の大きさと平行移動の設定
                float x0 = -0.3f;
                float y0 = 0.3f;
                float w = 0.6f;
                float h2 = 0.6f;
                // x0, y0, w, h2 describe a 0.6×0.6 square from (-0.3, 0.3) to (0.3, -0.3); each
                // case moves it 0.3 out along an axis and turns it, assembling a cube of side 0.6
                // around the navigator origin.
                switch (k)
                {
                    case 0:
                        // Front
                        GL.Translate(0f, 0f, 0.3f);
                        // Slots are chosen by literal number, not by TexNavigation name: Front 0,
                        // Top 4, Right 2, Back 1, Bottom 5, Left 3.
                        id = m_idTexNavi[0];
                        break;

                    case 1:
                        // Top
                        GL.Translate(0f, 0.3f, 0f);
                        GL.Rotate(-90f, 1f, 0f, 0f);
                        id = m_idTexNavi[4];
                        break;

                    case 2:
                        // Right
                        GL.Translate(0.3f, 0f, 0f);
                        GL.Rotate(90f, 0f, 1f, 0f);
                        id = m_idTexNavi[2];
                        break;

                    case 3:
                        // Back
                        GL.Translate(0f, 0f, -0.3f);
                        // A half turn about Y makes the quad face -Z while keeping its front side
                        // outward.
                        GL.Rotate(180f, 0f, 1f, 0f);
                        id = m_idTexNavi[1];
                        break;

                    case 4:
                        // Bottom
                        GL.Translate(0f, -0.3f, 0f);
                        GL.Rotate(90f, 1f, 0f, 0f);
                        id = m_idTexNavi[5];
                        break;

                    case 5:

                        // Left
                        GL.Translate(-0.3f, 0f, 0f);
                        // -90° about Y turns the quad's +Z normal onto -X.
                        GL.Rotate(-90f, 0f, 1f, 0f);
                        id = m_idTexNavi[3];

                        break;
                }

                // テクスチャを利用する
                GL.BindTexture(TextureTarget.Texture2D, id);

                // テクスチャのパラメータ指定
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });  // 境界色の設定
                // Set on each draw because these are per-texture parameters; Nearest for
                // minification matters because Initialize uploads no mipmap levels.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp); // S方向の折り返し
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp); // T方向の折り返し
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);  // 縮小処理
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);  // 拡大処理

                // ナビゲータのテクスチャ描画
                GL.Begin(PrimitiveType.Quads);   // 2次元の四角を描画
                // Vertices run top-left, bottom-left, bottom-right, top-right, counter-clockwise
                // seen from +Z, so the face is front-facing along its normal. Texture (0,0) sits
                // at the top-left, matching the first uploaded bitmap row, so labels read upright.
                GL.Normal3(normals);
                GL.TexCoord2(Vector2.Zero); // テクスチャのやり取り
                GL.Vertex3(x0, y0, 0);  // 座標指定
                GL.Normal3(normals);
                GL.TexCoord2(Vector2.UnitY);
                GL.Vertex3(x0, y0 - h2, 0);
                GL.Normal3(normals);
                GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
                GL.Vertex3(x0 + w, y0 - h2, 0);
                GL.Normal3(normals);
                GL.TexCoord2(Vector2.UnitX);
                GL.Vertex3(x0 + w, y0, 0);
                GL.End();

                GL.PopMatrix();
                // Pops the face name pushed above, keeping the name stack balanced per face.
                if (Operation == ModelDrawOperation.eOperationSelect)
                {
                    // 描画設定を終わる
                    GL.PopName();
                }
            }
            GL.Disable(EnableCap.Texture2D);
            GL.Disable(EnableCap.Blend);
            // Restores lights 0 and 1 for the main scene once the cube is done.
            NavigationLighting(0);   //光源の処理

            //ナビゲータ位置への移動を終わる
            GL.PopMatrix();

        }

        /// <summary>
        /// ナビゲータの表示角度に応じて、ナビゲータボックスのハイライトをさせられるか決定
        /// </summary>
        /// <param name="MousePoint">マウスのポジション</param>
        /// <returns>結果</returns>
        public bool HotSelection(Point MousePoint, ref string message)
        {

            float h;    // 表示エリアサイズ

            int[] vp = new int[4]; // View port設定 左下と幅と高さ

            // 使わない場合
            if (m_NaviCam.viewMode != ViewMode.eViewPerspective || m_NaviCam.RealPrintFrameMode || m_nowViewingMode == 0)
            {
                // Picking is off outside perspective view, in real print frame mode, or when the
                // viewing mode is 0: only the eye-view tooltip is cleared (other messages are
                // kept) and no face stays hot.
                message = message == Properties.Resources.mainWSEyeView ? "" : message;
                m_HotIndex = 0;
                return false;
            }

            // ナビゲータ生成のためのカメラ設定
            float width = 100;
            // Same viewport and camera setup as DrawNavigationMain, using the angles that call
            // last copied, so picking transforms match what was drawn.
            float height = 100;
            GL.Viewport(0, 0, (int)width, (int)height); // ビュー空間の生成
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();

            // アスペクト比
            h = width / height;

            // ナビゲータカメラの情報セット
            m_NaviCam.ViewSet(h);

            Matrix4 mCam = m_NaviCam.LookAt();


            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // The modelview set here is what DrawSpaceNavigation draws under during selection.
            GL.MultMatrix(ref mCam); // マトリクスのかけ算

            // ナビゲータのOpenGL標準のView port 取得
            GL.GetInteger(GetPName.Viewport, vp);

            // 該当ビューの名前スタック設定
            GL.SelectBuffer(SelectionBuffSize, m_SelectionBuff);

            // 描画
            GL.RenderMode(RenderingMode.Select);
            // Select mode must be entered before InitNames; hits are collected from here until the
            // switch back to Render below.
            GL.InitNames();

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            GL.Enable(EnableCap.DepthTest);
            GL.PushMatrix();
            // The pick region is built on a fresh projection before the camera projection is set
            // by ViewSet.
            GL.LoadIdentity();

            // マウスの位置にクリッピング設定
            GL.Translate((vp[2] - 2 * (MousePoint.X - vp[0])) / (double)5,
                (vp[3] - 2 * (MousePoint.Y - vp[1])) / (double)5, 0);
            // With the Translate above, this is the standard pick-matrix formula for a 5×5-pixel
            // region centred on MousePoint. E.g. viewport (0,0,100,100) and mouse (50,50):
            // translate (0,0), scale (20,20), so only the central 5×5 pixels map into the clip
            // volume.
            GL.Scale(vp[2] / (double)5, vp[3] / (double)5, 1);

            //アスペクト比
            h = vp[2] / (float)vp[3];

            // ナビゲータカメラの設定
            m_NaviCam.ViewSet(h);

            GL.MatrixMode(MatrixMode.Modelview);

            // ナビゲータ本体の描画
            DrawSpaceNavigation(ModelDrawOperation.eOperationSelect);

            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);

            // Pops the pick projection pushed before drawing.
            GL.PopMatrix();

            // The return value is the number of hit records written to m_SelectionBuff.
            int flag = GL.RenderMode(RenderingMode.Render); // 選択モードを終了してレンダーモードに戻す

            if (flag > 0)
            {
                // 最も近いオブジェクトを選択
                // バッファには、すべて番号→Z小さい→大きい順（0.0～1.0）で格納されている
                int n;
                int ptr = 0;
                // Starts above any possible depth (window depths are 0..1), so the first named hit
                // always wins its first comparison.
                double z1 = 99999.9;
                double d = 0;

                for (int i = 0; i < flag; i++)
                {
                    // Window座標系のZの範囲は0.0～1.0
                    n = m_SelectionBuff[ptr];
                    // Each record is: name count n, min depth, max depth, then n names. Records
                    // with no names, from primitives drawn while the name stack was empty such as
                    // the axes and cones, are skipped.
                    if (n > 0)
                    {
                        // The min depth is stored scaled to the full 32-bit range; dividing by
                        // 0xFFFFFFFF maps it back toward 0..1.
                        d = (double)m_SelectionBuff[ptr + 1] / 0xFFFFFFFF;
                        // Truncated to five decimals so nearly equal depths compare equal, with <=
                        // letting a tie go to the later record. E.g. 0.1234567 becomes 0.12345.
                        d = (int)(d * 100000) / 100000.0;
                        if (d <= z1)
                        {
                            z1 = d;
                            // The first name in the record is the face number k+1 pushed in
                            // DrawSpaceNavigation.
                            m_HotIndex = m_SelectionBuff[ptr + 3];
                        }
                    }
                    // Skips the three header words plus n names; e.g. a record with one name
                    // advances ptr by 4.
                    ptr += 3 + n;
                }
            }
            else
            {
                m_HotIndex = 0;
            }

            // Leaves Modelview active for the caller.
            GL.MatrixMode(MatrixMode.Modelview);

            // オブジェクトが選択されていないとき
            if (flag == 0)
            {
                // No face under the mouse: only the eye-view tooltip is cleared.
                message = message == Properties.Resources.mainWSEyeView ? "" : message;
                if (m_HotIndex != 0)
                {
                    // ナビゲータが変化したときだけ、更新
                    m_HotIndex = 0; // 未ホット状態
                    return true;
                }
                return false;
            }
            else
            {
                // Any hit shows the eye-view tooltip and returns true so the caller redraws with
                // the new hot face.
                message = Properties.Resources.mainWSEyeView;
                return true;
            }
        }

        /// <summary>
        /// ナビバーの設定ボタンを描画します
        /// </summary>
        /// <param name="type"></param>
        public void DrawSettingIcon(SettingIconType type)
        {
            GL.Enable(EnableCap.Blend);

            // Diffuse colour is black in both cases; only the alpha changes, 0.5 normal and 0.9
            // hovered.
            float[] colorNormal = new float[] { 0, 0, 0, 0.5f };    // 不透明度0.5fで黒
            float[] colorAct = new float[] { 0, 0, 0, 0.9f };   // 不透明度0.9fで黒

            GL.PushMatrix();

            float[] ambient, specular;

            ambient = new float[] { m_Ambient, m_Ambient, m_Ambient, 1 };  // 0.4
            specular = new float[] { m_Specular, m_Specular, m_Specular, 1 }; // 0.1

            // Uses the same material values as the cube cones so button shading matches.
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, ambient);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, specular);
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, m_Highlight);

            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);

            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Normalize);
            // Covers the whole window, replacing the 100×100 cube viewport.
            GL.Viewport(0, 0, m_ViewWidth, m_ViewHeight);
            //----オルソビュー設定
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Bottom and top are swapped so (0,0) is the window's top-left and y grows downward,
            // like mouse coordinates; button positions below are in those pixels.
            GL.Ortho(0.0, m_ViewWidth, m_ViewHeight, 0.0, 0.0, 1000.0);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.Enable(EnableCap.Lighting);

            // Lights 2 and 3 take over from the scene lights while the button is drawn.
            NavigationLighting(1);

            GL.Enable(EnableCap.Texture2D);
            // 設定ボタンの四角の描画
            // サウンドボタン
            if (type == SettingIconType.settingTypeSound)
            {
                // ハイライト表示するかどうか
                if (m_HotSetting == SettingIconType.settingTypeSound)
                {
                    // Highlighted only while HotSelectionControl has marked this button hot.
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);
                }

                // サウンドON/OFFによってボタン画像を変更する
                if (m_IsSoundEnable)
                {
                    // The image reflects the current m_IsSoundEnable value, not the hover state.
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeSoundOn]);
                }
                else
                {
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeSoundOff]);
                }
            }
            // モード変更ボタン
            else if (type == SettingIconType.settingTypeMode)
            {
                // ハイライト表示するかどうか
                if (m_HotSetting == SettingIconType.settingTypeMode)
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);
                }

                //モード変更ボタン
                GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeModeChange]);
            }
            // モード表示ボタン（ボタンではないが、フィギュアモードか、ウォークスルーモードを表示）
            else if (type == SettingIconType.settingTypeModeState)
            {
                // The mode-state image is an indicator, not a button, so it always uses the
                // hovered alpha.
                GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);

                // モードによってボタンの画像を変更します
                if (m_IsFigureMode)
                {
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeFigure]);
                }
                else
                {
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeWalkthrough]);
                }
            }
            // ホームボタン
            else if (type == SettingIconType.settingTypeHome)
            {
                // ハイライト表示するかどうか
                if (m_HotSetting == SettingIconType.settingTypeHome)
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                }
                else
                {
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);
                }

                // The home icon texture is bound whether or not the button is hot; only the
                // diffuse alpha differs.
                GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeHome]);
            }


            // Set after binding because they apply to whichever texture was bound just above;
            // Nearest is needed for the mipmap-less uploads.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });  // 境界色の設定
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp); // S方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp); // T方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);  // 縮小処理
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);  // 拡大処理

            //設定ボタンの座標設定
            int x0 = m_ViewWidth - 64;
            // Default placement is the bottom-right 64×64 square; e.g. an 800×600 window gives x0
            // = 736, y0 = 536.
            int y0 = m_ViewHeight - 64;
            int w = 64;
            int h2 = 64;

            if (type == SettingIconType.settingTypeSound)
            {
                // Sound sits one button above that square (y0 = 472 in the same example).
                y0 = y0 - 64;
            }

            if (type == SettingIconType.settingTypeModeState)
            {
                // The mode-state indicator goes to the top-left corner.
                x0 = 0;
                y0 = 0;
            }
            if (type == SettingIconType.settingTypeHome)
            {
                // Home uses a fixed x of 92, 60 pixels above the bottom (y0 = 540 in a 600-pixel
                // window); HotSelectionControl tests its own separate rectangle for it.
                x0 = 92;
                y0 = m_ViewHeight - 60;
            }

            GL.Begin(PrimitiveType.Quads);   // 2次元の四角を描画
            // Texture (0,0) at the top-left corner, matching the first uploaded bitmap row, so the
            // icon is upright in this top-left ortho space.
            GL.TexCoord2(Vector2.Zero); // テクスチャのやり取り
            GL.Vertex2(x0, y0);         // 座標指定
            GL.TexCoord2(Vector2.UnitY);
            GL.Vertex2(x0, y0 + h2);
            GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
            GL.Vertex2(x0 + w, y0 + h2);
            GL.TexCoord2(Vector2.UnitX);
            GL.Vertex2(x0 + w, y0);
            GL.End();


            GL.Disable(EnableCap.Texture2D);

            // Lights are switched back as NavigationLighting(0) does, but Lighting itself ends
            // disabled below.
            GL.Disable(EnableCap.Light2);
            GL.Disable(EnableCap.Light3);
            GL.Enable(EnableCap.Light0);              // ライト0を使う
            GL.Enable(EnableCap.Light1);


            GL.Disable(EnableCap.Lighting);
            GL.PopMatrix();
            // Blend is turned off again so later scene drawing is opaque.
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// ナビバーのパンとズームボタンを描画
        /// </summary>
        /// <param name="type"></param>
        public void DrawViewControlIcon(ControlIconType type)
        {
            GL.Enable(EnableCap.Blend);

            float[] colorNormal = new float[] { 0, 0, 0, 0.5f };    // 不透明度0.5fで黒
            float[] colorAct = new float[] { 0, 0, 0, 0.9f };   // 不透明度0.9fで黒

            // Pixel offset added to y0: 2 while the hovered button is pressed, so the icon shifts
            // down slightly.
            int cy = 0;

            GL.PushMatrix();

            float[] ambient, specular;


            ambient = new float[] { m_Ambient, m_Ambient, m_Ambient, 1 };  // 0.4
            specular = new float[] { m_Specular, m_Specular, m_Specular, 1 }; // 0.1

            GL.Material(MaterialFace.Front, MaterialParameter.Specular, ambient);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, specular);
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, m_Highlight);

            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);

            // Lighting is turned on by NavigationLighting(1) below rather than here.
            GL.Enable(EnableCap.Normalize);
            GL.Viewport(0, 0, m_ViewWidth, m_ViewHeight);
            //----オルソビュー設定
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Same top-left pixel ortho setup as DrawSettingIcon.
            GL.Ortho(0.0, m_ViewWidth, m_ViewHeight, 0.0, 0.0, 1000.0);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            NavigationLighting(1);

            GL.Enable(EnableCap.Texture2D);
            //パン（移動）ボタンの処理
            if (type == ControlIconType.ctrlTypePan)
            {
                //マウスがボタンの範囲ないに入った時の処理
                if (m_HotControl == ControlIconType.ctrlTypePan)
                {
                    //パンボタン押し込んだ時の処理
                    if (m_IsControlExecute)
                    {
                        // Pressed pan shows the active image at hovered alpha and is shifted by
                        // cy.
                        GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypePanActive]);
                        //パンボタンハイライト
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                        cy = 2;
                    }
                    //パンボタンマウスポインタ乗る時の処理
                    else
                    {
                        GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypePanNormal]);
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                    }
                }
                //通常処理
                else
                {
                    // Not hovered: normal image at the lower alpha.
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypePanNormal]);
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);
                }
            }
            //ズームボタンの処理
            else if (type == ControlIconType.ctrlTypeZoom)
            {
                //フィギュアモード（立体描画）
                int n = m_IsFigureMode ? 2 : 4;
                //フィギュアモード
                int m = m_IsFigureMode ? 3 : 5;

                // n and m index m_idTexture directly rather than through TexIconType names, so the
                // normal and pressed zoom images depend on that enum's numeric order: 2 and 3 in
                // figure mode, 4 and 5 otherwise.
                if (m_HotControl == ControlIconType.ctrlTypeZoom)
                {
                    //ズームボタンを押し込んだ時
                    if (m_IsControlExecute)
                    {
                        GL.BindTexture(TextureTarget.Texture2D, m_idTexture[m]);
                        //ズームボタンハイライト
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                        cy = 2;
                    }
                    //ズームボタンマウスポインタ乗る時の処理
                    else
                    {
                        GL.BindTexture(TextureTarget.Texture2D, m_idTexture[n]);
                        //ズームボタンハイライト
                        GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorAct);
                    }
                }
                else
                {
                    GL.BindTexture(TextureTarget.Texture2D, m_idTexture[n]);
                    GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);
                }
            }

            // Per-texture parameters for whichever icon was bound above; Nearest is needed for the
            // mipmap-less uploads.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });  // 境界色の設定
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp); // S方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp); // T方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);  // 縮小処理
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);  // 拡大処理

            //ボタンの四角寸法
            int x0 = m_ViewWidth / 2;
            // E.g. an 800×600 window gives pan x0 = 400, y0 = 536, or 538 while pressed.
            int y0 = m_ViewHeight - 64 + cy;
            int w = 64;
            int h2 = 64;
            //ズーム（拡大縮小ボタン）の処理
            //cy(ボタンを押す時に座標を変えています（ズレが起きます）、座標を変えて回避）と、
            //（m_ViewWidth / 2 - w）で場所を移動させることで、
            //パンボタンのとなりに移動させています
            if (type != ControlIconType.ctrlTypePan)
            {
                if (type == ControlIconType.ctrlTypeZoom)
                {
                    // Zoom sits directly left of pan: x0 = 336 for an 800-wide window.
                    x0 = x0 - 64;
                }
            }

            // ナビゲータのテクスチャ描画
            GL.Begin(PrimitiveType.Quads);   // 2次元の四角を描画
            // Same upright texture mapping as the setting buttons.
            GL.TexCoord2(Vector2.Zero); // テクスチャのやり取り
            GL.Vertex2(x0, y0);  // 座標指定
            GL.TexCoord2(Vector2.UnitY);
            GL.Vertex2(x0, y0 + h2);
            GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
            GL.Vertex2(x0 + w, y0 + h2);
            GL.TexCoord2(Vector2.UnitX);
            GL.Vertex2(x0 + w, y0);
            GL.End();

            GL.Disable(EnableCap.Texture2D);

            // Lights 0 and 1 are not switched back on here, so they stay off as
            // NavigationLighting(1) left them.
            GL.Disable(EnableCap.Light2);
            GL.Disable(EnableCap.Light3);
            GL.Disable(EnableCap.Lighting);
            GL.PopMatrix();
            GL.Disable(EnableCap.Blend);

        }

        /// <summary>
        /// ナビバーのコントロールボタンにカーソルが乗った時に起こすアクションを制御
        /// </summary>
        /// <param name="MousePoint">マウスのポジション</param>
        /// <returns>結果</returns>
        public bool HotSelectionControl(Point MousePoint, bool IstabletMode, ref string message)
        {
            // Rectangles are in top-left pixel coordinates: pan spans x = width/2 to width/2+63
            // and zoom the 64 pixels left of it, both in the top 64 rows; home is 48×48 at x =
            // 100.
            var rcPan = new System.Drawing.Rectangle(m_ViewWidth / 2, 0, 64, 64);
            var rcZoom = new System.Drawing.Rectangle(m_ViewWidth / 2 - 64, 0, 64, 64);
            // A 1×1 rectangle at the mouse turns IntersectsWith into a point-in-rectangle test.
            var rcMouse = new System.Drawing.Rectangle(MousePoint.X, MousePoint.Y, 1, 1);
            var rcHome = new System.Drawing.Rectangle(100, 0, 48, 48);

            // パンボタンの領域
            //タブレットモードじゃないときはEyeが見えないので動いてほしくないので、タブレットモードを外す
            if (rcPan.IntersectsWith(rcMouse) && !IstabletMode)
            {
                // Checks run in the order pan, zoom, home and the first match wins; pan and zoom
                // are skipped in tablet mode.
                m_HotControl = ControlIconType.ctrlTypePan;
                message = Properties.Resources.mainWSPan;
                return true;
            }
            // ズームボタンの領域
            //タブレットモードじゃないときはEyeが見えないので動いてほしくないので、タブレットモードを外す
            else if (rcZoom.IntersectsWith(rcMouse) && !IstabletMode)
            {
                m_HotControl = ControlIconType.ctrlTypeZoom;
                // The zoom tooltip text depends on figure or walkthrough mode.
                if (m_IsFigureMode)
                {
                    message = Properties.Resources.mainWSZoomNormal;
                }
                else
                {
                    message = Properties.Resources.mainWSzoomWalkThrough;
                }
                return true;
            }
            // 視点変更ボタンの領域
            else if (rcHome.IntersectsWith(rcMouse))
            {
                // Home sets HotSetting, not HotControl, so a previously hot pan or zoom stays set
                // until a later call clears it.
                m_HotSetting = SettingIconType.settingTypeHome;
                message = Properties.Resources.mainWSHomePos;
                return true;
            }
            else
            {
                // 他の場所に移動したら、ツールチップを表示しない。
                // ツールチップ表示が入っている場合
                if (message == Properties.Resources.mainWSPan
                    || message == Properties.Resources.mainWSPan
                    || message == Properties.Resources.mainWSZoomNormal
                    || message == Properties.Resources.mainWSzoomWalkThrough
                    || message == Properties.Resources.mainWSHomePos)
                {
                    // Only tooltips this method sets are cleared; other messages, such as the
                    // eye-view text from HotSelection, are kept.
                    message = "";
                }
            }


            // ホットのボタン状態を未ホット状態にする時に使う
            if (m_HotSetting != SettingIconType.settingTypeNone)
            {
                // At most one hot state is cleared per call, the setting first; if both were set,
                // the next call clears the control. Returning true tells the caller to redraw
                // without the highlight.
                m_HotSetting = SettingIconType.settingTypeNone;
                return true;
            }

            if (m_HotControl != ControlIconType.ctrlTypeNone)
            {
                m_HotControl = ControlIconType.ctrlTypeNone;
                return true;
            }

            // Nothing was hovered and nothing changed, so no redraw is needed.
            return false;
        }

        /// <summary>
        /// 3D編集時のオブジェクト追加ボタンを描画
        /// </summary>
        public void DrawObjectAddIcon()
        {
            // Blend lets the icon texture's alpha show through.
            GL.Enable(EnableCap.Blend);

            // ボタン用の光源設定
            float[] lightDiffuse = new float[] { 1, 1, 1, 1 };
            float[] lightSpecular = new float[] { 0.3f, 0.3f, 0.3f, 1 };
            float[] lightAmbient = new float[] { 1, 1, 1, 1 };
            // Same directional white lighting values as NavigationLighting(1), set inline here.
            float[] lightPosition = new float[] { 0, 0, -2.5f, 0 };

            GL.PushMatrix();

            // 通常時の色
            float[] colorNormal = new float[] { 1, 1, 1, 1 };    // 不透明の白

            float[] ambient, specular;
            // 環境光
            ambient = new float[] { m_Ambient, m_Ambient, m_Ambient, 1 };  // 0.4
            // 反射光
            specular = new float[] { m_Specular, m_Specular, m_Specular, 1 }; // 0.1

            // マテリアルを適用
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, ambient);
            GL.Material(MaterialFace.Front, MaterialParameter.Emission, specular);
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, m_Highlight); // ハイライト( Shininess ツヤ）

            // 拡散色の設定
            GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, colorNormal);

            // Enabled before the ortho setup so the lighting state is already on when the quad is
            // drawn.
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Normalize);
            GL.Viewport(0, 0, m_ViewWidth, m_ViewHeight);
            //----オルソビュー設定（視点を固定して平面的に見せるように描画する）
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Bottom and top are swapped so (0,0) is the top-left pixel, as in the other button
            // methods.
            GL.Ortho(0.0, m_ViewWidth, m_ViewHeight, 0.0, 0.0, 1000.0);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            // その他の光源を制限する
            GL.Enable(EnableCap.Lighting);
            // Scene lights are turned off so only lights 2 and 3 shade the icon.
            GL.Disable(EnableCap.Light0);    // ライト0には使わない
            GL.Disable(EnableCap.Light1);   // ライト1も使わない

            // 光源2に入力
            GL.Light(LightName.Light2, LightParameter.Diffuse, lightDiffuse);
            GL.Light(LightName.Light2, LightParameter.Specular, lightSpecular);
            GL.Light(LightName.Light2, LightParameter.Ambient, lightAmbient);
            GL.Light(LightName.Light2, LightParameter.Position, lightPosition);

            // 光源3に入力
            GL.Light(LightName.Light3, LightParameter.Diffuse, lightDiffuse);
            GL.Light(LightName.Light3, LightParameter.Specular, lightSpecular);
            GL.Light(LightName.Light3, LightParameter.Ambient, lightAmbient);
            GL.Light(LightName.Light3, LightParameter.Position, lightPosition);

            // Lights 2 and 3 are switched on after their parameters are set above.
            GL.Enable(EnableCap.Light2);               // ライト2を使う
            GL.Enable(EnableCap.Light3);               // ライト3も使う
            GL.Enable(EnableCap.Texture2D);

            // テクスチャの貼り付け処理
            GL.BindTexture(TextureTarget.Texture2D, m_idTexture[(int)TexIconType.texIconTypeAddObject]);

            // Per-texture parameters for the add-object icon; Nearest is needed for the
            // mipmap-less upload.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });  // 境界色の設定
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp); // S方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp); // T方向の折り返し
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);  // 縮小処理
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);  // 拡大処理
            // ボタンの四角寸法
            int x0 = -14;
            // A 128×128 square whose top-left is 350 pixels below the window top and 14 pixels
            // left of its edge, whatever the window size.
            int y0 = 350;
            int w = 128;
            int h2 = 128;

            // ボタンのテクスチャ描画
            GL.Begin(PrimitiveType.Quads);   // 2次元の四角を描画
            GL.TexCoord2(Vector2.Zero); // テクスチャのやり取り
            GL.Vertex2(x0, y0);  // 座標指定
            GL.TexCoord2(Vector2.UnitY);
            GL.Vertex2(x0, y0 + h2);
            GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
            GL.Vertex2(x0 + w, y0 + h2);
            GL.TexCoord2(Vector2.UnitX);
            GL.Vertex2(x0 + w, y0);
            GL.End();


            // Texturing is switched off so later scene drawing is untextured.
            GL.Disable(EnableCap.Texture2D);

            GL.Disable(EnableCap.Lighting);
            GL.PopMatrix();

            // Lights 2 and 3 are swapped back for lights 0 and 1 below, restoring the scene
            // lighting for later draws.
            GL.Disable(EnableCap.Light2);
            GL.Disable(EnableCap.Light3);

            GL.Enable(EnableCap.Light0);              // ライト0を使う
            GL.Enable(EnableCap.Light1);              // ライト1も使う
            // Blend ends disabled, as in the other button methods.
            GL.Disable(EnableCap.Blend);

        }
        
    }
}
