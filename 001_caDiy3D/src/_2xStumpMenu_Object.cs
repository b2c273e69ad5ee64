/*
 * Draws and hit-tests a ring-shaped menu centred on DrawPoint in screen pixels with Y pointing
 * down. Button 0 sits in the centre and the remaining buttons are spaced evenly round it, starting
 * straight up and going clockwise. GetItemCenter and HitTest use the same angle rule, so what is
 * drawn and what is hit always agree. SetStumpMenuItem rebuilds the buttons from a list of types
 * and reapplies EditModelType, which enables or disables the size, cut and round buttons.
 * LoadTexture turns each button's image into a GL texture and fills its strings, so it must run
 * with a current GL context. Load and Save copy the layout to and from _2xSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    ///////////////////////////////////////////////////////////////////////
    // 切り株メニュー（オブジェクト操作用の円形メニュー）
    ///////////////////////////////////////////////////////////////////////
    public class _2xStumpMenu_Object
    {
        /// <summary>
        /// 既定のボタン並び。0 番は必ず Close。
        /// </summary>
        private static readonly StumpItemType_Object[] DefaultItems = {
            StumpItemType_Object.Close, StumpItemType_Object.MoveMode, StumpItemType_Object.RotateMode,
            StumpItemType_Object.SizeMode, StumpItemType_Object.CutMode, StumpItemType_Object.RoundMode,
            StumpItemType_Object.Copy, StumpItemType_Object.ContentPaste, StumpItemType_Object.Delete };

        /// <summary>
        /// Kept so that SetStumpMenuItem can reapply the enabled rules to newly built buttons; null
        /// means several objects are selected, or none has been set yet.
        /// </summary>
        private ModelType? m_EditModelType;
        private IntPtr m_hDC;
        /// <summary>
        /// Used only in LoadTexture to turn bitmap pixels into drawing size; SetDpiScale must be
        /// called before LoadTexture for the new scale to take effect.
        /// </summary>
        private System.Windows.Point m_DpiScale;

        public List<StumpItemType_Object> StumpItemTypes { get; private set; }
        public List<_2xStumpItem> StumpItem { get; private set; }

        public bool IsVisibled { get; set; }    // 表示中
        public bool IsOpning { get; set; }      // 開いたまま続けて操作する
        public bool IsEnabled { get; set; }     // 切り株メニューを使う（設定）
        public int DrawOpacity { get; set; }    // 0～100
        public Point DrawPoint { get; set; }
        public int SelectItemIndex { get; set; } // -1 は未選択

        public _2xStumpMenu_Object()
        {
            IsVisibled = false;
            IsOpning = false;
            IsEnabled = true;
            DrawOpacity = 0;
            SelectItemIndex = -1;
            m_DpiScale = new System.Windows.Point(1, 1);
            SetStumpMenuItem(DefaultItems);
        }

        public const int ITEM_RADIUS = 20;      // ボタンの半径（px）
        public const int MENU_RADIUS = 60;      // 中央から周りのボタンの中心まで（px）
        public const int OUTSIDE_INDEX = 10;    // メニューの外（10 以上は円形メニュー以外）

        /// <summary>
        /// ボタンの中心（画面座標、Y は下向き）。0 番は DrawPoint、1 番から真上を起点に時計回りに並べる。
        /// </summary>
        public PointF GetItemCenter(int index)
        {
            // The centre button, and a menu with no ring buttons, both sit at DrawPoint.
            if (index <= 0 || StumpItem.Count <= 1)
            {
                return DrawPoint;
            }
            // Ring buttons are spaced evenly. With 9 buttons, 8 are on the ring at 45 degree
            // steps, so index 3 is at 90 degrees.
            double angle = 2 * Math.PI * (index - 1) / (StumpItem.Count - 1);
            // Sin for X and minus cos for Y put angle 0 straight up and turn clockwise on a Y-down
            // screen; at 90 degrees the button is 60 px to the right of DrawPoint.
            return new PointF(DrawPoint.X + (float)(MENU_RADIUS * Math.Sin(angle)), DrawPoint.Y - (float)(MENU_RADIUS * Math.Cos(angle)));
        }

        /// <summary>
        /// 画面座標（Y は下向き）の下にあるボタン番号。外は OUTSIDE_INDEX、表示しないボタンの上は -1。
        /// </summary>
        public int HitTest(Point point)
        {
            double dx = point.X - DrawPoint.X;
            double dy = point.Y - DrawPoint.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            // Anything farther than 80 px (ring radius plus button radius) from the centre counts
            // as outside the menu.
            if (len > MENU_RADIUS + ITEM_RADIUS)
            {
                return OUTSIDE_INDEX;
            }
            int index = 0;
            // Within 20 px of the centre the point hits button 0. Between 20 and 80 px the point
            // is assigned to the nearest ring slot by angle alone, even in the gaps between
            // buttons.
            if (len > ITEM_RADIUS && StumpItem.Count > 1)
            {
                int count = StumpItem.Count - 1;
                // Atan2(dx, -dy) gives the same clockwise-from-up angle that GetItemCenter uses,
                // ranging from -pi to pi.
                double angle = Math.Atan2(dx, -dy);
                // Rounding picks the nearest slot, and adding count before the modulo makes
                // negative angles wrap. For example, with count 8, dx = -60 and dy = 0 give an
                // angle of -pi/2, which becomes -2, then 6, so index 7, the button at 270 degrees.
                index = 1 + ((int)Math.Round(angle * count / (2 * Math.PI)) + count) % count;
            }
            // A hidden button (type Non) gives -1, so it can never be selected.
            return StumpItem[index].IsVisibed ? index : -1;
        }

        /// <summary>
        /// マウス位置で選択中のボタンを更新し、そのコマンド説明を text に返す。
        /// </summary>
        public bool HotSelection(Point point, ref string text)
        {
            // A hidden menu always clears the selection. OUTSIDE_INDEX is stored as it is, so the
            // return value below is true for it too.
            SelectItemIndex = IsVisibled ? HitTest(point) : -1;
            if (SelectedItem != null)
            {
                // text is left untouched when the index has no button, which includes
                // OUTSIDE_INDEX with 9 buttons.
                text = SelectedItem.CommandDescription;
            }
            return SelectItemIndex >= 0;
        }

        /// <summary>
        /// DrawPoint を中心にメニューを描く。選択中は明るく、押下不能は灰色にし、全体を DrawOpacity で薄くする。
        /// </summary>
        public void Draw(int width, int height)
        {
            // DrawOpacity is clamped to 0-100 and scaled to 0-1; for example, 150 gives 1.0 and -5
            // gives 0. Every colour's alpha is then multiplied by this value.
            float alpha = Math.Min(Math.Max(DrawOpacity, 0), 100) / 100.0f;
            // Every GL state change below is undone by the PopAttrib at the end, and both matrix
            // stacks are pushed, so the 3D scene's settings are left as they were.
            GL.PushAttrib(AttribMask.AllAttribBits);
            GL.Viewport(0, 0, width, height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Ortho(0, width, height, 0, -1, 1);   // マウス座標と同じく Y は下向き
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.DepthTest);
            GL.Disable(EnableCap.CullFace);
            GL.Enable(EnableCap.Blend);
            // Standard alpha blending with the depth test off: the menu is drawn over the scene in
            // call order, base first and then each button.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // 切り株（土台）
            GL.Color4(0.45f, 0.35f, 0.25f, 0.4f * alpha);
            // The base disc reaches out to the same 80 px limit that HitTest uses as its outside
            // boundary.
            DrawCircle(PrimitiveType.Polygon, DrawPoint, MENU_RADIUS + ITEM_RADIUS);

            for (int i = 0; i < StumpItem.Count; i++)
            {
                _2xStumpItem item = StumpItem[i];
                if (!item.IsVisibed)
                {
                    continue;
                }
                PointF center = GetItemCenter(i);
                // A disabled button never shows as selected, even when the pointer is over it.
                bool select = (i == SelectItemIndex) && item.IsEnabled;
                float[] diffuse = !item.IsEnabled ? item.DiffuseDisable : (select ? item.DiffuseSelect : item.DiffuseNormal);
                // An item diffuse array of any length other than 4 falls back to built-in colours:
                // orange when selected, otherwise white at 0.9.
                float[] color = (diffuse.Length == 4) ? diffuse : (select ? new float[] { 1.0f, 0.8f, 0.3f, 1.0f } : new float[] { 1.0f, 1.0f, 1.0f, 0.9f });
                GL.Color4(color[0], color[1], color[2], color[3] * alpha);
                DrawCircle(PrimitiveType.Polygon, center, ITEM_RADIUS);
                GL.Color4(item.DiffuseFrame[0], item.DiffuseFrame[1], item.DiffuseFrame[2], item.DiffuseFrame[3] * alpha);
                GL.LineWidth(select ? 3.0f : 1.0f);
                DrawCircle(PrimitiveType.LineLoop, center, ITEM_RADIUS);

                // Disabled buttons draw their picture at half brightness and half alpha.
                float shade = item.IsEnabled ? 1.0f : 0.5f;
                if (item.TextureID > 0)
                {
                    // The quad uses the DPI-adjusted size from LoadTexture; for example, a 48 px
                    // bitmap at a 1.5 scale draws 32 px wide.
                    float w = item.TextureWidth / 2.0f;
                    float h = item.TextureHeight / 2.0f;
                    GL.Enable(EnableCap.Texture2D);
                    GL.BindTexture(TextureTarget.Texture2D, item.TextureID);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                    GL.Color4(shade, shade, shade, shade * alpha);
                    GL.Begin(PrimitiveType.Quads);
                    // The first uploaded row is the bitmap's top row, at t = 0. Because the
                    // projection has Y pointing down, the picture appears upright.
                    GL.TexCoord2(0, 0); GL.Vertex2(center.X - w, center.Y - h);
                    GL.TexCoord2(0, 1); GL.Vertex2(center.X - w, center.Y + h);
                    GL.TexCoord2(1, 1); GL.Vertex2(center.X + w, center.Y + h);
                    GL.TexCoord2(1, 0); GL.Vertex2(center.X + w, center.Y - h);
                    GL.End();
                    GL.Disable(EnableCap.Texture2D);
                }
                else if (item.ItemType == StumpItemType_Object.Close)
                {
                    // 閉じるは絵がないので × を描く
                    GL.Color4(0.3f, 0.3f, 0.3f, alpha);
                    GL.LineWidth(2.0f);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex2(center.X - 6, center.Y - 6); GL.Vertex2(center.X + 6, center.Y + 6);
                    GL.Vertex2(center.X + 6, center.Y - 6); GL.Vertex2(center.X - 6, center.Y + 6);
                    GL.End();
                }
            }

            // Modelview is popped first, then projection, and the mode is set back to modelview,
            // mirroring the pushes at the start.
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopAttrib();
        }

        private static void DrawCircle(PrimitiveType type, PointF center, float radius)
        {
            GL.Begin(type);
            // Each circle is a 32-sided polygon starting at angle 0; Polygon draws it filled and
            // LineLoop draws its outline.
            for (int i = 0; i < 32; i++)
            {
                double angle = 2 * Math.PI * i / 32;
                GL.Vertex2(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle));
            }
            GL.End();
        }

        public _2xStumpItem SelectedItem
        {
            get
            {
                if (SelectItemIndex >= 0 && SelectItemIndex < StumpItem.Count)
                {
                    return StumpItem[SelectItemIndex];
                }
                return null;
            }
        }

        public StumpItemType_Object GetItemType(int index)
        {
            if (index >= 0 && index < StumpItemTypes.Count)
            {
                return StumpItemTypes[index];
            }
            return StumpItemType_Object.Non;
        }

        /// <summary>
        /// ボタンを並べ直す。Non のボタンは表示しない。
        /// </summary>
        public void SetStumpMenuItem(StumpItemType_Object[] types)
        {
            // Types and buttons are rebuilt together, so index i means the same slot in both
            // lists.
            StumpItemTypes = new List<StumpItemType_Object>(types);
            StumpItem = new List<_2xStumpItem>();
            for (int i = 0; i < types.Length; i++)
            {
                _2xStumpItem item = new _2xStumpItem();
                item.ItemType = types[i];
                item.ItemNo = i;
                // A Non entry still keeps its slot and its angle on the ring; it is only skipped
                // when drawing and hit-testing.
                item.IsVisibed = (types[i] != StumpItemType_Object.Non);
                StumpItem.Add(item);
            }
            // Reassigning the stored value runs the setter, which sets IsEnabled on the new
            // buttons. Texture and strings are set only in LoadTexture in this class, so it must
            // be called again after a rebuild.
            EditModelType = m_EditModelType;
        }

        /// <summary>
        /// 操作対象の種類（1 つだけ選んだときの ModelType、複数なら null）。
        /// その種類に使えないモードのボタンを押下不能にする（ツールバーのサイズ・カット・角丸と同じ規則）。
        /// </summary>
        public ModelType? EditModelType
        {
            get { return m_EditModelType; }
            set
            {
                m_EditModelType = value;
                foreach (_2xStumpItem item in StumpItem)
                {
                    switch (item.ItemType)
                    {
                        case StumpItemType_Object.SizeMode:
                            // The size button is disabled for comment, polygon and Boolean models
                            // only. With several objects selected (null) it stays enabled.
                            item.IsEnabled = !IsTypeOf(value, ModelType.eModelTypeComment, ModelType.eModelTypePolygon, ModelType.eModelTypeBoolean);
                            break;
                        case StumpItemType_Object.CutMode:
                            // The cut and round buttons need exactly one selected object, because
                            // HasValue is false for null. For example, a cylinder disables cut but
                            // leaves round enabled.
                            item.IsEnabled = value.HasValue && !IsTypeOf(value, ModelType.eModelTypeScrew, ModelType.eModelTypeDimension,
                                ModelType.eModelTypeProtractor, ModelType.eModelTypeCylinder, ModelType.eModelTypeRoundBoard, ModelType.eModelTypePicture,
                                ModelType.eModelTypeComment, ModelType.eModelTypePolygon, ModelType.eModelTypeBoolean);
                            break;
                        case StumpItemType_Object.RoundMode:
                            // The round list includes DiyMaterial and leaves out Cylinder and
                            // RoundBoard, so a DIY material disables round but leaves cut enabled.
                            item.IsEnabled = value.HasValue && !IsTypeOf(value, ModelType.eModelTypeScrew, ModelType.eModelTypeDimension,
                                ModelType.eModelTypeProtractor, ModelType.eModelTypePicture, ModelType.eModelTypeComment,
                                ModelType.eModelTypePolygon, ModelType.eModelTypeDiyMaterial, ModelType.eModelTypeBoolean);
                            break;
                    }
                }
            }
        }

        private static bool IsTypeOf(ModelType? type, params ModelType[] types)
        {
            // A null type matches nothing, so a null model type is never in any list.
            return type.HasValue && Array.IndexOf(types, type.Value) >= 0;
        }

        public void SetDpiScale(System.Windows.Point dpi_scale)
        {
            m_DpiScale = dpi_scale;
        }

        public void SetHDC(IntPtr hdc)
        {
            m_hDC = hdc;
        }

        /// <summary>
        /// 各ボタンの絵をテクスチャにし、表示文字列を読み込む。GL コンテキストが必要。
        /// </summary>
        public void LoadTexture()
        {
            foreach (_2xStumpItem item in StumpItem)
            {
                // AddDrawingPart uses its own resource key names; every other type uses its enum
                // name.
                string name = (item.ItemType == StumpItemType_Object.AddDrawingPart) ? "AddDrawingParts" : item.ItemType.ToString();
                string cmnDes = (item.ItemType == StumpItemType_Object.AddDrawingPart) ? "AddDrwingParts" : item.ItemType.ToString();
                // A missing resource string becomes an empty string rather than null.
                item.Message = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_" + name) ?? "";
                item.ToolTip = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_" + name + "_TT") ?? "";
                item.CommandDescription = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_CmnDes_" + cmnDes) ?? "";

                Bitmap image = GetItemImage(item.ItemType);
                // Any older texture is deleted before a new one is made, so calling this again
                // does not leave unused textures in GL memory.
                if (item.TextureID > 0)
                {
                    GL.DeleteTexture(item.TextureID);
                    item.TextureID = -1;
                }
                item.TextureImage = image;
                if (image == null)
                {
                    // Types with no image keep TextureID -1, so Draw draws no picture for them;
                    // Close draws its cross instead.
                    continue;
                }
                // The copy is what gets locked and disposed, while the original resource bitmap
                // stays stored in TextureImage.
                using (Bitmap bmp = new Bitmap(image))
                {
                    item.TextureID = GL.GenTexture();
                    GL.BindTexture(TextureTarget.Texture2D, item.TextureID);
                    var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    // Format32bppArgb is stored in memory as B, G, R, A bytes, which is why the
                    // upload format is Bgra.
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                    bmp.UnlockBits(data);
                    item.TextureWidth = (int)(bmp.Width / m_DpiScale.X);
                    item.TextureHeight = (int)(bmp.Height / m_DpiScale.Y);
                }
            }
        }

        private static Bitmap GetItemImage(StumpItemType_Object type)
        {
            switch (type)
            {
                case StumpItemType_Object.MoveMode: return ResourceImage.StumpMove;
                case StumpItemType_Object.SizeMode: return ResourceImage.StumpSize;
                case StumpItemType_Object.RoundMode: return ResourceImage.StumpRound;
                case StumpItemType_Object.CutMode: return ResourceImage.StumpCut;
                case StumpItemType_Object.RotateMode: return ResourceImage.StumpRotate;
                case StumpItemType_Object.Copy: return ResourceImage.StumpCopy;
                case StumpItemType_Object.ContentCut: return ResourceImage.StumpContentCut;
                case StumpItemType_Object.ContentPaste: return ResourceImage.StumpPaste;
                case StumpItemType_Object.Delete: return ResourceImage.StumpDelete;
                case StumpItemType_Object.AddObject: return ResourceImage.StumpAddObj;
                case StumpItemType_Object.AddDrawingPart: return ResourceImage.StumpAddDrawingPart;
                case StumpItemType_Object.ReplaceObject: return ResourceImage.StumpReplace;
                case StumpItemType_Object.AddDimension: return ResourceImage.StumpDim;
                case StumpItemType_Object.AddProtractor: return ResourceImage.StumpProt;
                case StumpItemType_Object.AddComment: return ResourceImage.StumpComment;
                case StumpItemType_Object.AddScrew: return ResourceImage.StumpScrew;
                case StumpItemType_Object.AddPicture: return ResourceImage.StumpPicture;
                case StumpItemType_Object.PutFloor: return ResourceImage.StumpPutFloor2;
                case StumpItemType_Object.PutDrop: return ResourceImage.StumpPutDrop2;
                case StumpItemType_Object.PutFloorAll: return ResourceImage.StumpPutFloorAll2;
                case StumpItemType_Object.CheckOverlap: return ResourceImage.StumpOverlap;
                case StumpItemType_Object.Hide: return ResourceImage.StumpHide;
                case StumpItemType_Object.ShowAll: return ResourceImage.StumpShowAll;
                case StumpItemType_Object.AlignLength: return ResourceImage.StumpArrangeLen;
                case StumpItemType_Object.SelectAll: return ResourceImage.StumpSelectAll;
                case StumpItemType_Object.Grouping: return ResourceImage.StumpGroup;
                case StumpItemType_Object.UnGrouping: return ResourceImage.StumpUngroup;
                case StumpItemType_Object.ChangeViewEye: return ResourceImage.StumpViewChange;
                default: return null;
            }
        }

        public void Load(_2xSettings settings)
        {
            IsEnabled = settings.StumpMenu;
            // A saved layout is used only if it has exactly as many entries as the default of 9;
            // otherwise the current layout is kept.
            if (settings.StumpMenuItems != null && settings.StumpMenuItems.Length == DefaultItems.Length)
            {
                SetStumpMenuItem(settings.StumpMenuItems);
            }
        }

        public void Save(ref _2xSettings settings)
        {
            settings.StumpMenu = IsEnabled;
            // The full layout is saved, including Non slots, so Load rebuilds the same positions.
            settings.StumpMenuItems = StumpItemTypes.ToArray();
        }
    }
}
