/*
 * Shows on-screen info panels for the selected parts, the hovered part and auto-play text, each
 * drawn over the 3D view. SetSelectedItem, SetHotItem and ClearAutoPlay build or retire
 * MessageInfo entries. Each entry's text is rendered into an OpenGL texture. A WinForms timer
 * animates each entry's Display value between 0 and 100 and removes entries once they have faded
 * out. It raises MessageRenderingInfoUpdated so the host can repaint, and the host then calls
 * Draw, which stacks the panels down the left edge with a slide-in and alpha fade.
 */
using OpenTK;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    class _2xMessageManager
    {
        /// <summary>
        /// Draw order runs top to bottom: selection info is inserted at index 0 and hover info is
        /// appended, so the selection panel stacks above the hover panel.
        /// </summary>
        List<MessageInfo> m_MessageList;
        _2xText m_TextMng;
        /// <summary>
        /// The part the hover panel was last built for; SetHotItem compares against it to skip
        /// rebuilding the texture while the pointer stays on one part.
        /// </summary>
        _2xObject m_HotObject;
        Timer m_MessageTimer;

        /// <summary>
        /// Passed to the text renderer when textures are built; it starts at (1,1) until
        /// SetDpiScale is called.
        /// </summary>
        System.Windows.Point m_DpiScale;

        /// <summary>
        /// Used as an index into the three-element color arrays and as the selector in Draw's
        /// background branches, so it is expected to be 0, 1 or 2.
        /// </summary>
        int m_BackGroudType;
        public int BackGroud { set { m_BackGroudType = value; } }

        public event EventHandler<EventArgs> MessageRenderingInfoUpdated;

        /// <summary>
        /// Reads the event into a local first so that the null check and the call use the same
        /// delegate.
        /// </summary>
        protected virtual void OnMessageRenderingInfoUpdated(EventArgs e)
        {
            EventHandler<EventArgs> handler = MessageRenderingInfoUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        Color[] m_StdMsgColors = new Color[]{
            Color.FromArgb(64, 64, 64),
            Color.FromArgb(80, 80, 80),
            Color.FromArgb(222, 222, 222),
        };
        /// <summary>
        /// Text color for the selection panel, chosen by m_BackGroudType.
        /// </summary>
        Color[] m_SelMsgColors = new Color[]{
            Color.FromArgb(32, 32, 32),
            Color.FromArgb(64, 64, 64),
            Color.FromArgb(222, 222, 222),
        };
        /// <summary>
        /// Text color for the hover panel, chosen by m_BackGroudType.
        /// </summary>
        Color[] m_HotMsgColors = new Color[]{
            Color.FromArgb(23, 32, 222),
            Color.FromArgb(46, 64, 222),
            Color.FromArgb(170, 170, 222),
        };

        public _2xMessageManager()
        {
            m_MessageList = new List<MessageInfo>();
            m_HotObject = null;

            m_TextMng = new _2xText();
            // This is a WinForms timer, so Tick runs on the thread that owns the message loop, the
            // same one that calls the other methods; the list needs no locking for that reason. It
            // is enabled here, so the fade animation runs without any further start call.
            m_MessageTimer = new Timer();
            m_MessageTimer.Enabled = true;
            m_MessageTimer.Interval = 10;
            m_MessageTimer.Tick += new EventHandler(MessageTimer_Tick);

            m_DpiScale = new System.Windows.Point(1, 1);
        }
        /// <summary>
        /// Stores the device context on the text renderer, which CreateTextTexture uses to draw
        /// message bitmaps.
        /// </summary>
        public void SetHDC(IntPtr hdc)
        {
            m_TextMng.hDC = hdc;
        }
        public void SetDpiScale(System.Windows.Point dpi_scale)
        {
            m_DpiScale = dpi_scale;
        }

        /// <summary>
        /// Each tick moves entries one animation step. While any entry is being deleted, only
        /// fade-outs advance, and fade-ins and countdowns wait until deletion ends. An entry is
        /// dropped once Display goes below zero. For example, Display 100 goes 80, 60, 40, 20, 0,
        /// -20, so it is removed on the sixth tick.
        /// </summary>
        private void MessageTimer_Tick(object sender, EventArgs e)
        {
            bool redraw = false;

            //表示中のメッセージ管理
            List<MessageInfo> delete_list = new List<MessageInfo>();
            foreach (MessageInfo info in m_MessageList)
            {
                //削除処理中
                if (info.Delete == true)
                {
                    //なめらかな解除
                    info.Display -= 20;
                    if (info.Display < 0)
                    {
                        delete_list.Add(info);
                    }
                    redraw = true;
                }
            }
            // This block is reached only when nothing is fading out. Fade-in goes 0, 20, 40, 60,
            // 80, 100 over five ticks. MsgTimer falls by 25 per tick, so a value of 1000 marks the
            // entry for deletion after 40 ticks. A MsgTimer of zero or less never expires by
            // itself.
            if (!redraw)
            {
                foreach (MessageInfo info in m_MessageList)
                {
                    //登録処理中
                    if (info.Display < 100)
                    {
                        //なめらかに表示
                        info.Display += 20;
                        // The clamp matters when Display starts at a value that is not a multiple
                        // of 20, such as 90, which would otherwise reach 110.
                        if (info.Display > 100) info.Display = 100;
                        redraw = true;
                    }
                    if (info.MsgTimer > 0)
                    {
                        info.MsgTimer -= 25;
                        if (info.MsgTimer <= 0) info.Delete = true;
                    }
                }
            }
            //不要になったものを削除
            foreach (MessageInfo info in delete_list)
            {
                // Frees the GPU texture created in CreateTextTexture before the entry is dropped,
                // so textures do not pile up as panels come and go.
                GL.DeleteTexture(info.Texture);
                m_MessageList.Remove(info);
            }
            if (redraw)
            {
                // The event fires only on ticks that changed some Display value, so an idle
                // overlay does not cause repaints.
                OnMessageRenderingInfoUpdated(new EventArgs());
            }
        }

        /// <summary>
        /// 自動再生メッセージを消去
        /// </summary>
        public void ClearAutoPlay()
        {
            // This only flags the entries; the timer then fades them out and removes them, so they
            // stay visible for a few more ticks.
            foreach (MessageInfo info in m_MessageList)
            {
                if (info.Type == MessageType.msgTypeAutoPlay)
                {
                    info.Delete = true;
                }
            }
        }
        /// <summary>
        /// 選択物属性表示
        /// </summary>
        public void SetSelectedItem(List<_2xObject> selected, float surface_area, Vector3 group_size, bool preview)
        {
            MessageInfo info = null;
            // The loop keeps the last selection-info entry it finds, and the method reuses it
            // rather than adding a second one.
            foreach (MessageInfo cur_info in m_MessageList)
            {
                if (cur_info.Type == MessageType.msgTypeSelectInfo)
                {
                    info = cur_info;
                }
            }

            //選択物なし
            if (selected.Count == 0)
            {
                if (info != null) info.Delete = true;
                return;
            }

            if (info == null)
            {
                info = new MessageInfo();
                // New selection panels go to the front of the list so Draw places them at the top.
                m_MessageList.Insert(0, info);
            }

            //表示文字列生成
            string str = "";
            if (selected.Count == 1)
            {
                _2xObject item = selected[0];
                {
                    // The first three cases assign and the rest append, but str is still empty at
                    // this point, so both forms give the same header line.
                    switch (item.ModelType)
                    {
                        case ModelType.eModelTypeDimension:
                            str = caDiy3D.Properties.Resources.mainSetPtymDim + "\r\n";
                            break;
                        case ModelType.eModelTypeProtractor:
                            str = caDiy3D.Properties.Resources.mainSetPtymPro + "\r\n";
                            break;
                        case ModelType.eModelTypeComment:
                            str = caDiy3D.Properties.Resources.mainSetPtymCom + "\r\n";
                            break;
                        case ModelType.eModelTypePicture:
                            str += caDiy3D.Properties.Resources.mainSetPtymPicture + "\r\n";
                            break;
                        default:
                            str += item.CommentText + "\r\n";
                            break;
                    }

                    if (item.ModelType == ModelType.eModelTypeCylinder)
                    {
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(item.Size.X));
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(item.Size.Z));
                    }
                    else if (item.ModelType == ModelType.eModelTypeRoundBoard)
                    {
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(item.Size.X));
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrthikness, _2xMath.f1mm(item.Size.Z));
                    }
                    else if (item.ModelType == ModelType.eModelTypeDimension)
                    {
                        // A dimension object's Size.X is halved for display. Its X/Y/Z lines below
                        // come from the world-space difference between vertices 1 and 5, scaled by
                        // 1000 and shown with an mm suffix.
                        str += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(item.Size.X / 2), _2xMath.f1mm(item.Size.Y));
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(item.Size.Z));
                        Vector3 dimVec = item.GetWorldVertex(1) - item.GetWorldVertex(5);
                        str += "\r\n";
                        str += string.Format("X : {0:F1}mm", Math.Abs(dimVec.X * 1000));
                        str += "\r\n";
                        str += string.Format("Y : {0:F1}mm", Math.Abs(dimVec.Y * 1000));
                        str += "\r\n";
                        str += string.Format("Z : {0:F1}mm", Math.Abs(dimVec.Z * 1000));

                    }
                    else
                    {
                        str += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(item.Size.X), _2xMath.f1mm(item.Size.Y));
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(item.Size.Z));
                    }


                    // Preview mode leaves out the rotation line.
                    if (!preview)
                    {
                        str += "\r\n";

                        // -180を180に表示
                        float x = (float)Math.Round(item.RotateAngles.X, 1);
                        float y = (float)Math.Round(item.RotateAngles.Y, 1);
                        float z = (float)Math.Round(item.RotateAngles.Z, 1);
                        if (x == -180)
                        {
                            x = 180;
                        }
                        if (y == -180)
                        {
                            y = 180;
                        }
                        if (z == -180)
                        {
                            z = 180;
                        }

                        str += string.Format(caDiy3D.Properties.Resources.mainSetSelectedItemRotationInfo, x, y, z);
                    }

                    // Weight, area and price lines appear only for non-dummy parts whose ModelType
                    // is at or below eModelTypePicture.
                    if (!item.Dummy && item.ModelType <= ModelType.eModelTypePicture)
                    {
                        // 重さ　gで表示 800gは0.8kgで表示
                        str += "\r\n";
                        // Weight is divided by 1000 to choose the unit. For 800, the result 0.8 is
                        // below 1, so the gram format shows 800. For 1500, the result is 1.5, so
                        // the kilogram format shows 1.5.
                        float weigt = item.Weight / 1000;
                        if (weigt >= 1.0f)
                        {
                            str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrweight_kilogram, weigt);
                        }
                        else
                        {
                            str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrweight_gram, item.Weight);
                        }
                        str += "\r\n";
                        // 選択部品の面積と表示をを追加
                        if (surface_area * 10000 >= 1000)
                        {
                            str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgArea_F1, surface_area, _2xUtility.SquareMeter);
                        }
                        else
                        {
                            str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgArea_F2, surface_area, _2xUtility.SquareMeter);
                        }
                        str += "\r\n";
                        if (item.Price == 0)
                        {
                            str += caDiy3D.Properties.Resources.mainDInfoScrrefPriceless;
                        }
                        else
                        {
                            // The cast applies before the division, so the price is cut down to a
                            // multiple of 10. For example, 1234.7 becomes 1234, then 123, then
                            // 1230. Formatting uses the Japanese culture regardless of the UI
                            // culture.
                            str += string.Format(CultureResources.JapanCulture, caDiy3D.Properties.Resources.mainDInfoScrrefPrice, (int)item.Price / 10 * 10);
                        }
                    }

                    // メーカー属性情報
                    if (!string.IsNullOrWhiteSpace(item.MakerName))
                    {
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.msgMakerInfo, item.MakerName);
                    }
                    if (!string.IsNullOrWhiteSpace(item.BrandName))
                    {
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.msgBrandInfo, item.BrandName);
                    }
                    if (!string.IsNullOrWhiteSpace(item.Remarks))
                    {
                        // In preview, remarks are hidden for parts that define sub-parts.
                        if (!preview || item.SubPartsName.Count <= 0)
                        {
                            str += "\r\n";
                            str += string.Format(caDiy3D.Properties.Resources.msgRemarksInfo, item.Remarks);
                        }
                    }
                }
            }
            else if (selected.Count > 1)
            {
                // 同一部品の重複をチェック（1セット2個以上も考慮）
                var selSummary =
                selected.GroupBy(name => name.CommentText)
                .Where(group => group.Count() > 1)
                .Select(group => new DuplicateSummary<_2xObject, int>(group.FirstOrDefault(), group.Count()))
                .ToList();

                float refPrice = 0;
                foreach (var sel in selSummary)
                {
                    foreach (_2xObject item in selected)
                    {
                        if (item.CommentText == sel.model.CommentText)
                        {
                            // 1セット2個以上
                            if (sel.model.NumberPerSet > 1)
                            {
                                // The number of copies is converted to whole sets with Math.Round,
                                // which rounds halves to even. For example, 4 copies with
                                // NumberPerSet 2 price as 2 sets, 3 copies round 1.5 up to 2, and
                                // 5 copies round 2.5 down to 2. The break prices each group once,
                                // from its first matching item.
                                double conversion = Math.Round((double)sel.duplicationCount / item.NumberPerSet);
                                refPrice += item.Price * (float)conversion; //小数点以下
                                break;
                            }
                            // サブパーツが定義された部品
                            else if (sel.model.SubPartsName.Count() > 0)
                            {
                                // A part with sub-parts counts as one unit together with its
                                // sub-parts. For example, one sub-part and 6 selected copies give
                                // 6 / 2 = 3 priced units.
                                double conversion = Math.Round((double)sel.duplicationCount / (item.SubPartsName.Count() + 1));
                                refPrice += item.Price * (float)conversion; //小数点以下
                                break;
                            }
                            // サブパーツ定義された部品からコピーした部品
                            else if (sel.model.IsSubParts)
                            {
                                // A copied sub-part is counted in pairs, so 4 copies give 2 priced
                                // units.
                                double conversion = Math.Round((double)sel.duplicationCount / 2);
                                refPrice += item.Price * (float)conversion; //小数点以下
                                break;
                            }
                        }
                    }
                }

                // 重複のない部品
                var selDefault =
                selected.GroupBy(name => name.CommentText)
                .Where(group => group.Count() == 1)
                .Select(group => group.FirstOrDefault())
                .ToList();

                foreach (_2xObject item in selDefault)
                {
                    // The inner loop does not use sel. It breaks on its first pass whenever a
                    // condition holds, so each item adds its price at most once.
                    foreach (_2xObject sel in selected)
                    {
                        // 1セット2個以上
                        if (item.NumberPerSet > 1)
                        {
                            refPrice += item.Price;
                            break;
                        }
                        // サブパーツが定義された部品
                        else if (item.SubPartsName.Count() > 0)
                        {
                            refPrice += item.Price;
                            break;
                        }
                        // サブパーツ定義された部品からコピーした部品
                        else if (item.IsSubParts)
                        {
                            refPrice += item.Price;
                            break;
                        }
                    }
                }

                // 重複も考慮した選択数
                int selCount = 0;
                float weight = 0;
                // Set and sub-part items count toward the number and weight of parts in every
                // case, because their price was already added above. Ordinary parts count only
                // when they are non-dummy and at or below eModelTypePicture, and their price is
                // added per item here, so duplicates of ordinary parts are priced per copy.
                foreach (_2xObject item in selected)
                {
                    // 部品1セット2個以上
                    if (item.NumberPerSet > 1)
                    {
                        selCount++;
                        weight += item.Weight;
                    }
                    // サブパーツが定義された部品
                    else if (item.SubPartsName.Count() > 0)
                    {
                        selCount++;
                        weight += item.Weight;
                    }
                    // サブパーツ定義された部品からコピーした部品
                    else if (item.IsSubParts)
                    {
                        selCount++;
                        weight += item.Weight;
                    }
                    // 通常部品
                    else
                    {
                        if (!item.Dummy && item.ModelType <= ModelType.eModelTypePicture)
                        {
                            selCount++;
                            weight += item.Weight;
                            refPrice += item.Price;
                        }
                    }
                }
                // The first line shows the raw selection size. The second shows the filtered count
                // selCount, which also decides whether the weight, area and price lines appear.
                str = string.Format(caDiy3D.Properties.Resources._2xMsgManagerSetSelectedItemobjCnt, selected.Count);
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrobjCnt, selCount);
                if (selCount > 0)
                {
                    // 重さ　gで表示 800gは0.8kgで表示
                    str += "\r\n";
                    float weigt = weight / 1000;
                    // Unlike the single-part branch, this test is strict, so a total of exactly
                    // 1000 is shown in grams.
                    if (weigt > 1.0f)
                    {
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrweight_kilogram, weigt);
                    }
                    else
                    {
                        str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrweight_gram, weight);
                    }
                    str += "\r\n";
                    // 選択部品の面積と表示をを追加
                    if (surface_area * 10000 >= 1000)
                    {
                        str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgArea_F1, surface_area, _2xUtility.SquareMeter);
                    }
                    else
                    {
                        str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgArea_F2, surface_area, _2xUtility.SquareMeter);
                    }
                    str += "\r\n";
                    str += string.Format(CultureResources.JapanCulture, caDiy3D.Properties.Resources.mainDInfoScrrefPrice, (int)refPrice / 10 * 10);

                    #region グループサイズの表示
                    // Group size is shown only when all three extents are positive, each scaled by
                    // 1000 for display.
                    if (group_size.X > 0 && group_size.Y > 0 && group_size.Z > 0)
                    {
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgWidth, group_size.X * 1000);
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgHeight, group_size.Y * 1000);
                        str += "\r\n";
                        str += string.Format(caDiy3D.Properties.Resources.MessageInfomsgDepth, group_size.Z * 1000);
                    }

                    #endregion
                }
            }
            //文字列表示更新
            if (info.Message == str && info.Background == m_BackGroudType) { info.Delete = false; return; }
            info.Message = str;
            info.Delete = false;
            info.Background = m_BackGroudType;
            info.Type = MessageType.msgTypeSelectInfo;
            // The selection panel uses a 12-point bold font, while the hover panel uses an
            // 11-point regular one.
            Font font = new Font("Meiryo UI", 12, FontStyle.Bold);
            // The color comes from m_SelMsgColors at the current background index, so the same
            // text is redrawn when only the background type changes.
            CreateTextTexture(ref info, font, m_SelMsgColors[m_BackGroudType]);
        }
        /// <summary>
        /// ホットアイテム表示
        /// 何も選択していない時はnullをセットする
        /// </summary>
        public void SetHotItem(_2xObject Object, int nGrp, string Folder)
        {
            MessageInfo info = null;
            foreach (MessageInfo cur_info in m_MessageList)
            {
                if (cur_info.Type == MessageType.msgTypeHotInfo)
                {
                    info = cur_info;
                }
            }

            if (Object == null)
            {
                if (info != null) info.Delete = true;
                m_HotObject = null;
                return;
            }

            // A new hover entry is appended, so it lands below any selection panel. When an entry
            // exists and the part has not changed, the method returns early, so changes in nGrp or
            // Folder alone do not refresh the text.
            if (info == null)
            {
                info = new MessageInfo();
                m_MessageList.Add(info);
            }
            else if (m_HotObject == Object) return;
            // Clearing m_HotObject on null means that hovering the same part again after leaving
            // it rebuilds the panel.
            m_HotObject = Object;

            //表示文字列生成
            string str = "";
            switch (m_HotObject.ModelType)
            {
                case ModelType.eModelTypeDimension:
                    str = caDiy3D.Properties.Resources.mainSetPtymDim + "\r\n";
                    break;
                case ModelType.eModelTypeProtractor:
                    str = caDiy3D.Properties.Resources.mainSetPtymPro + "\r\n";
                    break;
                case ModelType.eModelTypeComment:
                    str = caDiy3D.Properties.Resources.mainSetPtymCom + "\r\n";
                    break;
                case ModelType.eModelTypePicture:
                    str += caDiy3D.Properties.Resources.mainSetPtymPicture + "\r\n";
                    break;
                default:
                    str += m_HotObject.CommentText + "\r\n";
                    break;
            }

            if (m_HotObject.ModelType == ModelType.eModelTypeCylinder)
            {
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(m_HotObject.Size.X));
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(m_HotObject.Size.Z));
            }
            else if (m_HotObject.ModelType == ModelType.eModelTypeRoundBoard)
            {
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrdiameter, _2xMath.f1mm(m_HotObject.Size.X));
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrthikness, _2xMath.f1mm(m_HotObject.Size.Z));
            }
            else if (m_HotObject.ModelType == ModelType.eModelTypeDimension)
            {
                str += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(m_HotObject.Size.X / 2), _2xMath.f1mm(m_HotObject.Size.Y));
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(m_HotObject.Size.Z));
            }
            else
            {
                str += string.Format("{0:F1}mm x {1:F1}mm", _2xMath.f1mm(m_HotObject.Size.X), _2xMath.f1mm(m_HotObject.Size.Y));
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources.mainDInfoScrlength, _2xMath.f1mm(m_HotObject.Size.Z));
            }
            str += "\r\n" + caDiy3D.Properties.Resources.mainsPnlcmnlblFldr + Folder;

            if (nGrp > 1)
            {
                str += "\r\n";
                str += string.Format(caDiy3D.Properties.Resources._3xMsgManagerSetHotItemobjCnt, nGrp);
            }

            info.Message = str;
            // Clearing Delete revives an entry that was fading out, so it does not vanish once its
            // texture is rebuilt.
            info.Delete = false;
            info.Type = MessageType.msgTypeHotInfo;
            Font font = new Font("Segoe UI", 11, FontStyle.Regular);
            CreateTextTexture(ref info, font, m_HotMsgColors[m_BackGroudType]);
        }

        /// <summary>
        /// 画面に文字を描画
        /// </summary>
        public void Draw(int width, int height)
        {
            int x, y, draw_y, tmp_x;

            //管理メッセージがない場合
            if (m_MessageList.Count == 0) return;

            //消去中
            bool deleting = false;
            foreach (MessageInfo info in m_MessageList)
            {
                if (info.Delete) deleting = true;
            }

            x = 0;
            // y is the stacking cursor and starts 10 pixels from the top.
            y = 10;

            GL.Enable(EnableCap.Blend);

            GL.PushMatrix();

            GL.Viewport(0, 0, width, height);

            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();

            // Because bottom and top are swapped, y grows downward and one unit equals one pixel,
            // which matches the bitmap sizes stored in Info.Width and Info.Height.
            GL.Ortho(0.0f, width, height, 0.0f, 0.0f, 1000.0f);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.Enable(EnableCap.Lighting);
            float[] light_ambient = { 1.0f, 1.0f, 1.0f, 1.0f };
            float[] light_diffuse = { 0.8f, 0.8f, 0.8f, 1.0f };
            float[] light_specular = { 1.0f, 1.0f, 1.0f, 1.0f };
            float[] light_position = { 0, 0, -5, 0.0f };
            // Lights 0 and 1 are turned off during the overlay and turned back on after the loop.
            GL.Disable(EnableCap.Light0);
            GL.Disable(EnableCap.Light1);
            GL.Light(LightName.Light3, LightParameter.Diffuse, light_ambient);
            GL.Light(LightName.Light3, LightParameter.Specular, light_diffuse);
            GL.Light(LightName.Light3, LightParameter.Ambient, light_specular);
            GL.Light(LightName.Light3, LightParameter.Position, light_position);

            GL.Light(LightName.Light4, LightParameter.Diffuse, light_ambient);
            GL.Light(LightName.Light4, LightParameter.Specular, light_diffuse);
            GL.Light(LightName.Light4, LightParameter.Ambient, light_specular);
            GL.Light(LightName.Light4, LightParameter.Position, light_position);
            GL.Enable(EnableCap.Light3);
            GL.Enable(EnableCap.Light4);
            foreach (MessageInfo info in m_MessageList)
            {
                // While something fades out, new entries that are still at Display 0 are skipped,
                // and because y is not advanced for them, they take no vertical space.
                if (deleting && !info.Delete && info.Display == 0) continue;

                draw_y = 10;
                // Selection info starts at max(y, 10) and hover info at max(y, 140), so the hover
                // panel is never placed above 140 pixels. y itself still advances only by each
                // drawn panel's height plus 8.
                if (info.Type == MessageType.msgTypeSelectInfo) draw_y = draw_y < y ? y : 10;
                if (info.Type == MessageType.msgTypeHotInfo) draw_y = 140 < y ? y : 140;

                float parent_wid = (float)info.Width / 100;
                // The panel slides in from the left by Width × (100 − Display) / 100. For example,
                // Width 300 and Display 60 give an offset of 120, so x = -120, and Display 100
                // gives x = 0.
                tmp_x = x - (int)(parent_wid * (100 - info.Display));

                //背景を描く
                if (m_BackGroudType == 0)
                {
                    float[] col = { 0.2f, 0.2f, 0.2f, (float)info.Display * 0.01f };
                    float[] colA = { 0.5f, 0.5f, 0.5f, (float)info.Display * 0.01f };
                    float[] spec = { 0.0f, 0.0f, 0.0f, (float)info.Display * 0.01f * 0.2f };
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, col);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, colA);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, spec);
                }
                if (m_BackGroudType == 1)
                {
                    float[] col = { 0.8f, 0.8f, 0.8f, (float)info.Display * 0.01f };
                    float[] colA = { 0.5f, 0.5f, 0.5f, (float)info.Display * 0.01f };
                    float[] spec = { 0.0f, 0.0f, 0.0f, (float)info.Display * 0.01f * 0.7f };
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, col);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, colA);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, spec);
                }
                if (m_BackGroudType == 2)
                {
                    float[] col = { 0.1f, 0.1f, 0.1f, (float)info.Display * 0.01f };
                    float[] colA = { 0.5f, 0.5f, 0.5f, (float)info.Display * 0.01f };
                    float[] spec = { 0.0f, 0.0f, 0.0f, (float)info.Display * 0.01f * 0.7f };
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, col);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, colA);
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, spec);
                }
                GL.Begin(PrimitiveType.Quads);
                GL.Vertex3(tmp_x, draw_y, -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3(tmp_x, draw_y + info.Height, -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3(tmp_x + info.Width, draw_y + info.Height, -0.1);
                GL.Normal3(0, 0, 1);
                GL.Vertex3(tmp_x + info.Width, draw_y, -0.1);
                GL.Normal3(0, 0, 1);
                GL.End();

                //テキストを描く
                GL.Enable(EnableCap.Texture2D);
                // Texture coordinate (0,0) maps to the top-left vertex, and the bitmap's top row
                // is uploaded first, so the text appears upright under the flipped projection.
                GL.BindTexture(TextureTarget.Texture2D, info.Texture);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBorderColor, new float[] { 0, 0, 0, 1 });
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (float)TextureWrapMode.Repeat);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (float)TextureWrapMode.Repeat);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (float)TextureMinFilter.Nearest);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (float)TextureMagFilter.Nearest);
                float[] mat_ambient = { 1.0f, 1.0f, 1.0f, (float)info.Display * 0.01f };
                float[] mat_diffuse = { 1.0f, 1.0f, 1.0f, (float)info.Display * 0.01f };
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, mat_diffuse);
                GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, mat_ambient);
                GL.Begin(PrimitiveType.Quads);
                GL.TexCoord2(Vector2.Zero);
                GL.Vertex2(tmp_x, draw_y);
                GL.TexCoord2(Vector2.UnitY);
                GL.Vertex2(tmp_x, draw_y + info.Height);
                GL.TexCoord2(Vector2.UnitX + Vector2.UnitY);
                GL.Vertex2(tmp_x + info.Width, draw_y + info.Height);
                GL.TexCoord2(Vector2.UnitX);
                GL.Vertex2(tmp_x + info.Width, draw_y);
                GL.End();
                GL.Disable(EnableCap.Texture2D);

                // y advances by the drawn panel's height plus an 8-pixel gap.
                y += info.Height + 8;
            }
            GL.Disable(EnableCap.Light3);
            GL.Disable(EnableCap.Light4);
            GL.Enable(EnableCap.Light0);
            GL.Enable(EnableCap.Light1);
            GL.Disable(EnableCap.Lighting);

            GL.PopMatrix();

            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// 文字を表す画像を作成
        /// </summary>
        private void CreateTextTexture(ref MessageInfo Info, Font font, Color fontColor)
        {
            if (Info.Message.Length == 0) return;

            Bitmap Image;

            // m_TextMng fills Image, and the finally block below disposes it.
            m_TextMng.CreateTextTexture(Info.Message, font, out Image, fontColor, Color.Transparent, Color.Gray, m_DpiScale, 5);

            try
            {
                // The old texture is deleted before a new one is generated, so rebuilding the text
                // repeatedly keeps one texture per entry.
                if (Info.Texture > 0) GL.DeleteTexture(Info.Texture);
                Info.Texture = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, Info.Texture);
                // Format32bppArgb stores bytes in memory as B, G, R, A on little-endian machines,
                // which is why the upload below declares Bgra.
                BitmapData dataBmp = Image.LockBits(new Rectangle(0, 0, Image.Width, Image.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba,
                    dataBmp.Width, dataBmp.Height, 0,
                    OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                    PixelType.UnsignedByte, dataBmp.Scan0);

                Image.UnlockBits(dataBmp);

                // These sizes become the quad size in Draw, so the panel size follows the rendered
                // text.
                Info.Width = Image.Width;
                Info.Height = Image.Height;
            }
            finally
            {
                // Running in finally means the bitmap is released even when a GL call or the lock
                // throws.
                Image.Dispose();
            }
        }
    }
}
