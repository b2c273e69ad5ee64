/*
 * Keeps an orbiting 3D camera as a center point, a camera position, a distance and two angles in
 * degrees (θ around the vertical axis, φ for elevation), and turns them into OpenTK view and
 * projection matrices. Rotation, Pan, the zoom methods and the fixed-view setter change this
 * state. Position() must then be called to rebuild whichever point is derived: the camera position
 * in eye mode, the center otherwise. For XML, both points are stored as "x,y,z" strings, and
 * changes made by Rotation and OrthoRotCW/CCW are announced through CameraThetaChanged.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using caDiy3D.Properties;

namespace caDiy3D
{
	[Serializable()]
	public class _2xCamera
	{
		private Vector3d m_vPosition;
		private Vector3d m_vCenter;
		private ViewMode m_viewMode;
		private ViewingMode m_viewingMode;
		private double m_fov;
		private double m_nearZ;
		private double m_farZ;
		/// <summary>
		/// Distance between m_vCenter and m_vPosition used by Position(); eye-mode ZoomIn keeps it
		/// at least 0.25 and ZoomOut at most 500, other setters don't limit it.
		/// </summary>
		private double m_dist;
		/// <summary>
		/// Horizontal angle in degrees; by Position(), 0 puts the camera on the +Z side of the
		/// center and 90 on the +X side.
		/// </summary>
		private double m_theta;
		private double m_phai;
		/// <summary>
		/// When true, ViewSet and Pan treat the camera as orthographic even in perspective mode.
		/// </summary>
		private bool m_RealPrintFrameMode;
		private ModelDrawMode m_SceneDrawMode;
		private PartsNameDisplayType m_ScenePartsNameMode;
		private bool m_LayerColorMode;

		/// <summary>
		/// Raised by Rotation and both OrthoRot methods; the OrthoRot methods raise it even when
		/// the view is neither top nor bottom and θ didn't change.
		/// </summary>
		public event EventHandler<EventArgs> CameraThetaChanged;
		protected virtual void OnCameraThetaChanged(EventArgs e)
		{
			// Copying the delegate first means an unsubscribe between the null check and the call
			// can't leave it null at the call.
			var handler = CameraThetaChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// m_viewingMode must be set before Position(), since it decides which point is derived;
		/// with θ 30, φ 5 and dist 5 around the origin the camera lands near (2.49, 0.44, 4.31).
		/// </summary>
		public _2xCamera()
		{
			m_vCenter = new Vector3d(0, 0, 0);
			m_vPosition = new Vector3d(0, 0, 0);
			m_viewingMode = ViewingMode.eViewingEye;
			m_viewMode = ViewMode.eViewPerspective;
			m_fov = 20.0;					//	[°]
			m_nearZ = 0.1f;
			m_farZ = 100.0;
			m_dist = 5.0f;
			m_theta = 30.0f;				//	0.0f ～ 359.0f
			m_phai = 5.0f;					//	-90.0f ～ 90.0f
			Position();
			m_RealPrintFrameMode = false;
			m_SceneDrawMode = ModelDrawMode.eDrawFaceAndEdge;
			m_ScenePartsNameMode = PartsNameDisplayType.NotDisplay;			//	非表示に設定
			m_LayerColorMode = false;
		}

		/// <summary>
		/// Copies every setting, then Position() recomputes the derived point from the copied
		/// angles and distance, so the copied position (eye mode) or center (other mode) is
		/// replaced by that result.
		/// </summary>
		public _2xCamera(_2xCamera camera)
		{
			m_vCenter = camera.m_vCenter;
			m_vPosition = camera.m_vPosition;
			m_viewingMode = camera.m_viewingMode;
			m_viewMode = camera.m_viewMode;
			m_fov = camera.m_fov;				//	[°]
			m_nearZ = camera.m_nearZ;
			m_farZ = camera.m_farZ;
			m_dist = camera.m_dist;
			m_theta = camera.m_theta;			//	0.0f ～ 359.0f
			m_phai = camera.m_phai;				//	-90.0f ～ 90.0f
			Position();
			m_RealPrintFrameMode = camera.m_RealPrintFrameMode;
			m_SceneDrawMode = camera.m_SceneDrawMode;
			m_ScenePartsNameMode = camera.m_ScenePartsNameMode;
			m_LayerColorMode = camera.m_LayerColorMode;
		}

		/// <summary>
		/// Same copy as the copy constructor, but into an existing instance, so anything already
		/// holding this camera sees the new values.
		/// </summary>
		public void Set(_2xCamera camera)
		{
			m_vCenter = camera.m_vCenter;
			m_vPosition = camera.m_vPosition;
			m_viewingMode = camera.m_viewingMode;
			m_viewMode = camera.m_viewMode;
			m_fov = camera.m_fov;				//	[°]
			m_nearZ = camera.m_nearZ;
			m_farZ = camera.m_farZ;
			m_dist = camera.m_dist;
			m_theta = camera.m_theta;			//	0.0f ～ 359.0f
			m_phai = camera.m_phai;				//	-90.0f ～ 90.0f
			Position();
			m_RealPrintFrameMode = camera.m_RealPrintFrameMode;
			m_SceneDrawMode = camera.m_SceneDrawMode;
			m_ScenePartsNameMode = camera.ScenePartsNameMode;				//	2017/07/20
			m_LayerColorMode = camera.m_LayerColorMode;
		}
		//	視点
		[XmlIgnore]
		public Vector3d vCenter
		{
			get => this.m_vCenter;
			set => this.m_vCenter = value;
		}
		[XmlElement("Center")]
		public string vCenterStr
		{
			get
			{
				// Saved as "x,y,z" using the invariant culture, so the separator never collides
				// with the decimal point.
				return this.m_vCenter.X.ToString(CultureInfo.InvariantCulture) + "," + this.m_vCenter.Y.ToString(CultureInfo.InvariantCulture) + "," + this.m_vCenter.Z.ToString(CultureInfo.InvariantCulture);
			}
			set
			{
				// Needs at least three comma-separated parts; extra parts are ignored and fewer
				// make the indexing throw. Each part is parsed as float, so a reloaded coordinate
				// keeps only single precision.
				string[] _pos = value.Split(',');
				this.m_vCenter.X = float.Parse(_pos[0], CultureInfo.InvariantCulture);
				this.m_vCenter.Y = float.Parse(_pos[1], CultureInfo.InvariantCulture);
				this.m_vCenter.Z = float.Parse(_pos[2], CultureInfo.InvariantCulture);
			}
		}

		//	カメラの位置
		[XmlIgnore]
		public Vector3d vPosition
		{
			get => this.m_vPosition;
			set => this.m_vPosition = value;
		}
		[XmlElement("Position")]
		public string vPositionStr
		{
			get
			{
				return this.m_vPosition.X.ToString(CultureInfo.InvariantCulture) + "," + this.m_vPosition.Y.ToString(CultureInfo.InvariantCulture) + "," + this.m_vPosition.Z.ToString(CultureInfo.InvariantCulture);
			}
			// Same format and parsing as vCenterStr.
			set
			{
				string[] _pos = value.Split(',');
				this.m_vPosition.X = float.Parse(_pos[0], CultureInfo.InvariantCulture);
				this.m_vPosition.Y = float.Parse(_pos[1], CultureInfo.InvariantCulture);
				this.m_vPosition.Z = float.Parse(_pos[2], CultureInfo.InvariantCulture);
			}
		}

		//	見方
		public ViewMode viewMode
		{
			get => this.m_viewMode;
			// Fixed views also set both angles; perspective and any other value leave them as they
			// are. Position() isn't called here, so the caller must recompute. Top and bottom stop
			// just short of ±90 so the view direction isn't parallel to the +Y up vector used by
			// LookAt.
			set
			{
				this.m_viewMode = value;
				switch (value)
				{
					// θ 0 with φ 0 puts the camera on the +Z side of the center, looking toward
					// −Z.
					case ViewMode.eViewFront:
						this.m_phai = 0.0f;
						this.m_theta = 0.0f;
						break;
					case ViewMode.eViewLeft:
						this.m_phai = 0.0f;
						this.m_theta = -90.0f;
						break;
					case ViewMode.eViewTop:
						this.m_phai = 89.9999008178711f;
						this.m_theta = 0.0f;
						break;
					case ViewMode.eViewBack:
						this.m_phai = 0.0f;
						this.m_theta = 180.0f;
						break;
					case ViewMode.eViewRight:
						this.m_phai = 0.0f;
						this.m_theta = 90.0f;
						break;
					case ViewMode.eViewBottom:
						this.m_phai = -89.9999008178711f;
						this.m_theta = 0.0f;
						break;
				}
			}
		}

		[XmlIgnore]
		public string ViewModeText
		{
			// Localized label for each fixed view; any other mode, perspective included, gets the
			// fixed literal.
			get
			{
				if (this.m_viewMode == ViewMode.eViewFront)
				{
					return Resources._2xCameraViewModeTextFront;
				}
				else if (this.m_viewMode == ViewMode.eViewLeft)
				{
					return Resources._2xCameraViewModeTextLeft;
				}
				else if (this.m_viewMode == ViewMode.eViewTop)
				{
					return Resources._2xCameraViewModeTextTop;
				}
				else if (this.m_viewMode == ViewMode.eViewBack)
				{
					return Resources._2xCameraViewModeTextBack;
				}
				else if (this.m_viewMode == ViewMode.eViewRight)
				{
					return Resources._2xCameraViewModeTextRight;
				}
				else if (this.m_viewMode == ViewMode.eViewBottom)
				{
					return Resources._2xCameraViewModeTextBottom;
				}
				return "３D";
			}
		}

		//	視野角
		public double fov
		{
			get
			{
				// Non-perspective modes report 20 whatever is stored; XmlSerializer reads this
				// getter, so a camera saved in a fixed view writes 20. The projection methods read
				// m_fov directly.
				return this.m_viewMode == ViewMode.eViewPerspective ? this.m_fov : 20.0;
			}
			set
			{
				this.m_fov = value;
			}
		}
		//	距離
		public double dist
		{
			get => this.m_dist;
			set => this.m_dist = value;
		}
		//	遠近感１
		public double nearZ
		{
			get => this.m_nearZ;
			set => this.m_nearZ = value;
		}
		//	遠近感２
		public double farZ
		{
			get => this.m_farZ;
			set => this.m_farZ = value;
		}



		//	φ
		public double phai
		{
			get => this.m_phai;
			// Values above 90 or below −90 become ±89.99; anything in between is stored as given.
			set
			{
				if (value > 90.0)
				{
					this.m_phai = 89.99;
				}
				else if (value < -90.0)
				{
					this.m_phai = -89.99;
				}
				else
				{
					this.m_phai = value;
				}
			}
		}
		//	θ
		public double theta
		{
			get => this.m_theta;
			// Not wrapped here or in Rotation, so it can leave the 0..359 range.
			set => this.m_theta = value;
		}

		//	参照モード
		public ViewingMode ViewingMode
		{
			get => this.m_viewingMode;
			set => this.m_viewingMode = value;
		}
		//	実寸プリントフレームモード
		public bool RealPrintFrameMode
		{
			get => this.m_RealPrintFrameMode;
			set => this.m_RealPrintFrameMode = value;
		}

		public ModelDrawMode SceneDrawMode
		{
			get => this.m_SceneDrawMode;
			set => this.m_SceneDrawMode = value;
		}

		public PartsNameDisplayType ScenePartsNameMode
		{
			get => this.m_ScenePartsNameMode;
			set => this.m_ScenePartsNameMode = value;
		}

		public bool LayerColorMode
		{
			get => this.m_LayerColorMode;
			set => this.m_LayerColorMode = value;
		}

		//	カメラ位置を位置情報から再計算する
		public void Position()
		{
			// Degrees-to-radians factor for Math.Sin and Math.Cos.
			double deg = Math.PI / 180;
			// Eye mode places the camera at m_dist from the center; otherwise the center is placed
			// m_dist in front of the camera by subtracting the same offset.
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				m_vPosition.X = m_vCenter.X + m_dist * Math.Sin(deg * m_theta)    * Math.Cos(deg * m_phai);
				m_vPosition.Y = m_vCenter.Y + m_dist                 * Math.Sin(deg * m_phai);
				m_vPosition.Z = m_vCenter.Z + m_dist * Math.Cos(deg * m_theta)    * Math.Cos(deg * m_phai);
			}
			else
			{
				m_vCenter.X = m_vPosition.X - m_dist * Math.Sin(deg * m_theta) * Math.Cos(deg * m_phai);
				m_vCenter.Y = m_vPosition.Y - m_dist * Math.Sin(deg * m_phai);
				m_vCenter.Z = m_vPosition.Z - m_dist * Math.Cos(deg * m_theta) * Math.Cos(deg * m_phai);
			}
		}
		//	カメラベクトルを取得する
		public Vector3 LookVect()
		{
			// Returns the unit vector from the camera toward the center, narrowed to float.
			Vector3d _vect = new Vector3d(0, 0, 0);
			Vector3 _rect = new Vector3(0, 0, 0);
			_vect = m_vCenter - m_vPosition;
			_vect.Normalize();
			
			_rect.X = (float)_vect.X;
			_rect.Y = (float)_vect.Y;
			_rect.Z = (float)_vect.Z;
			return _rect;
			
		}
		//	現在位置と視線方向から、モデルのあるビューポートに変換するマトリクスを生成
		public Matrix4 LookAt()
		{
			// Up is fixed to +Y, which is why φ is kept away from ±90.
			Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);
			return OpenTK.Matrix4.LookAt((float)m_vPosition.X, (float)m_vPosition.Y, (float)m_vPosition.Z,
								(float)m_vCenter.X, (float)m_vCenter.Y, (float)m_vCenter.Z,
								up.X, up.Y, up.Z);
		}
		//	現在の視線方向と視野角から、三次元から２次元空間作成する投影行列を生成
		public Matrix4 CreatePerspectiveFieldOfView(float aspect)
		{
			// m_fov is in degrees and converted to radians here; the fixed-view 20 from the fov
			// getter is not applied.
			return OpenTK.Matrix4.CreatePerspectiveFieldOfView((float)(m_fov * Math.PI / 180), (float)aspect, (float)m_nearZ, (float)m_farZ);
		}

		//	カメラ回転
		public void Rotation(Single divX, Single divY)
		{
			// Eye mode orbits the camera by the raw deltas; the other mode turns the gaze at one
			// fifth of the speed with the signs reversed. Position() isn't called, so the caller
			// must recompute.
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				this.m_phai -= divY;
				this.m_theta += divX;
			}
			else
			{
				this.m_theta -= divX / 5;
				this.m_phai += divY / 5;
			}

			// Leaves any fixed view; setting perspective keeps the angles just changed.
			this.viewMode = ViewMode.eViewPerspective;

			// Values beyond ±90 are replaced by ±89.99, matching the phai setter.
			if (this.m_phai > 90.0)
			{
				this.m_phai = 89.99;
			}
			if (this.m_phai < -90.0)
			{
				this.m_phai = -89.99;
			}

			OnCameraThetaChanged(new EventArgs());
		}

		//	TOP,BOTTOM視点を回転
		public void OrthoRotCW()
		{
			// Top views turn by +90° and bottom views by −90°, wrapping: θ 270 on top becomes 360
			// and then 0; other modes keep θ.
			if (m_viewMode == ViewMode.eViewTop)
			{
				this.m_theta += 90;
				if (this.m_theta >= 360)
				{
					this.m_theta = 0;
				}
			}
			if (m_viewMode == ViewMode.eViewBottom)
			{
				this.m_theta -= 90;
				if (this.m_theta < 0)
				{
					this.m_theta += 360;
				}
			}

			OnCameraThetaChanged(new EventArgs());
		}
		//	TOP,BOTTOM視点を回転
		public void OrthoRotCCW()
		{
			// Reverse of OrthoRotCW: top turns by −90° and bottom by +90°, with the same wrapping.
			if (m_viewMode == ViewMode.eViewTop)
			{
				this.m_theta -= 90;
				if (this.m_theta < 0)
				{
					this.m_theta += 360;
				}
			}
			if (m_viewMode == ViewMode.eViewBottom)
			{
				this.m_theta += 90;
				if (this.m_theta >= 360)
				{
					this.m_theta = 0;
				}
			}

			OnCameraThetaChanged(new EventArgs());
		}

		// カメラ平行移動
		public void Pan(Single divX, Single divY, int Left, int Top, bool preview)
		{
			// Turns a screen drag into a move of the center (eye mode) or of the camera position
			// (other mode); the step grows linearly with m_dist.
			Single x, y;
			// The per-pixel scale uses the working-area height of the screen containing (Left,
			// Top).
			System.Drawing.Rectangle nearest_Screen_bounds = Screen.GetWorkingArea(new System.Drawing.Point(Left, Top));
			int screenHeight = nearest_Screen_bounds.Height;
			Single px = 0.364f / screenHeight;

			// Example: height 1000 gives px 0.000364, so a 100-pixel drag at dist 5 moves 0.182 in
			// a fixed view. In perspective with fov 20, 20^1.1 × 0.036 ≈ 0.97 gives about 0.177.
			if (m_viewMode != ViewMode.eViewPerspective || m_RealPrintFrameMode)
			{
				x = divX * (Single)this.m_dist * px;
				y = divY * (Single)this.m_dist * px;
			}
			else
			{
				x = divX * (Single)this.m_dist * (Single)Math.Pow(m_fov, 1.1) * px * 0.036f;
				y = divY * (Single)this.m_dist * (Single)Math.Pow(m_fov, 1.1) * px * 0.036f;

				if (preview == true)
				{
					// Preview multiplies y by |90/φ| capped at 5: φ 30 gives 3, while φ 10 or 0
					// gives 5, so low camera angles move farther per pixel.
					double phai = Math.Abs(90.0 / this.m_phai);
					double rate = 5.0;
					if (phai > rate)
					{
						phai = rate;
					}
					y *= (Single)phai;

				}
			}

			Vector3d newCenter;
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				newCenter = m_vCenter;
			}
			else
			{
				newCenter = m_vPosition;
			}

			switch (m_viewMode)
			{
				// Top and bottom views pick world axes by the quarter θ lies in, matching
				// OrthoRot's 90° steps, so the drag follows the rotated screen.
				case ViewMode.eViewTop:
					if (this.m_theta >= 270)
					{
						newCenter.Z += x;
						newCenter.X -= y;
					}
					else if (this.m_theta >= 180)
					{
						newCenter.X -= x;
						newCenter.Z -= y;
					}
					else if (this.m_theta >= 90)
					{
						newCenter.Z -= x;
						newCenter.X += y;
					}
					else
					{
						newCenter.X += x;
						newCenter.Z += y;
					}
					break;
				case ViewMode.eViewBottom:
					if (this.m_theta >= 270)
					{
						newCenter.Z += x;
						newCenter.X += y;
					}
					else if (this.m_theta >= 180)
					{
						newCenter.X -= x;
						newCenter.Z += y;
					}
					else if (this.m_theta >= 90)
					{
						newCenter.Z -= x;
						newCenter.X -= y;
					}
					else
					{
						newCenter.X += x;
						newCenter.Z -= y;
					}
					break;
				case ViewMode.eViewFront:
					// Same as X += x.
					newCenter.X -= -x;
					newCenter.Y -= y;
					break;
				case ViewMode.eViewBack:
					newCenter.X -= x;
					newCenter.Y -= y;
					break;
				case ViewMode.eViewLeft:
					newCenter.Z += x;
					newCenter.Y -= y;
					break;
				case ViewMode.eViewRight:
					newCenter.Z -= x;
					newCenter.Y -= y;
					break;
				default:
					// Works on a copy so that forcing φ for the preview doesn't change this
					// camera.
					_2xCamera present_camera = new _2xCamera(this);
					if (preview == true)
					{
						// Preview pans as if seen from straight above or below, keeping the drag
						// in the horizontal plane.
						if (present_camera.phai >= 0)
						{
							present_camera.phai = 89.99;
						}
						else
						{
							present_camera.phai = -89.99;
						}
						present_camera.Position();
					}
					// The camera dropped onto y = 0 differs from the camera only in Y, so plnY
					// points straight toward that plane; a camera exactly on y = 0 would give a
					// zero vector, so −Y is used instead.
					Vector3d topcameraVector = new Vector3d((double)present_camera.vPosition.X, 0, (double)present_camera.vPosition.Z);

					//	平面座標での視線単位ベクトル
					Vector3d c = Vector3d.Normalize(Vector3d.Subtract(present_camera.vCenter, present_camera.vPosition));

					//	平面座標での視線横単位ベクトル
					Vector3d plnY = present_camera.vPosition.Y == 0.0 ? -Vector3d.UnitY : Vector3d.Normalize(Vector3d.Subtract(topcameraVector, present_camera.vPosition));

					//	平面座標での上向き単位ベクトル
					Vector3d plnX = Vector3d.Cross(c, plnY);
					// plnX is horizontal and perpendicular to the gaze, and plnhX is perpendicular
					// to both, giving the two in-screen axes in world space.
					Vector3d plnhX = Vector3d.Cross(c, plnX);

					plnX.Normalize();
					plnhX.Normalize();

					// plnY's sign, and with it both axes, depends on which side of y = 0 the
					// camera is; negating x and y for a camera below counters that flip.
					if (m_vPosition.Y < 0.0)
					{
						y *= -1;
						x *= -1;
					}

					if (m_viewingMode == ViewingMode.eViewingEye)
					{
						newCenter.X -= (plnX.X * x + plnhX.X * y);
						newCenter.Y -= (plnX.Y * x + plnhX.Y * y);
						newCenter.Z -= (plnX.Z * x + plnhX.Z * y);
					}
					else
					{
						// The other mode moves the camera itself, at 0.8 of the distance.
						newCenter.X -= (plnX.X * x + plnhX.X * y) * 0.8;
						newCenter.Y -= (plnX.Y * x + plnhX.Y * y) * 0.8;
						newCenter.Z -= (plnX.Z * x + plnhX.Z * y) * 0.8;
					}
					break;
			}

			// Preview restores the height, so only X and Z move.
			if (preview == true)
			{
				if (m_viewingMode == ViewingMode.eViewingEye)
				{
					newCenter.Y = m_vCenter.Y;
				}
				else
				{
					newCenter.Y = m_vPosition.Y;
				}
			}
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				this.m_vCenter = newCenter;
			}
			else
			{
				this.m_vPosition = newCenter;
			}
		}

		//	視点設定
		public void ViewSet(Single aspect)
		{
			// Multiplies onto the current OpenGL matrix, so the caller must have selected and
			// reset it first; this branch doesn't switch matrix mode itself.
			if (m_viewMode != ViewMode.eViewPerspective || m_RealPrintFrameMode)
			{
				Single m_oFov = 20;
				// Half-height is dist / (10 − 90/20) = dist / 5.5; at dist 5.5 and aspect 1.5 the
				// box spans x ±1.5 and y ±1.
				Single Px = (Single)(m_dist / (10 - 90 / m_oFov));			//	全表示用の表示サイズ

				Single OrthoLeft = -aspect * Px;
				Single OrthoRight = aspect * Px;
				Single OrthoTop = 1 * Px;
				Single OrthoBottom = -1 * Px;
				GL.Ortho(OrthoLeft, OrthoRight, OrthoBottom, OrthoTop, m_nearZ, m_farZ);
			}
			else
			{
				Matrix4 projection = OpenTK.Matrix4.CreatePerspectiveFieldOfView((float)(m_fov * Math.PI / 180), (float)aspect, (float)m_nearZ, (float)m_farZ);
				GL.MatrixMode(MatrixMode.Projection);
				GL.MultMatrix(ref projection);
			}
		}

		//	ズームイン
		public void ZoomIn(Single rate)
		{
			// Eye mode shrinks dist by the fraction rate, floored at 0.25, and keeps farZ 500
			// beyond it: dist 5 with rate 0.1 becomes 4.5 and farZ 504.5. Otherwise the camera
			// steps rate units forward along the horizontal part of the gaze, leaving center, dist
			// and height unchanged.
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				this.m_dist += this.m_dist * (-rate);
				if (0.25 > this.m_dist)
				{
					this.m_dist = 0.25;
				}
				this.m_farZ = this.m_dist + 500;
			}
			else
			{
				//	視線単位ベクトル
				Vector3d c = Vector3d.Normalize(Vector3d.Subtract(m_vCenter, m_vPosition));

				//	視点を設定・計算
				Vector2d toPosVec = new Vector2d(c.X, c.Z);
				toPosVec = Vector2d.Normalize(toPosVec);
				m_vPosition.X += (toPosVec.X * rate);
				m_vPosition.Z += (toPosVec.Y * rate);
			}
		}

		//	ズームアウト
		public void ZoomOut(Single rate)
		{
			// Mirror of ZoomIn: dist grows by rate as a fraction, capped at 500, and the other
			// mode steps back horizontally.
			if (m_viewingMode == ViewingMode.eViewingEye)
			{
				this.m_dist += this.m_dist * (rate);
				if (500 < this.m_dist)
				{
					this.m_dist = 500;
				}
				this.m_farZ = this.m_dist + 500;
			}
			else
			{
				//	視線単位ベクトル
				Vector3d c = Vector3d.Normalize(Vector3d.Subtract(m_vCenter, m_vPosition));

				//	視点を設定・計算
				Vector2d toPosVec = new Vector2d(c.X, c.Z);
				toPosVec = Vector2d.Normalize(toPosVec);
				m_vPosition.X -= (toPosVec.X * rate);
				m_vPosition.Z -= (toPosVec.Y * rate);
			}
		}

		public void SetRealSize(System.Drawing.RectangleF print_margin, PrintDirection direction, PrintLayout layout)
		{
			// The chain reduces to dist = size × 0.254 / 364, so a size of 800 gives about 0.558,
			// halved for multi-page layout.
			double pixelSize = (direction == PrintDirection.pdPortrait) ? print_margin.Width : print_margin.Height;
			pixelSize *= 0.254f;
			double INTERVAL = 182.0 / pixelSize;
			double m_ScreenSize4InchCube = 0.5 / INTERVAL;
			
			this.m_dist = m_ScreenSize4InchCube;
			if (layout == PrintLayout.plMultiPage)
			{
				this.m_dist *= 0.5;
			}
			// Moves the center along the current gaze to the new distance, keeping the camera
			// position and direction.
			Vector3d v1 = Vector3d.Normalize(Vector3d.Subtract(m_vCenter, m_vPosition));
			this.m_vCenter = m_vPosition + (v1 * this.m_dist);
		}
	}
}
