/*
 * Loads a set of logo bitmaps into OpenGL textures, picks one from a maker name, a brand name and
 * a link, and draws it as a textured quad in the top-right corner of the view, with an optional
 * text texture placed beneath it. MakerName and BrandName expose resource strings that fill the
 * lookup table, and _2xMakerLink keeps one texture and one size per table entry in parallel
 * arrays. SetTexture must run with a current GL context before DrawTexture. SetMakerInfo decides
 * which entry is shown or hides it. HotIcon tests the mouse against the logo and sets the hot flag
 * that DrawTexture reads, and Jump opens the stored link.
 */
using OpenTK.Graphics.OpenGL;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;

namespace caDiy3D
{

	/// <summary>
	/// Maker names read from application resources; three of them are entries of the logo table.
	/// </summary>
	public static class MakerName
	{
		public static string NORRETRA_TAKA { get { return caDiy3D.Properties.Resources.MakerName_NORRETRA_TAKA; } }
		public static string PRIROVO { get { return caDiy3D.Properties.Resources.MakerName_PRIROVO; } }
		public static string TURNER { get { return caDiy3D.Properties.Resources.MakerName_TURNER; } }
		public static string YOSHIDA_TAKA { get { return caDiy3D.Properties.Resources.MakerName_YOSHIDA_TAKA; } }
	}

	/// <summary>
	/// Brand names read from resources; all five are entries of the logo table.
	/// </summary>
	public static class BrandName
	{
		public static string MILKPAINT { get { return caDiy3D.Properties.Resources.BrandName_MILKPAINT; } }
		public static string GARDENPAINT { get { return caDiy3D.Properties.Resources.BrandName_GARDENPAINT; } }
		public static string IRONPAINT { get { return caDiy3D.Properties.Resources.BrandName_IRONPAINT; } }
		public static string OLDWOODWAX { get { return caDiy3D.Properties.Resources.BrandName_OLDWOODWAX; } }
		public static string WATCOOIL { get { return caDiy3D.Properties.Resources.BrandName_WATCOOIL; } }
	}
	class _2xMakerLink
	{
		/// <summary>
		/// Text colours for the trial message texture, indexed by the integer value of
		/// BackgroundMode in CreateTextTexture.
		/// </summary>
		readonly System.Drawing.Color[] m_SelMsgColors = { System.Drawing.Color.FromArgb(32, 32, 32), System.Drawing.Color.FromArgb(64, 64, 64), System.Drawing.Color.FromArgb(222, 222, 222) };
		private float m_Specular; //スペキュラ係数
		private float m_Ambient; //アンビエント
		private float m_Highlight; //ハイライト

		/// <summary>
		/// Viewport size in pixels, used both for the orthographic projection and for anchoring the
		/// logo to the right edge.
		/// </summary>
		private int m_ViewWidth = 100; //アイコン表示用のビューサイズ
		private int m_ViewHeight = 100;
		/// <summary>
		/// Set by HotIcon when the cursor is over the logo; DrawTexture then switches to a black
		/// diffuse material.
		/// </summary>
		private bool m_IsHot;

		public int ViewWidth { set { m_ViewWidth = value; } }
		public int ViewHeight { set { m_ViewHeight = value; } }
		/// <summary>
		/// Parallel to NameList: slot i holds the texture and size of NameList[i].
		/// </summary>
		private int[] m_idTexture; //アイコンのテクスチャID(静的なもの)
		private Rectangle[] m_IconRectList; //アイコンのｻｲｽﾞ(静的なもの)
		/// <summary>
		/// -1 means no logo is shown; 0 is the fallback entry chosen by SetMakerInfo.
		/// </summary>
		private int m_LogoListIdx = -1; //アイコンのインデックス(静的なもの)

		/// <summary>
		/// 0 means no text texture exists; CreateTextTexture deletes a nonzero one before making
		/// another.
		/// </summary>
		private int m_idTextureTrial = 0; //アイコンのテクスチャID(動的なもの)
		private Rectangle m_IconRectTrial; //アイコンのｻｲｽﾞ(動的なもの)
		public bool IsHot { get { return m_IsHot; } }

		// ロゴの名称を定義しているテーブル
		private string[] NameList = { "", MakerName.NORRETRA_TAKA, MakerName.PRIROVO, MakerName.TURNER, BrandName.MILKPAINT, BrandName.GARDENPAINT, BrandName.IRONPAINT, BrandName.OLDWOODWAX, BrandName.WATCOOIL };
		private const int cadiylogoidx = 0;

		private string m_MakerName = "";
		private string m_BrandName = "";
		private string m_URL = "";
		private bool m_IsURLValid = false;
		private bool m_IsTrial = false;
		/// <summary>
		/// Sizes the texture and rectangle arrays to the table so one index addresses all three;
		/// the textures themselves are created later by SetTexture.
		/// </summary>
		public _2xMakerLink()
		{
			m_Ambient = 0.4f;//アンビエント
			m_Specular = 0.1f; //反射光％
			m_Highlight = 1.0f; //反射光強さ
			m_idTexture = new int[NameList.Length]; //テーブル数分のテクチャIDを確保
			m_IconRectList = new Rectangle[NameList.Length]; //テーブル数分のサイズを確保

			m_idTextureTrial = 0;
			m_IsHot = false;
			m_LogoListIdx = -1;
			m_MakerName = "";
			m_BrandName = "";
			m_URL = "";
			m_IsURLValid = false;
			m_IsTrial = false;
			m_TextMng = new _2xText();
			m_DpiScale = new System.Windows.Point(1.0, 1.0);
		}

		public void SetMakerInfo(string name, string brand, string url, bool isTrial = false)
		{
			Uri outUri;
			// Only an absolute http or https address counts as a link; anything else, including a
			// relative path, leaves the URL invalid.
			m_IsURLValid = Uri.TryCreate(url, UriKind.Absolute, out outUri)
				&& (outUri.Scheme == Uri.UriSchemeHttp || outUri.Scheme == Uri.UriSchemeHttps);
			m_LogoListIdx = -1;
			// Starts at 1 so the empty slot 0 is never matched by an empty brand or name. A brand
			// match ends the search at once. A name match is kept, and the search goes on only
			// when a brand was given, so a later brand match overrides it. Example: name TURNER
			// (3) with brand MILKPAINT (4) ends at 4; with an empty brand it stops at 3.
			for (int i = 1; i < NameList.Length; i++)
			{
				if (NameList[i] == brand)
				{
					m_LogoListIdx = i;
					break;
				}
				if (NameList[i] == name)
				{
					m_LogoListIdx = i;
					if (brand == "")
					{
						break;
					}
				}
			}
			// With a valid link, an unmatched logo falls back to slot 0. Without one, any match is
			// dropped: the result is slot 0 for a trial and hidden otherwise.
			if (m_IsURLValid)
			{
				if (m_LogoListIdx == -1)
				{
					m_LogoListIdx = 0; // CADIYLOGOを使用
				}
			}
			else
			{
				if (isTrial)
				{
					m_LogoListIdx = 0; // CADIYLOGOを使用
				}
				else
				{
					m_LogoListIdx = -1; // 表示しない
				}
			}
			m_MakerName = name;
			m_BrandName = brand;
			m_URL = url;
			m_IsTrial = isTrial;
		}

		/// <summary>
		/// Hides the logo, since DrawTexture and HotIcon both return early on -1; link validity and
		/// the trial flag are left as they were.
		/// </summary>
		public void UnSetMakerInfo()
		{
			m_LogoListIdx = -1;
			m_MakerName = "";
			m_BrandName = "";
			m_URL = "";
		}

		public void SetDpiScale(System.Windows.Point dpi_scale)
		{
			m_DpiScale = dpi_scale;
		}

		//表示用のアイコンのテクスチャを確保する
		public void SetTexture(System.IntPtr hdc, BackgroundMode backGroundType)
		{
			// Needs a current GL context. Builds one texture per table entry in table order, so
			// each slot lines up with NameList; an entry matching none of the names gets the
			// default image.
			m_TextMng.hDC = hdc;
			Bitmap bmp = null;
			for (int i = 0; i < NameList.Length; i++)
			{
				string inname = NameList[i];
				if (inname == MakerName.PRIROVO)
				{
					bmp = new Bitmap(ResourceImage.Maker_Velronix);
				}
				else if (inname == MakerName.NORRETRA_TAKA)
				{
					bmp = new Bitmap(ResourceImage.Maker_NorretraTaka);
				}
				else if (inname == MakerName.TURNER)
				{
					bmp = new Bitmap(ResourceImage.Maker_Turner);
				}
				else if (inname == BrandName.MILKPAINT)
				{
					bmp = new Bitmap(ResourceImage.Brand_MilkPaint);
				}
				else if (inname == BrandName.GARDENPAINT)
				{
					bmp = new Bitmap(ResourceImage.Brand_MilkPaintForGarden);
				}
				else if (inname == BrandName.IRONPAINT)
				{
					bmp = new Bitmap(ResourceImage.Brand_IronPaint);
				}
				else if (inname == BrandName.OLDWOODWAX)
				{
					bmp = new Bitmap(ResourceImage.Brand_OldWoodWax);
				}
				else if (inname == BrandName.WATCOOIL)
				{
					bmp = new Bitmap(ResourceImage.Brand_WATCOOIL);
				}
				else
				{
					// LANTETOR(初期値)
					bmp = new Bitmap(ResourceImage.telvovia_site);
				}
				//テクスチャーのサイズ
				m_IconRectList[i] = new Rectangle(10, 10, bmp.Width, bmp.Height);

				// The X and Y of 10 stored in the size rectangle act as the margins from the right
				// and top edges used by DrawTexture and HotIcon.
				m_idTexture[i] = GL.GenTexture(); //テクスチャIDの設定
				GL.BindTexture(TextureTarget.Texture2D, m_idTexture[i]);

				// 32-bit ARGB is laid out in memory as B, G, R, A per pixel, hence the Bgra upload
				// format.
				System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
					System.Drawing.Imaging.ImageLockMode.ReadOnly,
					System.Drawing.Imaging.PixelFormat.Format32bppArgb);

				GL.TexImage2D(TextureTarget.Texture2D,0,PixelInternalFormat.Rgba,bmpdata.Width,bmpdata.Height,0,OpenTK.Graphics.OpenGL.PixelFormat.Bgra,PixelType.UnsignedByte,bmpdata.Scan0);
				bmp.Dispose();
			}
		}

		//ナビゲーション用のライトを切り替える
		private void NavigationLighting(int mode)
		{
			// Mode 1 swaps Light0 and Light1 for Light3 and Light4. Both get white diffuse and
			// ambient, weak specular and a directional position (w = 0) along -z. Any other mode
			// restores Light0 and Light1.
			if (mode == 1)
			{
				GL.Enable(EnableCap.Lighting);  //陰影付けを有効化

				GL.Disable(EnableCap.Light0); //カメラの向きやモデルの回転に依らないライトを無効化
				GL.Disable(EnableCap.Light1); //カメラの向きやモデルの回転に依らないライトを無効化

				GL.Enable(EnableCap.Light3); //カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトを有効化
				GL.Enable(EnableCap.Light4); //カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトを有効化

				float[] diffuseFifo = { 1.0f, 1.0f, 1.0f, 1.0f };
				float[] specularFifo = { 0.3f, 0.3f, 0.3f, 1.0f };
				float[] ambientFifo = { 1.0f, 1.0f, 1.0f, 1.0f };

				float[] position = { 0.0f, 0.0f, -2.5f, 0.0f };
				GL.Light(LightName.Light3, LightParameter.Position, position); //光の位置をpositionに通知
				GL.Light(LightName.Light4, LightParameter.Position, position); //光の位置をpositionに通知

				GL.Light(LightName.Light3, LightParameter.Diffuse, diffuseFifo); //光源のRGB値を指定
				GL.Light(LightName.Light3, LightParameter.Ambient, ambientFifo); //光源のRGB値を指定
				GL.Light(LightName.Light3, LightParameter.Specular, specularFifo); //光源のRGB値を指定

				GL.Light(LightName.Light4, LightParameter.Diffuse, diffuseFifo); //光源のRGB値を指定
				GL.Light(LightName.Light4, LightParameter.Ambient, ambientFifo); //光源のRGB値を指定
				GL.Light(LightName.Light4, LightParameter.Specular, specularFifo); //光源のRGB値を指定
			}
			else
			{
				GL.Disable(EnableCap.Light3);//カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトをオフ
				GL.Disable(EnableCap.Light4);//カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトをオフ

				GL.Enable(EnableCap.Light0); //位置依存のないライトを有効化
				GL.Enable(EnableCap.Light1); //位置依存のないライトを有効化
				GL.Enable(EnableCap.Lighting);  //陰影付けを有効化
			}
		}

		//アイコンのテクスチャを表示
		public void DrawTexture(bool trilal_message)
		{
			// Nothing is drawn without a chosen logo; the trial path needs it too, because the
			// text is placed below the logo.
			if (m_LogoListIdx < 0 || m_LogoListIdx >= m_idTexture.Length) return;

			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Blend);
			//光源のRGB値を指定
			float[] light_specular = { 1.0f, 1.0f, 1.0f, 1.0f }; //鏡面反射光
			float[] light_diffuse = { 0.3f, 0.3f, 0.3f, 1.0f }; //拡散反射光
			float[] light_ambient = { 1.0f, 1.0f, 1.0f, 1.0f }; //環境光
			float[] light_position = { 0.0f, 0.0f, -2.5f, 0.0f }; //光源の位置
			// This is used as a diffuse colour of zero RGB with alpha 0.7 for the normal state;
			// black replaces it when hot or for the trial text.
			float[] specular = { 0.0f, 0.0f, 0.0f, 0.7f };
			float[] black = { 0.0f, 0.0f, 0.0f, 1.0f };

			GL.PushMatrix();
			//スペキュラ係数 
			float[] fAmb = new float[] { m_Ambient, m_Ambient, m_Ambient, 1 }; //アンビエント 
			float[] fSpe = new float[] { m_Specular, m_Specular, m_Specular, 1 }; //スペキュラ 
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, fAmb); //反射光％ 
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, fSpe); //反射光強さ 
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Shininess, m_Highlight); //反射光強さ 
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, specular);

			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Lighting);  //陰影付けを有効化
			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Normalize);
			// The projection maps window pixels with the origin at top-left and y growing downward
			// (top = 0, bottom = m_ViewHeight), so the quad coordinates below are pixels.
			OpenTK.Graphics.OpenGL.GL.Viewport(0,0, m_ViewWidth, m_ViewHeight);
			OpenTK.Graphics.OpenGL.GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
			OpenTK.Graphics.OpenGL.GL.LoadIdentity();
			OpenTK.Graphics.OpenGL.GL.Ortho(0, m_ViewWidth, m_ViewHeight, 0, 0, 1000);
			OpenTK.Graphics.OpenGL.GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
			OpenTK.Graphics.OpenGL.GL.LoadIdentity();

			//光源の設定
			GL.Enable(EnableCap.Lighting);  //陰影付けを有効化

			//カメラの向きやモデルの回転に依らないライトに切り替える
			NavigationLighting(1);

			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Texture2D);

			// Non-short-circuit OR: either the hover state or the trial message selects the black
			// material.
			if (m_IsHot | trilal_message)
			{
				OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.MaterialParameter.Diffuse, black);
			}
			else
			{
				OpenTK.Graphics.OpenGL.GL.Material(OpenTK.Graphics.OpenGL.MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.MaterialParameter.Diffuse, specular);
			}

			if (!trilal_message)
			{
				OpenTK.Graphics.OpenGL.GL.BindTexture(OpenTK.Graphics.OpenGL.TextureTarget.Texture2D, m_idTexture[m_LogoListIdx]);
			}
			else
			{
				OpenTK.Graphics.OpenGL.GL.BindTexture(OpenTK.Graphics.OpenGL.TextureTarget.Texture2D, m_idTextureTrial);
			}

			// Clamp stops edge pixels wrapping in from the opposite side, and nearest filtering
			// keeps the bitmap pixels unblended.
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0, 0, 0, 1f });
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

			Rectangle rect = new Rectangle();

			int left = 0;
			int top = 0;
			int width = 0;
			int height = 0;

			// 右上部にテクスチャを描画する
			if (!trilal_message)
			{
				rect = m_IconRectList[m_LogoListIdx];
				// Right-aligned, with rect.X as the gap from the right edge. Example: view width
				// 100, logo width 40 and X 10 give left 50, so the quad spans 50 to 90.
				left = m_ViewWidth - rect.Width - rect.X;
				top = rect.Y;
				width = rect.Width;
				height = rect.Height;
			}
			else
			{
				// CreateTextTexture sets only the size of the trial rectangle, so its X and Y stay
				// 0. It therefore sits flush right, directly under the logo: with logo Y 10 and
				// height 30 it starts at 40.
				rect = m_IconRectTrial;
				left = m_ViewWidth - rect.Width - rect.X;
				top = rect.Y + m_IconRectList[m_LogoListIdx].Y + m_IconRectList[m_LogoListIdx].Height;
				width = rect.Width;
				height = rect.Height;
			}
			// Texture coordinate (0,0) goes on the top-left vertex. The first bitmap row is the
			// top of the image and y grows downward here, so the image is drawn upright.
			OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Quads);
			OpenTK.Graphics.OpenGL.GL.TexCoord2(OpenTK.Vector2.Zero);
			OpenTK.Graphics.OpenGL.GL.Vertex2(left, top);
			OpenTK.Graphics.OpenGL.GL.TexCoord2(OpenTK.Vector2.UnitY);
			OpenTK.Graphics.OpenGL.GL.Vertex2(left, top + height);
			OpenTK.Graphics.OpenGL.GL.TexCoord2(OpenTK.Vector2.UnitX + OpenTK.Vector2.UnitY);
			OpenTK.Graphics.OpenGL.GL.Vertex2(left + width, top + height);
			OpenTK.Graphics.OpenGL.GL.TexCoord2(OpenTK.Vector2.UnitX);
			OpenTK.Graphics.OpenGL.GL.Vertex2(left + width, top);
			OpenTK.Graphics.OpenGL.GL.End();

			OpenTK.Graphics.OpenGL.GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.Texture2D);

			// Restores the default lights and turns lighting and blending off for whatever is
			// drawn next.
			OpenTK.Graphics.OpenGL.GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.Light3); //カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトを無効化
			OpenTK.Graphics.OpenGL.GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.Light4); //カメラ視線方向から10mm方向に線源があるモデルの回転に依らないライトを無効化

			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Light0); //位置依存のないライトを有効化
			OpenTK.Graphics.OpenGL.GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.Light1); //位置依存のないライトを有効化
			OpenTK.Graphics.OpenGL.GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.Lighting);  //陰影付けを無効化
			GL.PopMatrix();
			OpenTK.Graphics.OpenGL.GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.Blend);
		}

		/// <summary> マウスカーソルがアイコンの直下にあるか確認する。
		/// </summary>
		public bool HotIcon(System.Drawing.Point MousePoint, ref string message)
		{
			// The horizontal bounds match DrawTexture, but the vertical offset is measured up from
			// the bottom edge: view height 100, logo height 30 and Y 10 give a box from 60 to 90.
			if (m_LogoListIdx < 0) return false;
			Rectangle rcenable;
			Rectangle mousePos;
			Rectangle rect = m_IconRectList[m_LogoListIdx];
			int left = m_ViewWidth - rect.Width - rect.X;
			int top = m_ViewHeight - rect.Height - rect.Y;
			int width = rect.Width;
			int height = rect.Height;
			rcenable = new Rectangle(left, top, width, height);
			// A 1x1 rectangle at the cursor makes IntersectsWith act as a point test.
			mousePos = new Rectangle(MousePoint.X, MousePoint.Y, 1, 1);
			if (rcenable.IntersectsWith(mousePos) && m_LogoListIdx != -1)
			{
				message = Properties.Resources.msgMakerLinkDisplay;
				m_IsHot = true;
				return true;
			}
			else
			{
				// On a miss, only these listed status texts are cleared, so any other message the
				// caller set is kept.
				if (message == Properties.Resources.mainWSPan ||
					message == Properties.Resources.mainWSPan ||
					message == Properties.Resources.mainWSZoomNormal ||
					message == Properties.Resources.mainWSzoomWalkThrough ||
					message == Properties.Resources.mainWSHomePos)
				{
					message = "";
				}
				m_IsHot = false;
				return false;
			}
		}

		/// <summary> メーカーのページ、または体験版ならライセンス購入ページを開く
		/// </summary>
		public void Jump()
		{
			// A valid link wins over the trial page; with neither, nothing happens.
			if (m_IsURLValid)
			{
				Process.Start(m_URL);
				return;
			}
			if (m_IsTrial)
			{
				Process.Start("http://vendor.example/wp/license_purchase/");
				return;
			}
		}

		private _2xText m_TextMng;
		private System.Windows.Point m_DpiScale;
		public void CreateTextTexture(BackgroundMode backGroundType)
		{
			// Frees the previous text texture so repeated calls do not leave textures behind.
			if (m_idTextureTrial > 0)
			{
				GL.DeleteTexture(m_idTextureTrial);
				m_idTextureTrial = 0;
			}
			Bitmap bmp;
			//テクスチャを作ってみる
			string txtTrial = "";
			Font txtfont = new Font("Meiryo UI", 11.0f, System.Drawing.FontStyle.Bold);
			// The cast indexes a three-entry array, so a value outside 0 to 2 throws.
			System.Drawing.Color msgcolor = m_SelMsgColors[(int)backGroundType];
			int backAlpha = 5;

			m_TextMng.CreateTextTexture(txtTrial, txtfont, out bmp, msgcolor, System.Drawing.Color.Transparent, System.Drawing.Color.Gray, m_DpiScale, backAlpha);
			// The finally block disposes the bitmap even if a GL call throws.
			try
			{
				m_idTextureTrial = GL.GenTexture(); //テクスチャIDの設定
				GL.BindTexture(TextureTarget.Texture2D, m_idTextureTrial);
				var _bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
					ImageLockMode.ReadOnly,
					System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				GL.TexImage2D(TextureTarget.Texture2D, 0,
					PixelInternalFormat.Rgba,
					_bmpdata.Width, _bmpdata.Height, 0,
					OpenTK.Graphics.OpenGL.PixelFormat.Bgra //win32は BGRAの順番なのに実際はRGBAだったりする
					, PixelType.UnsignedByte, _bmpdata.Scan0);
				bmp.UnlockBits(_bmpdata);
				//テクスチャーのサイズ
				m_IconRectTrial.Width = bmp.Width;
				// Only the size is recorded; DrawTexture uses it for the trial quad.
				m_IconRectTrial.Height = bmp.Height;
			}
			finally
			{
				bmp.Dispose();
			}
		}
	}
}
