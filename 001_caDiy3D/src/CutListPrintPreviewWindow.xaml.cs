/*
 * Shows the cut-list print pages as a scrollable, zoomable preview and passes print, PDF and
 * layout changes to the owning MainWindow. The owner fills m_listCanvas. RemakeCanvase stacks
 * those canvases with grey separators and records each page's unscaled top in m_PagePosition, and
 * CalcDisplaySize scales everything by the chosen rate. The page buttons and the scroll handler
 * multiply the recorded tops by that same rate to move between pages. Orientation, slider and
 * design-size changes call the owner's RemakePrintData on the list, then rebuild and rescale the
 * preview. The choices go into Settings, which are saved on print and on close.
 */
using caDiy3D.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MahApps.Metro.Controls;
using caDiy3D;

namespace caDiy3D{
public partial class CutListPrintPreviewWindow : MetroWindow{
		/// <summary>
		/// This list is handed to the owner's RemakePrintData before each RemakeCanvase call, and
		/// the property returns this same instance rather than a copy.
		/// </summary>
		private List<Canvas> m_listCanvas;//代入されてくる印刷ページのリスト（キャンバスのリスト）
		public List<Canvas> listCanvas {
			get { return m_listCanvas; }
		}
		
		//初期化が終了したかどうかのフラグ
		private bool m_Initialized;
		//印刷用canvasの本来のサイズ（ピクセル）
		private double m_realWidth;
		/// <summary>
		/// Both are overwritten for every page in RemakeCanvase, so they hold the last page's size;
		/// the fit-to-window rate divides the viewer size by them.
		/// </summary>
		private double m_realHeight;
		/// <summary>
		/// Zoom percentages indexed by comboBoxRate.SelectedIndex and divided by 100, so 66.7 gives
		/// 0.667. The final 0 means fit-to-window, where the rate is computed from the viewer size
		/// instead. comboBoxRate must have no more entries than this array.
		/// </summary>
		private double[] m_ArrayScale = { 200, 150, 100, 66.7, 50, 0 };
		/// <summary>
		/// Passed to the owner's RemakePrintData, CutListPrintExecute and CutListPdfExecute; the
		/// design combo maps its index to -1, 1, 0.7 or 0.5.
		/// </summary>
		private double m_DesignSize;
		
		//１ページ目の上端(0)からの距離を記憶していく配列
		private List<double> m_PagePosition;
		
        public event EventHandler<EventArgs> PrintClick;
		
        /// <summary>
        /// The delegate is copied to a local before the null test, so a handler removed between the
        /// test and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPrintClick( EventArgs e ){
            EventHandler<EventArgs> eh = PrintClick;
            if( eh != null ) {
                eh( this, e );
            }
        }

		public CutListPrintPreviewWindow(){
			InitializeComponent();
			
			//印刷用canvasのリスト
			m_listCanvas = new List<Canvas>();
			//ページの1ページ目上端（０）からの距離を記憶していく
			m_PagePosition = new List<double>();
			
			//スクロールビューの表示ボタンは初期状態では押せない
			buttonPrevPage.IsEnabled = false;
            buttonNextPage.IsEnabled = false;

			m_DesignSize = -1;
			buttonLandscape.IsChecked = Settings.Default.CutListPrint_IsLandscape;
			// Setting SelectedIndex raises the design combo's SelectionChanged handler, which
			// returns early because m_Initialized is still false, so m_DesignSize is restored from
			// Settings on the next line instead.
			comboBoxDesign.SelectedIndex = Settings.Default.CutListPrint_DesignSizeIdx;
			m_DesignSize = Settings.Default.CutListPrint_DesignSize;
		}
		
		/// <summary>
		/// ウィンドウのContentRenderedイベントコールバック
		/// 
		/// スクリーンキャンバスを画面描画された上部キャンバスから
		/// 作成する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_ContentRendered(object sender, EventArgs e){
			// The flag is set before the rate is selected so that comboBoxRate_SelectionChanged
			// really runs CalcDisplaySize. Index 5 is fit-to-window, which needs the viewer's
			// ActualWidth and ActualHeight, and those are only known after rendering.
			m_Initialized = true;
			RemakeCanvase();
			comboBoxRate.SelectedIndex = 5;
		}
		
		/// <summary>
		/// キャンバスを再作成する
		/// </summary>
		private void RemakeCanvase(){
			if(m_listCanvas == null){return;}
			
			// A WPF element can have only one parent, so the old children must be removed before
			// the canvases are added again.
			stackPrintImage.Children.Clear();
			
			// With two or more pages, Next starts enabled and Prev is left for
			// scrollViewMain_ScrollChanged to set; a single page disables both.
			if(m_listCanvas.Count > 1){
				buttonNextPage.IsEnabled = true;
			}else{
				buttonPrevPage.IsEnabled = false;
            	buttonNextPage.IsEnabled = false;
			}
			
			double current = 0;
			m_PagePosition.Clear();
			
			for(int i=0; i<m_listCanvas.Count; i++){
				Canvas canvas = m_listCanvas[i];
				
				stackPrintImage.Children.Add(canvas);
				// Records each page's unscaled top before its height is added; for example, two
				// 1000-pixel pages give tops 0 and 1010, the extra 10 being the separator between
				// them.
				m_PagePosition.Add(current);
				
				m_realWidth = canvas.Width;
				m_realHeight = canvas.Height;
				
				current += canvas.Height;
				
				// Every page gets a 10-pixel grey separator below it, but only the separators
				// between pages are added to current, so the last one does not shift any recorded
				// top.
				if(i < m_listCanvas.Count - 1){
					Grid border = new Grid();
					border.Height = 10;
					border.Width = m_realWidth;
					border.Background = new SolidColorBrush(Color.FromArgb(255, 171,171,171));
					stackPrintImage.Children.Add(border);
					current += 10;
				}else{
					Grid border = new Grid();
					border.Height = 10;
					border.Width = m_realWidth;
					border.Background = new SolidColorBrush(Color.FromArgb(255, 171,171,171));
					stackPrintImage.Children.Add(border);
				}
				
			}
		}
		
		/// <summary>
		/// コンボボックスの選択が変更された際のコールバック
		/// printPreviewの印刷イメージを変更する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxRate_SelectionChanged(object sender, SelectionChangedEventArgs e){
			
			if(!m_Initialized){return;}
			
			CalcDisplaySize();
		}
		
		/// <summary>
		/// 画面に表示するサイズを計算する
		/// </summary>
		private void CalcDisplaySize(){
			//表示倍率
			double rate = m_ArrayScale[comboBoxRate.SelectedIndex] / 100;
			
			// Fit-to-window takes the smaller of the width and height ratios so that a whole page
			// is visible; for example, a 600x800 viewer and a 794x1123 page give 0.756 and 0.712,
			// so 0.712 is used.
			if(rate == 0){
				double wdt = scrollViewMain.ActualWidth / m_realWidth;
				double hgt = scrollViewMain.ActualHeight / m_realHeight;
				rate = wdt > hgt ? hgt : wdt;
			}
			
			// A LayoutTransform makes the StackPanel and the scroll extent use the scaled sizes.
			// Scaling the separators too keeps each page's scaled top equal to its recorded top
			// times rate, which the page buttons rely on.
			foreach (UIElement child in stackPrintImage.Children){	// stackPrintImageの配下の要素をスキャン
                Canvas target = child as Canvas;
                Grid bdr = child as Grid;
                
				if (target != null){
					ScaleTransform scale = new ScaleTransform(rate, rate);
					target.LayoutTransform = scale;
				}
				if(bdr != null){
					ScaleTransform scale = new ScaleTransform(rate, rate);
					bdr.LayoutTransform = scale;
				}
                
			}
		}
		
		/// <summary>
		/// 印刷ボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonPrint_Click(object sender, RoutedEventArgs e){
			// Saves pending settings, then asks the owner to print with the current orientation
			// and design size; the owner must be a MainWindow, or the cast fails.
			Settings.Default.Save();
			((MainWindow)Owner).CutListPrintExecute(buttonLandscape.IsChecked.Value, m_DesignSize);
		}
		
		
		/// <summary>
		/// キャンセルボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonClose_Click(object sender, RoutedEventArgs e){
			Close();
		}
		
		/// <summary>
		/// ウィンドウが閉じられる時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Saves the orientation and design choices that the handlers below write into Settings
			// without saving.
			Settings.Default.Save();
		}
		
		/// <summary>
		/// 前のページへボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonPrevPage_Click(object sender, RoutedEventArgs e){
			
			// Computes the same rate as CalcDisplaySize, so the recorded tops can be compared with
			// the scaled VerticalOffset.
			double rate = m_ArrayScale[comboBoxRate.SelectedIndex] / 100;//画面表示倍率（％）を倍率に変換する
			if(rate == 0){
				double wdt = scrollViewMain.ActualWidth / m_realWidth;
				double hgt = scrollViewMain.ActualHeight / m_realHeight;
				rate = wdt > hgt ? hgt : wdt;
			}
			
			double current = scrollViewMain.VerticalOffset;
			// Searches backwards for the nearest page top strictly above the offset. For example,
			// with tops 0 and 1010 at rate 0.5, an offset of 600 goes to 505 and 505 goes to 0; at
			// offset 0 nothing matches and the view stays put.
			for(int i= m_PagePosition.Count - 1; i>=0; i--){
				if(current > m_PagePosition[i] * rate){
					current = m_PagePosition[i] * rate;
					break;
				}
			}
			scrollViewMain.ScrollToVerticalOffset(current);
		}
		
		/// <summary>
		/// 次のページへボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonNextPage_Click(object sender, RoutedEventArgs e){
			double rate = m_ArrayScale[comboBoxRate.SelectedIndex] / 100;//画面表示倍率（％）を倍率に変換する
			if(rate == 0){
				double wdt = scrollViewMain.ActualWidth / m_realWidth;
				double hgt = scrollViewMain.ActualHeight / m_realHeight;
				rate = wdt > hgt ? hgt : wdt;
			}
			
			double current = scrollViewMain.VerticalOffset;
			// Takes the first page top strictly below the view, so with the same tops an offset of
			// 0 goes to 505; at or past the last top nothing matches.
			for(int i=0; i<m_PagePosition.Count; i++){
				if(current < m_PagePosition[i] * rate){
					current = m_PagePosition[i] * rate;
					break;
				}
			}
			scrollViewMain.ScrollToVerticalOffset(current);
		}
		
		/// <summary>
		/// ビュースクロールが移動された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void scrollViewMain_ScrollChanged(object sender, ScrollChangedEventArgs e){
			
			if(!m_Initialized){return;}
			// With a single page, both buttons stay disabled as RemakeCanvase left them.
			if(m_listCanvas.Count <= 1){return;}
			
			double rate = m_ArrayScale[comboBoxRate.SelectedIndex] / 100;//画面表示倍率（％）を倍率に変換する
			if(rate == 0){
				double wdt = scrollViewMain.ActualWidth / m_realWidth;
				double hgt = scrollViewMain.ActualHeight / m_realHeight;
				rate = wdt > hgt ? hgt : wdt;
			}
			
			double current = scrollViewMain.VerticalOffset;
			
			// ScrollChanged also fires when zooming changes the extent, so the buttons follow
			// rescaling as well as scrolling; Next stays enabled until the offset reaches the last
			// page's scaled top.
			if(current > 0){
				buttonPrevPage.IsEnabled = true;
			}else{
				buttonPrevPage.IsEnabled = false;
			}
			
			if(current < m_PagePosition.Last() * rate){
				buttonNextPage.IsEnabled = true;
			}else{
				buttonNextPage.IsEnabled = false;
			}
			
		}
		
		/// <summary>
		/// 印刷の方向（縦横）ボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonPrintDirection_Click(object sender, RoutedEventArgs e){
			
			Cursor = Cursors.Wait;

			((MainWindow)Owner).RemakePrintData(buttonLandscape.IsChecked.Value, m_listCanvas, m_DesignSize);
			RemakeCanvase();//印刷用キャンバス作成
			CalcDisplaySize();// 印刷プレビューの表示倍率を画面に反映する
			Settings.Default.CutListPrint_IsLandscape = buttonLandscape.IsChecked.Value;
			
			Cursor = null;
		}

		/// <summary>
		/// Runs when a drag on the zoom slider ends, so the pages are regenerated once per drag;
		/// the value is copied to the main window's sliderCutListZoom before RemakePrintData.
		/// </summary>
		private void SliderCutListZoom_LostMouseCapture(object sender, MouseEventArgs e){
			
			Cursor = Cursors.Wait;

			// スライダーの値を取得
            Slider target = sender as Slider;	

			((MainWindow)Owner).sliderCutListZoom.Value = target.Value;
			((MainWindow)Owner).RemakePrintData(buttonLandscape.IsChecked.Value, m_listCanvas, m_DesignSize);
			RemakeCanvase();//印刷用キャンバス作成
			CalcDisplaySize();// 印刷プレビューの表示倍率を画面に反映する
			
			Cursor = null;
		}
		
		void ComboBoxPrintDrawing_SelectionChanged(object sender, SelectionChangedEventArgs e){

			if(!m_Initialized){return;}

			Cursor = Cursors.Wait;

			// Index 0 and any unknown index map to -1; both the index and the mapped value are
			// stored so that the constructor can restore them.
			switch(comboBoxDesign.SelectedIndex){
			case 0:
				m_DesignSize = -1;
				break;
			case 1:
				m_DesignSize = 1;
				break;
			case 2:
				m_DesignSize = 0.7;
				break;
			case 3:
				m_DesignSize = 0.5;
				break;
			default:
				m_DesignSize = -1;
				break;
			}


			((MainWindow)Owner).RemakePrintData(buttonLandscape.IsChecked.Value, m_listCanvas, m_DesignSize);
			RemakeCanvase();//印刷用キャンバス作成
			CalcDisplaySize();// 印刷プレビューの表示倍率を画面に反映する
			Settings.Default.CutListPrint_DesignSizeIdx = comboBoxDesign.SelectedIndex;
			Settings.Default.CutListPrint_DesignSize = m_DesignSize;

			Cursor = null;
		}
		
		/// <summary>
		/// キーボードの矢印キーで押されたのを検知した時のコールバック
		/// slideCutListZoomのみに反映してマウス解除イベントが発生するのを防止する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void SliderCutListZoom_KeyUp(object sender, KeyEventArgs e){
			
			// Only the arrow keys trigger a rebuild; other keys leave the pages unchanged.
			if(e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down){
				Cursor = Cursors.Wait;
				
				// スライダーの値を取得
            	Slider target = sender as Slider;	

				((MainWindow)Owner).sliderCutListZoom.Value = target.Value;
				((MainWindow)Owner).RemakePrintData(buttonLandscape.IsChecked.Value, m_listCanvas, m_DesignSize);
				RemakeCanvase();//印刷用キャンバス作成
				CalcDisplaySize();// 印刷プレビューの表示倍率を画面に反映する
				
				Cursor = null;
			}
		}
		
		/// <summary>
		/// PDFで書き出しボタンが押された時のコールバック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void buttonPDF_Click(object sender, RoutedEventArgs e){
			String ret = "";
			bool bLandscape = buttonLandscape.IsChecked.Value;
			
			string destFile = ((MainWindow)Owner).GetOutputPdfFilePath();
			// An empty path from the owner ends the export before the window is disabled.
			if(destFile.Length == 0){return;}
			
			// The window is disabled with a wait cursor during export, and finally restores both
			// even if CutListPdfExecute throws, in which case the exception message becomes ret.
			try{
				Mouse.OverrideCursor = Cursors.Wait;
				IsEnabled = false;

				ret = ((MainWindow)Owner).CutListPdfExecute(destFile, bLandscape, m_DesignSize);
				
			}catch(Exception ex){
				ret = ex.Message;
			}finally{
				IsEnabled = true;
				Mouse.OverrideCursor = null;
				// An empty ret counts as success and shows the completion text; any other text is
				// shown with the Stop icon.
				if( ret.Length == 0 ) {
					ret = caDiy3D.Properties.Resources.mainwindowprogressWindowTxt;//終了しました
			        CustomMessageBox.Show(this, 
			                            ret,
			                            caDiy3D.Properties.Resources.mainmsgTtlConf, //確認
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Asterisk );
				} else {
			        CustomMessageBox.Show(this, 
			                            ret,
			                            caDiy3D.Properties.Resources.mainmsgTtlConf, //確認
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Stop );
				}
			}
		}
	}
}
