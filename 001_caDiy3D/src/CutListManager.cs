using caDiy3D.Properties;
using OpenTK;
using OpenTK.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace caDiy3D
{
    // 木取マネージャ
    class CutListManager
    {
        // 木取り切り出しリストのリスト
        private List<UIElement> m_CutListPartsList = null;
        /// <summary>
        /// Base controls for models that IsDrawingModel rejects, such as polygons and booleans made
        /// from non-wood types. They are never placed in the StackPanel, and their parts are put on
        /// m_OtherModels_CanvasCutList instead.
        /// </summary>
        private List<UIElement> m_OtherModels_CutListPartsList = null;
        /// <summary>
        /// Created by the constructor rather than supplied by Initialize, so it exists from the
        /// start. The property below lets the host read or replace it, and Clear empties its
        /// children.
        /// </summary>
        private Canvas m_OtherModels_CanvasCutList;
        /// <summary>
        /// Copies references, not elements: the caller's list is cleared and refilled with the same
        /// UIElement objects in display order, so any change to them shows in the cut list.
        /// CopyPartsList is the variant that makes new instances.
        /// </summary>
        public void GetCutBaseList(List<System.Windows.UIElement> list)
        {
            list.Clear();

            foreach (UIElement element in m_CutListPartsList)
            {
                list.Add(element);
            }
        }

        /// <summary>
        /// Load, MatchCheck and Delete add and remove other-model parts on whatever canvas this
        /// holds at the time of the call.
        /// </summary>
        public Canvas OtherModels_CanvasCutList
        {
            get { return m_OtherModels_CanvasCutList; }
            set { m_OtherModels_CanvasCutList = value; }
        }


        /// <summary>
        /// Panel whose Children mirror m_CutListPartsList one to one; ExchangeUpperElement,
        /// ExchangeLowerElement and DeleteElement use one index for both.
        /// </summary>
        private StackPanel m_StackPanelCutList = null;
        /// <summary>
        /// Canvas on which the parts of main-list bases are drawn; Load and MatchCheck add parts
        /// here, and base Delete and DeleteDieParts calls are handed it.
        /// </summary>
        private Canvas m_CanvasCutList = null;
        /// <summary>
        /// Table that receives the cut, other-model, screw and pre-cut rows; RefreshAggregateList
        /// and Clear rewrite it.
        /// </summary>
        private CutAggregateList m_cutAggregateList = null;
        /// <summary>
        /// Paint table that only RefreshPaintAggregateList fills.
        /// </summary>
        private PaintAggregateList m_paintAggregateList = null;
        /// <summary>
        /// Paint set whose PaintList is priced; while it is null, RefreshPaintAggregateList returns
        /// without touching the paint table.
        /// </summary>
        private _2xPaintManager m_UsingPaintSet = null;

        /// <summary>
        /// Write-only setters that replace one field each, as an alternative to Initialize; nothing
        /// else is refreshed when they are set.
        /// </summary>
        public StackPanel StackPanelCutList 
        {
            set { m_StackPanelCutList = value; }
        }

        public Canvas CanvasCutList
        {
            set { m_CanvasCutList = value; }
        }

        public CutAggregateList CutAgregateList
        {
            set { m_cutAggregateList = value; }
        }

        public PaintAggregateList PaintAgregateList
        {
            set { m_paintAggregateList = value; }
        }

        public _2xPaintManager UsingPaintSet
        {
            set { m_UsingPaintSet = value; }
        }

        /// <summary>
        /// While true, both RefreshAggregateList and RefreshPaintAggregateList return at once, so
        /// the tables keep their previous rows rather than being cleared.
        /// </summary>
        public bool PauseAggregateList { get; set; } = false;

        private ListBox m_listBoxLayer = null;
        /// <summary>
        /// Source of the LayerListItem entries that GetFolderColor4 and CheckVisibleLayer scan for
        /// layer colour and visibility.
        /// </summary>
        public ListBox ListBaxLayer  // レイヤーマネージャのListBox
        {
            set { m_listBoxLayer = value; }
        }

        // 木取りオフセット
        private float m_CutOffset = 0.0f;
        /// <summary>
        /// Stores the offset for bases created later (Load and CreateBaseControl without a source
        /// base copy it) and pushes it at once to every base already in the main list; bases in the
        /// other-model list are not updated.
        /// </summary>
        public float CutOffset
        {
            set
            {
                m_CutOffset = value;
                CutBaseControl ctrl = null;

                foreach (UIElement base_control in m_CutListPartsList)
                {
                    if ((ctrl = base_control as CutBaseControl) != null)
                    {
                        ctrl.CutOffset = m_CutOffset;
                    }
                }
            }
        }

        /// <summary>
        /// Counter handed out by GetCutPartsIndex; Clear resets it to zero.
        /// </summary>
        private int m_CutPartsIndex = 0;

        /// <summary>
        /// Zoom factor copied onto each new base; Zoom(int) changes it and pushes the new value to
        /// the existing bases.
        /// </summary>
        private float m_Zoom = 1.0f;

        #region Construnction

        // コンストラクタ
        public CutListManager()
        {
            // Only the two lists and the other-model canvas are created here; the panel, visible
            // canvas, aggregate tables and layer list box stay null until Initialize or the
            // setters provide them.
            m_CutListPartsList = new List<UIElement>();
            m_OtherModels_CutListPartsList = new List<UIElement>();
            m_OtherModels_CanvasCutList = new Canvas();

            m_CutPartsIndex = 0;
        }

        // 初期化
        public void Initialize(StackPanel panel, Canvas canvas, CutAggregateList cut_aggregate_list, ListBox listLayer, PaintAggregateList paint_aggregate_list)
        {
            // Must run before Load, MatchCheck, Clear or any add, move or delete method, since
            // those dereference these fields without checks.
            m_StackPanelCutList = panel;
            m_CanvasCutList = canvas;
            m_cutAggregateList = cut_aggregate_list;
            m_listBoxLayer = listLayer;
            m_paintAggregateList = paint_aggregate_list;
        }
        #endregion
        /// <summary>
        /// Post-increment: returns the current value and then advances it, so after construction or
        /// Clear successive calls yield 0, 1, 2 and so on.
        /// </summary>
        public int GetCutPartsIndex()
        {
            return m_CutPartsIndex++;
        }

        // シーン中のモデルを検索する
        public bool SearchCutObject(List<_2xObject> listObject, Int32 CutID, CutPartsControl parts, ModelType baseModeType)
        {
            // Checks every scene object with the saved UniqueID and accepts the first one that is
            // still aggregatable and whose effective model type (a boolean reports its original
            // type) equals the saved base type; it then fills parts.CutID and parts.Object and
            // returns true. When nothing qualifies, parts is left untouched and false tells Load
            // to drop that saved part.
            foreach (_2xObject obj in listObject)
            {
                if (obj.UniqueID == CutID)
                {
                    if( IsPossibleDrawingModel(obj) && GetObjectModelType(obj) == baseModeType )
                    {
                        parts.CutID = CutID;
                        parts.Object = obj;
                        return true;
                    }
                }
            }
            return false;
        }

        // 切り出しパーツ集合をコピーする
        public void CopyPartsList(List<UIElement> list)
        {
            // Appends clones to the caller's list without clearing it. Each element is tested
            // against four types and one that matches none of them is skipped; page breaks are
            // copied by creating a new CutBaseNewPage with no arguments.
            foreach (UIElement element in m_CutListPartsList)
            {
                CutBaseControl ctrl = element as CutBaseControl;
                CutBaseSeparator separator = element as CutBaseSeparator;
                CutBaseComment comment = element as CutBaseComment;
                CutBaseNewPage newpage = element as CutBaseNewPage;
                if (ctrl != null)
                {
                    list.Add(new CutBaseControl(ctrl));
                }
                if (separator != null)
                {
                    list.Add(new CutBaseSeparator(separator));
                }
                if (comment != null)
                {
                    list.Add(new CutBaseComment(comment));
                }
                if (newpage != null)
                {
                    list.Add(new CutBaseNewPage());
                }
            }
        }



        // モデルを保存する
        public void Save(_2xFile File)
        {
            // The file's list is cleared and rebuilt in display order from the main list only;
            // bases held in the other-model list are not written here.
            List<CutListParts> listCutListParts = File.listCutListParts;

            listCutListParts.Clear();

            foreach (UIElement element in m_CutListPartsList)
            {
                CutBaseControl ctrl = element as CutBaseControl;
                CutBaseSeparator separator = element as CutBaseSeparator;
                CutBaseComment comment = element as CutBaseComment;
                CutBaseNewPage newpage = element as CutBaseNewPage;

                CutListParts parts = null;
                if (ctrl != null)
                {
                    parts = new CutListPartsBase(ctrl);
                }
                if (separator != null)
                {
                    parts = new CutListPartsSeparator(separator);
                }
                if (comment != null)
                {
                    parts = new CutListPartsComment(comment);
                }
                if (newpage != null)
                {
                    parts = new CutListPartsNewPage();
                }
                // An element of any other type leaves parts null and is skipped.
                if (parts != null)
                {
                    listCutListParts.Add(parts);
                }
            }
        }

        // モデルをロードする
        public void Load(_2xFile File, bool Merge)
        {
            // Rebuilds the cut list from the file's records, matching each saved part to a scene
            // object by ID. With Merge false the current list is replaced and separators, comments
            // and page breaks are restored as saved; with Merge true only bases are read, and each
            // is placed into its group by AddBase or AddOtherBase, which create separators as
            // needed.
            List<CutListParts> listCutListParts = File.listCutListParts;


            // Clear also empties both canvases, both lists and the cut aggregate table.
            if (!Merge)
            {
                Clear();
            }

            // Counts bases that reached the main list in a replacing load; if it is still zero
            // after the loop the whole list is cleared again, so separators, comments or page
            // breaks restored without any base do not remain.
            int validPartsCount = 0;
            foreach (CutListParts parts in listCutListParts)
            {
                CutListPartsBase base_parts = parts as CutListPartsBase;
                CutListPartsSeparator separator_parts = parts as CutListPartsSeparator;
                CutListPartsComment comment_parts = parts as CutListPartsComment;
                CutListPartsNewPage newpage_parts = parts as CutListPartsNewPage;

                if (base_parts != null)
                {
                    // The base is rebuilt from the saved type, name, size and price, but takes the
                    // current offset and zoom rather than values from the file.
                    CutBaseControl ctrl = new CutBaseControl();
                    ctrl.ModelType = base_parts.ModelType;
                    ctrl.PartsName = base_parts.PartsName;
                    ctrl.Size = base_parts.Size;
                    ctrl.UnitPrice = base_parts.UnitPrice;
                    ctrl.HorizontalAlignment = HorizontalAlignment.Left;
                    ctrl.CutOffset = m_CutOffset;
                    ctrl.Zoom = m_Zoom;

                    // Polygon-type bases go to the other-model list and canvas; every other type
                    // is rebuilt into the visible list.
                    if (ctrl.ModelType != ModelType.eModelTypePolygon)
                    {
                        foreach (CutParts list_parts in base_parts.m_PartsList)
                        {
                            CutPartsControl parts_ctrl = new CutPartsControl();

                            // Saved parts whose object has gone, is no longer aggregatable or has
                            // changed type are dropped without notice.
                            if (SearchCutObject(File.listObject, list_parts.CutID, parts_ctrl, base_parts.ModelType))
                            {
                                parts_ctrl.ArrangeTB = list_parts.ArrangeTB;
                                parts_ctrl.ArrangeLR = list_parts.ArrangeLR;
                                if (list_parts.Rotated)
                                {
                                    // The saved rotation is replayed before the part is added to
                                    // its base.
                                    parts_ctrl.PartsRotation();
                                }
                                parts_ctrl.PartsText = list_parts.PartsText;
                                parts_ctrl.LayerColor = GetFolderColor4(parts_ctrl.Object.Layer);
                                // Weight and SpecificGravity are recomputed from each matched
                                // part's object, so the base ends up with the values of its last
                                // matched part.
                                ctrl.Weight = GetUnitWeight(parts_ctrl.Object, ctrl.Size);
                                ctrl.SpecificGravity = parts_ctrl.Object.SpecificGravity;
                                // Only when the base accepts the part is its saved position
                                // restored and the part put on the visible canvas.
                                if (ctrl.Add(parts_ctrl, false) == true)
                                {
                                    parts_ctrl.Location = list_parts.Location;
                                    m_CanvasCutList.Children.Add(parts_ctrl);
                                }
                            }
                        }
                        // A base whose parts all failed to match is discarded; otherwise its first
                        // child's object decides whether it displays as a long bar or as a board.
                        if (ctrl.ChildCount > 0)
                        {
                            ctrl.SetMaterialDisplayTypeLongOrBoard(ctrl.PartsList[0].Object);

                            // A replacing load appends bases in file order and relies on the saved
                            // separators around them; a merge lets AddBase find the matching group
                            // or open a new one.
                            if (!Merge)
                            {
                                m_StackPanelCutList.Children.Add(ctrl);
                                m_CutListPartsList.Add(ctrl);
                                ++validPartsCount;
                            }
                            else
                            {
                                AddBase(ctrl);
                            }
                        }
                    }
                    else
                    {
                        foreach (CutParts list_parts in base_parts.m_PartsList)
                        {
                            CutPartsControl parts_ctrl = new CutPartsControl();

                            // Same ID matching as above, but no rotation is replayed, the object's
                            // own Weight is used, and the part is placed on the other-model canvas
                            // whatever Add returns.
                            if (SearchCutObject(File.listObject, list_parts.CutID, parts_ctrl, base_parts.ModelType))
                            {
                                parts_ctrl.ArrangeTB = list_parts.ArrangeTB;
                                parts_ctrl.ArrangeLR = list_parts.ArrangeLR;
                                parts_ctrl.PartsText = list_parts.PartsText;
                                parts_ctrl.LayerColor = GetFolderColor4(parts_ctrl.Object.Layer);
                                ctrl.Weight = parts_ctrl.Object.Weight;
                                ctrl.SpecificGravity = parts_ctrl.Object.SpecificGravity;
                                ctrl.Add(parts_ctrl, false);
                                parts_ctrl.Location = list_parts.Location;
                                m_OtherModels_CanvasCutList.Children.Add(parts_ctrl);

                            }
                        }

                        // Unlike visible bases, an other-model base is kept even when none of its
                        // saved parts matched.
                        if (!Merge)
                        {
                            m_OtherModels_CutListPartsList.Add(ctrl);
                        }
                        else
                        {
                            AddOtherBase(ctrl);
                        }
                    }
                }
                // Separators are restored only when replacing; the flag set here makes the next
                // MatchCheck remove headers that end up with no base under them.
                if (separator_parts != null )
                {
                    if (!Merge)
                    {
                        CutBaseSeparator separator = new CutBaseSeparator();
                        separator.Size = separator_parts.Size;
                        separator.ModelType = separator_parts.ModleType;
                        // 40 is the same header height that AddParts and AddBase give the
                        // separators they create.
                        separator.Height = 40;
                        separator.textBlockTitle.Text = separator_parts.Title;
                        separator.textBlockInfo.Text = separator_parts.Info;

                        // Appended to the panel and the list together so both keep the same order.
                        m_StackPanelCutList.Children.Add(separator);
                        m_CutListPartsList.Add(separator);
                        m_IsSeperatorCreatedFromDrawingFile = true;
                    }
                }

                if (comment_parts != null)
                {
                    if (!Merge)
                    {
                        CutBaseComment new_comment = new CutBaseComment();
                        // The SizeChanged hook refreshes panel layout and re-lays out every base
                        // whenever this comment's size changes.
                        new_comment.SizeChanged += new SizeChangedEventHandler(comment_SizeChanged);
                        new_comment.CommentText = comment_parts.Comment;

                        // A comment is kept only when something is already in the list, so a saved
                        // comment that would open the list is dropped.
                        if (m_CutListPartsList.Count >= 1)
                        {
                            m_StackPanelCutList.Children.Add(new_comment);
                            m_CutListPartsList.Add(new_comment);
                        }
                    }
                }

                if (newpage_parts != null)
                {
                    if (!Merge)
                    {
                        CutBaseNewPage newpage = new CutBaseNewPage();

                        // Same rule for page breaks: one that would become the first element is
                        // not restored.
                        if (m_CutListPartsList.Count >= 1)
                        {
                            m_StackPanelCutList.Children.Add(newpage);
                            m_CutListPartsList.Add(newpage);
                        }
                    }
                }
            }

            if (!Merge)
            {
                // A replacing load that produced no base wipes everything restored so far and
                // clears the separator flag.
                if (validPartsCount == 0)
                {
                    Clear();
                    m_IsSeperatorCreatedFromDrawingFile = false;
                }
            }

            // Every visible base is laid out again at the end, for merges as well as replacements.
            foreach (UIElement element in m_CutListPartsList)
            {
                CutBaseControl ctrl = null;
                if ((ctrl = element as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }

        // 切り出しリストに追加する
        public void Add(CutPartsControl parts)
        {
            // Fits the part through AddParts; only when that created a new base (true) are all
            // bases re-laid out and the panel refreshed. A part absorbed into an existing base
            // triggers no relayout here.
            CutBaseControl ctrl = null;

            if (AddParts(parts) == true)
            {
                foreach (UIElement base_control in m_CutListPartsList)
                {
                    if ((ctrl = base_control as CutBaseControl) != null)
                    {
                        ctrl.LayoutRemake();
                    }
                }

                // StackPanel のレイアウトを更新する
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Places one part in the visible list and returns whether a new base had to be created. It
        /// first offers the part to each existing base; otherwise it creates a base and inserts it
        /// at the end of the group with the same type, name and size, appending a separator header
        /// first when no such group exists. Putting the part on the canvas is left to the caller.
        /// </summary>
        public bool AddParts(CutPartsControl parts)
        {
            // できあがる切り出し指示エレメント
            CutBaseControl ctrl = null;
            // 検索用の腕木取り指示エレメント
            CutBaseControl base_ctrl = null;

            // 追加するパーツのサイズ
            Vector3 parts_size = parts.Object.StandardSize;

            // Parts are grouped by standard size unless adjusted below.
            var parts_object = parts.Object;
            ModelType parts_object_model_type = GetObjectModelType(parts_object);
            string parts_object_comment_text = parts.Object.CommentText;

            if (parts_object_model_type == ModelType.eModelTypeRoundBoard)
            {
                // Round boards are grouped by their actual size, so diameter and thickness as
                // drawn both count.
                parts_size = parts.Object.Size;
            }

            // Cylinders take X and Y from the actual size while keeping Z from the standard size.
            if (parts_object_model_type == ModelType.eModelTypeCylinder)
            {
                parts_size.X = parts.Object.Size.X;
                parts_size.Y = parts.Object.Size.Y;
            }

            // 切り出し指示エレメントの挿入位置
            bool isUpper = false;
            int currentIndex = 0;
            int underStartIndex = -1;

            // Round boards skip this fitting step, so in AddParts each round board gets a base of
            // its own.
            if (parts_object_model_type != ModelType.eModelTypeRoundBoard)
            {
                foreach (UIElement base_control in m_CutListPartsList)
                {
                    if ((base_ctrl = base_control as CutBaseControl) != null)
                    {
                        // パーツを追加する
                        if (base_ctrl.Add(parts, true) == true)
                        {
                            return false;
                        }
                    }
                }
            }

            // Second scan: isUpper stays true unless some base already has the part's type, name
            // and size, in which case the new base joins that group instead of opening a new one
            // under a new separator.
            isUpper = true;
            currentIndex = 0; underStartIndex = -1;

            foreach (UIElement modelCutBase in m_CutListPartsList)
            {
                if ((base_ctrl = modelCutBase as CutBaseControl) != null)
                {
                    // For DIY bases the part must also be DIY material with the same name; every
                    // nested branch then comes down to equal X and Y.
                    if (base_ctrl.ModelType == ModelType.eModelTypeDiyMaterial)
                    {
                        if (parts_object_model_type == ModelType.eModelTypeDiyMaterial)
                        {
                            if (base_ctrl.PartsName == parts_object_comment_text)
                            {
                                _2xDiyMaterial diyControlModel = base_ctrl.GetDiyBaseControlModel();
                                if (diyControlModel != null)
                                {

                                    if (IsSameBasedDiyMaterail(parts_object, diyControlModel))
                                    {
                                        if (base_ctrl.Size.X == parts_size.X && base_ctrl.Size.Y == parts_size.Y)
                                        {
                                            isUpper = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (base_ctrl.Size.X == parts_size.X && base_ctrl.Size.Y == parts_size.Y)
                                        {
                                            isUpper = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (base_ctrl.Size.X == parts_size.X && base_ctrl.Size.Y == parts_size.Y)
                                    {
                                        isUpper = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other types need equal name and type; round boards also need equal
                        // thickness Z.
                        if (base_ctrl.PartsName == parts_object_comment_text && base_ctrl.ModelType == parts_object_model_type)
                        {
                            if (parts_object_model_type != ModelType.eModelTypeRoundBoard)
                            {
                                if (base_ctrl.Size.X == parts_size.X && base_ctrl.Size.Y == parts_size.Y)
                                {
                                    isUpper = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (base_ctrl.Size.X == parts_size.X && base_ctrl.Size.Y == parts_size.Y && base_ctrl.Size.Z == parts_size.Z)
                                {
                                    isUpper = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            bool under_found_start = false;
            CutBaseSeparator separator = null;

            // 切り出しエレメントを作る
            ctrl = CreateBaseControl(parts_object, parts_size);

            // No group exists: a separator is appended with the name as title and a size caption
            // (φ and diameter for cylinders, φ diameter x thickness for round boards, a utility
            // caption for DIY material, otherwise X x Y). under_found_start stays false, so the
            // new base is appended right after it.
            if (isUpper == true)
            {
                // 検索用指示エレメントを作る
                CutBaseSeparator search_base = new CutBaseSeparator();
                search_base.Size = parts_size;
                search_base.ModelType = parts_object_model_type;
                search_base.Height = 40;
                search_base.textBlockTitle.Text = parts_object_comment_text;
                if (parts_object_model_type == ModelType.eModelTypeCylinder)
                {
                    search_base.textBlockInfo.Text = "φ" + _2xMath.f1mmStrFullmm(parts_size.X);
                }
                else if (parts_object_model_type == ModelType.eModelTypeRoundBoard)
                {
                    search_base.textBlockInfo.Text = "φ" + _2xMath.f1mmStrFullmm(parts_size.X) + " x " + _2xMath.f1mmStrFullmm(parts_size.Z);
                }
                else if (parts_object_model_type == ModelType.eModelTypeDiyMaterial)
                {
                    search_base.textBlockInfo.Text = _2xUtility.GetDiyMaterailSizeInfoForWoodConversion(parts_size);
                }
                else
                {
                    search_base.textBlockInfo.Text = _2xMath.f1mmStrFullmm(parts_size.X) + " x " + _2xMath.f1mmStrFullmm(parts_size.Y);
                }
                // 検索用指示エレメントを可視化する
                m_StackPanelCutList.Children.Add(search_base);

                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }

                // シーンのコレクションに追加する
                m_CutListPartsList.Add(search_base);
            }
            else
            {
                // サーチフラグを初期化する
                Vector3 search_size = Vector3.Zero;
                // The group exists: walk the list to find the first element past the group.
                // Separators and bases supply type, title and size; comments and page breaks keep
                // the previous element's values and so count as part of the group they follow.
                ModelType search_type = ModelType.eModelTypeLumber;
                string search_text = "";
                currentIndex = 0;
                foreach (UIElement baseCutList in m_CutListPartsList)
                {
                    if ((base_ctrl = baseCutList as CutBaseControl) != null)
                    {
                        search_size = base_ctrl.Size;
                        search_type = base_ctrl.ModelType;
                        search_text = base_ctrl.PartsName;
                    }
                    if ((separator = baseCutList as CutBaseSeparator) != null)
                    {
                        search_size = separator.Size;
                        search_type = separator.ModelType;
                        search_text = separator.textBlockTitle.Text;
                    }
                    if (under_found_start == false)
                    {
                        // The group starts at the first separator or base with the same type and
                        // title and the same X and Y (X and Z for round boards).
                        if (search_type == parts_object_model_type && search_text == parts_object_comment_text)
                        {
                            if (parts_object_model_type != ModelType.eModelTypeRoundBoard)
                            {
                                if (search_size.X == ctrl.Size.X && search_size.Y == ctrl.Size.Y)
                                {
                                    under_found_start = true;
                                }
                            }
                            else
                            {
                                if (search_size.X == ctrl.Size.X && search_size.Z == ctrl.Size.Z)
                                {
                                    under_found_start = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // After the start, the first element that differs in type, title or size
                        // gives the insertion index. Example: [SepA, BaseA, BaseA, SepB, BaseB]
                        // and a new A part give a start at 0 and index 3, so the new base lands
                        // after the last A base.
                        if (search_type != parts_object_model_type || search_text != parts.Object.CommentText)
                        {
                            underStartIndex = currentIndex;
                            break;
                        }

                        if (parts_object_model_type != ModelType.eModelTypeRoundBoard)
                        {
                            if (search_size.X != ctrl.Size.X || search_size.Y != ctrl.Size.Y)
                            {
                                underStartIndex = currentIndex;
                                break;
                            }
                        }
                        else if (search_size.X != ctrl.Size.X || search_size.Z != ctrl.Size.Z)
                        {
                            underStartIndex = currentIndex;
                            break;
                        }
                    }
                    // When the group runs to the end of the list no differing element is met,
                    // underStartIndex stays -1, and the new base is appended below.
                    ++currentIndex;
                }
            }

            // 根本は切り出しエレメントを作る
            // 上段の要素が見つかっていたら
            if (under_found_start && underStartIndex > 0)
            {
                // その地点にエレメントを挿入する
                m_StackPanelCutList.Children.Insert(underStartIndex, ctrl);
                // Panel and list are inserted at the same index so they stay aligned; the part is
                // added to the new base between the two steps.
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // パーツを追加する
                ctrl.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Insert(underStartIndex, ctrl);
            }
            else
            {
                // 後ろにエレメントを追加する
                m_StackPanelCutList.Children.Add(ctrl);
                // StackPanel のレイアウトを更新する
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // パーツを追加する
                ctrl.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Add(ctrl);
            }
            // true tells Add that a new base was created and inserted.
            return true;
        }

        // 切り出し指示パーツを追加する
        public void AddBase(CutBaseControl new_base)
        {
            // Inserts an already populated base from a merging Load into the visible list under
            // the same group rules as AddParts, without trying to fit its parts into existing
            // bases. It reads new_base.PartsList[0], so it expects at least one child, which Load
            // ensures before calling.
            CutBaseControl ctrl = null;
            // 切り出し指示エレメントの挿入位置
            bool isUpper = true; int currentIndex = 0; int underStartIndex = -1;
            // 根本探索
            foreach (UIElement modelCutBase in m_CutListPartsList)
            {
                if ((ctrl = modelCutBase as CutBaseControl) != null)
                {
                    if (ctrl.ModelType == ModelType.eModelTypeDiyMaterial)
                    {
                        // For DIY, the name must match; if both bases have DIY models the first
                        // child's material type must also agree, and in either case X and Y must
                        // be equal.
                        if (new_base.ModelType == ctrl.ModelType && new_base.PartsName == ctrl.PartsName)
                        {
                            var newBaseDiyModel = new_base.GetDiyBaseControlModel();
                            var existintBaseDiyModel = ctrl.GetDiyBaseControlModel();
                            if ((newBaseDiyModel != null) && (existintBaseDiyModel != null))
                            {
                                if (IsSameBasedDiyMaterail(new_base.PartsList[0].Object, existintBaseDiyModel))
                                {
                                    if (ctrl.Size.X == new_base.Size.X && ctrl.Size.Y == new_base.Size.Y)
                                    {
                                        isUpper = false;
                                    }
                                }
                            }
                            else if (ctrl.Size.X == new_base.Size.X && ctrl.Size.Y == new_base.Size.Y)
                            {
                                isUpper = false;
                            }
                        }
                    }
                    else if (ctrl.PartsName == new_base.PartsName && ctrl.ModelType == new_base.ModelType)
                    {
                        // Round boards compare thickness Z here as well, while the group-end scan
                        // below compares X and Z.
                        if (new_base.ModelType != ModelType.eModelTypeRoundBoard)
                        {
                            if (ctrl.Size.X == new_base.Size.X && ctrl.Size.Y == new_base.Size.Y)
                            {
                                isUpper = false;
                            }
                        }
                        else
                        {
                            if (ctrl.Size.X == new_base.Size.X && ctrl.Size.Y == new_base.Size.Y && ctrl.Size.Z == new_base.Size.Z)
                            {
                                isUpper = false;
                            }
                        }
                    }
                    // The scan stops at the first matching base.
                    if (isUpper == false)
                    {
                        break;
                    }
                }
            }
            // 根本が見つからなかったら
            bool under_found_start = false;
            CutBaseSeparator separator = null;
            // Caption rules mirror AddParts, except that a DIY base with neither a DIY model nor a
            // DIY-based boolean gets a plain X x Y caption.
            if (isUpper == true)
            {
                // 指示エレメントを作る
                CutBaseSeparator search_base = new CutBaseSeparator();
                search_base.Size = new_base.Size;
                search_base.ModelType = new_base.ModelType;
                search_base.Height = 40;
                search_base.textBlockTitle.Text = new_base.PartsName;
                if(new_base.ModelType == ModelType.eModelTypeCylinder)
                {
                    search_base.textBlockInfo.Text = "φ" + _2xMath.f1mmStrFullmm(new_base.Size.X);
                }else if( new_base.ModelType == ModelType.eModelTypeRoundBoard)
                {
                    search_base.textBlockInfo.Text = "φ" + _2xMath.f1mmStrFullmm(new_base.Size.X) + " x " + _2xMath.f1mmStrFullmm(new_base.Size.Z);
                }
                else if (new_base.ModelType == ModelType.eModelTypeDiyMaterial)
                {
                    _2xDiyMaterial diyModelBased = new_base.GetDiyBaseControlModel();
                    _2xBoolean diyBooleanModelBased = new_base.GetDiyBasedBooleanModel();
                    if (diyModelBased != null)
                    {
                        search_base.textBlockInfo.Text = _2xUtility.GetDiyMaterailSizeInfoForWoodConversion(new_base.Size);
                    }
                    else if (diyBooleanModelBased != null)
                    {
                        search_base.textBlockInfo.Text = _2xUtility.GetDiyMaterailSizeInfoForWoodConversion(new_base.Size);
                    }else
                    {
                        search_base.textBlockInfo.Text = _2xMath.f1mmStrFullmm(new_base.Size.X) + " x " + _2xMath.f1mmStrFullmm(new_base.Size.Y);
                    }
                }else
                {
                    search_base.textBlockInfo.Text = _2xMath.f1mmStrFullmm(new_base.Size.X) + " x " + _2xMath.f1mmStrFullmm(new_base.Size.Y);
                }

                // 指示エレメントを可視化する
                m_StackPanelCutList.Children.Add(search_base);

                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }

                // シーンのコレクションに追加する
                m_CutListPartsList.Add(search_base);
            }
            else
            {
                // サーチフラグを初期化する
                Vector3 search_size = Vector3.Zero;
                // Group-end scan as in AddParts, with the same carry-over of values across
                // comments and page breaks.
                ModelType search_type = ModelType.eModelTypeLumber;
                string search_text = "";
                currentIndex = 0;
                foreach (UIElement baseCutList in m_CutListPartsList)
                {
                    if ((ctrl = baseCutList as CutBaseControl) != null)
                    {
                        search_size = ctrl.Size;
                        search_type = ctrl.ModelType;
                        search_text = ctrl.PartsName;
                    }
                    if ((separator = baseCutList as CutBaseSeparator) != null)
                    {
                        search_size = separator.Size;
                        search_type = separator.ModelType;
                        search_text = separator.textBlockTitle.Text;
                    }
                    if (under_found_start == false)
                    {
                        // For a DIY type the current element must itself be a base: at a separator
                        // ctrl is null, so a DIY group starts at its first matching base rather
                        // than at its header.
                        if (search_type == ModelType.eModelTypeDiyMaterial)
                        {
                            if (ctrl != null)
                            {
                                _2xDiyMaterial diyBasedModel = ctrl.GetDiyBaseControlModel();
                                var newBaseDiyModel = new_base.GetDiyBaseControlModel();
                                if ((diyBasedModel != null) && (newBaseDiyModel != null))
                                {
                                    if (search_text == new_base.PartsName && search_type == new_base.ModelType)
                                    {
                                        if (IsSameBasedDiyMaterail(new_base.PartsList[0].Object, diyBasedModel))
                                        {
                                            if (search_size.X == new_base.Size.X && search_size.Y == new_base.Size.Y)
                                            {
                                                under_found_start = true;
                                            }
                                        }
                                    }
                                }
                                else if (search_text == new_base.PartsName && search_type == new_base.ModelType)
                                {
                                    if (search_size.X == new_base.Size.X && search_size.Y == new_base.Size.Y)
                                    {
                                        under_found_start = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (search_type == new_base.ModelType && search_text == new_base.PartsName) // 材種に応じて判別する
                            {
                                if (new_base.ModelType != ModelType.eModelTypeRoundBoard)
                                {
                                    if (search_size.X == new_base.Size.X && search_size.Y == new_base.Size.Y)
                                    {
                                        under_found_start = true;
                                    }
                                }
                                else
                                {
                                    if (search_size.X == new_base.Size.X && search_size.Z == new_base.Size.Z)
                                    {
                                        under_found_start = true;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // Past the start, a change of type, name or size ends the group and the
                        // new base is inserted at that index.
                        if (search_type != new_base.ModelType || search_text != new_base.PartsName) // 材種に応じて判別する
                        {
                            // そこがリストの最後
                            underStartIndex = currentIndex;
                            break;
                        }

                        if (new_base.ModelType != ModelType.eModelTypeRoundBoard)
                        {
                            if (search_size.X != new_base.Size.X || search_size.Y != new_base.Size.Y)
                            {
                                // そこがリストの最後
                                underStartIndex = currentIndex;
                                break;
                            }
                        }
                        else
                        {
                            if (search_size.X != new_base.Size.X || search_size.Z != new_base.Size.Z)
                            {
                                // そこがリストの最後
                                underStartIndex = currentIndex;
                                break;
                            }
                        }

                    }
                    ++currentIndex;
                }
            }

            // 根本は切り出しエレメントを作る
            // 上段の要素が見つかっていたら
            if (under_found_start && underStartIndex > 0)
            {
                // その地点にエレメントを挿入する
                m_StackPanelCutList.Children.Insert(underStartIndex, new_base);
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Insert(underStartIndex, new_base);
            }
            else
            {
                // 後ろにエレメントを追加する
                m_StackPanelCutList.Children.Add(new_base);
                // StackPanel のレイアウトを更新する
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Add(new_base);
            }
        }

        /// <summary>
        /// Counterpart of AddParts for the other-model list: no panel, no separators, and always
        /// the standard size. Returns false when an existing base accepts the part and true when a
        /// new base was created; the caller puts the part on the other-model canvas.
        /// </summary>
        public bool AddOtherParts(CutPartsControl parts)
        {
            // できあがる切り出し指示エレメント
            CutBaseControl base_control = null;
            // 検索用の切り出し指示エレメント
            CutBaseControl base_control_search = null;
            // 追加するパーツのサイズ
            Vector3 parts_size = parts.Object.StandardSize;

            foreach (UIElement cut_base in m_OtherModels_CutListPartsList)
            {
                if ((base_control_search = cut_base as CutBaseControl) != null)
                {
                    // パーツを追加する
                    if (base_control_search.Add(parts, true) == true)
                    {
                        return false;
                    }
                }
            }

            // 切り出し指示エレメントの挿入位置
            int currentIndex = 0;
            int underStartIndex = -1;

            // 根本は切り出しエレメントを作る
            base_control = CreateBaseControl(parts.Object, parts_size);

            bool under_found_start = false;
            // サーチフラグを初期化する
            Vector3 search_size = Vector3.Zero;
            ModelType search_type = ModelType.eModelTypeLumber;
            string search_text = "";
            currentIndex = 0;
            foreach (UIElement cutBase in m_OtherModels_CutListPartsList)
            {
                if ((base_control_search = cutBase as CutBaseControl) != null)
                {
                    search_size = base_control_search.Size;
                    search_type = base_control_search.ModelType;
                    search_text = base_control_search.PartsName;
                }

                if (under_found_start == false)
                {
                    // Grouping compares effective model type, comment text, X and Y; the new base
                    // goes after the last base of its group, or to the end when no group exists or
                    // the group reaches the end.
                    if (search_type == GetObjectModelType(parts.Object) && search_text == parts.Object.CommentText) // 材種に応じて判別する
                    {
                        if (search_size.X == base_control.Size.X && search_size.Y == base_control.Size.Y)
                        {
                            under_found_start = true;
                        }
                    }
                }
                else
                {
                    if (search_type != GetObjectModelType(parts.Object) || search_text != parts.Object.CommentText) // 材種に応じて判別する
                    {
                        // そこがリストの最後
                        underStartIndex = currentIndex;
                        break;
                    }

                    if (search_size.X != base_control.Size.X || search_size.Y != base_control.Size.Y)
                    {
                        // そこがリストの最後
                        underStartIndex = currentIndex;
                        break;
                    }
                }
                ++currentIndex;
            }
            // 根本は切り出しエレメントを作る
            // 上段の要素が見つかっていたら
            if (under_found_start && underStartIndex > 0)
            {
                // パーツを追加する
                base_control.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_OtherModels_CutListPartsList.Insert(underStartIndex, base_control);
            }
            else
            {
                // パーツを追加する
                base_control.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_OtherModels_CutListPartsList.Add(base_control);
            }

            return true;
        }


        /// <summary>
        /// Places a loaded other-model base after the last base with the same type, name, X and Y,
        /// or at the end when none matches or the group runs to the end of the list.
        /// </summary>
        public void AddOtherBase(CutBaseControl new_base)
        {
            CutBaseControl base_control = null;
            // 切り出し指示エレメントの挿入位置
            int currentIndex = 0;
            int underStartIndex = -1;

            bool under_found_start = false;
            // サーチフラグを初期化する
            Vector3 search_size = Vector3.Zero;
            ModelType search_type = ModelType.eModelTypeLumber;
            string search_text = "";
            currentIndex = 0;
            foreach (UIElement cutBase in m_OtherModels_CutListPartsList)
            {
                if ((base_control = cutBase as CutBaseControl) != null)
                {
                    search_size = base_control.Size;
                    search_type = base_control.ModelType;
                    search_text = base_control.PartsName;
                }

                if (under_found_start == false)
                {
                    if (search_type == new_base.ModelType && search_text == new_base.PartsName) // 材種に応じて判別する
                    {
                        if (search_size.X == new_base.Size.X && search_size.Y == new_base.Size.Y)
                        {
                            under_found_start = true;
                        }
                    }
                }
                else
                {
                    if (search_type != new_base.ModelType || search_text != new_base.PartsName) // 材種に応じて判別する
                    {
                        // そこがリストの最後
                        underStartIndex = currentIndex;
                        break;
                    }

                    if (search_size.X != new_base.Size.X || search_size.Y != new_base.Size.Y)
                    {
                        // そこがリストの最後
                        underStartIndex = currentIndex;
                        break;
                    }
                }
                ++currentIndex;
            }

            // 上段の要素が見つかっていたら
            if (under_found_start && underStartIndex > 0)
            {
                // リストボックスにも同様に挿入する
                m_OtherModels_CutListPartsList.Insert(underStartIndex, new_base);
            }
            else
            {
                m_OtherModels_CutListPartsList.Add(new_base);
            }
        }

        /// <summary>
        /// Inserts a comment directly below the first separator whose Size (as a whole vector) and
        /// ModelType equal those of the given separator; the title is not compared. If none
        /// matches, the comment is not inserted anywhere, though the bases are still re-laid out.
        /// </summary>
        public void AddComment(CutBaseComment new_comment, CutBaseSeparator base_separator)
        {
            // サーチ用カウンタを初期化する
            int currentIndex = 0;

            foreach (UIElement baseList in m_CutListPartsList)
            {
                // The index is advanced before the test, so it already points one past the
                // separator: a separator at index 2 puts the comment at index 3.
                ++currentIndex;
                CutBaseSeparator separator = baseList as CutBaseSeparator;
                if (separator != null)
                {
                    if (separator.Size == base_separator.Size && separator.ModelType == base_separator.ModelType)
                    {
                        // 現在地にコメントを挿入する
                        m_StackPanelCutList.Children.Insert(currentIndex, new_comment);
                        if (m_StackPanelCutList.Children.Count > 0)
                        {
                            m_StackPanelCutList.UpdateLayout();
                        }
                        // シーンのコレクションに追加する
                        m_CutListPartsList.Insert(currentIndex, new_comment);
                        // Breaking right after the insert matters: the list is being enumerated,
                        // and continuing after changing it would throw.
                        break;
                    }
                }
            }

            CutBaseControl ctrl = null;
            foreach (UIElement base_list in m_CutListPartsList)
            {
                if ((ctrl = base_list as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }

        // コメントパーツを挿入する
        public void AddComment()
        {
            // サーチ用カウンタを初期化する
            int currentIndex = -1;

            // Only the first selected base counts; its selection is cleared and its index becomes
            // the insertion point, so the comment appears above that base. With no selected base
            // nothing happens.
            CutBaseControl ctrl = null;

            for (int i = 0; i < m_CutListPartsList.Count; i++)
            {
                if ((ctrl = m_CutListPartsList[i] as CutBaseControl) != null)
                {
                    if (ctrl.IsSelected == true)
                    {
                        ctrl.IsSelected = false;
                        currentIndex = i;
                        break;
                    }
                }
            }

            if (currentIndex < 0)
            {
                return;
            }

            // 現在地にコメントを挿入する
            // コメント用の指示エレメントを作る
            CutBaseComment new_comment = new CutBaseComment();
            new_comment.SizeChanged += new SizeChangedEventHandler(comment_SizeChanged);
            // 検索用指示エレメントを可視化する
            m_StackPanelCutList.Children.Insert(currentIndex, new_comment);
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }
            // シーンのコレクションに追加する
            m_CutListPartsList.Insert(currentIndex, new_comment);

            foreach (UIElement base_list in m_CutListPartsList)
            {
                if ((ctrl = base_list as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }

            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            // The new comment's edit routine is called with the visible canvas only after layout
            // is complete.
            new_comment.textCommnet_Edited(m_CanvasCutList);
        }
        // 改ページを挿入する
        public void AddNewPage()
        {
            // サーチ用カウンタを初期化する
            int currentIndex = -1;

            // Same selection rule as AddComment: the page break goes above the first selected
            // base, and nothing happens when no base is selected.
            CutBaseControl ctrl = null;

            for (int i = 0; i < m_CutListPartsList.Count; i++)
            {
                if ((ctrl = m_CutListPartsList[i] as CutBaseControl) != null)
                {
                    if (ctrl.IsSelected == true)
                    {
                        ctrl.IsSelected = false;
                        currentIndex = i;
                        break;
                    }
                }
            }

            if (currentIndex < 0)
            {
                return;
            }

            // 現在地に改ページを挿入する
            // 改ページ用の指示エレメントを作る
            CutBaseNewPage newpage = new CutBaseNewPage();
            // 指示エレメントを可視化する
            m_StackPanelCutList.Children.Insert(currentIndex, newpage);
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }
            // シーンのコレクションに追加する
            m_CutListPartsList.Insert(currentIndex, newpage);

            foreach (UIElement base_list in m_CutListPartsList)
            {
                if ((ctrl = base_list as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }

            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

        }
        // コメントのサイズ変更イベント
        private void comment_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Refreshes the panel layout first and then re-lays out every base.
            CutBaseControl ctrl = null;

            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }

        // 選択
        public void Select(CutPartsControl parts)
        {
            // Each base receives the part and applies its own selection logic.
            CutBaseControl ctrl = null;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.Select(parts);
                }

            }
        }

        // 探索
        public UIElement SearchParts(Point mouse, ref UIElement elementBase)
        {
            // Hit-tests the mouse against every base, clearing selection on all bases, comments
            // and page breaks on the way. Bounds are strict, so a point exactly on an edge misses.
            // The loop does not stop at a hit, so a later base that also yields a part wins;
            // elementBase is written only on a hit and otherwise keeps the caller's value.
            UIElement result = null;

            CutBaseControl ctrl = null;
            CutBaseComment comment = null;
            CutBaseNewPage newPage = null;

            foreach (UIElement base_control in m_CutListPartsList)
            {
                ctrl = base_control as CutBaseControl;
                comment = base_control as CutBaseComment;
                newPage = base_control as CutBaseNewPage;

                if (comment != null)
                {
                    comment.IsSelected = false;
                }
                if (newPage != null)
                {
                    newPage.IsSelected = false;
                }

                if (ctrl != null)
                {
                    Point base_loc = ctrl.GetLocation();
                    ctrl.IsSelected = false;

                    double width = ctrl.Width;
                    double height = ctrl.Height;
                    if (mouse.X > base_loc.X && mouse.X < base_loc.X + width &&
                        mouse.Y > base_loc.Y && mouse.Y < base_loc.Y + height)
                    {
                        // Converts to base-local coordinates before asking the base for the child
                        // under the point.
                        Point mouse_test = new Point(mouse.X - base_loc.X, mouse.Y - base_loc.Y);

                        result = ctrl.SearchChild(mouse_test);
                        if (result != null)
                        {
                            ctrl.IsSelected = true;
                            elementBase = base_control;
                        }
                    }
                }
            }

            return result;
        }

        // エレメントを探索
        public UIElement SearchElement(Point mouse)
        {
            // Like SearchParts but returns the top-level element itself, comments and page breaks
            // included; bases use Width and Height, the others ActualWidth and ActualHeight. Every
            // element is deselected, and when several contain the point the last one is returned
            // and left selected.
            UIElement result = null;

            CutBaseControl ctrl = null;
            CutBaseComment comment = null;
            CutBaseNewPage newPage = null;

            Point loc = new Point();
            double width = 0;
            double height = 0;

            foreach (UIElement base_control in m_CutListPartsList)
            {
                ctrl = base_control as CutBaseControl;
                comment = base_control as CutBaseComment;
                newPage = base_control as CutBaseNewPage;

                if (ctrl != null)
                {
                    ctrl.IsSelected = false;
                    loc = ctrl.GetLocation();
                    width = ctrl.Width;
                    height = ctrl.Height;
                }
                if (comment != null)
                {
                    comment.IsSelected = false;
                    loc = comment.GetLocation();
                    width = comment.ActualWidth;
                    height = comment.ActualHeight;
                }
                if (newPage != null)
                {
                    newPage.IsSelected = false;
                    loc = newPage.GetLocation();
                    width = newPage.ActualWidth;
                    height = newPage.ActualHeight;
                }

                if (ctrl != null || comment != null || newPage != null)
                {
                    if (mouse.X > loc.X && mouse.X < loc.X + width &&
                        mouse.Y > loc.Y && mouse.Y < loc.Y + height)
                    {
                        result = base_control;
                        if(ctrl != null)
                        {
                            ctrl.IsSelected = true;
                        }
                        if (comment != null)
                        {
                            comment.IsSelected = true;
                        }
                        if (newPage != null)
                        {
                            newPage.IsSelected = true;
                        }
                    }
                }
            }

            return result;
        }

        // コメントを探索
        public UIElement SearchComment(Point mouse)
        {
            // Returns the first comment under the point without changing any selection.
            CutBaseComment comment = null;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((comment = base_control as CutBaseComment) != null)
                {
                    Point loc = comment.GetLocation();

                    double width = comment.ActualWidth;
                    double height = comment.ActualHeight;
                    if (mouse.X > loc.X && mouse.X < loc.X + width &&
                        mouse.Y > loc.Y && mouse.Y < loc.Y + height)
                    {
                        return comment;
                    }
                }
            }
            return null;
        }



        // 切り出しリストの移動
        public void Move(CutPartsControl parts, Point mouse, Point location)
        {
            // 探索中の切り出し指示エレメント
            CutBaseControl ctrl = null;
            // 移動元の切り出し指示エレメント
            CutBaseControl base_ctrl = null;
            // 移動先の切り出し指示エレメント
            CutBaseControl dest_ctrl = null;

            // 子供の切り出しパーツのコレクションで
            foreach (UIElement base_control in m_CutListPartsList)
            {
                // Drag-drop handler; this loop finds the base that currently owns the part. The
                // code after it reads base_ctrl.ModelType, so the part must belong to a base in
                // the main list.
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.IsChild(parts) == true)
                    {
                        // その切り出し指示エレメントを記憶しておく
                        base_ctrl = ctrl;
                        break;
                    }
                }
            }

            // 天板切り出しの場合は、下段に移動できないので終了
            if (base_ctrl.ModelType == ModelType.eModelTypeRoundBoard)
            {
                // Parts of round-board bases are never moved between bases.
                return;
            }

            // 切り出し指示エレメントのコレクションで
            foreach (UIElement dest_control in m_CutListPartsList)
            {
                // The first base under the mouse decides: if it already owns the part, the part
                // only snaps inside it; another base becomes the destination only when its
                // SnapSearch accepts the part.
                if ((ctrl = dest_control as CutBaseControl) != null)
                {
                    Point loc = ctrl.GetLocation();

                    double width = ctrl.Width;
                    double height = ctrl.Height;
                    // スナップ候補がマウスポインターの近辺にあったら
                    if (mouse.X > loc.X && mouse.X < loc.X + width &&
                        mouse.Y > loc.Y && mouse.Y < loc.Y + height)
                    {
                        // 切り出しパーツが元の親子関係になければ（同じ親切り出し指示エレメントにはないから）
                        if (ctrl.IsChild(parts) == false)
                        {
                            if (ctrl.SnapSearch(parts, mouse, location) == true)
                            {
                                dest_ctrl = ctrl;
                                break;
                            }
                        }
                        else
                        {
                            // The result of SnapSearch is not used here; the part stays in its own
                            // base and the return skips the final relayout.
                            ctrl.SnapSearch(parts, mouse, location);
                            return;
                        }
                    }
                }
            }

            if (dest_ctrl != null)
            {
                // The destination's position is sampled before the removal below, because removing
                // an emptied base from the panel moves the elements after it.
                Point prev_base_ctrl_loc = dest_ctrl.GetLocation();

                // 切り出しパーツの親切り出し指示エレメントを探して
                foreach (UIElement dest_control in m_CutListPartsList)
                {
                    if ((ctrl = dest_control as CutBaseControl) != null)
                    {
                        if (ctrl.Remove(parts) == true)
                        {
                            // A base left empty is removed from the list and panel; its separator
                            // is left in place.
                            if (ctrl.ChildCount == 0)
                            {
                                // 子供がいなくなったら消す
                                m_CutListPartsList.Remove(ctrl);
                                m_StackPanelCutList.Children.Remove(ctrl);
                                // StackPanel のレイアウトを更新する
                                if (m_StackPanelCutList.Children.Count > 0)
                                {
                                    m_StackPanelCutList.UpdateLayout();
                                }
                            }
                            break;
                        }
                    }
                }

                // 移動したので叩かれた切り出し指示エレメントの新しい位置
                Point curr_base_ctrl_loc = dest_ctrl.GetLocation();

                // 移動距離は
                location.Y -= prev_base_ctrl_loc.Y - curr_base_ctrl_loc.Y;

                // 切り出しパーツを切り出しエレメントの子供に追加する
                dest_ctrl.Add(parts, false);
                // Before this, location.Y was shifted by how far the destination moved: a base at
                // Y 500 that moved to 380 lowers the drop Y by 120, so the part snaps where it was
                // dropped. It is then added and snapped again.
                dest_ctrl.SnapSearch(parts, mouse, location);

                foreach (UIElement save_control in m_CutListPartsList)
                {
                    if ((ctrl = save_control as CutBaseControl) != null)
                    {
                        ctrl.LayoutRemake();
                    }
                }
            }
            else
            {

                // Dropped on no accepting base: if the source holds more than one part, the user
                // is asked whether to split this part into a base of its own.
                if (base_ctrl != null && base_ctrl.ChildCount > 1)
                {
                    var dr = CustomMessageBox.Show(Application.Current.MainWindow, Resources.CutListManagerMoveMsg, Resources.CutListManagerMoveMsgTtl, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (dr == MessageBoxResult.Yes)
                    {
                        PartsSeparate(parts, base_ctrl);
                    }
                }
            }

            foreach (UIElement save_control in m_CutListPartsList)
            {
                if ((ctrl = save_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }

        // 切り出しパーツを一つ抜き出す
        public void PartsSeparate(CutPartsControl parts, CutBaseControl from_base)
        {
            // できあがる切り出し指示エレメント
            CutBaseControl ctrl = null;
            // 検索用の腕木取り指示エレメント
            CutBaseControl base_ctrl = null;

            // もとの切り出し指示エレメントから切り出しパーツを抜く
            from_base.Remove(parts);

            // 切り出しパーツから切り出しリストを作る
            ctrl = CreateBaseControl(parts.Object, parts.Object.StandardSize, from_base);
            // Splits one part into a new base that copies type and name from its old base and
            // takes the object's standard size (cylinders take X and Y from the actual size). The
            // old base is not removed, so callers use this only when it keeps other parts. The new
            // base goes to the end of its matching group or is appended.
            if(ctrl.ModelType == ModelType.eModelTypeCylinder)
            {
                Vector3 cylinder_size = ctrl.Size;
                cylinder_size.X = parts.Object.Size.X;
                cylinder_size.Y = parts.Object.Size.Y;
                ctrl.Size = cylinder_size;
            }

            // 切り出し指示エレメントの挿入位置
            int currentIndex = 0;
            int cutBaseStartIndex = -1;

            bool sameBase = false;

            // サーチフラグを初期化する
            Vector3 search_size = Vector3.Zero;
            ModelType search_type = ModelType.eModelTypeLumber;
            string search_text = "";
            currentIndex = 0;
            foreach (UIElement baseCut in m_CutListPartsList)
            {
                if ((base_ctrl = baseCut as CutBaseControl) != null)
                {
                    search_size = base_ctrl.Size;
                    search_type = base_ctrl.ModelType;
                    search_text = base_ctrl.PartsName;
                }
                CutBaseSeparator separator = null;
                if ((separator = baseCut as CutBaseSeparator) != null)
                {
                    search_size = separator.Size;
                    search_type = separator.ModelType;
                    search_text = separator.textBlockTitle.Text;
                }
                if (sameBase == false)
                {
                    if (ctrl.ModelType == ModelType.eModelTypeDiyMaterial)
                    {
                        // For DIY, X, Y, type and name must match, and when the current element is
                        // a base the two bases must also pass IsTwoBaseModelSameDiyMaterial; at a
                        // separator base_ctrl is null and that test is skipped.
                        bool isSameBaseDIY = (search_size.X == ctrl.Size.X && search_size.Y == ctrl.Size.Y && search_type == ctrl.ModelType && search_text == ctrl.PartsName);
                        
                        if(base_ctrl != null)
                        {
                            var isSame = IsTwoBaseModelSameDiyMaterial(ctrl, base_ctrl);
                            isSameBaseDIY = isSameBaseDIY && isSame;
                        }
                        if (isSameBaseDIY)
                        {
                            sameBase = true;
                        }
                    }
                    else
                    {
                        // For other types the whole Size vector, Z included, must be equal.
                        if (search_size == ctrl.Size && search_type == ctrl.ModelType && search_text == ctrl.PartsName) // 材種に応じて判別する
                        {
                            sameBase = true;
                        }
                    }
                }
                else
                {
                    
                    if (ctrl.ModelType == ModelType.eModelTypeDiyMaterial)
                    {
                        // Past the start, the first element that differs ends the group and gives
                        // the insertion index; a DIY base of another material type ends it as
                        // well.
                        if ((search_size.X != ctrl.Size.X || search_size.Y != ctrl.Size.Y || search_type != ctrl.ModelType || search_text != ctrl.PartsName))
                        {
                            // そこがリストの最後
                            cutBaseStartIndex = currentIndex;
                            break;
                        }
                        else
                        {
                            if (base_ctrl != null && !IsTwoBaseModelSameDiyMaterial(ctrl, base_ctrl))
                            {
                                cutBaseStartIndex = currentIndex;
                                break;
                            }
                        }
                    }else
                    {
                        if (search_size != ctrl.Size || search_type != ctrl.ModelType || search_text != ctrl.PartsName) // 材種に応じて判別する
                        {
                            // そこがリストの最後
                            cutBaseStartIndex = currentIndex;
                            break;
                        }
                    }
                }
                ++currentIndex;
            }

            // 根本は切り出しエレメントを作る
            // 上段の要素が見つかっていたら
            if (sameBase == true && cutBaseStartIndex > 0)
            {
                // その地点にエレメントを挿入する
                m_StackPanelCutList.Children.Insert(cutBaseStartIndex, ctrl);
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // パーツを追加する
                ctrl.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Insert(cutBaseStartIndex, ctrl);
            }
            else
            {
                // 後ろにエレメントを追加する
                m_StackPanelCutList.Children.Add(ctrl);
                // StackPanel のレイアウトを更新する
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
                // パーツを追加する
                ctrl.Add(parts, false);
                // リストボックスにも同様に挿入する
                m_CutListPartsList.Add(ctrl);
            }

            foreach (UIElement save_control in m_CutListPartsList)
            {
                if ((base_ctrl = save_control as CutBaseControl) != null)
                {
                    base_ctrl.LayoutRemake();
                }
            }
        }

        // 切り出しリストから削除する
        public void Delete(_2xObject model)
        {
            // できあがる切り出し指示エレメント
            CutBaseControl ctrl = null;

            // Removes the model's part from the bases. The scan only stops once a base has deleted
            // it and become empty; that base then goes through DeleteBase, and the break is needed
            // because DeleteBase edits the list being enumerated.
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.Delete(model, m_CanvasCutList) == true && ctrl.ChildCount == 0)
                    {
                        DeleteBase(ctrl);
                        break;
                    }
                }
            }

            foreach (UIElement base_control in m_OtherModels_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    // Empty other-model bases are removed from their list directly, since that
                    // list has no separators or panel.
                    if (ctrl.Delete(model, m_OtherModels_CanvasCutList) == true && ctrl.ChildCount == 0)
                    {
                        m_OtherModels_CutListPartsList.Remove(ctrl);
                        break;
                    }
                }
            }

            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }


        // 切り出し木取りエレメントから削除する
        private bool DeleteBase(CutBaseControl cut_base)
        {
            // 同じサイズを検索するフラグ
            bool same_base = false;
            // 探索対象の切り出し指示エレメント
            CutBaseControl ctrl = null;

            // 削除する切り出し指示エレメントのサイズ
            Vector3 size = cut_base.Size;
            // Removes a base, then checks whether another base with the same type, name and size
            // (X and Y, or X and Z for round boards) remains. Returns true if so; otherwise the
            // group is gone and its separator is removed as well.
            ModelType search_type = cut_base.ModelType;
            string search_text = cut_base.PartsName;

            // まずは切り出しエレメントを削除する
            m_CutListPartsList.Remove(cut_base);
            m_StackPanelCutList.Children.Remove(cut_base);
            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (search_type == ctrl.ModelType && search_text == ctrl.PartsName) // 材種に応じて判別する
                    {
                        if (search_type != ModelType.eModelTypeRoundBoard)
                        {
                            if (size.X == ctrl.Size.X && size.Y == ctrl.Size.Y)
                            {
                                same_base = true;
                                break;
                            }
                        }
                        else
                        {
                            if (size.X == ctrl.Size.X && size.Z == ctrl.Size.Z)
                            {
                                same_base = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (same_base == false)
            {
                CutBaseSeparator separator = null;
                foreach (UIElement list in m_CutListPartsList)
                {
                    if ((separator = list as CutBaseSeparator) != null)
                    {
                        // The separator is found by its title text instead of PartsName, under the
                        // same size rule.
                        if (search_type == separator.ModelType && search_text == separator.textBlockTitle.Text) // 材種に応じて判別する
                        {
                            if (search_type != ModelType.eModelTypeRoundBoard)
                            {
                                if (size.X == separator.Size.X && size.Y == separator.Size.Y)
                                {
                                    m_CutListPartsList.Remove(separator);
                                    m_StackPanelCutList.Children.Remove(separator);
                                    // StackPanel のレイアウトを更新する
                                    if (m_StackPanelCutList.Children.Count > 0)
                                    {
                                        m_StackPanelCutList.UpdateLayout();
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                if (size.X == separator.Size.X && size.Z == separator.Size.Z)
                                {
                                    m_CutListPartsList.Remove(separator);
                                    m_StackPanelCutList.Children.Remove(separator);
                                    // StackPanel のレイアウトを更新する
                                    if (m_StackPanelCutList.Children.Count > 0)
                                    {
                                        m_StackPanelCutList.UpdateLayout();
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // コメントエレメントを削除する
                List<UIElement> list2 = new List<UIElement>();
                // Once a group vanishes, comments and page breaks that come before the first
                // remaining separator are collected and deleted; the scan stops at the first
                // separator, so those inside later groups are kept. They are collected first
                // because DeleteElement edits the list.
                foreach (UIElement list in m_CutListPartsList)
                {
                    if (list is CutBaseComment)
                    {
                        list2.Add(list);
                    }
                    else if (list is CutBaseNewPage)
                    {
                        list2.Add(list);
                    }
                    else if (list is CutBaseSeparator)
                    {
                        break;
                    }
                }
                foreach (UIElement list in list2)
                {
                    DeleteElement(list);
                }

                // StackPanel のレイアウトを更新する
                if (m_StackPanelCutList.Children.Count > 0)
                {
                    m_StackPanelCutList.UpdateLayout();
                }
            }

            return same_base;
        }


        // 切り出しリストを初期化する
        public void Clear()
        {
            // できあがる切り出し指示エレメント
            CutBaseControl ctrl = null;

            // Resets the counter and clears every base's parts, both canvases, both lists, the
            // panel and the cut table; the paint table and the separator flag are left as they
            // are.
            m_CutPartsIndex = 0;

            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.Clear();
                }
            }
            m_CanvasCutList.Children.Clear();
            m_OtherModels_CanvasCutList.Children.Clear();
            m_CutListPartsList.Clear();
            m_OtherModels_CutListPartsList.Clear();

            m_StackPanelCutList.Children.Clear();
            // StackPanel のレイアウトを更新する
            m_StackPanelCutList.UpdateLayout();

            m_cutAggregateList.Clear();
        }

        // 短辺長辺入れ替え
        public void ReverceTB()
        {
            // Offers the action to each base in order and stops at the first one that reports it
            // handled it.
            CutBaseControl ctrl = null;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.ReverceTB() == true)
                    {
                        return;
                    }
                }
            }
        }

        // 左右入れ替え
        public void ReverceLR()
        {
            // Same pattern: stops at the first base whose ReverceLR returns true.
            CutBaseControl ctrl = null;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.ReverceLR() == true)
                    {
                        return;
                    }
                }
            }
        }

        // 90度回転
        public void Rotation90()
        {
            // Same pattern; only the base that handled the rotation is re-laid out.
            CutBaseControl ctrl = null;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.Rotation90() == true)
                    {
                        ctrl.LayoutRemake();
                        return;
                    }
                }
            }
        }

        // 拡大率の設定
        public void Zoom(int value)
        {
            // The int is compared with the stored float and the method returns when it is
            // unchanged. Otherwise the new factor goes to every base, then a panel refresh and
            // LayoutRemake run twice in a row, with a final LayoutRemake pass.
            CutBaseControl ctrl = null;

            if (m_Zoom == value)
            {
                return;
            }

            m_Zoom = value;
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.Zoom = m_Zoom;
                }
            }

            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }

            }
            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            // リサイズを指示する
            foreach (UIElement base_control in m_CutListPartsList)
            {
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }
        }

        // 天板木取り指示パーツ調整
        public void ArrangeBase(CutBaseControl main_base)
        {
            // Copies main_base's thickness (Z) and unit price onto other bases of the same model
            // type that also have equal X, Y and name; DIY bases must additionally pass
            // IsTwoBaseModelSameDiyMaterial. Once one base has been updated, the first
            // non-matching base ends the scan, so only a consecutive run of matches changes.
            bool isBaseExist = false;
            foreach (UIElement dest_control in m_CutListPartsList)
            {
                CutBaseControl ctrl = null;

                if ((ctrl = dest_control as CutBaseControl) != null)
                {
                    // main_base itself is skipped.
                    if (!ctrl.Equals(main_base))
                    {
                        if (ctrl.ModelType == main_base.ModelType)
                        {
                            if (ctrl.ModelType == ModelType.eModelTypeDiyMaterial && !IsTwoBaseModelSameDiyMaterial(ctrl, main_base))
                            {
                                if (isBaseExist)
                                {
                                    break;
                                }
                                continue;
                            }
                            else if (ctrl.Size.X != main_base.Size.X || ctrl.Size.Y != main_base.Size.Y || ctrl.PartsName != main_base.PartsName) // 天近は判別しない
                            {
                                if (isBaseExist)
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            {// 厚み以外は一緒にする
                                Vector3 main_size = ctrl.Size;
                                main_size.Z = main_base.Size.Z;
                                ctrl.Size = main_size;

                                // DIY bases get a weight recomputed for the new size; the price
                                // that call writes back is discarded and main_base's unit price is
                                // used instead.
                                if (ctrl.ModelType == ModelType.eModelTypeDiyMaterial)
                                {
                                    float dummyPrice = ctrl.UnitPrice;
                                    ctrl.Weight = MainWindow.GetWeightAndPriceValueAfterSizeChange(ctrl, ctrl.Size, ref dummyPrice);
                                    ctrl.UnitPrice = main_base.UnitPrice;
                                }
                                else
                                {
                                    ctrl.UnitPrice = main_base.UnitPrice;
                                }

                                isBaseExist = true;
                            }
                        }
                    }
                }
            }
        }

        // リストの上下に切り出し指示パーツがあるか検索する
        public bool ExchangeUpperElement(UIElement own_element, bool precheck)
        {
            // Swaps an element with the one above unless it is first, is not in the list (IndexOf
            // gives -1), or the one above is a separator, so nothing crosses a group header. With
            // precheck true it only reports whether the move is possible.
            int ownIndex = m_CutListPartsList.IndexOf(own_element);
            if (ownIndex <= 0)
            {
                return false;
            }
            UIElement elementUnder = m_CutListPartsList[ownIndex - 1];
            CutBaseSeparator separator = elementUnder as CutBaseSeparator;
            CutBaseControl ctrlUnder = elementUnder as CutBaseControl;
            CutBaseControl ctrlOwn = own_element as CutBaseControl;
            if (separator == null)
            {
                if (!precheck)
                {
                    // List and panel are edited at the same index, which relies on the two being
                    // aligned.
                    m_CutListPartsList.RemoveAt(ownIndex);
                    m_CutListPartsList.Insert(ownIndex - 1, own_element);

                    m_StackPanelCutList.Children.RemoveAt(ownIndex);
                    m_StackPanelCutList.Children.Insert(ownIndex - 1, own_element);
                    // StackPanel のレイアウトを更新する
                    if (m_StackPanelCutList.Children.Count > 0)
                    {
                        m_StackPanelCutList.UpdateLayout();
                    }

                    if (ctrlUnder != null)
                    {
                        ctrlUnder.LayoutRemake();
                    }
                    if (ctrlOwn != null)
                    {
                        ctrlOwn.LayoutRemake();
                    }
                }
                return true;
            }
            return false;
        }

        public bool ExchangeLowerElement(UIElement own_element, bool precheck)
        {
            // Swaps with the element below unless it is last or the one below is a separator;
            // own_element is expected to be in the list. precheck works as in
            // ExchangeUpperElement.
            int thisIndex = m_CutListPartsList.IndexOf(own_element);
            if (thisIndex == m_CutListPartsList.Count - 1)
            {
                return false;
            }
            UIElement elementUpper = m_CutListPartsList[thisIndex + 1];
            CutBaseSeparator separator = elementUpper as CutBaseSeparator;
            CutBaseControl ctrlOver = elementUpper as CutBaseControl;
            CutBaseControl ctrlOwn = own_element as CutBaseControl;
            if (separator == null)
            {
                if (!precheck)
                {
                    m_CutListPartsList.RemoveAt(thisIndex);
                    m_CutListPartsList.Insert(thisIndex + 1, own_element);

                    m_StackPanelCutList.Children.RemoveAt(thisIndex);
                    m_StackPanelCutList.Children.Insert(thisIndex + 1, own_element);
                    // StackPanel のレイアウトを更新する
                    if (m_StackPanelCutList.Children.Count > 0)
                    {
                        m_StackPanelCutList.UpdateLayout();
                    }

                    if (ctrlOver != null)
                    {
                        ctrlOver.LayoutRemake();
                    }
                    if (ctrlOwn != null)
                    {
                        ctrlOwn.LayoutRemake();
                    }
                }
                return true;
            }
            return false;
        }

        public void DeleteElement(UIElement own_element)
        {
            // own_element must be in the list; its index is used for both the list and the panel.
            int thisIndex = m_CutListPartsList.IndexOf(own_element);
            m_CutListPartsList.RemoveAt(thisIndex);
            m_StackPanelCutList.Children.RemoveAt(thisIndex);
            // StackPanel のレイアウトを更新する
            if (m_StackPanelCutList.Children.Count > 0)
            {
                m_StackPanelCutList.UpdateLayout();
            }

            CutBaseControl ctrl = null;
            foreach (UIElement dest_control in m_CutListPartsList)
            {
                if ((ctrl = dest_control as CutBaseControl) != null)
                {
                    ctrl.LayoutRemake();
                }
            }

        }


        public void RefreshAggregateList(List<_2xObject> SceneModels)
        {
            // Rebuilds the cost table from scratch. Bases are grouped under the separator that
            // precedes them; each time a new separator is reached, the bases collected so far are
            // totalled under the previous separator. Bases before any separator give no rows,
            // because CreateAggregateListItem returns zero with a null separator.
            if (PauseAggregateList)
            {
                return;
            }
            CutBaseControl cutElement = null;
            CutBaseSeparator separator = null;
            CutBaseSeparator flagSep = null;

            var total = new CutAggregateList.TotalValue();

            var agg = new CutAggregateList.TotalValue();

            List<CutBaseControl> baseList = new List<CutBaseControl>();
            List<CutBaseControl> baseListTotal = new List<CutBaseControl>();

            m_cutAggregateList.Clear();
            foreach (UIElement block in m_CutListPartsList)
            {
                // A separator closes the current group; flagSep then points at the new header.
                if ((separator = block as CutBaseSeparator) != null)
                {
                    if (baseList.Count > 0)
                    {
                        agg = CreateAggregateListItem(baseList, flagSep);
                        total.Cost += agg.Cost;
                        total.Weight += agg.Weight;

                        flagSep = separator;
                        baseList.Clear();
                    }
                    else
                    {
                        flagSep = separator;
                    }
                }
                if ((cutElement = block as CutBaseControl) != null)
                {
                    // baseListTotal keeps every base for the pre-cut fee, because the per-group
                    // list is emptied as groups are totalled.
                    baseList.Add(cutElement);
                    baseListTotal.Add(cutElement);
                }
            }


            // The last group has no following separator, so it is totalled after the loop.
            agg = CreateAggregateListItem(baseList, flagSep);
            total.Cost += agg.Cost;
            total.Weight += agg.Weight;

            // Other-model rows are built from scene models that pass
            // IsAggreagteModel_NotDrawingModel.
            List<CutBaseControl> OtherModels_baseList = new List<CutBaseControl>();
            List<_2xObject> OtherModels = new List<_2xObject>();

            foreach (UIElement outer_control_list in m_OtherModels_CutListPartsList)
            {
                if ((cutElement = outer_control_list as CutBaseControl) != null)
                {
                    OtherModels_baseList.Add(cutElement);
                }
            }

            foreach (_2xObject model in SceneModels)
            {
                if (IsAggreagteModel_NotDrawingModel(model))
                {
                    OtherModels.Add(model);
                }
            }

            agg = MaterialAggregate(OtherModels_baseList, OtherModels);
            total.Cost += agg.Cost;
            total.Weight += agg.Weight;

            OtherModels = new List<_2xObject>();
            // Screw rows take every screw model not marked NoAggregated; ScrewModelAggregate
            // empties this list as it works.
            foreach (_2xObject model in SceneModels)
            {
                if (model.ModelType == ModelType.eModelTypeScrew)
                {
                    if (!model.NoAggregated)
                    {
                        OtherModels.Add(model);
                    }
                }
            }

            agg = ScrewModelAggregate(OtherModels);
            total.Cost += agg.Cost;
            total.Weight += agg.Weight;

            // The pre-cut fee covers every base in the main list, whatever group it sits in.
            total.Cost += CreateAggregateListItem_ePreCutSystem(baseListTotal);

            m_cutAggregateList.SetTotalValueText(total);
        }

        private CutAggregateList.TotalValue MaterialAggregate(List<CutBaseControl> OtherModels_baseList, List<_2xObject> OtherModels)
        {
            CutAggregateList.TotalValue total = new CutAggregateList.TotalValue();

            CutAggregateList.TotalValue agg = new CutAggregateList.TotalValue();
            // Models without a set ID are grouped by comment text and size and listed once per
            // group with the group's count; sizes print as X x Y x Z.
            var groupObjectList = OtherModels.Where(model => model.SameSetID == 0).GroupBy(model => new { model.CommentText, model.Size }).Select(group => new { model = group.FirstOrDefault(), duplicationCount = group.Count() }).ToList();

            foreach (var objectItem in groupObjectList)
            {
                var size_display_string = _2xMath.f1mmStr(objectItem.model.Size.X) + " x " + _2xMath.f1mmStr(objectItem.model.Size.Y) + " x " + _2xMath.f1mmStr(objectItem.model.Size.Z);
                
                agg = m_cutAggregateList.Add(objectItem.model.CommentText, size_display_string, objectItem.model.Weight, objectItem.model.Price, objectItem.duplicationCount);

                total.Cost += agg.Cost;
                total.Weight += agg.Weight;
            }

            // Set members are grouped by comment text only; groups with a single member are
            // dropped, so a lone set model produces no row.
            var groupModelList = OtherModels.Where(model => model.SameSetID > 0).GroupBy(model => model.CommentText).Where(group => group.Count() > 1).Select(group => new { model = group.FirstOrDefault(), duplicationCount = group.Count() }).ToList();
            
            foreach (var modelItem in groupModelList)
            {
                float duplicationCount = 0;
                string modelSizeText = "";
                float weightTotal = 0;
                float priceTotal = 0;
                bool loopCompatiblePartsForBase = false;
                bool loopCompatiblePartsExist = false;
                // Members are looked up by the SameSetID of the group's first model. Example:
                // eight models with NumberPerSet 4 give a count of 2 sets, each weighing four
                // times the unit weight.
                foreach (_2xObject model in OtherModels)
                {
                    if (model.SameSetID == modelItem.model.SameSetID)
                    {
                        if (model.NumberPerSet > 1 && modelItem.duplicationCount % model.NumberPerSet == 0)
                        {
                            duplicationCount = modelItem.duplicationCount / model.NumberPerSet;
                            modelSizeText = _2xMath.f1mmStr(model.Size.X) + " x " + _2xMath.f1mmStr(model.Size.Y) + " x " + _2xMath.f1mmStr(model.Size.Z);
                            priceTotal = model.Price;
                            weightTotal = model.Weight * model.NumberPerSet;
                            break;
                        }
                        // A main part with sub-part names counts one set per main part plus its
                        // sub-parts, by integer division: six models with two sub-part names give
                        // 6 / 3 = 2. Weights of main and sub parts are summed, and the loop stops
                        // once one of each has been seen.
                        if (model.SubPartsName.Count() > 0)
                        {
                            duplicationCount = modelItem.duplicationCount / (model.SubPartsName.Count() + 1);
                            modelSizeText = _2xMath.f1mmStr(model.Size.X) + " x " + _2xMath.f1mmStr(model.Size.Y) + " x " + _2xMath.f1mmStr(model.Size.Z);
                            priceTotal = model.Price;
                            weightTotal += model.Weight;

                            if (loopCompatiblePartsForBase)
                            {
                                break;
                            }
                            loopCompatiblePartsExist = true;
                        }
                        else if (model.IsSubParts)
                        {
                            weightTotal += model.Weight;

                            if (loopCompatiblePartsExist)
                            {
                                break;
                            }
                            loopCompatiblePartsForBase = true;
                        }
                        else
                        {
                            // A plain member: the group count and the single model's weight and
                            // price are used as they are.
                            duplicationCount = modelItem.duplicationCount;
                            modelSizeText = _2xMath.f1mmStr(model.Size.X) + " x " + _2xMath.f1mmStr(model.Size.Y) + " x " + _2xMath.f1mmStr(model.Size.Z);
                            priceTotal = model.Price;
                            weightTotal = model.Weight;
                            break;
                        }
                    }
                }
                var size_display_string = modelSizeText;

                agg = m_cutAggregateList.Add(modelItem.model.CommentText, size_display_string, weightTotal, priceTotal, duplicationCount);
                total.Cost += agg.Cost;
                total.Weight += agg.Weight;
            }

            return total;
        }

        // 切り出しリストの構築
        public CutAggregateList.TotalValue CreateAggregateListItem(List<CutBaseControl> base_list, CutBaseSeparator separator)
        {
            // Consumes base_list: each pass takes the first base, collects every base with the
            // same Size, UnitPrice and first-part comment text, adds one row with that count and
            // the first base's weight and price, and removes them. Example: two 30x40x1000 bases
            // of one material and one 30x40x600 base give rows of 2 and 1. With a null separator
            // it returns zero and leaves the list alone.
            CutAggregateList.TotalValue total = new CutAggregateList.TotalValue();

            if (separator == null)
            {
                return total;
            }

            while (base_list.Count > 0)
            {
                // サイズを取得する
                Vector3 size = base_list[0].Size;
                float currentUnitPrice = base_list[0].UnitPrice;
                float unitWeight = base_list[0].Weight;
                // 商品名を取得する
                string currentPartsContentName = getPartsControlObjectText(base_list[0]);
                int child_count = 0;
                // 同じサイズの指示エレメントのリスト
                List<CutBaseControl> base_sub_list = new List<CutBaseControl>();
                // Matching uses exact equality of the float Size vector and unit price.
                for (int base_index = 0; base_index < base_list.Count; ++base_index)
                {
                    string sortedListContentName = getPartsControlObjectText(base_list[base_index]);
                    if (size == base_list[base_index].Size && currentUnitPrice == base_list[base_index].UnitPrice && currentPartsContentName == sortedListContentName)
                    {
                        child_count++;
                        // サブリストに指示エレメントを登録する
                        base_sub_list.Add(base_list[base_index]);
                    }
                }
                // The separator's title, and its BrandName below, are overwritten on every pass,
                // so they end up with the last row's values.
                separator.textBlockTitle.Text = currentPartsContentName;
                var size_display_string = _2xMath.ShowDisplayWithoutZero(size.X) + " x " + _2xMath.ShowDisplayWithoutZero(size.Y) + " x " + _2xMath.ShowDisplayWithoutZero(size.Z);
                // Round boards print diameter, thickness and then Y.
                if (separator.ModelType == ModelType.eModelTypeRoundBoard)
                {
                    size_display_string = _2xMath.ShowDisplayWithoutZero(size.X) + " x " + _2xMath.ShowDisplayWithoutZero(size.Z) + " x " + _2xMath.ShowDisplayWithoutZero(size.Y);
                }
                {

                    CutAggregateList.TotalValue agg = m_cutAggregateList.Add(separator.textBlockTitle.Text, size_display_string, unitWeight, currentUnitPrice, child_count, base_sub_list);

                    total.Cost += agg.Cost;
                    total.Weight += agg.Weight;
                }

                // 木取のブランド名を格納する
                separator.BrandName = getPartsControlBrandName(base_list[0]);

                // 探索して取り出しリストから見つかったら削除
                for (int j = base_list.Count; j > 0; --j)
                {
                    // 材種に応じて判別する
                    string sortedListContentName = getPartsControlObjectText(base_list[j - 1]);
                    // Removal runs backwards so indices not yet visited stay valid as entries are
                    // deleted.
                    if (size == base_list[j - 1].Size && currentUnitPrice == base_list[j - 1].UnitPrice && currentPartsContentName == sortedListContentName)
                    {
                        base_list.RemoveAt(j - 1);
                    }
                }

            }
            return total;
        }

        // ねじの集約リストの構築
        public CutAggregateList.TotalValue ScrewModelAggregate(List<_2xObject> OtherModels)
        {
            // Consumes the list, which the caller fills only with screw-type models. Each round
            // takes the first model as sample, counts fastener units among matching screws, writes
            // one row, and keeps only the models that did not match for the next round.
            CutAggregateList.TotalValue total = new CutAggregateList.TotalValue();

            List<_2xObject> none_list = new List<_2xObject>();

            while (OtherModels.Count != 0)
            {
                _2xObject sample = OtherModels[0];

                _2xScrew screw = sample as _2xScrew;

                int child_count = 1;
                int content_count = 0;

                // The sample itself is included. A match needs equal length, comment text, screw
                // type, standard size and price, and adds units by layout: 1 for Layout1, 2 for
                // Layout2 and Layout2B, 3 for Layout3A and Layout3B, 4 and 5 for Layout4 and
                // Layout5. Three matching Layout2 screws give 6; a layout not listed adds nothing.
                foreach (_2xObject content in OtherModels)
                {
                    if (screw != null)
                    {
                        if (content.ModelType == ModelType.eModelTypeScrew)
                        {
                            _2xScrew content_screw = content as _2xScrew;
                            // タイプ、長さ、コメントテキスト、製造元が一致するもの
                            if (screw.ScrewLength == content_screw.ScrewLength &&
                                screw.CommentText == content_screw.CommentText &&
                                screw.ScrewType == content_screw.ScrewType &&
                                content.StandardSize.Equals(sample.StandardSize) && content.Price == sample.Price)
                            {
                                switch (content_screw.ScrewLayout)
                                {
                                    case ScrewLayout.eScrewLayout1: content_count += 1; break;
                                    case ScrewLayout.eScrewLayout2:
                                    case ScrewLayout.eScrewLayout2B: content_count += 2; break;
                                    case ScrewLayout.eScrewLayout3A: content_count += 3; break;
                                    case ScrewLayout.eScrewLayout3B: content_count += 3; break;
                                    case ScrewLayout.eScrewLayout4: content_count += 4; break;
                                    case ScrewLayout.eScrewLayout5: content_count += 5; break;
                                }
                            }

                        }
                    }
                }

                // The sample is removed, and the remaining models are copied so that matches can
                // be struck from the copy.
                OtherModels.Remove(sample);
                none_list.Clear();

                foreach (_2xObject save in OtherModels)
                {
                    none_list.Add(save);
                }

                foreach (_2xObject content in OtherModels)
                {
                    // Same criteria plus effective model type; each match is removed from
                    // none_list and counted in child_count.
                    if ((GetObjectModelType(content) == GetObjectModelType(sample)) && (content.CommentText == sample.CommentText))
                    {
                        if (content.StandardSize.Equals(sample.StandardSize) && content.Price == sample.Price)
                        {
                            _2xScrew content_screw = content as _2xScrew;
                            // タイプ、長さ、コメントテキスト、製造元、価格が一致するもの
                            if (screw.ScrewLength == content_screw.ScrewLength &&
                            screw.CommentText == content_screw.CommentText &&
                            screw.ScrewType == content_screw.ScrewType)
                            {
                                none_list.Remove(content);
                                ++child_count;
                            }

                        }
                    }
                }
                {
                    string base_part_name = sample.CommentText;
                    // Without a comment text the name is built from the nail or screw resource
                    // text and the length times 1000, for example length 0.05 gives "(50mm)".
                    if (string.IsNullOrEmpty(base_part_name))
                    {
                        string length_text = "(" + (screw.ScrewLength * 1000).ToString() + "mm)";
                        if (screw.ScrewType == ScrewType.Nail)
                        {
                            base_part_name = Resources.MainWindow_ComboItem_Nail + length_text;
                        }
                        else
                        {
                            base_part_name = Resources.MainWindow_ComboItem_Screw + length_text;
                        }
                    }
                    string size_display_string = "";

                    CutAggregateList.TotalValue agg = m_cutAggregateList.Add_Screw(base_part_name, size_display_string, content_count);

                    total.Cost += agg.Cost;
                    total.Weight += agg.Weight;
                }
                {
                    // The list is refilled with the unmatched models, so the loop ends once every
                    // model has been counted.
                    OtherModels.Clear();
                }

                foreach (_2xObject save in none_list)
                {
                    OtherModels.Add(save);
                }
            }
            return total;
        }

        // プレカット費用の集約
        public float CreateAggregateListItem_ePreCutSystem(List<CutBaseControl> base_list)
        {
            // An empty list adds no row and costs nothing.
            if (base_list.Count <= 0)
            {
                return 0;
            }

            string strFee = Resources.WoodCuttingEstimate;

            int unitFee = 0;
            int fee = 0;
            foreach (CutBaseControl baseItem in base_list)
            {
                // サイズを取得する
                var dSize = Math.Round(baseItem.Size.X, 4);
                var dSize2 = Math.Round(baseItem.Size.Z, 4);

                foreach (CutPartsControl child in baseItem.PartsList)
                {
                    var dChildSize = Math.Round(child.Size.X, 4);
                    var dChildSize2 = Math.Round(child.Size.Y, 4);

                    if (dChildSize2 != dSize || dChildSize != dSize2)
                    {
                        if ((dChildSize2 == dSize && dChildSize < dSize2) || (dChildSize2 < dSize && dChildSize == dSize2))
                        {
                            fee += 1;
                        }
                        else if (dChildSize2 < dSize && dChildSize < dSize2)
                        {
                            fee += 2;
                        }
                    }
                }

                // Once any base's first part has a brand containing the pre-cut resource text, the
                // unit fee becomes 100 for the whole list; otherwise it stays 0, so the row is
                // still added but costs nothing.
                if (baseItem.PartsList[0].Object.BrandName.Contains(Resources.ePreCut))
                {
                    unitFee = 100;
                }

            }
            // Returns cuts times unit fee; 7 cuts at 100 give 700.
            m_cutAggregateList.Add_ePreCutSystem(strFee, unitFee, fee);
            return fee * unitFee;
        }

        ////////////////////////////////////
        //塗装材料の集約リストの構築
        ////////////////////////////////////
        public void RefreshPaintAggregateList(List<_2xObject> SceneModels)
        {
            // Both guards return without clearing the paint table.
            if (PauseAggregateList)
            {
                return;
            }

            if (m_UsingPaintSet == null)
            {
                return;
            }

            m_paintAggregateList.Clear();

            float total_area = 0.0f;
            float total = 0.0f;
            //面積を求める
            foreach (_2xObject item in SceneModels)
            {
                // Unpainted area sums the surfaces of real, aggregated items with no paint
                // (PaintID below zero), leaving out comments, dimensions, pictures, protractors
                // and screws.
                if (item.Dummy == false && item.NoAggregated == false && item.ModelType != ModelType.eModelTypeComment &&
                    item.ModelType != ModelType.eModelTypeDimension && item.ModelType != ModelType.eModelTypePicture &&
                    item.ModelType != ModelType.eModelTypeProtractor && item.ModelType != ModelType.eModelTypeScrew &&
                    item.PaintID < 0)
                {
                    total_area += item.SurfaceArea;
                }
            }

            //未塗装
            if (total_area > 0f)
            {
                string paint_name = Resources.CutListManager_UnpaintedMat;
                string numVal = string.Format("{0:0.##} {1}", total_area, _2xUtility.SquareMeter);

                m_paintAggregateList.Add(paint_name, "", numVal, 0, 0, false);
            }

            // Each paint in the set gets a row only if some item uses its PaintID.
            foreach (_2xPaintings item in m_UsingPaintSet.PaintList)
            {
                float total_area_sub = 0.0f;
                bool isItemExist = false;
                foreach (_2xObject item_search in SceneModels)
                {
                    if (item_search.Dummy == false && item_search.NoAggregated == false && item_search.ModelType != ModelType.eModelTypeComment &&
                        item_search.ModelType != ModelType.eModelTypeDimension && item_search.ModelType != ModelType.eModelTypePicture &&
                        item_search.ModelType != ModelType.eModelTypeProtractor && item_search.ModelType != ModelType.eModelTypeScrew &&
                        item.PaintID == item_search.PaintID)
                    {
                        total_area_sub += item_search.SurfaceArea;
                        isItemExist = true;
                    }
                }
                if (isItemExist)
                {
                    _2xPaintDetail selected_paint = null;
                    float selected_paint_price = -1.0f;

                    // Areas are scaled by 10000 and truncated to ints so the can count is a
                    // ceiling in integer maths: 2.5 against a detail area of 1.0 gives 25000 /
                    // 10000 = 2 remainder 5000, so 3 cans. The cheapest detail by cans times price
                    // wins, ties keep the first, and details whose scaled area truncates to zero
                    // are skipped.
                    int intTotalArea_sub = (int)(total_area_sub * 10000);
                    int needPaintCount = 1;
                    foreach (_2xPaintDetail item2 in item.Details)
                    {
                        if (item2.area > 0)
                        {
                            int intTotalArea_item2 = (int)(item2.area * 10000);
                            if (intTotalArea_item2 > 0)
                            {
                                int cnt = intTotalArea_sub / intTotalArea_item2;
                                if (intTotalArea_sub % intTotalArea_item2 != 0)
                                {
                                    cnt++;
                                }

                                float price = (int)cnt * item2.price;

                                if (selected_paint_price < 0)
                                {
                                    selected_paint_price = price;
                                    selected_paint = item2;
                                    needPaintCount = cnt;
                                }
                                else
                                {
                                    if (selected_paint_price > price)
                                    {
                                        selected_paint_price = price;
                                        selected_paint = item2;
                                        needPaintCount = cnt;
                                    }
                                }
                            }
                        }
                    }

                    string numVal = string.Format("{0:0.##} {1}", total_area_sub, _2xUtility.SquareMeter);

                    // When no detail qualified, the row is added with no product, price or count.
                    if (selected_paint != null)
                    {
                        total += m_paintAggregateList.Add(item.PaintName, selected_paint.DetailShort, numVal, selected_paint.price, needPaintCount, true);
                    }
                    else
                    {
                        total += m_paintAggregateList.Add(item.PaintName, "", numVal, 0, 0, true);
                    }
                }
            }

            // The sum of the returned row costs is clamped at zero before being stored.
            if (total < 0)
            {
                total = 0;
            }
            m_paintAggregateList.Cost = total;
        }

        // レイヤーカラーに変更する
        public void LayerColorChange()
        {
            // Re-reads each part's layer colour from the layer list box; only main-list bases are
            // visited.
            CutBaseControl ctrl = null;
            // 切り出しリストのコレクションで
            foreach (UIElement base_control in m_CutListPartsList)
            {
                // 切り出し指示エレメントに対して
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    // パーツ切り出しパーツコレクションで
                    foreach (CutPartsControl parts in ctrl.PartsList)
                    {
                        // レイヤーカラーの色を更新する
                        parts.LayerColor = GetFolderColor4(parts.Object.Layer);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the mode flag to every main-list base.
        /// </summary>
        public void LayerColorMode(bool mode)
        {
            CutBaseControl ctrl = null;
            // 切り出しリストのコレクションで
            foreach (UIElement base_control in m_CutListPartsList)
            {
                // 切り出し指示エレメントに対して
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    ctrl.LayerColorMode(mode);
                }
            }
        }

        /// <summary>
        /// True only when a visible layer with this ID exists.
        /// </summary>
        private bool CheckVisibleLayer(int id)
        {
            foreach (LayerListItem layer in m_listBoxLayer.Items)
            {
                if (layer.IsLayerVisible == true)
                {
                    if (layer.LayerID == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the layer's brush colour as floats from 0 to 1 with alpha forced to 1, so a red
        /// byte of 255 becomes 1.0. A layer with no brush, or an ID not found, yields a default
        /// Color4 whose components are all zero. LayerColor is expected to be a SolidColorBrush.
        /// </summary>
        private Color4 GetFolderColor4(int id)
        {
            foreach (LayerListItem layer in m_listBoxLayer.Items)
            {
                if (layer.LayerID == id)
                {
                    if (layer.LayerColor == null)
                    {
                        var testColor = new Color4();

                        return testColor;
                    }

                    else
                    {
                        var col = (SolidColorBrush)layer.LayerColor;

                        Color4 temp = new Color4(col.Color.R / 255f, col.Color.G / 255f, col.Color.B / 255f, 1f);

                        return temp;
                    }
                }
            }
            return new Color4();
        }

        /// <summary>
        /// Boolean results report the type of the model they were made from, so they group, price
        /// and weigh like that material.
        /// </summary>
        public static ModelType GetObjectModelType(_2xObject model)
        {
            _2xBoolean boolean = model as _2xBoolean;
            if (boolean == null)
            {
                return model.ModelType;
            }
            return boolean.OriginalModelType;
        }

        /// <summary>
        /// Scales the unit price of round stock by cross-section; other types return UnitPrice
        /// unchanged. For cylinders the length cancels, leaving the ratio of squared diameters: a
        /// standard diameter of 30 resized to 45 costs 2.25 times the unit price.
        /// </summary>
        private float GetUnitPrice(_2xObject model)
        {
            float price = model.UnitPrice;
            ModelType modelType = GetObjectModelType(model);
            bool bIsRoundModel = ((modelType == ModelType.eModelTypeCylinder) || (modelType == ModelType.eModelTypeRoundBoard));
            if (!bIsRoundModel)
            {
                return price;
            }
            // A cylinder whose diameter is unchanged returns UnitPrice directly.
            if (modelType == ModelType.eModelTypeCylinder)
            {
                if (model.StandardSize.X == model.Size.X)
                {
                    return price;
                }
                float baseRadius = model.StandardSize.X / 2;
                float currRadius = model.Size.X / 2;
                float baseArea = (float)Math.PI * baseRadius * baseRadius * model.StandardSize.Z;
                float currArea = (float)Math.PI * currRadius * currRadius * model.StandardSize.Z;
                float ratio = currArea / baseArea;
                return price * ratio;
            }

            // Round boards also scale by thickness, Size.Z against StandardSize.Z. Example:
            // diameter 450 resized to 600 at equal thickness gives (300/225)² ≈ 1.78 times.
            float baseRadiusTB = model.StandardSize.X / 2;
            float currRadiusTB = model.Size.X / 2;
            float baseAreaTB = (float)Math.PI * baseRadiusTB * baseRadiusTB * model.StandardSize.Z;
            float currAreaTB = (float)Math.PI * currRadiusTB * currRadiusTB * model.Size.Z;
            float ratioTB = currAreaTB / baseAreaTB;
            return price * ratioTB;
        }
        // 木取りコントロールから商品名を取得する
        private string getPartsControlObjectText(CutBaseControl objControl)
        {
            // Comment text of the first part's object, or an empty string when the base has no
            // parts.
            string findText = "";
            List <CutPartsControl>  pCutPartsCControl = objControl.PartsList;
            if(pCutPartsCControl != null && pCutPartsCControl.Count > 0)
            {
                CutPartsControl pCutPartControl = pCutPartsCControl[0];
                if(pCutPartControl != null)
                {
                    findText = pCutPartControl.Object.CommentText;
                }
            }
            return findText;
        }

        // 一致しないものを一度消して...
        // SceneModels中の材料のcommentTextとPaletteModels中の材料のcommentTextが一致しないもの
        // サイズが一致しないもの
        // モデル数が不足しているものを足す
        public void MatchCheck(List<_2xObject> SceneModels, PartsNameDisplayType displayType, ProgressBar progress_bar)
        {
            // Synchronises both lists with the scene, then rebuilds the aggregate tables from the
            // sorted models.
            CutBaseControl ctrl = null;

            bool isModified = false;

            // Models are processed in SortModelListLength order: by type, then width, then longest
            // first.
            List<_2xObject> board_array = SortModelListLength(SceneModels);

            foreach (UIElement list in m_CutListPartsList)
            {
                if ((ctrl = list as CutBaseControl) != null)
                {
                    // Alive is reset on every base in both lists before matching begins.
                    ctrl.Alive = false;
                }
            }
            foreach (UIElement list in m_OtherModels_CutListPartsList)
            {
                if ((ctrl = list as CutBaseControl) != null)
                {
                    ctrl.Alive = false;
                }
            }

            // 切り出しの家指示オブジェクトの生存情報を元の親切り出しパーツに
            // とりあえずフラグを作り
            Dictionary<UIElement, int> dicExcludingBasedPartInfo = new Dictionary<UIElement, int>();
            // Child counts of bar-shaped bases are recorded now so that, if nothing is added or
            // removed, a change in those counts can still trigger relayout at the end.
            bool find_excluding_part = false;
            // 既存のパーツが一つ以上あったら
            if (m_CutListPartsList.Count > 0 || m_OtherModels_CutListPartsList.Count > 0)
            {
                if (m_CutListPartsList.Count > 0)
                {
                    PreserveBasePartsInfo(m_CutListPartsList, ref dicExcludingBasedPartInfo);
                }

                // 材料リスト中のすべてのモデルについて
                foreach (_2xObject item in board_array)
                {
                    // Only aggregatable models are considered; drawing models go to the visible
                    // list and the others to the other-model list.
                    if (IsPossibleDrawingModel(item))
                    {
                        find_excluding_part = false;
                        //// 切り出しリストのコレクションで
                        if (IsDrawingModel(item))
                        {
                            CutBaseSeparator separator = null;
                            foreach (UIElement base_control in m_CutListPartsList)
                            {
                                // The latest separator seen is remembered and passed with each
                                // following base.
                                if (base_control is CutBaseSeparator)
                                {
                                    separator = base_control as CutBaseSeparator;
                                }

                                // 木取指示オブジェクトに該当
                                if ((ctrl = base_control as CutBaseControl) != null && separator != null)
                                {
                                    // IsObject is tried only on bases that follow at least one
                                    // separator; the first base that claims the model is re-laid
                                    // out and ends the search.
                                    if (ctrl.IsObject(item, m_CanvasCutList, separator, displayType)) // 材種に応じて判別する
                                    {
                                        find_excluding_part = true;
                                        // レイアウトをやり直し
                                        ctrl.LayoutRemake();
                                        break;
                                    }
                                }
                                _2xUtility.DoEvents();
                            }

                            // An unclaimed model becomes a new part: Add fits it or creates a base
                            // and re-lays out, and the part is then put on the visible canvas.
                            if (!find_excluding_part)
                            {
                                CutPartsControl parts = createCutPartsControl(item, displayType);
                                Add(parts);
                                m_CanvasCutList.Children.Add(parts);
                                isModified = true;
                            }

                            _2xUtility.DoEvents();
                        }
                        else
                        {
                            // 切り出しリストのコレクションで
                            foreach (UIElement base_control in m_OtherModels_CutListPartsList)
                            {
                                // 木取指示オブジェクトに該当
                                if ((ctrl = base_control as CutBaseControl) != null)
                                {
                                    // Other models are checked with IsOtherModelsObject; unclaimed
                                    // ones go through AddOtherParts onto the other-model canvas.
                                    if (ctrl.IsOtherModelsObject(item, ctrl)) // 材種に応じて判別する
                                    {
                                        find_excluding_part = true;
                                        break;
                                    }
                                }
                                _2xUtility.DoEvents();
                            }

                            if (!find_excluding_part)
                            {
                                CutPartsControl parts = createCutPartsControl(item, displayType);
                                AddOtherParts(parts);
                                m_OtherModels_CanvasCutList.Children.Add(parts);
                                isModified = true;
                            }

                            _2xUtility.DoEvents();
                        }
                    }
                }
                // After matching, bases for which DeleteDieParts reports false are deleted; empty
                // separators are pruned only after a Load restored separators; then other-model
                // bases get the same treatment as the main ones.
                DeleteUnusedBases(ref isModified);

                if (m_IsSeperatorCreatedFromDrawingFile)
                {
                    DeleteUnusedSeperator(ref isModified);
                    m_IsSeperatorCreatedFromDrawingFile = false;
                }

                DeleteUnusedOtherParts(ref isModified);
            }
            else
            {
                // まるごとすべてを追加してやる
                // 材料リスト中のすべてのモデルについて
                foreach (_2xObject item in board_array)
                {
                    // With both lists empty every aggregatable model is added directly; AddParts
                    // skips the relayout that Add does, which happens once below.
                    if (IsPossibleDrawingModel(item))
                    {
                        //// パーツを生成して...
                        CutPartsControl parts_ctrl = createCutPartsControl(item, displayType);

                        // 切り出しリストに追加しキャンバスにも表示して...
                        if (IsDrawingModel(item))
                        {
                            AddParts(parts_ctrl);
                            m_CanvasCutList.Children.Add(parts_ctrl);
                        }
                        else
                        {
                            AddOtherParts(parts_ctrl);
                            m_OtherModels_CanvasCutList.Children.Add(parts_ctrl);
                        }
                        isModified = true;
                    }

                    _2xUtility.DoEvents();
                }
            }

            // If nothing was added or removed, a changed child count on a recorded bar base still
            // forces relayout.
            if (!isModified && dicExcludingBasedPartInfo.Count > 0)
            {
                isModified = NeedReLayoutForExcludedParts(m_CutListPartsList, dicExcludingBasedPartInfo);
            }

            // やり直し
            if (isModified == true)
            {
                foreach (UIElement list in m_CutListPartsList)
                {
                    if ((ctrl = list as CutBaseControl) != null)
                    {
                        ctrl.LayoutRemake();
                    }

                    // The progress bar is refreshed once per list element during relayout.
                    progress_bar.UpdateLayout();
                }
                _2xUtility.DoEvents();
            }

            //// 集約リストを生成する
            RefreshAggregateList(board_array);
            RefreshPaintAggregateList(board_array);
        }

        /// <summary>
        /// Display text stays empty when the model has no PartsName or names are hidden; the layer
        /// colour comes from the layer list box.
        /// </summary>
        private CutPartsControl createCutPartsControl(_2xObject model, PartsNameDisplayType displayType)
        {
            CutPartsControl parts_ctrl = new CutPartsControl();

            parts_ctrl.CutID = model.UniqueID;
            parts_ctrl.Object = model;
            parts_ctrl.LayerColor = GetFolderColor4(model.Layer);

            string displayText = "";
            if (model.PartsName != null && displayType != PartsNameDisplayType.HIDE)
            {
                displayText = model.GetPartsNameText(displayType);
            }

            parts_ctrl.PartsText = displayText;
            return parts_ctrl;
        }

        // 現在選択中の切り出し指示エレメントインデックスを取得する
        public int getSelectedBaseIndex()
        {
            // Index of the first selected base in the main list, or -1 when the list is empty or
            // no base is selected.
            if (m_CutListPartsList.Count == 0)
            {
                return -1;
            }
            CutBaseControl ctrl = null;
            for (int i = 0; i < m_CutListPartsList.Count; i++)
            {
                if ((ctrl = m_CutListPartsList[i] as CutBaseControl) != null)
                {
                    if (ctrl.IsSelected == true)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        // 処理積みのパーツが一つ以上あるかどうか
        public bool ExistHandledParts()
        {
            // True when either list holds any element.
            int cutListContaineNumber = 0;
            if (m_CutListPartsList != null)
            {
                cutListContaineNumber = m_CutListPartsList.Count;
            }
            if (cutListContaineNumber == 0 && m_OtherModels_CutListPartsList != null)
            {
                cutListContaineNumber = m_OtherModels_CutListPartsList.Count;
            }

            return (cutListContaineNumber > 0);
        }

        /// <summary>
        /// For each scene model, asks the bases in order to update the matching part's text and
        /// stops at the first base that reports a change.
        /// </summary>
        public void UpdatePartsText(List<_2xObject> sceneModels, PartsNameDisplayType displayType)
        {
            CutBaseControl ctrl = null;

            //基点切り出し
            foreach (_2xObject item in sceneModels)
            {
                bool isModified = false;

                //部材切り出し
                foreach (UIElement base_control in m_CutListPartsList)
                {
                    ctrl = base_control as CutBaseControl;
                    if (ctrl != null)
                    {
                        //パーツ切り出し
                        if (ctrl.SerchParts_UpdatePartsText(item, displayType) == true)
                        {
                            isModified = true;
                        }

                        //更新しました
                        if (isModified == true)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For DIY material a boolean takes its SpecificGravity as the weight and a DIY model its
        /// own material weight, otherwise 0. Lumber, pine board and plywood use X·Y·Z times 100
        /// cubed times specific gravity, rounded; every other type uses a circle of diameter X
        /// times Z. Example: 0.038 x 0.089 x 1.82 at gravity 0.4 gives about 2462.1, rounded to
        /// 2462.
        /// </summary>
        private float GetUnitWeight(_2xObject model, Vector3 size)
        {
            float weight = 0.0f;

            ModelType modelType = GetObjectModelType(model);
            if (modelType == ModelType.eModelTypeDiyMaterial)
            {
                if (model.ModelType == ModelType.eModelTypeBoolean)
                {
                    weight = model.SpecificGravity;
                }
                else
                {
                    _2xDiyMaterial diyControlModel = model as _2xDiyMaterial;
                    if (diyControlModel != null)
                    {
                        weight = diyControlModel.GetDiyMatWeight();
                    }
                    else
                    {
                        if (model.ModelType == ModelType.eModelTypeBoolean)
                        {
                            weight = model.SpecificGravity;
                        }
                    }
                }
            }
            else
            {
                if (modelType == ModelType.eModelTypeLumber ||
                    modelType == ModelType.eModelTypePineBoard ||
                    modelType == ModelType.eModelTypePlyWood)
                {
                    // 比重分の計算をした累積値を丸める
                    weight = (float)Math.Round(size.X * size.Y * size.Z * 100 * 100 * 100 * model.SpecificGravity);
                }
                else
                {

                    weight = (float)Math.Round((Math.Pow((size.X / 2), 2) * Math.PI * size.Z * 100 * 100 * 100 * model.SpecificGravity));
                }
            }
            return weight;
        }

        /// <summary>
        /// Brand name of the first part's object, or an empty string when the base has no parts.
        /// </summary>
        private string getPartsControlBrandName(CutBaseControl objControl)
        {
            string findText = "";
            List<CutPartsControl> pCutPartsCControl = objControl.PartsList;
            if (pCutPartsCControl != null && pCutPartsCControl.Count > 0)
            {
                CutPartsControl pCutPartControl = pCutPartsCControl[0];
                if (pCutPartControl != null)
                {
                    findText = pCutPartControl.Object.BrandName;
                }
            }
            return findText;
        }

        /// <summary>
        /// True when any main-list base has exactly this BrandName.
        /// </summary>
        public bool MatchBrandName(string brandName)
        {
            CutBaseControl ctrl = null;
            // 木取コレクションで
            foreach (UIElement base_control in m_CutListPartsList)
            {
                // 木取指示オブジェクトに該当
                if ((ctrl = base_control as CutBaseControl) != null)
                {
                    if (ctrl.BrandName == brandName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Wood stock, cylinders, round boards and DIY material belong in the visible list;
        /// polygons and any other type do not, and booleans are judged by their original type.
        /// </summary>
        public static bool IsDrawingModel(_2xObject model)
        {
            switch (model.ModelType)
            {
                case ModelType.eModelTypeCylinder:
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeRoundBoard:
                    return true;
                case ModelType.eModelTypeDiyMaterial:
                    return true;
                case ModelType.eModelTypePolygon:
                    return false;
                case ModelType.eModelTypeBoolean:
                    ModelType orgModelType = GetObjectModelType(model);

                    switch (orgModelType)
                    {
                        case ModelType.eModelTypeDiyMaterial:
                        case ModelType.eModelTypeCylinder:
                        case ModelType.eModelTypeRoundBoard:
                        case ModelType.eModelTypeLumber:
                        case ModelType.eModelTypePineBoard:
                        case ModelType.eModelTypePlyWood:
                            return true;
                        case ModelType.eModelTypePolygon:
                            return false;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// For aggregatable models, polygons and booleans made from anything other than wood stock,
        /// cylinders, round boards or DIY material return true; the drawing types listed, and any
        /// model that is not aggregatable, return false.
        /// </summary>
        public static bool IsAggreagteModel_NotDrawingModel(_2xObject model)
        {
            if (!IsPossibleDrawingModel(model))
            {
                return false;
            }
            switch (model.ModelType)
            {
                case ModelType.eModelTypeCylinder:
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeRoundBoard:
                    return false;
                case ModelType.eModelTypeDiyMaterial:
                    return false;
                case ModelType.eModelTypePolygon:
                    return true;
                case ModelType.eModelTypeBoolean:
                    ModelType orgModelType = GetObjectModelType(model);

                    switch (orgModelType)
                    {
                        case ModelType.eModelTypeDiyMaterial:
                        case ModelType.eModelTypeCylinder:
                        case ModelType.eModelTypeRoundBoard:
                        case ModelType.eModelTypeLumber:
                        case ModelType.eModelTypePineBoard:
                        case ModelType.eModelTypePlyWood:
                            return false;
                        default:
                            return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// A model counts only if it is not excluded from aggregation, is not a dummy, and is a
        /// material model according to _2xUtility.
        /// </summary>
        public static bool IsPossibleDrawingModel(_2xObject model)
        {
            if (model.NoAggregated)
            {
                return false;
            }
            if (model.Dummy)
            {
                return false;
            }
            if (!_2xUtility.IsMaterialModel(model))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Objects that are not DIY material report diyMatTypeWaveBoard1, so they compare as that
        /// type.
        /// </summary>
        public static DiyMaterialType GetPartsObjectDiyType(_2xObject partsObject)
        {
            _2xDiyMaterial diyModel = partsObject as _2xDiyMaterial;
            if (diyModel != null)
            {
                return diyModel.MaterialTypeStr;
            }
            return DiyMaterialType.diyMatTypeWaveBoard1;
        }
        /// <summary>
        /// Decides whether a part belongs under a DIY base: with a DIY model on the base, a DIY
        /// part needs a compatible material type and X and Y within 0.00001 of the model's size,
        /// and other parts need the base's exact X and Y; with only a DIY-based boolean, exact X
        /// and Y suffice; otherwise false.
        /// </summary>
        bool IsDiyBasedModelsSeperator(CutBaseControl cutBase, _2xObject partsObject, Vector3 partsSize)
        {
            _2xDiyMaterial diyControlModel = cutBase.GetDiyBaseControlModel();
            if (diyControlModel != null)
            {
                if (partsObject.ModelType == ModelType.eModelTypeDiyMaterial)
                {

                    // Materail same and valid same size
                    if ((IsSameBasedDiyMaterail(partsObject, diyControlModel)) && _2xUtility.floatEqual(diyControlModel.Size.X, partsSize.X, 0.00001f) &&
                        _2xUtility.floatEqual(diyControlModel.Size.Y, partsSize.Y, 0.00001f))
                    {
                        return true;
                    }
                }
                else
                {
                    if (cutBase.Size.X == partsSize.X && cutBase.Size.Y == partsSize.Y)
                    {
                        return true;
                    }
                }
            }
            else
            {
                _2xBoolean diyBooleanModelControlModel = cutBase.GetDiyBasedBooleanModel();
                if (diyBooleanModelControlModel != null)
                {
                    if (cutBase.Size.X == partsSize.X && cutBase.Size.Y == partsSize.Y)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Set when Load restores separators; MatchCheck then prunes empty headers once and clears
        /// it, and a load that produced no base clears it too.
        /// </summary>
        private bool m_IsSeperatorCreatedFromDrawingFile = false;
        /// <summary>
        /// Removes every separator directly followed by another separator, then one separator left
        /// at the very end. Example: [S1, S2, Base, S3] loses S1 and S3. A separator followed by a
        /// comment or page break is kept. Candidates are collected first because the list is being
        /// enumerated.
        /// </summary>
        private void DeleteUnusedSeperator(ref bool hasDeletedSeperator)
        {
            List<UIElement> deletedList = new List<UIElement>();
            int idx = 0;
            foreach (UIElement log in m_CutListPartsList)
            {
                if (log is CutBaseSeparator)
                {
                    CutBaseSeparator ctrl = log as CutBaseSeparator;
                    // 次のエレメント
                    CutBaseSeparator child = null;
                    // 次も見出しなら空の見出し
                    if (idx + 1 <= m_CutListPartsList.Count - 1)
                    {
                        // A separator whose next element is also a separator heads an empty group.
                        child = m_CutListPartsList[idx + 1] as CutBaseSeparator;
                    }
                    if (ctrl != null && child != null)
                    {
                        deletedList.Add(log);
                    }
                }
                idx++;
            }

            foreach (UIElement deletedItem in deletedList)
            {
                if (m_CutListPartsList.IndexOf(deletedItem) > -1)
                {
                    m_CutListPartsList.Remove(deletedItem);
                    if (m_StackPanelCutList.Children.Contains(deletedItem))
                    {
                        m_StackPanelCutList.Children.Remove(deletedItem);
                    }
                    hasDeletedSeperator = true;
                }
            }

            // Only one trailing separator is removed per call.
            if (m_CutListPartsList.Count > 0)
            {
                if (m_CutListPartsList[m_CutListPartsList.Count - 1] is CutBaseSeparator)
                {
                    UIElement lastElement = m_CutListPartsList[m_CutListPartsList.Count - 1];
                    m_CutListPartsList.Remove(lastElement);
                    if (m_StackPanelCutList.Children.Contains(lastElement))
                    {
                        m_StackPanelCutList.Children.Remove(lastElement);
                    }
                    hasDeletedSeperator = true;
                }
            }
        }

        /// <summary>
        /// Walks backwards so removals do not disturb indices still to be visited. DeleteBase may
        /// also remove a separator and comments, shrinking the list by more than one, so indices
        /// past the new end are skipped.
        /// </summary>
        private void DeleteUnusedBases(ref bool hasDeletedBase)
        {
            // 根本と腕木の要素を消す
            int outerCount = m_CutListPartsList.Count;                // エレメントを削った分だけカウンタを小さくする
            CutBaseControl ctrl = null;
            for (int i = outerCount - 1; i >= 0; i--)
            {
                if (m_CutListPartsList.Count == 0)
                {
                    break;
                }

                if (i <= m_CutListPartsList.Count - 1)
                {
                    if ((ctrl = m_CutListPartsList[i] as CutBaseControl) != null)
                    {
                        // The visible canvas is handed to DeleteDieParts; a false result deletes
                        // the base through DeleteBase, which also handles its separator and
                        // leading comments.
                        if (ctrl.DeleteDieParts(m_CanvasCutList) == false)
                        {
                            hasDeletedBase = true;
                            DeleteBase(ctrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same backward pass for the other-model list, removing bases directly since that list has
        /// no separators or panel.
        /// </summary>
        private void DeleteUnusedOtherParts(ref bool hasDeletedParts)
        {
            CutBaseControl ctrl = null;
            for (int i = m_OtherModels_CutListPartsList.Count - 1; i >= 0; i--)
            {
                if (m_OtherModels_CutListPartsList.Count == 0)
                {
                    break;
                }

                if (i <= m_OtherModels_CutListPartsList.Count - 1)
                {
                    if ((ctrl = m_OtherModels_CutListPartsList[i] as CutBaseControl) != null)
                    {
                        if (ctrl.DeleteDieParts(m_OtherModels_CanvasCutList) == false)
                        {
                            hasDeletedParts = true;
                            m_OtherModels_CutListPartsList.Remove(ctrl);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// With a source base, type and name are copied from it, and size, price and weight come
        /// from the object's standard size and plain UnitPrice; without one, type, name and price
        /// come from the object (GetUnitPrice scales round stock) and the given size is used. Only
        /// the second path sets CutOffset.
        /// </summary>
        private CutBaseControl CreateBaseControl(_2xObject partsObject, Vector3 partsSize, CutBaseControl fromBase = null)
        {
            CutBaseControl ctrl = new CutBaseControl();

            if (fromBase != null)
            {
                ctrl.ModelType = fromBase.ModelType;
                ctrl.PartsName = fromBase.PartsName;
                ctrl.SetMaterialDisplayTypeLongOrBoard(partsObject);
                ctrl.Size = partsObject.StandardSize;
                ctrl.UnitPrice = partsObject.UnitPrice;
                ctrl.Weight = GetUnitWeight(partsObject, partsObject.StandardSize);
                ctrl.SpecificGravity = partsObject.SpecificGravity;
                ctrl.HorizontalAlignment = HorizontalAlignment.Left;
                ctrl.Zoom = m_Zoom;
            }
            else
            {
                // 木取り指示エレメントのモデルタイプを設定する
                ctrl.ModelType = GetObjectModelType(partsObject);
                // 木取り指示エレメントのパーツ名を設定する
                ctrl.PartsName = partsObject.CommentText;

                ctrl.SetMaterialDisplayTypeLongOrBoard(partsObject);

                // 木取り指示エレメントのサイズを設定する
                ctrl.Size = partsSize;

                ctrl.UnitPrice = GetUnitPrice(partsObject);
                ctrl.Weight = GetUnitWeight(partsObject, partsSize);
                ctrl.SpecificGravity = partsObject.SpecificGravity;


                ctrl.HorizontalAlignment = HorizontalAlignment.Left;
                ctrl.CutOffset = m_CutOffset;
                ctrl.Zoom = m_Zoom;
            }
            return ctrl;
        }

        /// <summary>
        /// True when the object's cut-list shape is a bar.
        /// </summary>
        public static bool IsPartsDisplayTypeLongRodType(_2xObject partsObject)
        {
            return partsObject.GetCutListShapeType() == CutListShapeType.bar;
        }

        /// <summary>
        /// Compares the DIY material types of a part and a base, treating standard and custom
        /// variants of the same number as equal.
        /// </summary>
        public static bool IsSameBasedDiyMaterail(_2xObject partsObject, _2xDiyMaterial baseDIYMaterail)
        {
            DiyMaterialType controlDIYType = GetPartsObjectDiyType(baseDIYMaterail);
            DiyMaterialType diyModelType = GetPartsObjectDiyType(partsObject);
            bool bRetIs = IsTwoDIYMaterialSameType(controlDIYType, diyModelType);
            return bRetIs;
        }

        /// <summary>
        /// Equal types always match; otherwise only the listed standard and custom pairs match,
        /// such as SteelMaterial2 with SteelMaterialC2, but not SteelMaterial2 with SteelMaterial3.
        /// Types outside those pairs match only themselves.
        /// </summary>
        public static bool IsTwoDIYMaterialSameType(DiyMaterialType baseObjectDiyType, DiyMaterialType partsObjectDiyType)
        {
            bool isSameBaseModel = false;
            if (partsObjectDiyType == baseObjectDiyType)
            {
                isSameBaseModel = true;
            }
            else
            {
                switch (baseObjectDiyType)
                {
                    case DiyMaterialType.diyMatTypeSteelMaterial1:
                    case DiyMaterialType.diyMatTypeSteelMaterialC1:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial1 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC1)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial2:
                    case DiyMaterialType.diyMatTypeSteelMaterialC2:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial2 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC2)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial3:
                    case DiyMaterialType.diyMatTypeSteelMaterialC3:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial3 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC3)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeAlumiMaterial1:
                    case DiyMaterialType.diyMatTypeAlumiMaterialC1:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterial1 || partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterialC1)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeAlumiMaterial2:
                    case DiyMaterialType.diyMatTypeAlumiMaterialC2:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterial2 || partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterialC2)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeAlumiMaterial3:
                    case DiyMaterialType.diyMatTypeAlumiMaterialC3:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterial3 || partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterialC3)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeAlumiMaterial4:
                    case DiyMaterialType.diyMatTypeAlumiMaterialC4:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterial4 || partsObjectDiyType == DiyMaterialType.diyMatTypeAlumiMaterialC4)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial4:
                    case DiyMaterialType.diyMatTypeSteelMaterialC4:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial4 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC4)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial5:
                    case DiyMaterialType.diyMatTypeSteelMaterialC5:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial5 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC5)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial6:
                    case DiyMaterialType.diyMatTypeSteelMaterialC6:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial6 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC6)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyMatTypeSteelMaterial7:
                    case DiyMaterialType.diyMatTypeSteelMaterialC7:
                        if (partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterial7 || partsObjectDiyType == DiyMaterialType.diyMatTypeSteelMaterialC7)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyTubeMaterial1:
                    case DiyMaterialType.diyTubeMaterialCustom1:
                        if (partsObjectDiyType == DiyMaterialType.diyTubeMaterial1 || partsObjectDiyType == DiyMaterialType.diyTubeMaterialCustom1)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyTubeMaterial2:
                    case DiyMaterialType.diyTubeMaterialCustom2:
                        if (partsObjectDiyType == DiyMaterialType.diyTubeMaterial2 || partsObjectDiyType == DiyMaterialType.diyTubeMaterialCustom2)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyTubeMaterial3:
                    case DiyMaterialType.diyTubeMaterialCustom3:
                        if (partsObjectDiyType == DiyMaterialType.diyTubeMaterial3 || partsObjectDiyType == DiyMaterialType.diyTubeMaterialCustom3)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                    case DiyMaterialType.diyTubeMaterial4:
                    case DiyMaterialType.diyTubeMaterialCustom4:
                        if (partsObjectDiyType == DiyMaterialType.diyTubeMaterial4 || partsObjectDiyType == DiyMaterialType.diyTubeMaterialCustom4)
                        {
                            isSameBaseModel = true;
                        }
                        break;
                }
            }
            return isSameBaseModel;
        }

        /// <summary>
        /// False unless both bases are DIY material with the same name. If both have DIY models
        /// their material types decide; if either lacks one, equal X and Y decide.
        /// </summary>
        private bool IsTwoBaseModelSameDiyMaterial(CutBaseControl cut_base, CutBaseControl main_base)
        {
            bool isSameBaseModel = false;
            
            bool isTypeAndTextIsSame = (cut_base.ModelType == main_base.ModelType && cut_base.PartsName == main_base.PartsName);
            bool isDIY = (cut_base.ModelType == ModelType.eModelTypeDiyMaterial && main_base.ModelType == ModelType.eModelTypeDiyMaterial);

            if (isTypeAndTextIsSame && isDIY)
            {
                _2xDiyMaterial baseModel = cut_base.GetDiyBaseControlModel();
                _2xDiyMaterial searchModel = main_base.GetDiyBaseControlModel();
                if ((baseModel != null) && (searchModel != null))
                {
                    isSameBaseModel = IsTwoDIYMaterialSameType(baseModel.MaterialTypeStr, searchModel.MaterialTypeStr);
                }
                else
                {
                    if (cut_base.Size.X == main_base.Size.X && cut_base.Size.Y == main_base.Size.Y)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return isSameBaseModel;
        }

        /// <summary>
        /// Insertion sort into a new list: ascending model type (booleans by original type), then
        /// ascending standard width X, and for equal width the larger actual Z first. Equal keys
        /// keep input order. Example: two lumber pieces of width 38 with lengths 910 and 1820 come
        /// out 1820 then 910.
        /// </summary>
        public List<_2xObject> SortModelListLength(List<_2xObject> models)
        {
            List<_2xObject> returnModels = new List<_2xObject>();
            foreach (_2xObject model in models)
            {
                ModelType model1_type = GetObjectModelType(model);
                bool isAdded = false;
                for (int i = 0; i < returnModels.Count; i++)
                {
                    ModelType model2_type = GetObjectModelType(returnModels[i]);
                    if (model1_type < model2_type)
                    {
                        returnModels.Insert(i, model);
                        isAdded = true;
                        break;
                    }
                    else if (model1_type == model2_type)
                    {
                        if (model.StandardSize.X < returnModels[i].StandardSize.X || (model.StandardSize.X == returnModels[i].StandardSize.X && model.Size.Z > returnModels[i].Size.Z))
                        {
                            returnModels.Insert(i, model);
                            isAdded = true;
                            break;
                        }
                    }
                }
                if (!isAdded)
                {
                    returnModels.Add(model);
                }
            }
            return returnModels;
        }

        /// <summary>
        /// Records the child count of each bar-shaped base; an element already present is not
        /// overwritten.
        /// </summary>
        private void PreserveBasePartsInfo(List<UIElement> partsList, ref Dictionary<UIElement, int> dicBasePartsCount)
        {
            CutBaseControl ctrl;
            foreach (UIElement base_control in partsList)
            {
                ctrl = base_control as CutBaseControl;
                if (ctrl != null)
                {
                    if (ctrl.BaseCutListShapeType == CutListShapeType.bar)
                    {
                        if (!dicBasePartsCount.ContainsKey(base_control))
                        {
                            dicBasePartsCount.Add(base_control, ctrl.ChildCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when any recorded bar base now has a different child count; bases created since
        /// recording are not in the dictionary and are ignored.
        /// </summary>
        private bool NeedReLayoutForExcludedParts(List<UIElement> partsList, Dictionary<UIElement, int> dicBasePartsCountInfo)
        {
            CutBaseControl ctrl;
            foreach (UIElement base_control in partsList)
            {
                ctrl = base_control as CutBaseControl;
                if (ctrl != null)
                {
                    if (ctrl.BaseCutListShapeType == CutListShapeType.bar)
                    {
                        if (dicBasePartsCountInfo.ContainsKey(base_control))
                        {
                            if (dicBasePartsCountInfo[base_control] != ctrl.ChildCount)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

    }
}
