/*
 * Builds and outputs the cut list drawing pages, edits part names and how they are shown, and
 * manages the standard-word set combo box for the main window. Print preview and PDF export both
 * set an orientation, take a page size, and fill a list of Canvas pages through
 * CreateCutListPrintData. The preview shows those pages in a modal window, while PDF export
 * renders each canvas to a 3x bitmap and places it on its own PDF page. Part name edits store the
 * raw name on the linked scene model, then decorate the on-screen text by the camera's name mode,
 * redraw, flag the drawing edited and push an undo step. The standard-set handlers keep
 * ComboBoxStandardSet, m_CurrentSelectedSet, the saved selected-set ID and the tree view in step,
 * and set m_StandardEdited after each change.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using OpenTK;
using WindowState = System.Windows.WindowState;
using OpenTK.Graphics;
using System.Windows.Controls.Primitives;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace caDiy3D
{
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO.Ports;
    using System.Printing;
    using System.Windows.Automation.Peers;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using OpenTK.Input;

    using PdfSharp.Drawing;
    using PdfSharp.Pdf;

    using Button = System.Windows.Controls.Button;
    using Label = System.Windows.Controls.Label;
    using Line = System.Windows.Shapes.Line;
    using Path = System.IO.Path;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using TextBox = System.Windows.Controls.TextBox;
    using ToolTip = System.Windows.Controls.ToolTip;

    public partial class MainWindow : MetroWindow
    {
        #region 切り出し図印刷

        /// <summary>
        /// 次ページ作成。現在のキャンバスを登録後スケール変更し新キャンバス作成
        /// </summary>
        /// <param name="listPrintData"> 印刷用キャンバスリスト</param>
        /// <param name="canvas">キャンバス(登録後新キャンバスに差し替え)</param>
        /// <param name="scale">次に作るキャンバスのスケール</param>
        private void PrintCutListNewPage(List<Canvas> listPrintData, ref Canvas canvas, double scale)
        {
            // Keeps the unscaled size so the replacement canvas starts at the same page size as
            // the one being filed.
            double w = canvas.Width;
            double h = canvas.Height;

            // The scale goes on the canvas being registered, both as a render transform and on its
            // Width/Height, so its layout size matches its drawn size; e.g. an 800x1100 canvas
            // with scale 0.5 is filed at 400x550, while the new canvas is 800x1100.
            ScaleTransform st = new ScaleTransform(scale, scale);
            canvas.RenderTransform = st;
            canvas.Width = canvas.Width * scale;
            canvas.Height = canvas.Height * scale;
            listPrintData.Add(canvas);

            // Replaces the caller's variable through ref, so later drawing goes to the fresh
            // canvas and the filed one is left as it is.
            canvas = new Canvas();
            canvas.Width = w;
            canvas.Height = h;
        }

        /// <summary>
        /// ビューの外枠の設定
        /// </summary>
        /// <param name="canvas">キャンバス</param>
        /// <param name="margin">余白</param>
        /// <param name="w">幅</param>
        /// <param name="h">高さ</param>
        /// <param name="rate">倍率</param>
        private Size CutListSetOuterFrame(Canvas canvas, double margin, double w, double h, double rate)
        {
            var rect = new Rectangle();
            // The frame sits 8 units outside the given margin on each side. Example: margin 30, w
            // 800, h 1100, rate 1 gives mg 22, a 756x1056 rectangle at (22,22), and a returned
            // size of 756x1026.
            double mg = (margin) - 8;

            rect.Width = (w - (mg * 2)) * rate;
            rect.Height = (h - (mg * 2)) * rate;
            rect.StrokeThickness = 1;
            rect.Stroke = Brushes.Black;
            Canvas.SetLeft(rect, mg * rate);
            Canvas.SetTop(rect, mg * rate);
            canvas.Children.Add(rect);

            //外枠ヘッダ線
            var outerFrameHeaderLine = new Line();
            outerFrameHeaderLine.StrokeThickness = 1;
            outerFrameHeaderLine.Stroke = Brushes.Black;
            // The header line runs 28 units below the frame top and is inset 1 unit at each end so
            // it meets the frame's inner edge; with mg 22 and rate 1 it spans x 23 to 777 at y 50.
            outerFrameHeaderLine.X1 = (mg * rate) + 1;
            outerFrameHeaderLine.Y1 = (mg * rate) + 28d;
            outerFrameHeaderLine.X2 = outerFrameHeaderLine.X1 + (((w - mg * 2) * rate)) - 2;
            outerFrameHeaderLine.Y2 = (mg * rate) + 28d;
            canvas.Children.Add(outerFrameHeaderLine);

            // An empty right-aligned text block named textBlockPageIndex is placed at the canvas
            // origin; nothing in this method fills it.
            System.Windows.Controls.TextBlock textBlockPage = new System.Windows.Controls.TextBlock();
            textBlockPage.Text = "";
            textBlockPage.Name = "textBlockPageIndex";
            textBlockPage.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(85, 85, 85)); //#555555
            textBlockPage.FontSize = 22;
            textBlockPage.TextAlignment = TextAlignment.Right;
            textBlockPage.FontWeight = FontWeights.Bold;
            textBlockPage.FontFamily = new System.Windows.Media.FontFamily("Meiryo UI");
            Canvas.SetLeft(textBlockPage, 0);
            Canvas.SetTop(textBlockPage, 0);
            canvas.Children.Add(textBlockPage);
            // The returned height drops 30 units for the header band, so content laid out in this
            // size leaves room for the header above the line.
            return new Size(rect.Width, rect.Height - 30d/*ヘッダ吐き出し用の逃げ*/ );
        }

        /// <summary>
        /// 切り出し図 ヘッダード番
        /// </summary>
        /// <param name="canvas">キャンバス</param>
        /// <param name="margin">余白</param>
        /// <param name="w">幅</param>
        /// <param name="rate">倍率</param>
        /// <param name="PageText">ページ文字</param>
        private void CutListPageHeader(Canvas canvas, double margin, double w, double rate, String PageText)
        {
            // Same 8-unit outward shift as the outer frame, so the header texts line up with the
            // frame top.
            double mg = (margin) - 8;

            //  左 ファイル名
            System.Windows.Controls.TextBlock textBlockFileName = new System.Windows.Controls.TextBlock();
            // m_SceneName holds a path; only its file name without extension is shown at the left.
            textBlockFileName.Text = Path.GetFileNameWithoutExtension(m_SceneName);
            textBlockFileName.Foreground = new SolidColorBrush(Color.FromRgb(85, 85, 85)); //#555555
            textBlockFileName.FontSize = 22;
            textBlockFileName.FontWeight = FontWeights.Bold;
            textBlockFileName.FontFamily = new System.Windows.Media.FontFamily("Meiryo UI");
            Canvas.SetLeft(textBlockFileName, (mg * rate) + 5);
            Canvas.SetTop(textBlockFileName, mg * rate);
            canvas.Children.Add(textBlockFileName);

            //  右
            System.Windows.Controls.TextBlock textBlockPage = new System.Windows.Controls.TextBlock();
            textBlockPage.Text = PageText;
            textBlockPage.Foreground = new SolidColorBrush(Color.FromRgb(85, 85, 85)); //#555555
            textBlockPage.FontSize = 22;
            textBlockPage.TextAlignment = TextAlignment.Right;
            textBlockPage.FontWeight = FontWeights.Bold;
            textBlockPage.FontFamily = new System.Windows.Media.FontFamily("Meiryo UI");
            System.Windows.Media.Typeface typeface = _2xUtility.GetTypeface(textBlockPage);
            Size textBlockSize = _2xUtility.MeasureString(textBlockPage.Text, textBlockPage.FontSize, typeface);
            // The page text is right-aligned by measuring it first: its divider sits at (w -
            // margin) * rate minus the text width and 10 units. Example: w 800, margin 30, rate 1
            // and text 60 wide give 700, so the text goes at 705 and the divider at 700.
            double width = ((w - margin) * rate) - (textBlockSize.Width + 10);
            double height = mg * rate;
            Canvas.SetLeft(textBlockPage, width + (5 * rate));
            Canvas.SetTop(textBlockPage, height);
            canvas.Children.Add(textBlockPage);

            // 右縦線のスタート位置確定
            double LeftOfTextPage = width;

            //ページ文字左縦線
            var parameterSending02 = new Line();
            parameterSending02.StrokeThickness = 1;
            parameterSending02.Stroke = Brushes.Black;
            parameterSending02.X1 = width;
            // The divider drops the same 28 units as the header line drawn by
            // CutListSetOuterFrame, so it closes the header cell.
            parameterSending02.Y1 = height;
            parameterSending02.X2 = width;
            parameterSending02.Y2 = height + 28;
            canvas.Children.Add(parameterSending02);

            //　左ユーザー名
            if ((bool)labelUserAccount.Tag)//データベース接続ON
            {
                System.Windows.Controls.TextBlock textBlockAccount = new System.Windows.Controls.TextBlock();
                // A WPF Label treats a single underscore as an access-key marker, so a literal
                // underscore is held as "__" in its content; a TextBlock has no such escaping, so
                // the pairs are collapsed back.
                textBlockAccount.Text = ((string)labelUserAccount.Content).Replace("__", "_");
            
                textBlockAccount.Name = "textBlockAccount";
                textBlockAccount.Foreground = new SolidColorBrush(Color.FromRgb(85, 85, 85)); //#555555
                textBlockAccount.FontSize = 22;
                textBlockAccount.TextAlignment = TextAlignment.Left;
                textBlockAccount.FontWeight = FontWeights.Bold;
                textBlockAccount.FontFamily = new System.Windows.Media.FontFamily("Meiryo UI");
            
                // ページ文字の左端から文字列幅分だけずらした値を出す
                textBlockSize = _2xUtility.MeasureString(textBlockAccount.Text, textBlockAccount.FontSize, typeface);
                width = LeftOfTextPage - (textBlockSize.Width + 10);
                Canvas.SetLeft(textBlockAccount, width);
                Canvas.SetTop(textBlockAccount, height);
                canvas.Children.Add(textBlockAccount);
            }
        }
        #endregion

        /// <summary>
        /// 切り出し図印刷プレビューボタンクリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbButtonCutListPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            // An open m_EPreCutServiceWindow is closed and its reference cleared before the
            // preview opens.
            if (m_EPreCutServiceWindow != null)
            {
                m_EPreCutServiceWindow.Close();
                m_EPreCutServiceWindow = null;
            }
            // 切り出し図印刷プレビュー
            var hwnd = GetForegroundWindow();
            var hdc = GetWindowDC(hwnd);

            RECT lpwindow = new RECT();
            GetWindowRect(hwnd, ref lpwindow);

            System.Windows.Point ptSaveScaleFactor = _2xUtility.GetDpiScaleFactor(this);
            lpwindow.right = (int)(lpwindow.right / ptSaveScaleFactor.X);
            lpwindow.bottom = (int)(lpwindow.bottom / ptSaveScaleFactor.Y);

            // The preview is kept 50 units shorter than that window; e.g. top 0 and a bottom of
            // 1080 physical pixels at scale 1.5 give 720 - 0 - 50 = 670.
            int height = lpwindow.bottom - lpwindow.top - 50;

            CutListPrintPreviewWindow prwindow = new CutListPrintPreviewWindow();
            prwindow.Owner = this;
            //高さはウィンドウの高さ
            if (prwindow.Height > height)
            {
                prwindow.Height = height;
            }
            // The preview starts at the main cut list zoom.
            prwindow.sliderCutListZoom.Value = sliderCutListZoom.Value;

            // In tablet mode the preview is maximized, kept on top, and loses its max/restore
            // button.
            if (m_IsTabletMode)
            {
                prwindow.Activate();
                prwindow.WindowState = WindowState.Maximized;
                prwindow.Topmost = true;
                prwindow.ShowMaxRestoreButton = false;
            }

            // The preview's print request is routed back to the main window's print handler.
            prwindow.PrintClick += new EventHandler<EventArgs>(window_PrintClick);

            // The orientation saved in settings goes into the print ticket before the printable
            // area is read, so the width and height read next match it.
            if (caDiy3D.Properties.Settings.Default.CutListPrint_IsLandscape)
            {
                m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            }
            else
            {
                m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
            }

            double width = m_dialogPrt.PrintableAreaWidth;
            double height2 = m_dialogPrt.PrintableAreaHeight;
            // Pages are built straight into the preview's own canvas list with the saved design
            // size; the last argument is false here and true for PDF export.
            CreateCutListPrintData(prwindow.listCanvas, width, height2, caDiy3D.Properties.Settings.Default.CutListPrint_DesignSize, false);

            prwindow.ShowDialog();
            // Runs only after the modal preview closes, and puts the cut list back at the slider's
            // zoom.
            m_CutListManager.Zoom((int)sliderCutListZoom.Value); //カットリスト拡大率戻し
        }
        /// <summary>
        /// 印字用描画データを再作成する
        /// </summary>
        /// <param name="listPrintData"></param>
        public void RemakePrintData(bool IsLandScape, List<Canvas> listPrintData,double DesignSize)
        {
            // Orientation is set first so PrintableAreaWidth and PrintableAreaHeight are read for
            // it.
            if (IsLandScape)
            {
                m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            }
            else
            {
                m_dialogPrt.PrintTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
            }

            double width = m_dialogPrt.PrintableAreaWidth;
            double height = m_dialogPrt.PrintableAreaHeight;
            // The list is cleared so the rebuilt pages replace the old ones instead of following
            // them.
            listPrintData.Clear();
            CreateCutListPrintData(listPrintData, width, height, DesignSize, false);
        }

        void window_PrintClick(object sender, EventArgs e)
        {
            // Forwarded with this window as sender and a fresh RoutedEventArgs.
            rbnButtonCutListPrint_Click(this,new RoutedEventArgs());
        }

        #region 作業台リストのパーツ名編集ボタン

        _2xObject getPartsSelectedModel(CutPartsControl parts)
        {
            // Linear search; returns the first scene model whose UniqueID equals the control's
            // CutID, or null when none matches.
            foreach (_2xObject model in m_SceneModels)
            {
                if (model.UniqueID == parts.CutID)
                {
                    return model;
                }
            }
            return null;
        }

        void deselectCutParts()
        {
            // Clears the cut list selection, then the Selected flag on each selected scene model,
            // then the list itself, and redraws so no highlight remains.
            m_CutListManager.Select(null);

            foreach (_2xObject model in m_SelectedModels)
            {
                model.Selected = false;
            }
            m_SelectedModels.Clear();

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        void updateConfirmationFlag()
        {
            // Marks the drawing as changed and refreshes the window title from the scene name.
            m_DrawingEdited = true;
            SetWindowTitle(m_SceneName);
        }

        public void textInfo_Edited(System.Windows.Point pt)
        {
            // The part under edit is the one held by m_CutPartsControl, resolved to its scene
            // model by ID.
            _2xObject model = getPartsSelectedModel(m_CutPartsControl);

            CutPartsCommentEditDialog dialog = new CutPartsCommentEditDialog();
            dialog.Owner = this;
            dialog.ID = model.UniqueID.ToString();
            dialog.Comment = model.LinkedCutPartsText;

            if (dialog.ShowDialog() == true)
            {
                // The raw comment reaches the model before the display text is decorated, so
                // LinkedCutPartsText never gets the ID suffix. Example: comment "Shelf" on ID 12
                // shows "Shelf(12)" in PartsNameAndID mode while the model keeps "Shelf"; IDOnly
                // shows "12" and NotDisplay shows nothing.
                m_CutPartsControl.PartsText = dialog.Comment;
                // パーツ名変更
                model.LinkedCutPartsText = m_CutPartsControl.PartsText;
                switch (m_Camera.ScenePartsNameMode)
                {
                    case PartsNameDisplayType.IDOnly:
                        m_CutPartsControl.PartsText = model.UniqueID.ToString();
                        break;
                    case PartsNameDisplayType.PartsNameAndID:
                        m_CutPartsControl.PartsText += "(" + model.UniqueID.ToString() + ")";
                        break;
                    case PartsNameDisplayType.NotDisplay:
                        m_CutPartsControl.PartsText = "";
                        break;
                    default:
                        break;
                }
                // After the text change the control and scene are redrawn, the drawing is flagged
                // edited, and an undo step is pushed, in that order.
                m_CutPartsControl.Update();
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
                updateConfirmationFlag();
                UndoPushExecute(false);
            }
        }

        public void MakePartsName(_2xObject model)
        {
            // A model that already has a marker keeps it, so repeated calls create nothing new.
            if (model.PartsName != null)
            {
                return;
            }

            // Relies on ModelType ordering: only types up to eModelTypeBoolean get a name marker.
            if (model.ModelType <= ModelType.eModelTypeBoolean)
            {
                // The new marker is bound to m_ControlDC.
                model.PartsName = new _2xMarker();
                model.PartsName.SetHDC(m_ControlDC);
            }
        }
        #endregion

        #region パーツ名表示モード設定


        void checkBoxPartsName_Click(object sender, RoutedEventArgs e)
        {
            // Sender must be a MenuItem, and its Name picks the mode. Each case checks its own
            // item and unchecks the other three, so the four items act as one radio group; a name
            // matching no case leaves the mode and checks unchanged.
            string strName = (sender as System.Windows.Controls.MenuItem).Name;
            switch (strName)
            {
                case "MenuPartsNameOnly":
                    m_Camera.ScenePartsNameMode = PartsNameDisplayType.PartsNameOnly;
                    MenuPartsNameOnly.IsChecked = true;
                    MenuPartsNameIDOnly.IsChecked = MenuPartsNameAndID.IsChecked = MenuPartsNameNotDisplay.IsChecked = false;
                    break;

                case "MenuPartsNameIDOnly":
                    m_Camera.ScenePartsNameMode = PartsNameDisplayType.IDOnly;
                    MenuPartsNameIDOnly.IsChecked = true;
                    MenuPartsNameOnly.IsChecked = MenuPartsNameAndID.IsChecked = MenuPartsNameNotDisplay.IsChecked = false;
                    break;

                case "MenuPartsNameAndID":
                    m_Camera.ScenePartsNameMode = PartsNameDisplayType.PartsNameAndID;
                    MenuPartsNameAndID.IsChecked = true;
                    MenuPartsNameOnly.IsChecked = MenuPartsNameIDOnly.IsChecked = MenuPartsNameNotDisplay.IsChecked = false;
                    break;

                case "MenuPartsNameNotDisplay":
                    m_Camera.ScenePartsNameMode = PartsNameDisplayType.NotDisplay;
                    MenuPartsNameNotDisplay.IsChecked = true;
                    MenuPartsNameOnly.IsChecked = MenuPartsNameIDOnly.IsChecked = MenuPartsNameAndID.IsChecked = false;
                    break;
            }

            // With an empty scene the mode and checks still change, but nothing is redrawn.
            if (m_SceneModels.Count == 0)
            {
                return;
            }

            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);

            // Cut list texts are refreshed only while its toolbar is visible.
            if (ToolBarCutList.IsVisible)
            {
                m_CutListManager.UpdatePartsText(m_SceneModels, m_Camera.ScenePartsNameMode);
            }
        }
        #endregion

        /// <summary>
        /// パーツ名めパーツのパーツリストを元に、パーツに対してパーツ名を割り当てる
        /// </summary>
        /// <param name="file"></param>
        void MakePartsNameFromFilePartsList(_2xFile file)
        {
            // Entries that are not CutListPartsBase are skipped.
            foreach (CutListParts item in file.listCutListParts)
            {
                CutListPartsBase cutListParts = item as CutListPartsBase;
                if (cutListParts != null)
                {
                    foreach (CutParts parts in cutListParts.m_PartsList)
                    {
                        // A fresh CutPartsControl per part is passed to SearchCutObject; on a true
                        // result the saved text goes to that control and to its Object's
                        // LinkedCutPartsText.
                        CutPartsControl newParts = new CutPartsControl();
                        if (m_CutListManager.SearchCutObject(file.listObject, parts.CutID, newParts, cutListParts.ModelType))
                        {
                            newParts.PartsText = parts.PartsText;
                            newParts.Object.LinkedCutPartsText = parts.PartsText;
                            continue;
                        }
                    }
                }
            }
        }

        #region コンテキストメニュー

        private void contextMenuCutListPartsNameEdit_Click(object sender, RoutedEventArgs e)
        {
            // The stored right-click point is passed on, but the edit works on m_CutPartsControl.
            textInfo_Edited(m_MouseRightDownPoint);
        }

        private void CanvasCutList_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            // Closing the menu disables all nine items, so each opening starts with all of them
            // disabled.
            contextMenuCutListSizeChange.IsEnabled = false;
            contextMenuCutListSizeFit.IsEnabled = false;
            contextMenuCutListExchgUpper.IsEnabled = false;
            contextMenuCutListExchgLower.IsEnabled = false;
            contextMenuCutListSizeArrange.IsEnabled = false;
            contextMenuCutListDelete.IsEnabled = false;
            contextMenuCutListPartsSeparate.IsEnabled = false;
            contextMenuCutListPartsRemove.IsEnabled = false;
            contextMenuCutListPartsNameEdit.IsEnabled = false;
        }

        #endregion

        /// <summary>
        /// サイズ変更後のサイズを受けて比重で割り出した重量、単価を返す
        /// パイプ素材の場合のみ肉厚も指定して重量計算を行う
        /// </summary>
        /// <param name="cutBase">計算するモデル</param>
        /// <param name="size">サイズ</param>
        /// <param name="price"></param>
        /// <returns> モデルの重量(kg)</returns>
        public static float GetWeightAndPriceValueAfterSizeChange(CutBaseControl cutBase, OpenTK.Vector3 size, ref float price)
        {
            // Weight stays 0 and price is left unchanged when the control has neither a material
            // model nor a boolean model.
            float weight = 0;                               //モデルの重量
            _2xBoolean booleanModel = cutBase.GetDiyBasedBooleanModel();
            _2xDiyMaterial materialModel = cutBase.GetDiyBaseControlModel();
            //diy material
            if (materialModel != null)
            {
                bool isTube = _2xDiyMaterial.IsDiyTubeMaterial(materialModel.MaterialTypeStr);      //パイプ素材かどうか

                // Non-tube weight and the price both scale by the ratio of the new X*Z area to the
                // standard X*Z area, and Y plays no part. Example: standard 1000x500 and new
                // 500x500 give a ratio of 0.5, so the weight is half the SpecificGravity value and
                // the price half of UnitPrice.
                float inputArea = size.X * size.Z;
                float baseArea = materialModel.StandardSize.X * materialModel.StandardSize.Z;    //基準面積

                //モデルの計算
                if (isTube)//パイプ素材
                {
                    // Tubes take their weight from a helper that also uses wall thickness and the
                    // full size.
                    weight = _2xUtility.GetWeightDiyTubeMaterial(materialModel.SpecificGravity, materialModel.Thickness, size);
                }
                else//パイプ素材ではない
                {
                    weight = materialModel.SpecificGravity * (inputArea / baseArea);
                }

                price = cutBase.UnitPrice * (inputArea / baseArea);
            }

            //ブーリアンの計算
            if (booleanModel != null)
            {
                float inputArea = size.X * size.Z;
                float baseArea = booleanModel.StandardSize.X * booleanModel.StandardSize.Z;    //基準面積
                weight = booleanModel.SpecificGravity * (inputArea / baseArea);
                price = cutBase.UnitPrice * (inputArea / baseArea);
            }

            return weight;
        }

        #region 図面保存系処理
        /// <summary>
        /// 不正な文字を取り除いたPDFファイル名を返す
        /// </summary>
        /// <returns></returns>
        string CheckAndRemoveInvalidChars(string defaultFileName)
        {
            string untitled = caDiy3D.Properties.Resources.MainWindowCutListNewFileName;
            // Blank or whitespace-only names fall back to the resource default name.
            string fileName = defaultFileName.Trim().Length > 0 ? defaultFileName.Trim() : untitled;

            // 不正な文字の削除
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Each invalid character found is removed in all its occurrences and the result
            // trimmed; if nothing remains the default name is used, and ".pdf" is always appended.
            if (fileName.IndexOfAny(invalidChars) > 0)
            {
                foreach (char c in fileName.ToCharArray())
                {
                    if (invalidChars.Contains((char)c))
                    {
                        fileName = fileName.Replace(c.ToString(), "").Trim();
                    }
                }
                fileName = (fileName.Length > 0) ? fileName : untitled;
            }
            return fileName + ".pdf";
        }

        public string GetOutputPdfFilePath()
        {
            string csvDefaultFileName = caDiy3D.Properties.Resources.MainWindowCutListNewFileName;

            // The suggested name starts as the resource default and becomes the scene file name
            // without extension when m_SceneName is not empty.
            if (m_SceneName.Length > 0)
            {
                // jsonデータのファイル名を基準に出力ファイル名を決める
                if (System.IO.File.Exists(m_SceneName))
                {
                    csvDefaultFileName = Path.GetFileNameWithoutExtension(m_SceneName);
                }
                else
                {
                    // When the file does not exist, the name may hold characters Path rejects; the
                    // exception is swallowed and the default name kept.
                    try
                    {
                        // jsonデータファイル名が不正な場合もある
                        csvDefaultFileName = Path.GetFileNameWithoutExtension(m_SceneName);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            System.Windows.Forms.SaveFileDialog csvSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The dialog opens in the software working folder; if that folder cannot be created,
            // "" is returned and no dialog appears.
            string softWorkPath = _2xUtility.GetSoftWorkingFolder();
            if (!System.IO.Directory.Exists(softWorkPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(softWorkPath);
                }
                catch
                {

                    return "";
                }
            }
            string pdfFileName = CheckAndRemoveInvalidChars(csvDefaultFileName); 
            csvSaveFileDialog.Title = caDiy3D.Properties.Resources.mainwindowbkstgButtonPdf;
            csvSaveFileDialog.FileName = pdfFileName;
            csvSaveFileDialog.InitialDirectory = softWorkPath;
            csvSaveFileDialog.Filter = "PDF|*.pdf";

            // 「保存」ボタンが押された時
            if (csvSaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return "";
            }

            //拡張子がpdf以外の場合、処理しない
            if (System.IO.Path.GetExtension(csvSaveFileDialog.FileName).ToUpper() != ".PDF")
            {
                return "";
            }
            return csvSaveFileDialog.FileName;
        }

        /// <summary>
        /// 切り出し図PDF出力の指示を出しその結果を返す
        /// </summary>
        /// <param name="pdfFileName">PDFファイル名</param>
        /// <returns></returns>
        public string CutListPdfExecute(string pdfFileName, bool IsLandScape, double DesignSize)
        {
            try
            {
                List<Canvas> listPrintData = new List<Canvas>();
                // PdfSharp's own orientation enum, separate from the print ticket's one.
                PdfSharp.PageOrientation pageOrientation = PdfSharp.PageOrientation.Portrait;
                if (IsLandScape)
                {
                    pageOrientation = PdfSharp.PageOrientation.Landscape;
                }


                //プリンタが無い場合には、Pdfの描画対象を求める処理がヒットしないため、PDFページのサイズを使用する
                PdfDocument document = new PdfDocument();
                // The page size comes from a throwaway PdfSharp page instead of a printer, so
                // export works without one; points are multiplied by 1.333 (96/72) to get WPF
                // pixels, e.g. 600 pt becomes about 800 px.
                PdfPage testPage = document.AddPage();
                testPage.Orientation = pageOrientation;
                double width = testPage.Width.Point * 1.333; //pt=>px
                double height = testPage.Height.Point * 1.333;//pt=>px

                // The probe document is needed only for its size and is closed unsaved.
                document.Close();

                //Pdf描画対象の作成
                CreateCutListPrintData(listPrintData, width, height, DesignSize, true);
                // Each canvas is rendered at three times its size, and margin is the inset used on
                // every side when drawing into a PDF page.
                int enlargeFactor = 3;
                double margin = 30.00750187546887;

                // 新規PDF作成
                using (PdfSharp.Pdf.PdfDocument document2 = new PdfSharp.Pdf.PdfDocument())
                {
                    foreach (Canvas canvas in listPrintData)
                    {
                        // Pdfのページを作成後Xグラフィック作成
                        System.Drawing.Bitmap bitmap = GetCanvasImage((UIElement)canvas, enlargeFactor);
                        PdfSharp.Pdf.PdfPage page = document2.AddPage();        //PdfPage追加
                        PdfSharp.Drawing.XGraphics xGrp = PdfSharp.Drawing.XGraphics.FromPdfPage(page); //XGraphics作成

                        System.Windows.Point p = new System.Windows.Point(96d, 96d);
                        System.Drawing.RectangleF rect = new System.Drawing.RectangleF();
                        rect.X = 0;
                        rect.Y = 0;
                        if (IsLandScape)
                        {
                            page.Orientation = PdfSharp.PageOrientation.Landscape;
                        }
                        rect.Width = (float)(IsLandScape ? height : width);
                        rect.Height = (float)(IsLandScape ? width : height);
                        rect.Width = (int)(((rect.Width * p.X) / 100d)); //ページサイズの再設定
                        rect.Height = (int)(((rect.Height * p.Y) / 100d));

                        // bitmapのロック
                        System.Drawing.Rectangle rectPicture = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                        // The bitmap pixels are locked so BitmapSource.Create can read them as
                        // Bgra32 with the bitmap's stride, taking the buffer size as
                        // width*height*4.
                        System.Drawing.Imaging.BitmapData bmpData = bitmap.LockBits(rectPicture, ImageLockMode.ReadOnly, bitmap.PixelFormat);
                        var bmpSrc = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height, bmpData.Stride, bitmap.PixelFormat, bmpData.Scan0);
                        bitmap.UnlockBits(bmpData);

                        var imageSize = bitmap.Width * bitmap.Height * 4;
                        var pngEncoder = new PngBitmapEncoder();
                        // The PNG round trip turns the pixels into a stream that XImage.FromStream
                        // can load.
                        pngEncoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(bitmap.Width, bitmap.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution, PixelFormats.Bgra32, null, bmpData.Scan0, imageSize, bmpData.Stride)));
                        var pngStream = new MemoryStream();
                        pngEncoder.Save(pngStream);
                        pngStream.Position = 0;
                        var img = PdfSharp.Drawing.XImage.FromStream(pngStream);

                        // The image is stretched to the page minus the margin on all four sides;
                        // e.g. a page 600 points wide gets an image about 540 points wide.
                        xGrp.DrawImage(img,
                                                     margin,
                                                     margin,
                                                     ((double)page.Width.Value) - (margin * 2),
                                                     ((double)page.Height.Value) - (margin * 2));
                        bmpSrc.Dispose();
                        bitmap.Dispose();
                    }

                    // All pages are written in one save after the loop.
                    document2.Save(pdfFileName);
                }

                // Zoom goes back to the slider value, as after the print preview.
                m_CutListManager.Zoom((int)sliderCutListZoom.Value);
                // An empty string means success; on any exception it is logged and a localized
                // error message is returned instead.
                return "";

            }
            catch (Exception ex)
            {
                Log.GetInstance().WriteException(new Exception(ex.ToString()));
                return caDiy3D.Properties.Resources.MainWindowCutList_CutListPdfExecute_Ex001;
            }
        }

        // 表示領域と一致した bitmap を返します
        // enlargeFactor で拡大率を指定できます
        System.Drawing.Bitmap GetCanvasImage(System.Windows.UIElement element, int enlargeFactor)
        {
            // The element must be a Canvas with explicit Width and Height; Measure, Arrange and
            // UpdateLayout at that size give an off-screen canvas a RenderSize to capture.
            var canvas = element as System.Windows.Controls.Canvas;
            var desiredSize = new System.Windows.Size(canvas.Width, canvas.Height);
            canvas.Measure(desiredSize);
            canvas.Arrange(new System.Windows.Rect(desiredSize));
            canvas.UpdateLayout();

            // サイズを整える
            var rc = new System.Windows.Rect(element.RenderSize);
            // DrawingVisual に対して VisualBrush を背景としてビットマップを作成
            var drawingVisual = new System.Windows.Media.DrawingVisual();
            using (var dc = drawingVisual.RenderOpen())
            {
                System.Windows.Media.VisualBrush brush = new System.Windows.Media.VisualBrush(element);
                dc.DrawRectangle(brush, null, rc);
            }


            //bitmap に書き込み
            var renderTarget =
                    new System.Windows.Media.Imaging.RenderTargetBitmap((int)rc.Width * enlargeFactor, //width 
                                              (int)rc.Height * enlargeFactor, //height 
                                              96 * enlargeFactor, //dpiX 
                                              96 * enlargeFactor, //dpiY 
                                              System.Windows.Media.PixelFormats.Pbgra32 // pixelformat 
                    );
            renderTarget.Render(drawingVisual);
            // The render is PNG-encoded into a memory stream and loaded as a
            // System.Drawing.Bitmap; the stream is left open, since GDI+ may read from it while
            // the bitmap lives.
            var bmp = new System.Windows.Media.Imaging.PngBitmapEncoder();
            bmp.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(renderTarget));//VisualBrush
            var ms = new System.IO.MemoryStream();
            bmp.Save(ms);
            return new System.Drawing.Bitmap(ms);
        }

        #endregion


        #region 標準化単語編集系処理

        /// <summary>
        /// Setting the property always stores the value, but only true is passed on to
        /// UpdateStandardSetEditedFlag; setting false just clears the field.
        /// </summary>
        private bool m_StandardEdited
        {
            get { return m_StandardSetEditedFlag; }
            set
            {
                m_StandardSetEditedFlag = value;
                if (value)
                {
                    UpdateStandardSetEditedFlag(value);
                }
            }
        }


        /// <summary>
        /// 標準化単語編集機能ComboBoxを初期化する。
        /// </summary>
        private void InitStandardSetCombobox(bool isIniatialRun, bool isReset = false)
        {
            //標準化単語編集機能ComboBoxに、設定情報ファイルからコードデータ格納フォルダにある
            //標準化セットデータファイルを全て拾って、ドロップリストにセットする。
            //標準化単語編集機能ComboBoxに、前回使用した（設定情報ファイルから取得）設定セットを選択した状態にして、
            //初期設定として木構造に初期単語をセットする。
            //前回使用した設定セットが無い場合、先頭のセットが選択状態になって初期単語が木構造にセットされる。
            //設定情報ファイルから選択していたセットのsetidを把握。
            int selectedSetId = GetSelectedStandardSetID(isReset);

            //コンボボックスにアイテムを追加
            SetStandardDataSetCombobox();
            // Selection falls back in two steps: the item whose StandardSetID matches the saved
            // ID, else the first item. m_CurrentSelectedSet follows the chosen index; an empty
            // combo box leaves nothing selected and the index at the -1 set by
            // SetStandardDataSetCombobox.
            _2xStandardSetData selectedSet = null;
            bool isSetFound = false;
            if (ComboBoxStandardSet.Items.Count > 0)
            {
                for (int i = 0; i < ComboBoxStandardSet.Items.Count; i++)
                {
                    selectedSet = ComboBoxStandardSet.Items[i] as _2xStandardSetData;
                    if (selectedSet != null && selectedSet.StandardSetID == selectedSetId)
                    {
                        ComboBoxStandardSet.SelectedIndex = i;
                        // The tree view is filled only for the chosen set, with isIniatialRun
                        // passed through.
                        UpdateTreeViewWithSetData(selectedSet, isIniatialRun);
                        m_CurrentSelectedSet = i;
                        isSetFound = true;
                        break;
                    }
                }
            }
            if (!isSetFound && ComboBoxStandardSet.Items.Count > 0)
            {
                selectedSet = ComboBoxStandardSet.Items[0] as _2xStandardSetData;
                if (selectedSet != null)
                {
                    ComboBoxStandardSet.SelectedIndex = 0;
                    UpdateTreeViewWithSetData(selectedSet, isIniatialRun);
                    m_CurrentSelectedSet = 0;
                }
            }
        }

        /// <summary>
        /// 今回選択する選択セットIDを取得する。選択されるのは、前回終了時に標準化編集機能で最終的にてセットされていたセット
        /// 設定情報ファイルから取得する。無ければ単語設定0、設定ファイルがそもそも無い場合も単語設定0。
        /// </summary>
        /// <returns>選択するセットのセットID</returns>
        private int GetSelectedStandardSetID(bool isReset = false)
        {
            // Starts from the ID saved in settings.
            int selectedSetId = m_Settings.SelectedStandardSetID;

            // This check is taken once, before any file is written below, so the preset restore
            // further down still runs after a migration in the same call.
            bool isStdSetFileExist = m_StandardSetInfo.GetCustomStandardSetFiles(false).Count > 0;

            string defaultFilePath = _2xStandardManager.GetSavePath(string.Empty);
            bool isDefaultFileExist = File.Exists(defaultFilePath);

            if (isReset == false)
            {
                // When a default file exists but no custom set files do, and this is not a reset,
                // the default file is loaded and saved as a preset set with ID 100, the basic set
                // name and a path derived from that ID, and 100 becomes the selected ID. A load
                // error skips this and keeps the saved ID.
                if (isDefaultFileExist && !isStdSetFileExist)
                {
                    _2xStandardSetData stdSetData1 = new _2xStandardSetData();
                    string error = stdSetData1.LoadSetData(defaultFilePath);
                    if (string.IsNullOrEmpty(error))
                    {
                        stdSetData1.TypeStandardSet = StandardSetType.PresetStandard;
                        stdSetData1.StandardSetID = 100;
                        stdSetData1.StandardSetName = Properties.Resources.StandardDataSetBasic;
                        stdSetData1.StandardSetFilePath = _2xStandardSetManager.GetCustomDataSetFilePathFromSetID(stdSetData1.StandardSetID);
                        stdSetData1.SaveSetData();
                        selectedSetId = stdSetData1.StandardSetID;
                    }
                }
            }


            //プリセットファルダからのみ取得
            if (!isStdSetFileExist)
            {
                // Presets are restored only when there were no custom set files; overwrite is
                // forced on a reset or when the default file is missing.
                bool forceOverWrite = false;
                if (isReset)
                {
                    forceOverWrite = true;
                }
                else
                {
                    forceOverWrite = isDefaultFileExist ? false : true;
                }
                m_StandardSetInfo.RestorePresetData(forceOverWrite);
            }

            return selectedSetId;
        }
        /// <summary>
        /// StandardSetInfoが保持している標準単語情報をComboboxにセットする。
        /// </summary>
        private void SetStandardDataSetCombobox()
        {
            // Set info is reloaded from storage before the combo box is refilled.
            m_StandardSetInfo.LoadAllStandardSetInfo();
            ComboBoxStandardSet.Items.Clear();
            // While the items are rebuilt nothing counts as selected, so code reading
            // m_CurrentSelectedSet as a combo index sees -1.
            this.m_CurrentSelectedSet = -1; //application closeの処理をスキップさせるために追加
            UpdateStandardCombobox();
        }

        private StandardSetCreateWindow InitStandardSetEditWindow(StandardSetWindowEditMode editType, string setName = "")
        {
            // The window gets its mode and starting name and this window as owner, and Initialize
            // runs before it is returned to be shown.
            StandardSetCreateWindow standardSetEditWindow = new StandardSetCreateWindow(editMode: editType, standardSetName: setName);
            standardSetEditWindow.Owner = this;
            standardSetEditWindow.Initialize();
            return standardSetEditWindow;
        }

        /// <summary>
        /// コンボボックスで選択された設定セットの設定セット名編集する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonStandardSetEdit_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected set; otherwise nothing happens.
            _2xStandardSetData stdSetData = GetSelectedStandardSet();
            if (stdSetData == null)
            {
                return;
            }

            StandardSetCreateWindow standardSetEditWindow = this.InitStandardSetEditWindow(StandardSetWindowEditMode.EditStandardSet, stdSetData.StandardSetName);
            if (standardSetEditWindow.ShowDialog() == true)
            {
                string newSetName = standardSetEditWindow.TextBoxStandardSet.Text;
                stdSetData.StandardSetName = newSetName;

                //標準単語編集の設定セットコンボボックの該当インデックス位置の値を書き換える。
                int index = this.ComboBoxStandardSet.SelectedIndex;
                // The item is removed and reinserted at the same index so the combo box shows the
                // new name, and the index is selected again because removal drops the selection;
                // then the manager gets the new name and the edit flag is set.
                this.ComboBoxStandardSet.Items.RemoveAt(index);
                this.ComboBoxStandardSet.Items.Insert(index, stdSetData);
                this.ComboBoxStandardSet.SelectedIndex = index;
                this.m_StandardManager.UpdateSetNameAndID(stdSetData);

                this.m_StandardEdited = true;
            }
        }

        /// <summary>
        /// コンボボックスで選択された設定セットを複製して、設定セットに追加して行く。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonStandardSetCopy_Click(object sender, RoutedEventArgs e)
        {
            _2xStandardSetData origStdSetData = GetSelectedStandardSet();
            if (origStdSetData == null)
            {
                return;
            }
            _2xStandardSetData newData = new _2xStandardSetData();
            // A true result from CheckSetsMaxCountAndUpdateNewID ends the copy before any dialog
            // opens.
            if (CheckSetsMaxCountAndUpdateNewID(ref newData, true))
            {
                return;
            }



            // The suggested name is the original name plus a resource suffix; the user may change
            // it in the dialog.
            string copiedSetName = origStdSetData.StandardSetName + Properties.Resources.MainWindowStandard_PresetCopySet;

            StandardSetCreateWindow standardSetEditWindow = this.InitStandardSetEditWindow(StandardSetWindowEditMode.CopyStandardSet, copiedSetName);
            if (standardSetEditWindow.ShowDialog() == true)
            {
                string newSetName = standardSetEditWindow.TextBoxStandardSet.Text;

                // A null copy ends the handler with nothing added.
                _2xStandardSetData newSetData = this.CreateCopyStandardSet(origStdSetData, newSetName);
                if (newSetData == null)
                {
                    return;
                }

                this.m_StandardSetInfo.AddStandardSet(newSetData);
                //追加処理

                //編集中データを一度ファイルに落としておく。
                if (m_CurrentSelectedSet != -1)
                {
                    _2xStandardSetData currentSetData = this.ComboBoxStandardSet.Items[this.m_CurrentSelectedSet] as _2xStandardSetData;
                    if (currentSetData != null)
                    {
                        if (currentSetData.IsEdited)
                        {
                            this.UpdateExistingStandardDataSet(ref currentSetData);
                        }
                    }
                }

                //追加するインデックスを決める
                int insertedIndex = this.GetStandardSetComboBoxInsertIndex();

                this.ComboBoxStandardSet.Items.Insert(insertedIndex, newSetData);
                this.ComboBoxStandardSet.SelectedIndex = insertedIndex;
                this.m_CurrentSelectedSet = this.ComboBoxStandardSet.SelectedIndex;

                //ツリービューの表示変更
                //設定ファイルに今回選択したセットのIDを保存。
                m_Settings.SelectedStandardSetID = newSetData.StandardSetID;
                this.UpdateTreeViewWithSetData(newSetData, false);

                this.m_StandardEdited = true;
            }
        }


        /// <summary>
        /// 現在選択されているセットを削除する機能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonStandardSetDelete_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected set.
            _2xStandardSetData setToDelete = this.GetSelectedStandardSet();
            if (setToDelete == null)
            {
            return;
            }

            //一つしかない場合は削除不可という条件を入れる。
            if (this.m_StandardSetInfo.CountActiveSet() <= 1)
            {
                this.ButtonStandardSetDelete.IsEnabled = false;
                return;
            }

            if (IsMultipleRunning(Properties.Resources.MainWindowStandard_ErrorStdSetDelete))
            {
                return;
            }

            // Only a Yes answer continues.
            if (CustomMessageBox.Show(this, Properties.Resources.MainWindowStandard_MsgStdSetDelete, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question) !=
                System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            //ファイルは消さず、comboitemsだけ消して、保存しないで再起動でいい。
            int indexToRemove = this.ComboBoxStandardSet.SelectedIndex;
            this.ComboBoxStandardSet.Items.RemoveAt(indexToRemove);

            //明示的な削除ではなく、終了時に反映するものにした。
            this.m_StandardSetInfo.DeleteTemporarilyFromList(setToDelete);

            //保存しなくても良い様に、終了時に削除する設定セットIDのリストに該当IDを追加する。

            //表示条件の見直し、アクティブセットが一つになれば削除不可
            int count = this.m_StandardSetInfo.CountActiveSet();
            // Delete stays enabled only while more than one active set remains.
            this.ButtonStandardSetDelete.IsEnabled = count > 1 ? true : false;

            //一つ前のコンボボックスの要素を選択する
            if (indexToRemove - 1 < 0)
            {
                indexToRemove = 0;
            }
            else
            {
                indexToRemove--;
            }


            // The chosen item's ID is saved as the selected set, and the tree view is refilled
            // with it.
            _2xStandardSetData newSetData = this.ComboBoxStandardSet.Items[indexToRemove] as _2xStandardSetData;
            if (newSetData != null)
            {
                this.ComboBoxStandardSet.SelectedIndex = indexToRemove;
                this.m_CurrentSelectedSet = indexToRemove;
                //設定ファイルに今回選択したセットのIDを保存。
                m_Settings.SelectedStandardSetID = newSetData.StandardSetID;
                this.UpdateTreeViewWithSetData(newSetData, false);
            }

            this.m_StandardEdited = true;
        }

        /// <summary>
        /// setを編集可能にするか、不可にするか
        /// </summary>
        /// <param name="isEditMode"></param>
        private void SetEnabaleDisableSetEdiingButtons(bool isEditMode)
        {
            // In edit mode the button panel is shown and the combo box margin cleared; edit and
            // copy need at least one active set and delete needs more than one, then
            // DisableEnableEditButtons runs.
            if (isEditMode)
            {
                this.ComboBoxStandardSet.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                this.StackPanelStdEditButtons.Visibility = System.Windows.Visibility.Visible;

                //設定セットの数が1まで個数が減っていたら削除ボタンが使用できない。
                int count = m_StandardSetInfo.CountActiveSet();

                this.ButtonStandardSetEdit.IsEnabled = count >= 1;
                this.ButtonStandardSetDelete.IsEnabled = count > 1;
                this.ButtonStandardSetCopy.IsEnabled = count >= 1;

                this.DisableEnableEditButtons();
            }
            else
            {
                // Outside edit mode all three buttons are disabled and the panel hidden; Hidden
                // keeps its layout space, and the combo box gets a 15-unit right margin.
                this.ButtonStandardSetEdit.IsEnabled = false;
                this.ButtonStandardSetDelete.IsEnabled = false;
                this.ButtonStandardSetCopy.IsEnabled = false;

                this.ComboBoxStandardSet.Margin = new System.Windows.Thickness(0, 0, 15, 0);
                this.StackPanelStdEditButtons.Visibility = System.Windows.Visibility.Hidden;

            }
        }
        #endregion

    }
}
