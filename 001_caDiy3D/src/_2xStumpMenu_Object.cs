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

        private ModelType? m_EditModelType;
        private IntPtr m_hDC;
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
            StumpItemTypes = new List<StumpItemType_Object>(types);
            StumpItem = new List<_2xStumpItem>();
            for (int i = 0; i < types.Length; i++)
            {
                _2xStumpItem item = new _2xStumpItem();
                item.ItemType = types[i];
                item.ItemNo = i;
                item.IsVisibed = (types[i] != StumpItemType_Object.Non);
                StumpItem.Add(item);
            }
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
                            item.IsEnabled = !IsTypeOf(value, ModelType.eModelTypeComment, ModelType.eModelTypePolygon, ModelType.eModelTypeBoolean);
                            break;
                        case StumpItemType_Object.CutMode:
                            item.IsEnabled = value.HasValue && !IsTypeOf(value, ModelType.eModelTypeScrew, ModelType.eModelTypeDimension,
                                ModelType.eModelTypeProtractor, ModelType.eModelTypeCylinder, ModelType.eModelTypeRoundBoard, ModelType.eModelTypePicture,
                                ModelType.eModelTypeComment, ModelType.eModelTypePolygon, ModelType.eModelTypeBoolean);
                            break;
                        case StumpItemType_Object.RoundMode:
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
                string name = (item.ItemType == StumpItemType_Object.AddDrawingPart) ? "AddDrawingParts" : item.ItemType.ToString();
                string cmnDes = (item.ItemType == StumpItemType_Object.AddDrawingPart) ? "AddDrwingParts" : item.ItemType.ToString();
                item.Message = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_" + name) ?? "";
                item.ToolTip = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_" + name + "_TT") ?? "";
                item.CommandDescription = Properties.Resources.ResourceManager.GetString("_2xStumpMenu_CmnDes_" + cmnDes) ?? "";

                Bitmap image = GetItemImage(item.ItemType);
                if (item.TextureID > 0)
                {
                    GL.DeleteTexture(item.TextureID);
                    item.TextureID = -1;
                }
                item.TextureImage = image;
                if (image == null)
                {
                    continue;
                }
                using (Bitmap bmp = new Bitmap(image))
                {
                    item.TextureID = GL.GenTexture();
                    GL.BindTexture(TextureTarget.Texture2D, item.TextureID);
                    var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                        System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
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
            if (settings.StumpMenuItems != null && settings.StumpMenuItems.Length == DefaultItems.Length)
            {
                SetStumpMenuItem(settings.StumpMenuItems);
            }
        }

        public void Save(ref _2xSettings settings)
        {
            settings.StumpMenu = IsEnabled;
            settings.StumpMenuItems = StumpItemTypes.ToArray();
        }
    }
}
