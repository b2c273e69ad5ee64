/*
 * Sets up and drives the OpenGL view of the main window. The load handler takes the control's
 * device context and shares it with the text and overlay helpers. It loads textures from files
 * beside the executable, sets a first viewport and starts the splash timer. That timer's single
 * tick finishes startup: it checks for updates and may recover a leftover temporary scene whose
 * process id is no longer running. It then fills the tree and history menus, closes the splash and
 * may show the quick-start window. On each render, SetupAmbient sets the viewport, projection and
 * modelview, then calls SetupLighting; Paint renders only once m_Loaded has been set by the load
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using System.Data;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using PdfSharp;
using MahApps.Metro.Controls;
using Net3dBool;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using OpenTK.Graphics.OpenGL;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using OpenTK;
using WindowState = System.Windows.WindowState;

namespace caDiy3D
{
    using Draw = System.Drawing;
    using gl = OpenTK.Graphics.OpenGL.GL;

    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Runs once when the GL control is created. Any exception is logged with its full text and
        /// then rethrown, so a failed setup is not swallowed.
        /// </summary>
        private void glControl1_Load(object sender, EventArgs e)
        {
            try
            {
                // Set at the very start; glControl1_Paint draws nothing until this flag is true.
                m_Loaded = true;
                // This device context is handed to the text manager, navigation, message manager,
                // maker link, hyperlink and stamp menu below, so it must be fetched before any of
                // them is set up.
                m_ControlDC = GetDC(glControl1.Handle);

                m_TextMng.hDC = m_ControlDC;
                // The font glyphs are built from the device context, so hDC has to be assigned on
                // the line above first.
                m_TextMng.GenarateFontAlphabet("Tahoma", 20, (int)caDiy3D.FontSize.FW_NORMAL);

                GL.Enable(EnableCap.StencilTest);
                GL.ClearStencil(0);
                // Clear value 0 and a mask of all ones let every stencil bit be written and reset
                // on each clear.
                GL.StencilMask(~0); //いつでもフルマスク

                // Makes this control's context current so the clear colour and the textures
                // created below belong to it.
                glControl1.MakeCurrent();
                GL.ClearColor(glControl1.BackColor);

				// Exactly five texture objects are made from texConst.texFiles in the executable's
				// folder. Unlike the paint-button loop below, there is no existence check here, so
				// a missing file throws into the catch and aborts the load.
				for (int i = 0; i < 5; ++i) {
					m_Texture[i] = GL.GenTexture ();
					GL.BindTexture (TextureTarget.Texture2D, m_Texture [i]);

					Draw.Bitmap texBmp = new Draw.Bitmap (System.IO.Path.GetDirectoryName (System.Windows.Forms.Application.ExecutablePath ) + "\\" + texConst.texFiles [i]);
					// Rotating 180° and then flipping on X amounts to a vertical flip, so the
					// bitmap's top row becomes row 0, matching OpenGL's bottom-left texture
					// origin.
					texBmp.RotateFlip (RotateFlipType.Rotate180FlipX);
					//according to OpenGL textre rule, need to mirror Y-axis
					Draw.Imaging.BitmapData data = texBmp.LockBits (
                                                new Draw.Rectangle (0, 0, texBmp.Width, texBmp.Height),
					    Draw.Imaging.ImageLockMode.ReadOnly,
					        Draw.Imaging.PixelFormat.Format32bppArgb);
					// Format32bppArgb pixels are stored in memory as B, G, R, A bytes, which is
					// why the upload format is Bgra. Only mip level 0 is supplied.
					gl.TexImage2D (TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
					// TexImage2D has already copied the pixels into GL, so the bitmap can be
					// released.
					texBmp.Dispose ();
				}
				// ArrayPaintButtom Textureロード
				for (int i = 0; i < m_ArrayPaintTextureFiles.Length; i++)
				{
					string strFilesPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + m_ArrayPaintTextureFiles[i];
					// A missing paint-button image is skipped, and its m_ArrayPaintTextureID slot
					// keeps whatever value it had.
					if (File.Exists(strFilesPath))
					{
						Bitmap texBmp = new Bitmap(strFilesPath);
						texBmp.RotateFlip(RotateFlipType.Rotate180FlipX);
						//according to OpenGL textre rule, need to mirror Y-axis
						System.Drawing.Imaging.BitmapData data = texBmp.LockBits(
													new Rectangle(0, 0, texBmp.Width, texBmp.Height),
							System.Drawing.Imaging.ImageLockMode.ReadOnly,
								System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						// The texture name is generated only after the bitmap has loaded, so
						// skipped files consume no GL texture.
						m_ArrayPaintTextureID[i] = GL.GenTexture();
						GL.BindTexture(TextureTarget.Texture2D, m_ArrayPaintTextureID[i]);
						GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);

						texBmp.Dispose();
					}
				}

				m_Manipulator.LoadTexture();
                m_Navigation.SetHDC( m_ControlDC );

                m_MessageManager.SetHDC( m_ControlDC );
                m_MakerLink.SetTexture( m_ControlDC, m_Settings.SceneBackgroundMode );
                m_MakerLink.CreateTextTexture( m_Settings.SceneBackgroundMode );
                // アイコンとナビゲータの表示・当たり判定は GL コントロールの大きさで行う
                m_MakerLink.ViewWidth = glControl1.Width;
                // The maker link and navigation hit-test in control pixels, so they get the
                // control's current size, not the screen size used by SetupAmbient.
                m_MakerLink.ViewHeight = glControl1.Height;
                m_Navigation.ViewWidth = glControl1.Width;
                m_Navigation.ViewHeight = glControl1.Height;
                m_HyperLink.SetHDC( m_ControlDC );
                m_HyperLink.SetTextMng();


                // The balloon starts with type typeNone, so nothing is drawn for it until a type
                // is chosen.
                m_Balloon.LoadTexture();
                m_Balloon.DrawType = BalloonType.typeNone;
                m_Balloon.InputWindowSetting( this, glControl1 );

                m_StumpMenuObject.SetHDC( m_ControlDC );
                m_StumpMenuObject.LoadTexture();

                m_SnapDimension.Initial();
                m_SnapProtractor.Initial();

                m_RealPrintFrame.LoadTexture();

                // Gives an initial projection and a viewport covering the whole control;
                // SetupAmbient replaces both whenever a scene is rendered.
                SetupViewport();

                // The splash timer tick below carries out the rest of startup. In debug mode it is
                // not enabled here.
                if ( ( System.Windows.Application.Current as App).DebugMode == false )
                {// thursday, May 29 2014, debug時にはスプラッシュは表示しない.
                    m_SplashCloseTimer.Enabled = true;
                }

                // The setting holds a WinForms FormWindowState as an int; only Maximized restores
                // maximized, and every other value, Minimized included, opens Normal.
                if ( m_Settings.WindowState == (int)System.Windows.Forms.FormWindowState.Maximized )
                {
                    WindowState = WindowState.Maximized;
                }
                else
                {
                    WindowState = WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                // Log記録
                Log log = Log.GetInstance();
                // Wrapping ex.ToString() puts the full stack text into the log message; the bare
                // throw below rethrows the original exception.
                log.WriteException(new Exception(ex.ToString()));

                throw;
            }
        }

        /// <summary>
        /// フォーカスが外れたイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glControl1_LostFocus(object sender, EventArgs e)
        {
            // スタンプメニュー消す
            m_StumpMenuObject.IsVisibled = false;

            // 表示リセット
            foreach (_2xObject model in m_SceneModels)
            {
                // Clears hover highlighting on every model, so no face stays highlighted after
                // focus leaves the control.
                model.Hot = false;
                model.HotFaceIndex = FaceIndex.Non;
            }

            // With the hot-model fields reset, the next mouse move starts from no hovered model.
            m_nHotModelGroupMember = 0;
            m_HotModel = null;

            // フキダシのパラメータセット画面もGLコントロールもアクティブでない時
            if (( m_Balloon.IsFocus == false ) && ( glControl1.Focused == false ) )
            {
                // フキダシを無効にする
                BalloonDisable();
            }

            // 絵＋シーン描画（スクリーン）
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Cursorの設定を行う
        /// </summary>
        /// <param name="cursor_name">Cursor名</param>
        private void SetCursor(string cursor_name = "")
        {
            // An empty name leaves cursor null, which sets the control back to its default cursor.
            System.Windows.Forms.Cursor cursor = null;
            if ( cursor_name != "" )
            {
                // Cursor icons are read from the Cursor folder under the software root, as name +
                // ".ico".
                System.Drawing.Icon icon = new System.Drawing.Icon(Path.Combine(_2xUtility.getSoftRootFolder(), "Cursor", cursor_name + ".ico") );
                cursor = new System.Windows.Forms.Cursor(icon.Handle);
                // Storing the name in Tag lets the current cursor's name be read back later.
                cursor.Tag = cursor_name;
            }
            glControl1.Cursor = cursor;
        }

        /// <summary>
        /// Cursor情報を元に戻す
        /// </summary>
        /// <param name="strCursorIconName">Cursorファイル名</param>
        private void ResetCursor(string strCursorIconName)
        {

            // A null or empty name leaves the current cursor unchanged instead of resetting it to
            // the default.
            if (string.IsNullOrEmpty(strCursorIconName) == false)
            {
                SetCursor(strCursorIconName);
            }
        }

        /// <summary>
        /// Splash画面を閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SplashCloseTimer_Tick(object sender, EventArgs e)
        {
            var app = System.Windows.Application.Current as App;
            // Disabling the timer first makes this tick run only once.
            this.m_SplashCloseTimer.Enabled = false;
            // Records whether the recovery path already closed the splash, so it is not closed a
            // second time further down.
            bool bSplashClose = false;

            // 取得してきた
            m_Updates = _2xUpdates.Instance;    // 2014/11/21

            // Update版情報取得
            m_Updates.GetUpdateVersion();

            // 制限版・アンバーランチパック版は表示しない
            if (( app.ExeMode != App.ExecuteMode.eModeDemoRegisted ) && ( app.EducationMode == false ))
            {
                // A new-document start runs the version update check; other starts go straight to
                // the blog display.
                if ( app.CreateNew == true )
                {
                    SetAndCheckVersionUpdate();
                }
                else
                {
                    ProcessDisplayBlog(false);
                }
            }

            // 制限版・体験版の場合は行わない.
            if ( m_LimitMode == false )
            {
                #region 縮退情報のシーンの回復.2015.10.27
                // Snapshot of every running process with this executable's name, this one
                // included.
                Process[] process = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath));
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string strHead = "";
                // The major file version chooses the temp-file prefix; version 1 and any unknown
                // version share SCENE_TMP_FILE_1.
                switch ( info.FileMajorPart )
                {
                    case 1:
                        strHead = Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_1);
                        break;
                    case 2:
                        strHead = Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_2);
                       break;
                    default:
                        strHead = Path.GetFileNameWithoutExtension(SCENE_TMP_FILE_1);
                        break;
                }
                DirectoryInfo dirInfo = new DirectoryInfo(_2xUtility.TempPath);

                // Only the top level of the temp folder is searched, for files named prefix*.tmp.
                System.IO.FileInfo[] fileInfo = dirInfo.GetFiles((strHead + "*.tmp"), System.IO.SearchOption.TopDirectoryOnly);
                if (fileInfo.Count() > 0)
                {
                    // 起動しているcaDy3Dのプロセスのみ抽出（スナップショット時点）
                    List<string> strTempFlName = new List<string>();
                    foreach (Process p in process)
                    {
                        // Temp files are expected to be named prefix_processId, so these are the
                        // names still owned by live instances.
                        string flTemp = strHead + "_" + p.Id.ToString();
                        strTempFlName.Add(flTemp);
                    }
                    string strTmpFlPath = string.Empty;

                    foreach (FileInfo fl in fileInfo)
                    {
                        string strFileName = Path.GetFileNameWithoutExtension(fl.FullName);

                        // The first file not owned by a live process counts as left over, and only
                        // that one is recovered. Example: live ids 100 and 200 with files
                        // x_100.tmp and x_300.tmp selects x_300.tmp.
                        if (strTempFlName.Contains(strFileName) == false)
                        {
                            strTmpFlPath = fl.FullName;
                            break;
                        }
                    }

                    // 存在チェック
                    if (string.IsNullOrEmpty(strTmpFlPath) == false)
                    {
                        if (File.Exists(strTmpFlPath) == true)
                        {
                            // The splash is closed before the question so the message box is not
                            // hidden behind it.
                            if ((app != null) && (app.Splash != null))
                            {// splashを閉じる.
                                app.Splash.Close();
                                bSplashClose = true;
                            }

                            string strMessage = string.Format(caDiy3D.Properties.Resources.mainmsgFileBackup);
                            if (CustomMessageBox.Show(this, strMessage, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                // returnが selableでYesのときは、シーンを回復させる.
                                File.Copy(strTmpFlPath, m_SceneTemp, true);
                                // The leftover file is copied over m_SceneTemp and opened from
                                // there. The leftover is deleted only if the open succeeds, or if
                                // the user declines.
                                if ( SceneFileOpen( m_SceneTemp, ref m_SceneModels, ref m_Camera, false, false, false ) == true )
                                {
                                    RenderScene( RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera );
                                    m_UndoManag.Clear();
                                    // The undo history restarts with the recovered scene as its
                                    // base. Edited is set so the scene counts as unsaved.
                                    UndoPushExecute( true );
                                    m_UndoManag.Edited = true;
                                    // Walk mode gets the walkthrough toolbar with figure mode off;
                                    // every other viewing mode gets the home toolbar.
                                    if (m_Camera.ViewingMode != ViewingMode.eViewingWalk)
                                    {
                                        m_Navigation.IsFigureMode = true;
                                        ChangeToolBar( tbMenuHome );
                                    }
                                    else
                                    {
                                        m_Navigation.IsFigureMode = false;
                                        ChangeToolBar( tbMenuWalkthrough );
                                    }
                                    // Clears the file name so the recovered scene is not tied to
                                    // the file given at startup; this value is also what gets sent
                                    // to the IPC server below.
                                    app.OpenFileName = "";
                                    File.Delete(strTmpFlPath);
                                }
                            }
                            else
                            {
                                // シーン開かないなら消す.
                                File.Delete(strTmpFlPath);
                            }
                        }
                    }
                }
                #endregion
            }

            InitializeStandardTreeView( false );
            setHistoryMenu();
            // メッセージセット
            if ((app.DebugMode == false)&&(m_IpcServer != null))
            {
                // Passes the startup file name to the IPC server's remote message when not
                // debugging.
                m_IpcServer.RemoteMessage.Text = app.OpenFileName;
            }

            // Closes the splash here only if the recovery prompt has not already done so.
            if ((app != null) && (app.Splash != null) && (bSplashClose == false ))
            {// splashを閉じる.
                app.Splash.Close();
            }

            // クイックスタート表示する状態にしているならば表示する。
            if ( app.QuickStartShow == true )
            {
                m_TutorialWindow.Owner = this;
                // In tablet mode the tutorial is shown maximized and topmost, without the
                // maximize/restore button.
                if (m_IsTabletMode == true)
                {
                    this.m_TutorialWindow.Activate();
                    this.m_TutorialWindow.WindowState = WindowState.Maximized;
                    this.m_TutorialWindow.Topmost = true;
                    this.m_TutorialWindow.ShowMaxRestoreButton = false;
                }
                m_TutorialWindow.InitializeTutorial(m_Updates);
                // The tutorial is shown only if initializing it with the update information leaves
                // it showable.
                if (m_TutorialWindow.CanShowWindow)
                {
                    m_TutorialWindow.Show();
                }
            }

            // The window becomes usable only after all startup steps in this tick have finished.
            this.IsEnabled = true;
        }

        /// <summary>
        /// バージョンアップ処理の情報を設定し、状態を確認する
        /// </summary>
        private void SetAndCheckVersionUpdate()
        {
            bool isDownloaded = false;

            // The splash tick sets m_Updates, but this method can fall back to the singleton
            // itself.
            if (m_Updates == null)
            {
                m_Updates = _2xUpdates.Instance;
            }
            if (m_Updates.Exists_NotificationOfVersionUpdate())
            {
                // An outdated installer is downloaded first, and the blog is shown only if that
                // download succeeds. If the installer is current, the update window is shown
                // instead.
                if (!isInstallerUptodate(m_Updates))
                {
                    downloadInstaller(m_Updates, out isDownloaded);
                    if (isDownloaded)
                    {
                        ProcessDisplayBlog(false);
                    }
                }
                else
                {
                    displayUpdateWindow(m_Updates, true);
                }
            }
            else
            {
                // With no update notice, only the update button is refreshed before the blog is
                // shown.
                setUpdateButton(m_Updates);
                ProcessDisplayBlog(false);
            }
        }

        // OpenGLの表示が正常にできたかどうか判定する関数
        public static void CheckError()
        {
            // GetError returns and clears one pending error flag. Errors are logged and drawing
            // continues.
            ErrorCode code = gl.GetError();
            if (code != ErrorCode.NoError)
            {
                Log log = Log.GetInstance();
                log.WriteException(new Exception(code.ToString()));
            }
        }


        public static int GetGLMajerVersion()
        {
            int version = 0;
            string versionStr = gl.GetString(StringName.Version);
            CheckError();
            // Takes the text before the first '.' or space; for example "4.6.0 ..." gives 4. Text
            // that does not parse as a number falls back to 1.
            if (!int.TryParse(versionStr.Trim().Split(new char[]{'.', ' '})[0], out version))
            {
                version = 1;
            }
            return version;
        }

        private void glControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paint can arrive before Load; without the flag, RenderScene would run before the
            // context, textures and helpers exist.
            if (!m_Loaded)   // Load event ?? Why it is neccessary here? See Help for OpenTK.GLControl
                return;

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        private void SetupViewport()
        {
            int width = glControl1.Width;
            int height = glControl1.Height;

            gl.MatrixMode(MatrixMode.Projection);
            gl.LoadIdentity();
            // A fixed 200 by 200 unit square, whatever the control's aspect ratio.
            gl.Ortho(0, 200, 0, 200, -1, 1);     // z軸を2に変えたらパースがきつくなった．
            gl.Viewport(0, 0, width, height);
        }

        /// <summary>
        /// 表示環境の設定（カメラの設定、ライティング等）
        /// </summary>
        /// <param name="mode">表示モード</param>
        /// <param name="ViewWidth">幅</param>
        /// <param name="ViewHeight">高さ</param>
        /// <param name="Camera">カメラ情報</param>
        private void SetupAmbient(RenderMode mode, int ViewWidth, int ViewHeight, _2xCamera Camera)
        {
            // Camera.Position runs before any matrix is set up.
            Camera.Position();
            CheckError();

            double aspectratio;
            double ScreenWidth;
            double ScreenHeight;
            Matrix4 m4;

            // For screen and SNS output, the viewport is the size of the monitor's working area
            // under the window's top-left corner, centred on the control. Example: control 800
            // wide and screen 1920 gives x = (800 - 1920) / 2 = -560, so the control shows the
            // middle of a screen-sized image and resizing crops instead of stretching.
            if (mode == RenderMode.RENDER_SCREEN || mode == RenderMode.RENDER_SNS_POSTING)
            {   // スクリーン表示のときはビューポートでワークエリアにウィンドウを表示する
                ScreenWidth = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)Left, (int)Top)).Width;
                ScreenHeight = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)Left, (int)Top)).Height;

                int[] maxsize = new Int32[2];
                gl.GetInteger(GetPName.MaxViewportDims, maxsize);

                // Scales both sides down by 0.8 while both exceed the GL maximum viewport size; if
                // only one side exceeds it, the loop does not run.
                while (ScreenWidth > maxsize[0] && ScreenHeight > maxsize[1])
                {
                    ScreenWidth *= 0.8;
                    ScreenHeight *= 0.8;
                }

                gl.Viewport((int)((ViewWidth - ScreenWidth) / 2.0), (int)((ViewHeight - ScreenHeight) / 2.0), (int)ScreenWidth, (int)ScreenHeight);
                CheckError();
            }
            else
            {   // スケッチ、ファイル出力の場合
                // Sketch and file output use the requested size as both viewport and aspect basis.
                ScreenWidth = ViewWidth;
                ScreenHeight = ViewHeight;
                gl.Viewport(0, 0, ViewWidth, ViewHeight);
                CheckError();
            }

            // 視点座標と視線座標からParam主て見る
            gl.MatrixMode(MatrixMode.Projection);                         // ビューの調整
            CheckError();
            gl.LoadIdentity();

            // The aspect ratio comes from the screen-sized viewport, not from the control.
            aspectratio = (double)ScreenWidth / (double)ScreenHeight;
            if (Camera.viewMode != ViewMode.eViewPerspective || Camera.RealPrintFrameMode == true)
            {   // 並行投影
                // The orthographic half-height is taken from the camera distance and field of
                // view. Example: dist 10 and fov 30 give 10 / (10 - 3) ≈ 1.43.
                double dist = Camera.dist / (10.0 - 90.0 / Camera.fov);
                //aspectratio:y軸に定数，x軸は幅と高さの比むかかる．(縦か横が長いかで変化)
                double minx = -aspectratio * dist;
                double maxx = aspectratio * dist;
                double miny = -1.0 * dist;
                double maxy = 1.0 * dist;
                // The half-width is the aspect ratio times the half-height, so wider screens show
                // more along X.
                gl.Ortho(minx, maxx, miny, maxy, Camera.nearZ, Camera.farZ);
                CheckError();
            }
            else
            {   // 透視投影
                // The perspective matrix is multiplied onto the identity just loaded, so it
                // becomes the whole projection.
                m4 = Camera.CreatePerspectiveFieldOfView((float)aspectratio);
                gl.MatrixMode(MatrixMode.Projection);
                gl.MultMatrix(ref m4);
                CheckError();
            }

            // 視線（モデルビュー行列の設定）
            m4 = Camera.LookAt();
            gl.MatrixMode(MatrixMode.Modelview);
            gl.LoadIdentity();
            gl.MultMatrix(ref m4);

            // ライティング
            SetupLighting(Camera);
        }

        #region SetupLighting（光源の設定）
        /// <summary>
        /// 光源の設定を行う
        /// </summary>
        /// <param name="Camera">カメラ情報</param>
        private void SetupLighting(_2xCamera Camera)
        {
            // Both lights share these colours. Only Light0 receives the ambient term, so Light1
            // keeps OpenGL's default black ambient.
            float[] lightdiffuse = { 0.4f, 0.4f, 0.4f, 0.5f };
            float[] lightspecular = { 0.3f, 0.3f, 0.3f, 1.0f };
            float[] lightambient = { 0.2f, 0.2f, 0.2f, 1.0f };
            OpenTK.Vector4 light0position = new Vector4(0, 0, 5, 1);
            OpenTK.Vector4 light1position = new Vector4(0, 5, 5, 1);

            // Light0 is positional (w = 1) and sits at the camera position.
            light0position.X = (float)Camera.vPosition.X;
            light0position.Y = (float)Camera.vPosition.Y;
            light0position.Z = (float)Camera.vPosition.Z;

            if ( StatusBarToggleLightFollow.IsChecked == true )
            {   // 光源の位置はカメラ位置から360°の場所で，どこからでも明るく見える

                // Places Light1 on a radius-5 circle in XZ, 30° behind the camera's theta, with Y
                // left at 5. Example: theta 120 gives 90°, so X = 5 and Z ≈ 0. When the toggle is
                // off, Light1 stays at (0, 5, 5).
                double theta = (Camera.theta - 30) * ( Math.PI / 180.0 );

                light1position.X = (float)(5 * Math.Sin(theta));
                light1position.Z = (float)(5 * Math.Cos(theta));
            }

            gl.Enable(EnableCap.Lighting);

            //光源1
            gl.Light(LightName.Light0, LightParameter.Diffuse, lightdiffuse);
            gl.Light(LightName.Light0, LightParameter.Specular, lightspecular);
            gl.Light(LightName.Light0, LightParameter.Ambient, lightambient);
            gl.Light(LightName.Light0, LightParameter.Position, light0position);
            gl.Enable(EnableCap.Light0);

            //光源2
            gl.Light(LightName.Light1, LightParameter.Diffuse, lightdiffuse);
            gl.Light(LightName.Light1, LightParameter.Specular, lightspecular);
            gl.Light(LightName.Light1, LightParameter.Position, light1position);
            gl.Enable(EnableCap.Light1);

            // The depth buffer is cleared on every render that calls this method, before depth
            // testing is turned on.
            gl.Clear(ClearBufferMask.DepthBufferBit); // it is needed in Z-buffer mode
            gl.Enable(EnableCap.DepthTest);          // Z-buffer mode
            gl.ShadeModel(ShadingModel.Smooth);
            // Normals are rescaled to unit length after any model scaling, so lighting intensity
            // does not change with scale.
            gl.Enable(EnableCap.Normalize);
        }
        #endregion
    }
}
