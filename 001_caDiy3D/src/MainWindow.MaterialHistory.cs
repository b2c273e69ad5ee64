

using MahApps.Metro.Controls;

using OpenTK;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Path = System.IO.Path;
using Vector3 = OpenTK.Vector3;


namespace caDiy3D
{
    // カスタム
    public partial class MainWindow : MetroWindow
    {        
        #region Private Function

        /// <summary>
        /// 使用履歴クリック応答
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HistoryMatObject_Click(object sender, RoutedEventArgs e)
        {
            //配置オブジェクトレイヤーがロックされていたら操作を次のキーにする
            if (!CheckObjectAddLayerLocked()) { return; };
            //表示中のレイヤー以外でのオブジェクト登録を禁止する
            if (!CheckVisibleLayer(NowLayerID())) { return; }

            //各部名設定画面表示中は画面を操作させない
            CheckAndCloseDrawingPartsWindow();

            SetCursor("");

            // 配置モードをスナップ点指定に設定
            m_SnapDimension.Initial();

            // objTemp holds templates only, never scene objects; a single null slot is seeded so
            // the standard, DIY and boolean branches can write index 0, while the polygon branch
            // replaces the whole list with one entry per set member plus any sub-parts.
            List<_2xObject> objTemp = new List<_2xObject>();
            objTemp.Add(null);

            // standardItem is set only by the standard-material branch; the placement loop reads
            // it again for the same five model types to rebuild size, price and texture.
            _2xStandard standardItem = null;

            // The casts below assume the button subclass that matches Model_Type:
            // HistoryMatListItem_STD for the five standard kinds, HistoryMatListItem_DiyMat for
            // DIY materials and HistoryMatListItem_Polygon for boolean imports.
            HistoryMatListItems listItem = sender as HistoryMatListItems;

            // Lumber, pine board, plywood, cylinder and round board share one path that builds a
            // template from the _2xStandard definition stored on the history button.
            if (listItem.Model_Type == ModelType.eModelTypeLumber
                || listItem.Model_Type == ModelType.eModelTypePineBoard
                || listItem.Model_Type == ModelType.eModelTypePlyWood
                || listItem.Model_Type == ModelType.eModelTypeCylinder
                || listItem.Model_Type == ModelType.eModelTypeRoundBoard)
            {
                _2xStandard standardObj = null;

                standardObj = ((HistoryMatListItem_STD)listItem).Standard_object;
                if (standardObj == null)
                {
                    // A button without a standard definition ends the click before any selection
                    // or scene change.
                    return;
                }

                // A new _2xStandard is built from the stored one; its StandardType, not the
                // button's Model_Type, decides which concrete class the template gets.
                standardItem = new _2xStandard(standardObj);

                // Plywood is built as a _2xBoard just like pine board; the placement loop later
                // sets its ModelType to plywood explicitly. Any other standard type leaves the
                // handler without changing the scene.
                switch (standardItem.StandardType)
                {
                    case StandardType.eStandardTypeLumber:
                        objTemp[0] = new _2xLumber();
                        break;
                    case StandardType.eStandardTypePineBoard:
                        objTemp[0] = new _2xBoard();
                        break;
                    case StandardType.eStandardTypePlywood:
                        objTemp[0] = new _2xBoard();
                        break;
                    case StandardType.eStandardTypeCylinder:
                        objTemp[0] = new _2xCylinder();
                        break;
                    case StandardType.eStandardTypeRoundBoard:
                        objTemp[0] = new _2xRoundBoard();
                        break;
                    default:
                        return;
                }

                // The default-constructed quaternion is only a placeholder: round boards get their
                // lying orientation just below, and every other kind is reset to the identity
                // rotation in the placement loop.
                objTemp[0].Quaternion = new OpenTK.Quaternion();

                // TextureNo is one-based with 0 meaning no texture, so the texture handle is read
                // at TextureNo - 1; for example TextureNo 3 uses m_Texture[2].
                if (standardItem.TextureNo != 0)
                {
                    objTemp[0].ObjectTextureID = m_Texture[standardItem.TextureNo - 1];
                    objTemp[0].TextureID = m_Texture[standardItem.TextureNo - 1];
                }

                // These values make up the template; the placement loop builds the real object
                // from it and then sets size, gravity, price and text from standardItem again.
                objTemp[0].CommentText = standardItem.Text;
                objTemp[0].Size = standardItem.Size;
                objTemp[0].StandardSize = standardItem.Size;
                objTemp[0].SpecificGravity = standardItem.SpecificGravity;
                objTemp[0].UnitPrice = standardItem.UnitPrice;
                objTemp[0].Diffuse = standardItem.Diffuse;
                objTemp[0].BrandName = standardItem.BrandName;

                // 配置中心位置を視点の中心で固定
                if (objTemp[0].ModelType == ModelType.eModelTypeRoundBoard)
                {
                    // A round board is turned 90 degrees about X, which makes its Z extent
                    // vertical, so the height offset uses Size.Z; a board 20 deep gets y = 20 / 2
                    // + 0.1 = 10.1.
                    objTemp[0].Location = new Vector3((float)m_Camera.vCenter.X,
                        objTemp[0].Size.Z / 2 + 0.1f,   // 地面からの距離分（モデルサイズ/2＋0.1）上げる
                        (float)m_Camera.vCenter.Z);

                    // 円盤材のみ寝かせた状態をデフォルト姿勢とする
                    Vector3 cRoundBoardAxis = new Vector3(1f, 0f, 0f);
                    // The angle is converted to radians for FromAxisAngle: 90 / 180 * pi = pi / 2,
                    // about 1.5708.
                    objTemp[0].Quaternion = Quaternion.FromAxisAngle(cRoundBoardAxis, 90.0f / 180.0f * (float)Math.PI);

                }
                else
                {
                    // All other standard kinds stand upright, so Size.Y is their height; a piece
                    // 38 high gets y = 19.1.
                    objTemp[0].Location = new Vector3((float)m_Camera.vCenter.X,
                        objTemp[0].Size.Y / 2 + 0.1f,   // 地面からの距離分（モデルサイズ/2＋0.1）上げる
                        (float)m_Camera.vCenter.Z);
                }
            }
            else if (listItem.Model_Type == ModelType.eModelTypeDiyMaterial)
            {
                HistoryMatListItem_DiyMat _listItem = (HistoryMatListItem_DiyMat)listItem;
                if (_listItem == null)
                {
                    return;
                }
                // A DIY button without material info ends the click before anything is deselected.
                DiyMaterialInfo info = _listItem.DiyMatInfo;
                if (info == null)
                {
                    return;
                }
                // The three wire mesh variants become _2xWireMesh with maker name and link copied
                // from the info; every other DIY material type becomes a plain _2xDiyMaterial.
                if (info.Type == DiyMaterialType.diyMatTypeWireMesh1
                    || info.Type == DiyMaterialType.diyMatTypeWireMesh2
                    || info.Type == DiyMaterialType.diyMatTypeWireMesh3)
                {
                    // 2024/03/27 ワイヤーメッシュ追加
                    _2xWireMesh wire = new _2xWireMesh(info);
                    wire.MakerName = info.MakerName;
                    wire.MakerURL = info.URL;
                    // Line breaks in the catalogue name are turned into spaces so the comment text
                    // stays on one line.
                    wire.CommentText = info.Name.Replace("\n", " ");

                    // 配置中心位置を視点の中心で固定
                    wire.Location = new Vector3((float)m_Camera.vCenter.X,
                        wire.Size.Y / 2 + 0.1f,   // 地面からの距離分（モデルサイズ/2＋0.1）上げる
                        (float)m_Camera.vCenter.Z);

                    // テクスチャは無し
                    wire.ObjectTextureID = 0;
                    wire.TextureID = 0;

                    //Layer設定
                    wire.Layer = NowLayerID();

                    // 標準品サイズを設定
                    wire.StandardSize = wire.Size;
                    // StandardSize keeps the catalogue size next to the editable Size;
                    // ReplaceMatDimension compares against StandardSize before narrowing a
                    // replacement's width.
                    objTemp[0] = wire;
                }
                else
                {
                    _2xDiyMaterial mat = new _2xDiyMaterial(info);
                    mat.CommentText = info.Name.Replace("\n", " ");

                    // 配置中心位置を視点の中心で固定
                    mat.Location = new Vector3((float)m_Camera.vCenter.X,
                        mat.Size.Y / 2 + 0.1f,   // 地面からの距離分（モデルサイズ/2＋0.1）上げる
                        (float)m_Camera.vCenter.Z);

                    // テクスチャは無し
                    mat.ObjectTextureID = 0;
                    mat.TextureID = 0;

                    //Layer設定
                    mat.Layer = NowLayerID();

                    // 標準品サイズを設定
                    mat.StandardSize = mat.Size;
                    objTemp[0] = mat;
                }
            }
            else if (listItem.Model_Type == ModelType.eModelTypePolygon || listItem.Model_Type == ModelType.eModelTypeBoolean)
            {
                // Only gallery items of polygon type load a mesh through the model manager; any
                // other item in this branch is treated as a boolean import and uses the part
                // object held by the history button.
                if (listItem.Type == ModelListItemType.eTypePolygon)
                {
                    string modelFolderName = Path.GetDirectoryName(listItem.ImagePath);
                    string modelFileName = Path.GetFileNameWithoutExtension(listItem.ImagePath);
                    // The mesh key joins the image's parent folder name with the image's file stem
                    // plus ".dmesh"; an image at a\b\Chairs\chair01.png gives
                    // Chairs\chair01.dmesh.
                    string meshModel = Path.Combine(Path.GetFileName(modelFolderName), modelFileName + ".dmesh");

                    //モデル追加
                    //2025/10/13 cadiyEX v3.17 モデル管理フォーマット変更
                    int index = m_MeshModelMng.GenerateModel(meshModel);
                    // A negative index from GenerateModel is treated as unreadable model data: the
                    // user sees a message naming the model, and the scene and selection stay
                    // unchanged.
                    if (index < 0)
                    {
                        //データが壊れてしまっている可能性あり
                        string badmodel = string.Format(Properties.Resources.mainmsggallerybadmodel, listItem.ModelName);
                        CustomMessageBox.Show(this, badmodel, Properties.Resources.mainmsgTtlConf, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    MeshInfoItem mesh = m_MeshModelMng.GetItem(index);
                    // The seeded null slot is dropped here; the list is rebuilt with one polygon
                    // per member of the set, each followed by whatever sub-part entries are
                    // created for it.
                    objTemp = new List<_2xObject>();
                    for (int i = 0; i < mesh.MeshNumberPerSet; i++)
                    {
                        objTemp.Add(null);
                        // The slot is taken from the list count rather than from i, because
                        // sub-part creation can add entries after each member; with two members
                        // where the first gets one sub-part, member 0 sits at slot 0, its sub-part
                        // at 1 and member 1 at 2.
                        int slot = objTemp.Count - 1;
                        // スナップ移動点がモデルで異なる場合の考慮
                        if (mesh.SnapVertex == null)
                        {
                            // Meshes without their own snap vertices are built from the division
                            // data; otherwise the stored snap and bounding-box vertices are passed
                            // in.
                            objTemp[slot] = new _2xPolygon(meshModel, index, mesh.MeshDiv);
                        }
                        else
                        {
                            objTemp[slot] = new _2xPolygon(meshModel, index, mesh.SnapVertex, mesh.AABBVertex);
                        }
                        _2xPolygon polygon = objTemp[slot] as _2xPolygon;
                        polygon.CommentText = listItem.ModelName;
                        polygon.ModelName = meshModel;
                        polygon.ListLine = mesh.EdgeListID;
                        // Size and StandardSize both start at the mesh's bounding box, so a
                        // freshly placed model counts as unresized.
                        polygon.Size = mesh.MeshAABB;
                        polygon.StandardSize = mesh.MeshAABB;
                        polygon.Diffuse = mesh.MeshColor;
                        polygon.Specular = mesh.MeshSpecular;
                        polygon.SpecificGravity = mesh.MeshWeight;
                        polygon.UnitPrice = mesh.MeshPrice;
                        polygon.MakerName = mesh.MakerName;
                        polygon.BrandName = mesh.BrandName;
                        polygon.MakerURL = mesh.MakerURL;
                        polygon.Remarks = mesh.Remarks;
                        polygon.PreviewOffset = mesh.Offset;
                        polygon.NumberPerSet = mesh.MeshNumberPerSet;
                        polygon.SubPartsName = mesh.MeshSubPartsName;
                        // Every member built in this loop receives its set ID here; the counter is
                        // advanced only once, after the loop.
                        polygon.SameSetID = GetObjectSameSetID();

                        // テクスチャは無し
                        polygon.ObjectTextureID = 0;
                        polygon.TextureID = 0;

                        //Layer設定
                        polygon.Layer = NowLayerID();

                        //中心寄せ移動
                        AdjustPreviewModelPlacement(polygon, i, true);

                        // 2025/07/19 cadiyEX ベクター編集後対応
                        if (mesh.MeshSubPartsName.Count > 0)
                        {
                            // Sub-part objects are appended to objTemp here, after this member's
                            // slot.
                            HistoryMatListItem_SubPartsCreate(listItem, polygon, objTemp, i);
                        }
                    }
                    // Advanced once per placed set, after all members and sub-parts are built, so
                    // the next placement starts a new set ID.
                    m_ObjectSameSetID += 1;
                }
                else
                {
                    HistoryMatListItem_Polygon polygonItem = (HistoryMatListItem_Polygon)listItem;
                    // Boolean imports go into the seeded first slot as a single template.
                    objTemp[0] = new _2xBoolean(polygonItem.ImportPartObject);
                }
            }

            if (objTemp == null)
            {
                return;
            }

            // すべての選択を解除
            foreach (_2xObject item in this.m_SceneModels)
            {
                item.Selected = false;
            }
            this.m_SelectedModels.Clear();

            Vector3 location = new Vector3();
            // Each template is paired with its position in objTemp; that position, which counts
            // sub-part entries too, is what AdjustAngleOfModel receives.
            foreach (var item in objTemp.Select((value, index) => new { value, index }))
            {
                // 角度をリセットする
                // 円盤材は斜めで出てくるのが見にくいので除く
                if (item.value.ModelType != ModelType.eModelTypeRoundBoard)
                {
                    // プレビューモデルでセットは角度調整が必要
                    // 2024/03/27 ワイヤーメッシュは角度保証
                    if (item.value.NumberPerSet > 1)
                    {
                        // Quaternion(0, 0, 0, 1) is the identity rotation; members of a
                        // multi-piece set then get a per-position angle from AdjustAngleOfModel.
                        item.value.Quaternion = new Quaternion(0f, 0f, 0f, 1f);
                        AdjustAngleOfModel(item.value, item.index);
                    }
                    else
                    {
                        item.value.Quaternion = new Quaternion(0f, 0f, 0f, 1f);
                    }
                    MinimumSleep(30);
                }

                _2xObject obj;
                // This second pass builds a new object of the same kind from each template, and
                // only these new objects enter the scene.
                if (item.value.ModelType == ModelType.eModelTypeLumber
                    || item.value.ModelType == ModelType.eModelTypePineBoard
                    || item.value.ModelType == ModelType.eModelTypePlyWood
                    || item.value.ModelType == ModelType.eModelTypeCylinder
                    || item.value.ModelType == ModelType.eModelTypeRoundBoard)
                {
                    // Same mapping as the template switch; plywood is built as a board and then
                    // tagged with the plywood model type so it is not treated as pine board
                    // afterwards.
                    switch (standardItem.StandardType)
                    {
                        case StandardType.eStandardTypeLumber:
                            obj = new _2xLumber(item.value);
                            break;
                        case StandardType.eStandardTypePineBoard:
                            obj = new _2xBoard(item.value);
                            break;
                        case StandardType.eStandardTypePlywood:
                            obj = new _2xBoard(item.value);
                            obj.ModelType = ModelType.eModelTypePlyWood;
                            break;
                        case StandardType.eStandardTypeCylinder:
                            obj = new _2xCylinder(item.value);
                            break;
                        case StandardType.eStandardTypeRoundBoard:
                            obj = new _2xRoundBoard(item.value);
                            break;
                        default:
                            return;
                    }

                    // Size, price, gravity and text are set again from the standard definition
                    // rather than taken from the template.
                    Vector3 dimension = standardItem.Size;
                    obj.Size = dimension;
                    obj.StandardSize = standardItem.Size;
                    obj.SpecificGravity = standardItem.SpecificGravity;
                    obj.UnitPrice = standardItem.UnitPrice;
                    obj.CommentText = standardItem.Text;

                    // 配置中心位置を視点の中心で固定
                    if (standardItem.StandardType == StandardType.eStandardTypeRoundBoard)
                    {
                        // Unlike the template's extra 0.1, the placed object rests exactly on the
                        // ground: a round board 18 deep gets y = 9, using Z because it lies flat.
                        obj.Location = new Vector3((float)m_Camera.vCenter.X,
                            dimension.Z / 2,       // 地面に接する分（モデルサイズ/2）だけ上げる
                            (float)m_Camera.vCenter.Z);

                        // 円盤材のみ寝かせた状態をデフォルト姿勢とする
                        Vector3 cRoundBoardAxis = new Vector3(1f, 0f, 0f);
                        obj.Quaternion = Quaternion.FromAxisAngle(cRoundBoardAxis, 90.0f / 180.0f * (float)Math.PI);
                    }
                    else
                    {
                        // Upright pieces rest on the ground at half their height; a piece 38 high
                        // gets y = 19.
                        obj.Location = new Vector3((float)m_Camera.vCenter.X,
                            dimension.Y / 2,       // 地面に接する分（モデルサイズ/2）だけ上げる
                            (float)m_Camera.vCenter.Z);
                    }

                    // テクスチャ有りの場合
                    if (standardItem.TextureNo != 0)
                    {
                        obj.ObjectTextureID = m_Texture[standardItem.TextureNo - 1];
                        obj.TextureID = m_Texture[standardItem.TextureNo - 1];
                    }

                    //Layer設定
                    obj.Layer = NowLayerID();
                }
                else if (item.value.ModelType == ModelType.eModelTypeDiyMaterial)
                {
                    // A wire mesh keeps its own class when rebuilt; every other DIY material is
                    // rebuilt as _2xDiyMaterial.
                    if (!(item.value is _2xWireMesh))
                    {
                        obj = new _2xDiyMaterial(item.value);
                    }
                    else
                    {
                        // 2024/03/27 ワイヤーメッシュ追加
                        obj = new _2xWireMesh(item.value);
                    }

                    //Layer設定
                    obj.Layer = NowLayerID();

                    // 配置中心位置を視点の中心で固定
                    obj.Location = new Vector3((float)m_Camera.vCenter.X,
                        obj.Size.Y / 2,       // 地面に接する分（モデルサイズ/2）だけ上げる
                        (float)m_Camera.vCenter.Z);
                }
                else if (item.value.ModelType == ModelType.eModelTypePolygon)
                {
                    // 2024/07/28 cadiyEX 一括配置時はテクスチャ利用なし
                    obj = new _2xPolygon(item.value);
                    // Polygon models are placed without textures.
                    obj.ObjectTextureID = 0;
                    obj.TextureID = 0;

                    //Layer設定
                    obj.Layer = NowLayerID();

                    // Only a standalone model (single-member set, no sub-parts, not itself a
                    // sub-part) is moved to the camera centre; set members and sub-parts keep the
                    // location carried over from their template.
                    if (obj.NumberPerSet == 1 && obj.SubPartsName.Count == 0 && !obj.IsSubParts)
                    {
                        // 中心には内部にする
                        obj.Location = new Vector3((float)m_Camera.vCenter.X,
                                                   obj.Size.Y / 2,       // 地面に接する分（モデルサイズ/2）だけ上げる
                                                   (float)m_Camera.vCenter.Z);
                    }
                }
                else if (item.value.ModelType == ModelType.eModelTypeBoolean)
                {
                    // Boolean models are placed without textures and centred on the camera,
                    // resting at half their height.
                    obj = new _2xBoolean(item.value);
                    obj.ObjectTextureID = 0;
                    obj.TextureID = 0;

                    //Layer設定
                    obj.Layer = NowLayerID();

                    // 中心には内部にする
                    obj.Location = new Vector3((float)m_Camera.vCenter.X,
                                               obj.Size.Y / 2,       // 地面に接する分（モデルサイズ/2）だけ上げる
                                               (float)m_Camera.vCenter.Z);
                }
                else
                {
                    // An unrecognised model type ends the handler here, skipping the effect,
                    // selection notification, mode switch and undo step below.
                    return;
                }

                //Style
                obj.Style = ModelDrawStyle.eStyleNormal;

                //オブジェクトへ一意のIDを付与する。
                obj.UniqueID = GetObjectUniqueID();

                //同一グループの場合識別名を作成
                MakePartsName(obj);

                //配置リストへ登録
                m_SceneModels.Add(obj);

                // 選択状態にする
                obj.Selected = true;
                // Added to both the per-object Selected flag and m_SelectedModels, so the new
                // objects form the selection.
                m_SelectedModels.Add(obj);

                // 再描画
                RenderScene(RenderMode.RENDER_SCREEN, this.m_SceneModels, this.m_Camera);

                // 設置完了後にスポーンしたときのして演出
                location = obj.Location;
            }

            ExecuteEffect(BalloonType.typeBump, location);

            // The selection change is announced once, after every object has been added.
            SelectModelsChanged(true);

            // ツールバーを移動状態にする
            m_Manipulator.Mode = ModelingMode.eModelingMove;
            // The toolbar is switched to move mode so the new selection can be positioned right
            // away.
            this.tbButtonEditMove.IsChecked = true;

            // A single undo step is recorded after the whole loop, once for all placed objects.
            UndoPushExecute();
        }

        private void HistoryMatObject_menuItemClick(object sender, EventArgs e)
        {
            HistoryMatListItems objlist = sender as HistoryMatListItems;

            // ClickedItem names the menu action; ModelObjectKey is the key passed to
            // UpdateMatHistory for any action other than Delete.
            eHistoryMenuItem enumClickMenu = objlist.ClickedItem;
            string KeyHistoryItem = objlist.ModelObjectKey;

            // Delete removes the first button whose ObjectID matches and the first stored key
            // whose first three fields match that ID.
            if (enumClickMenu == eHistoryMenuItem.Delete)
            {
                for (int i = 0; i <= M_lstHistoryButton.Count - 1; i++)
                {
                    HistoryMatListItems item = M_lstHistoryButton[i];
                    if (item.ObjectID == objlist.ObjectID)
                    {
                        M_lstHistoryButton.RemoveAt(i);
                        // Breaking right after the removal keeps the foreach from continuing over
                        // the settings list it may have just changed.
                        foreach (string theObjKey in m_Settings.MatUsedHistory)
                        {
                            // Stored keys can carry a fourth pin field; comparing through
                            // getKeyValuefromObjectKey strips it so the stored key matches the
                            // button's three-field ID.
                            if (item.ObjectID == getKeyValuefromObjectKey(theObjKey))
                            {
                                m_Settings.RemoveMatHistory(theObjKey);
                                break;
                            }
                        }

                        item = null;
                        break;
                    }
                }
            }
            else
            {
                // Any other action rewrites the first stored key whose first three fields match
                // this button.
                foreach (string theObjKey in m_Settings.MatUsedHistory)
                {
                    if (objlist.ObjectID == getKeyValuefromObjectKey(theObjKey))
                    {
                        m_Settings.UpdateMatHistory(theObjKey, KeyHistoryItem);
                        break;
                    }
                }
            }

            // The menu is rebuilt after either branch so it reflects the changed history.
            setHistoryMenu();
        }

        /// <summary>
        /// Searches every gallery item for one whose history ID equals strKey, builds its preview
        /// object, and adds one wired button; hidden items and items whose object cannot be built
        /// add nothing.
        /// </summary>
        public void InitializeHistoryPolygonListFromPanel(string strKey, bool blnPinned)
        {
            if (spanelPolygonList == null)
            {
                return;
            }

            foreach (Expander expander in spanelPolygonList.Children)
            {
                // Each expander is expected to hold a StackPanel whose first child is the
                // WrapPanel listing the items.
                WrapPanel listBox = (expander.Content as StackPanel).Children[0] as WrapPanel;

                foreach (ModelListItem_Polygon item in listBox.Children)
                {
                    // This button exists only to compute the item's ObjectID for comparison; the
                    // button that is kept is built below together with its preview object.
                    HistoryMatListItem_Polygon newhuman = new HistoryMatListItem_Polygon(item, blnPinned);

                    if (newhuman.ObjectID == strKey)
                    {
                        //非表示だったら処理は必要ないはず
                        if (item.checkboxVisibled.IsChecked == false)
                        {
                            // A hidden match is skipped and the search continues over the
                            // remaining items.
                            continue;
                        }

                        HistoryMatListItem_Polygon newitem = null;
                        _2xObject polygonObj = null;
                        // Polygon items get their object from PressetPartsModel; any other item
                        // type is built as a boolean from the item's imported part object.
                        if (item.Type == ModelListItemType.eTypePolygon)
                        {
                            // ポリゴンモデルなら
                            polygonObj = PressetPartsModel(item);
                        }
                        else
                        {
                            // ブールモデルなら
                            polygonObj = new _2xBoolean(item.InportPartObject);
                        }

                        if (polygonObj != null)
                        {
                            newitem = new HistoryMatListItem_Polygon(item, polygonObj, blnPinned);
                        }

                        if (newitem != null)
                        {
                            newitem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                            newitem.contextMenuItemClicked += new System.EventHandler<System.EventArgs>(HistoryMatObject_menuItemClick);
                            this.M_lstHistoryButton.Add(newitem);
                            // Returning after the first added button means one key adds at most
                            // one button.
                            return;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Searches the DIY gallery for the first visible item whose history ID equals strKey and
        /// adds that button; every visited item gets a button and handlers, but non-matching ones
        /// are discarded.
        /// </summary>
        public void InitializeHistoryDIYListFromPanel(string strKey, bool blnPinned)
        {
            if (spanelDiyMaterialList == null)
            {
                return;
            }

            foreach (Expander expander in spanelDiyMaterialList.Children)
            {
                WrapPanel listBox = (expander.Content as StackPanel).Children[0] as WrapPanel;

                foreach (ModelListItem_DiyMat item in listBox.Children)
                {
                    // The item carries an index into m_DiyMaterialList, and that entry supplies
                    // both the button data and the visibility flag tested below.
                    DiyMaterialInfo info = this.m_DiyMaterialList[item.DiyMatInfoIndex];
                    HistoryMatListItem_DiyMat DIYItem = new HistoryMatListItem_DiyMat(item, info, blnPinned);
                    DIYItem.Click += new RoutedEventHandler(HistoryMatObject_Click);
                    DIYItem.contextMenuItemClicked += new System.EventHandler<System.EventArgs>(HistoryMatObject_menuItemClick);

                    // A matching item is added only when its material is marked visible; otherwise
                    // the search goes on.
                    if (DIYItem.ObjectID == strKey && info.ItemVisibled)
                    {
                        this.M_lstHistoryButton.Add(DIYItem);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the button for the standard item whose ID equals strKey, searching only the tree
        /// view picked by intID.
        /// </summary>
        private void InitializeHistorySTD(string strKey, int intID, bool blnPinned)
        {
            TreeView tree = null;
            StandardType theStandardType = StandardType.eStandardTypeLumber;

            // The loop walks i from 0 up to the number of StandardType names minus one and acts
            // only where i equals intID, so an intID outside that range adds nothing.
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                theStandardType = (StandardType)i;
                if (i == intID)
                {

                    switch (theStandardType)
                    {
                        case StandardType.eStandardTypeLumber:
                            tree = this.treeView_Lumber;
                            break;
                        case StandardType.eStandardTypePineBoard:
                            tree = this.treeView_PineBoard;
                            break;
                        case StandardType.eStandardTypePlywood:
                            tree = this.treeView_Plywood;
                            break;
                        case StandardType.eStandardTypeCylinder:
                            tree = this.treeView_Cylinder;
                            break;
                        case StandardType.eStandardTypeRoundBoard:
                            tree = this.treeView_RoundBoard;
                            break;
                        default:
                            return;
                    }

                    if (tree != null)
                    {
                        // The tree has two levels: top-level group items, whose children carry the
                        // _2xStandard in their Tag; top-level entries that are not TreeViewItem
                        // are skipped.
                        foreach (object parentItem in tree.Items)
                        {
                            TreeViewItem i2 = parentItem as TreeViewItem;
                            if (i2 == null)
                            {
                                continue;
                            }

                            foreach (TreeViewItem i3 in i2.Items)
                            {
                                HistoryMatListItem_STD HistoryButton = new
                                   HistoryMatListItem_STD(i3.Tag as _2xStandard, blnPinned);
                                if (HistoryButton.ObjectID == strKey)
                                {
                                    HistoryButton.Click += new RoutedEventHandler(HistoryMatObject_Click);
                                    HistoryButton.contextMenuItemClicked += new System.EventHandler<System.EventArgs>(HistoryMatObject_menuItemClick);
                                    this.M_lstHistoryButton.Add(HistoryButton);
                                    // Returning on the first match adds at most one button per
                                    // key.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the pin flag from a tab-separated key: it is true only when there are exactly four
        /// fields and the fourth is exactly "True", so "0\tA\tB\tTrue" is pinned while "0\tA\tB" or
        /// "0\tA\tB\ttrue" are not.
        /// </summary>
        private bool getPinValuefromObjectKey(string strObjectKey)
        {
            bool blnPin = false;
            if (string.IsNullOrEmpty(strObjectKey))
                return blnPin;

            int intIndexPin = 3;
            string[] split = strObjectKey.Split('\t');

            if (split.Length == 4 && split[intIndexPin].Equals("True"))
            {
                blnPin = true;
            }
            return blnPin;

        }

        /// <summary>
        /// Returns the first three tab-separated fields joined with tabs, which is the form
        /// compared against button ObjectIDs; "0\tA\tB\tTrue" gives "0\tA\tB", a key with fewer
        /// than three fields comes back unchanged, and null or empty gives an empty string.
        /// </summary>
        private string getKeyValuefromObjectKey(string strObjectKey)
        {
            string strKey = strObjectKey;
            if (string.IsNullOrEmpty(strObjectKey))
                return "";

            string[] split = strObjectKey.Split('\t');

            if (split.Length >= 3)
            {
                strKey = split[0] + "\t" + split[1] + "\t" + split[2];
            }
            return strKey;
        }


        /// <summary>
        /// Rebuilds the history buttons from the stored keys in stored order, then refreshes the
        /// menu.
        /// </summary>
        private void InitializeHistory()
        {
            this.M_lstHistoryButton = new List<HistoryMatListItems>();
            this.menuItemHistory.ItemsSource = new List<HistoryMatListItems>();

            // With no stored history the menu keeps the empty list assigned above and
            // setHistoryMenu is not called.
            if (m_Settings.MatUsedHistory.Count == 0)
                return;

            List<string> currentHistoryList = m_Settings.MatUsedHistory;

            this.M_lstHistoryButton = new List<HistoryMatListItems>();
            foreach (string theObj in currentHistoryList)
            {
                // Stops once INT_DISPLAY_MAT_CNT buttons exist; keys that match no gallery item
                // add no button and so do not count toward that limit.
                if (this.M_lstHistoryButton.Count == _2xSettings.INT_DISPLAY_MAT_CNT)
                    break;

                string[] split = theObj.Split('\t');
                if (split.Length == 0)
                    continue;

                string strType = split[0];
                int intType = -1;

                // The first field is the type code; keys whose code is not an integer are skipped.
                if (int.TryParse(strType, out intType))
                {
                    bool blnPin = getPinValuefromObjectKey(theObj);
                    string strObj = getKeyValuefromObjectKey(theObj);

                    // Codes up to 4 go to the standard trees, 5 to the DIY gallery and 6 to the
                    // polygon gallery; higher codes are ignored, and negative codes reach
                    // InitializeHistorySTD, where they match no type.
                    if (intType <= 4)
                    {
                        // material maxmum id is 4 
                        InitializeHistorySTD(strObj, intType, blnPin);
                        continue;
                    }
                    else if (intType == 5)
                    {
                        //diy material maxmum id is 5
                        InitializeHistoryDIYListFromPanel(strObj, blnPin);
                        continue;
                    }
                    else if (intType == 6)
                    {
                        // polygon maxmum id is 6
                        InitializeHistoryPolygonListFromPanel(strObj, blnPin);
                        continue;
                    }
                    else
                        continue;
                }

            }

            setHistoryMenu();
        }

        /// <summary>
        /// Sets every current menu item's enabled state to blnvalue, which defaults to false.
        /// </summary>
        private void disabledMenuItem(bool blnvalue = false)
        {
            foreach (HistoryMatListItems item in menuItemHistory.Items)
            {
                item.itemEnabledDisable = blnvalue;
            }
        }

        /// <summary>
        /// Enableds the disabled preserve check box.
        /// </summary>
        private void EnabledDisabledPreserveCheckBox()
        {
            // Both flags start true, so a model type not listed in the switch leaves both
            // checkboxes enabled.
            bool blnEnabled = true;
            bool blnEnabledLength = true;

            // Decides from the first preview model only, so m_AddPreModel must hold at least one
            // entry before this runs.
            ModelType modtype = m_AddPreModel[0].ModelType;
            switch (modtype)
            {
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeCylinder:
                case ModelType.eModelTypeRoundBoard:
                    blnEnabled = true;
                    blnEnabledLength = true;
                    break;

                case ModelType.eModelTypeDiyMaterial:

                    DiyMaterialType materialtype = ((_2xDiyMaterial)m_AddPreModel[0]).MaterialTypeStr;

                    // Among DIY materials only these five types allow keeping width; all other DIY
                    // types can keep length only.
                    if (materialtype == DiyMaterialType.diyMatTypeMaterial
                        || materialtype == DiyMaterialType.diyMatTyepLumber
                        || materialtype == DiyMaterialType.diyMatTypeDowel
                        || materialtype == DiyMaterialType.diyMatTypeTwoPieceConnector
                        || materialtype == DiyMaterialType.diyMatTypeThreePieceConnector)
                    {
                        blnEnabled = true;
                        blnEnabledLength = true;
                    }
                    else
                    {
                        blnEnabled = false;
                        blnEnabledLength = true;
                    }
                    break;

                case ModelType.eModelTypePolygon:
                case ModelType.eModelTypeBoolean:
                    // Polygon and boolean models can keep neither width nor length.
                    blnEnabled = false;
                    blnEnabledLength = false;
                    break;
            }

            this.chkboxPreserveLength.IsEnabled = blnEnabledLength;
            this.chkboxPreserveWidth.IsEnabled = blnEnabled;
        }

        /// <summary>
        /// Preservers the check box_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PreserverCheckBox_Clicked(object sender, RoutedEventArgs e)
        {
            // The sender's Name tells which checkbox changed; the new state is stored in settings
            // before the preview is refreshed.
            CheckBox chkbox = sender as CheckBox;

            //1：幅寸法取得チェックボックスが変更された場合 （２：長さ寸法取得チェックボックスが変更された場合）
            if (chkbox.Name == chkboxPreserveWidth.Name)
            {
                m_Settings.PreserveMatWidth = chkbox.IsChecked.Value;
            }
            else if (chkbox.Name == chkboxPreserveLength.Name)
            {
                m_Settings.PreserveMatLength = chkbox.IsChecked.Value;
            }

            // The preview is refreshed so the changed preserve setting takes effect on the shown
            // item.
            SelectedStandardItemView();
        }

        /// <summary>
        /// Replaces the mat dimension.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="replace_model">The replace_model.</param>
        private void ReplaceMatDimension(_2xObject model, ref _2xObject replace_model)
        {
            // Applies the preserve settings to the replacement model: axis 0 is width (taken from
            // model.Size.X) and axis 2 is length (taken from model.Size.Z).
            ModelType modtype = replace_model.ModelType;
            switch (modtype)
            {
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeCylinder:
                case ModelType.eModelTypeRoundBoard:
                    // Width is kept only when the replacement's catalogue width is at least the
                    // current width; a replacement 89 wide over a piece 38 wide becomes 38, but a
                    // replacement 38 wide over a piece 89 wide keeps 38.
                    if (m_Settings.PreserveMatWidth && replace_model.StandardSize.X >= model.Size.X)
                    {
                        replace_model.SetLength(model.Size.X, 0);
                    }
                    if (m_Settings.PreserveMatLength)
                    {
                        // Length is taken over whenever the setting is on, with no size check.
                        replace_model.SetLength(model.Size.Z, 2);
                    }
                    break;

                case ModelType.eModelTypeDiyMaterial:
                    DiyMaterialType materialtype = ((_2xDiyMaterial)replace_model).MaterialTypeStr;

                    if (materialtype == DiyMaterialType.diyMatTypeMaterial
                        || materialtype == DiyMaterialType.diyMatTyepLumber
                        || materialtype == DiyMaterialType.diyMatTypeDowel
                        || materialtype == DiyMaterialType.diyMatTypeTwoPieceConnector
                        || materialtype == DiyMaterialType.diyMatTypeThreePieceConnector)
                    {
                        if (m_Settings.PreserveMatWidth && replace_model.StandardSize.X >= model.Size.X)
                        {
                            replace_model.SetLength(model.Size.X, 0);
                        }
                        if (m_Settings.PreserveMatLength)
                        {
                            replace_model.SetLength(model.Size.Z, 2);
                        }
                    }
                    else
                    {
                        // DIY types outside the list above can only keep length, matching the
                        // checkbox rules in EnabledDisabledPreserveCheckBox.
                        if (m_Settings.PreserveMatLength)
                        {
                            replace_model.SetLength(model.Size.Z, 2);
                        }
                    }


                    break;

                //ダミー（何もしない）
                case ModelType.eModelTypePolygon:
                case ModelType.eModelTypeBoolean:
                    break;
            }

            // Only when intModelToReplaced is 1 is a new _2xObject built from the adjusted model
            // and kept in m_AddPreModelReplaced; any other value clears it.
            if (intModelToReplaced == 1)
            {
                m_AddPreModelReplaced = new _2xObject(replace_model);
            }
            else
            {
                m_AddPreModelReplaced = null;
            }

        }

        /// <summary>
        /// Sets the preserve check boxes.
        /// </summary>
        private void setPreserveCheckBoxes()
        {
            // The checkboxes first take their states from the saved settings.
            this.chkboxPreserveWidth.IsChecked = m_Settings.PreserveMatWidth;
            this.chkboxPreserveLength.IsChecked = m_Settings.PreserveMatLength;

            ModelType model = ModelType.eModelTypeLumber;

            bool blnSelected = false;

            // The first checked toggle button decides the material kind; if none is checked,
            // lumber is assumed.
            if (this.ToggleButtonLumber.IsChecked == true)
            {
                model = ModelType.eModelTypeLumber;
            }
            else if (this.ToggleButtonPineBoard.IsChecked == true)
            {
                model = ModelType.eModelTypePineBoard;
            }
            else if (this.ToggleButtonPlywood.IsChecked == true)
            {
                model = ModelType.eModelTypePlyWood;
            }
            else if (this.ToggleButtonCylinder.IsChecked == true)
            {
                model = ModelType.eModelTypeCylinder;
            }
            else if (this.ToggleButtonRoundBoard.IsChecked == true)
            {
                model = ModelType.eModelTypeRoundBoard;
            }
            else if (this.ToggleButtonDiyMaterial.IsChecked == true)
            {
                model = ModelType.eModelTypeDiyMaterial;
            }
            else if (this.ToggleButtonPolygon.IsChecked == true)
            {
                model = ModelType.eModelTypePolygon;
            }

            //selected first item
            switch (model)
            {
                case ModelType.eModelTypeLumber:
                case ModelType.eModelTypePineBoard:
                case ModelType.eModelTypePlyWood:
                case ModelType.eModelTypeCylinder:
                case ModelType.eModelTypeRoundBoard:
                    // Selects the first child of the first group that has children, refreshes the
                    // tree preview, and blnSelected stops the outer loop after that.
                    TreeView View = GetSelectedTreeView();
                    foreach (object itemParent in View.Items)
                    {
                        if (blnSelected == true)
                        {
                            break;
                        }
                        TreeViewItem treeParent = itemParent as TreeViewItem;
                        foreach (object item in treeParent.Items)
                        {
                            TreeViewItem child = item as TreeViewItem;
                            child.IsSelected = true;
                            blnSelected = true;
                            SelectedTreeItemView(View);
                            break;
                        }
                    }
                    break;

                case ModelType.eModelTypeDiyMaterial:
                    // Checks the first item of the first expander that has items and refreshes the
                    // DIY preview.
                    foreach (Expander expander in spanelDiyMaterialList.Children)
                    {
                        if (blnSelected == true)
                        {
                            break;
                        }
                        WrapPanel listBox = (expander.Content as StackPanel).Children[0] as WrapPanel;
                        foreach (object item in listBox.Children)
                        {
                            ((ModelListItem)item).IsChecked = true;
                            StandardDiyMetarialListItemView();
                            blnSelected = true;
                            break;
                        }
                    }
                    break;

                case ModelType.eModelTypePolygon:
                    // Same as the DIY case, but the polygon preview is refreshed for the checked
                    // item itself.
                    foreach (Expander expander in spanelPolygonList.Children)
                    {
                        if (blnSelected == true)
                        {
                            break;
                        }
                        WrapPanel listBox = (expander.Content as StackPanel).Children[0] as WrapPanel;
                        foreach (object item in listBox.Children)
                        {
                            ((ModelListItem)item).IsChecked = true;
                            blnSelected = true;
                            ModelListItem_Polygon itemChildren = (ModelListItem_Polygon)item;
                            StandardPolygonListItemView(true, true, itemChildren);
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Buttons the standard shape_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonStandardShape_Click(object sender, RoutedEventArgs e)
        {
            // The main controls are disabled while the shape window is open;
            // StandardShapeWindow_WindowClosed enables them again.
            SetPartsImportModeControlEnabled();

            StandardShapeWindow objWindow = new StandardShapeWindow();
            objWindow.ModelAdd += new EventHandler<EventArgs>(StandardShape_Add);
            objWindow.WindowClosed += new EventHandler<EventArgs>(StandardShapeWindow_WindowClosed);
            objWindow.ModelChanged += new EventHandler<EventArgs>(StandardShapeWindow_ShapeChanged);
            objWindow.Show();

            // GL resources of the current previews are released before the list is replaced, so
            // they are not left behind.
            foreach (_2xObject obj in this.m_AddPreModel)
            {
                obj.FinalizeGL();
            }
            this.m_AddPreModel = new List<_2xObject>();
            this.m_AddPreModel.Add(objWindow.EditModel);
            // The window's edit model becomes the only preview, centred on the camera and lifted
            // to half its height plus 0.1; a shape 50 high sits at y = 25.1.
            this.m_AddPreModel[0].Location = new Vector3((float)m_Camera.vCenter.X,
                                                this.m_AddPreModel[0].Size.Y / 2 + 0.1f,
                                                (float)m_Camera.vCenter.Z);
        }

        /// <summary>
        /// Standards the shape window_ shape changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void StandardShapeWindow_ShapeChanged(object sender, EventArgs e)
        {
            StandardShapeWindow window = sender as StandardShapeWindow;
            if (window == null)
            {
                return;
            }

            if (this.m_AddPreModel != null && this.m_AddPreModel.Count > 0)
            {
                // The old preview's GL resources are released before the slot takes the window's
                // new model, which is centred the same way as when the window opened.
                this.m_AddPreModel[0]?.FinalizeGL();
                this.m_AddPreModel[0] = window.EditModel;
                this.m_AddPreModel[0].Location = new Vector3((float)m_Camera.vCenter.X,
                                                this.m_AddPreModel[0].Size.Y / 2 + 0.1f,
                                                (float)m_Camera.vCenter.Z);
            }
        }

        /// <summary>
        /// Standards the shape window_ window closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void StandardShapeWindow_WindowClosed(object sender, EventArgs e)
        {
            // Every remaining preview is finalized; the null-conditional call skips empty slots.
            if (this.m_AddPreModel != null && this.m_AddPreModel.Count > 0)
            {
                foreach (_2xObject obj in this.m_AddPreModel)
                {
                    obj?.FinalizeGL();
                }
            }

            // An empty preview list leaves nothing to draw once the window is gone.
            this.m_AddPreModel = new List<_2xObject>();

            SetPartsImportModeControlEnabled(true);

            // Controls are enabled again and the selected standard item's preview is rebuilt.
            SelectedStandardItemView();

        }

        /// <summary>
        /// Standards the shape_ add.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void StandardShape_Add(object sender, EventArgs e)
        {
            if (!(sender is StandardShapeWindow))
            {
                return;
            }

            //続けて配置ボタンクリックと同様の動作をさせる
            buttonStandardAdd_Click(this.buttonStandardAddContinuous, e as RoutedEventArgs);
        }

        /// <summary>
        /// Winmodelimports the window_ name price weight value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void WinModelImport_NamePriceWeightValueChanged(object sender, EventArgs e)
        {
            // Copies name, price and weight from the import window into the first preview model,
            // then SetWeightPrice recalculates from the new values; nothing happens while there is
            // no preview.
            ModelImportWindow window = sender as ModelImportWindow;
            if (m_AddPreModel.Count > 0)
            {
                m_AddPreModel[0].CommentText = window.ModelName;
                m_AddPreModel[0].UnitPrice = window.ModelPrice;
                m_AddPreModel[0].SpecificGravity = window.ModelWeight;
                m_AddPreModel[0].SetWeightPrice();
            }
        }

        /// <summary>
        /// 「部材読込モード」中使用が出来ない各部コントロールを使用禁止化する
        /// </summary>
        /// <param name="isEnabled">true:使用可能とする、false:使用禁止</param>
        private void SetPartsImportModeControlEnabled(bool isEnabled = false)
        {
            // The default argument of false disables; passing true enables the same set of
            // controls again.
            mainMenuCadiy.IsEnabled = isEnabled;

            tabStandardList.IsEnabled = isEnabled;
            ToolBarObjectAdd.IsEnabled = isEnabled;
            ToolBarSelection.IsEnabled = isEnabled;

            buttonNewGenre.IsEnabled = isEnabled;

            // In limited mode import and edit stay disabled whatever isEnabled says, while delete
            // still follows isEnabled.
            if (m_LimitMode)
            {
                // 体験版（修正不可の場合）は強制的にボタンを無効にする
                buttonPolygonInport.IsEnabled = false;
                buttonPolygonEdit.IsEnabled = false;
                ButtonPolygonDelete.IsEnabled = isEnabled;
            }
            else
            {
                // 通常版
                buttonPolygonInport.IsEnabled = isEnabled;
                buttonPolygonEdit.IsEnabled = isEnabled;
                ButtonPolygonDelete.IsEnabled = isEnabled;
            }

            buttonModelGroupUp.IsEnabled = isEnabled;
            buttonModelGroupDown.IsEnabled = isEnabled;

            GridStandardSet.IsEnabled = isEnabled;

            GridContainerStdButton.IsEnabled = isEnabled;
        }
        #endregion
    }
}
