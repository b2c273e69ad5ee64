/*
 * Shows an estimate for the ePreCut cutting service beside an embedded WebView2 page. The
 * constructor splits the given cut-list elements into groups at each CutBaseSeparator and keeps
 * only ePreCut boards. It adds each group to estimateList and sums the returned cost and weight.
 * Cutting, data-conversion and weight-based shipping fees are then added before the total is
 * shown. Once IsNeedInnerFocus is set, window activation, mouse, move, resize and state events
 * keep pushing focus into the web view.
 */
using System.Windows;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using MahApps.Metro.Controls;
using System;
using caDiy3D.Properties;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace caDiy3D
{
    /// <summary>
    /// EPreCutServiceWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class EPreCutServiceWindow : MetroWindow
    {
        public EPreCutServiceWindow(List<UIElement> cutListPartsList)
        {
            InitializeComponent();

            // Most window events are subscribed only on Loaded, so SetInnerFocus is not triggered
            // during construction.
            Loaded += EPreCutServiceWindow_Loaded;
            Closing += Window_Closing;


            CutBaseControl control = null;
            EstimateList.TotalValue totalValue = new EstimateList.TotalValue();
            EstimateList.TotalValue totalValue2 = new EstimateList.TotalValue();
            List<CutBaseControl> tmpBaseList = new List<CutBaseControl>();
            List<CutBaseControl> caluculationList = new List<CutBaseControl>();

            foreach (var elem in cutListPartsList)
            {
                // A separator closes the current group. An empty group, such as from two
                // separators in a row or a leading one, is skipped so no empty entry is added.
                if(elem is CutBaseSeparator && tmpBaseList.Count > 0)
                {
                    totalValue2 = estimateList.Add(tmpBaseList);
                    totalValue.Cost += totalValue2.Cost;
                    totalValue.Weight += totalValue2.Weight;
                    tmpBaseList.Clear();
                }

                control = elem as CutBaseControl;
                // Boards of other brands are dropped from both the per-group list and the list
                // used for the cutting fee.
                if (control != null && control.BrandName == Properties.Resources.ePreCut)
                {
                    tmpBaseList.Add(control);
                    caluculationList.Add(control);
                }

            }

            //最後のダンボール判定
            if(tmpBaseList.Count > 0)
            {
                totalValue2 = estimateList.Add(tmpBaseList);
                totalValue.Cost += totalValue2.Cost;
                totalValue.Weight += totalValue2.Weight;
                tmpBaseList.Clear();
            }

            // The cutting fee uses every ePreCut board across all groups. Shipping is priced on
            // the summed weight, so it must come after all groups are added.
            totalValue.Cost += CreateEstimateListItem_CuttingFee(caluculationList);
            totalValue.Cost += estimateList.AddDataConversionFee();
            totalValue.Cost += estimateList.Add_ShippingFee(totalValue.Weight);

            estimateList.SetTotalValueText(totalValue);
        }


        private void buttonWindowClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }



        public float CreateEstimateListItem_CuttingFee(List<CutBaseControl> base_list)
        {
            string count_Title = Properties.Resources.EPreCutServiceCuttingCharge;
            // The unit amount of 100 is passed to Add_CuttingFee together with the cut count.
            int unit_Amount = 100;
            int count = 0;

            foreach(CutBaseControl parentElem in base_list)
            {
                // Rounding to 4 decimals lets sizes that differ only by floating-point noise
                // compare equal. Part height is compared with board width (X), and part width with
                // board depth (Z).
                double parentWidth = Math.Round(parentElem.Size.X, 4);
                double parentDepth = Math.Round(parentElem.Size.Z, 4);

                foreach (CutPartsControl childElem in parentElem.PartsList) 
                { 

                    double childWidth = Math.Round(childElem.Size.X, 4);
                    double childHeight = Math.Round(childElem.Size.Y, 4);

                    //回転せず縦横比が親の形に一致しているなら何もしない
                    if(childHeight == parentWidth && childWidth == parentDepth)
                    {
                        // Each part is charged by how many of its sides need a cut. On a 600×900
                        // board, a 600×900 part needs 0 cuts, 600×450 needs 1 and 300×450 needs 2.
                        // A part larger than the board in either dimension adds nothing.
                        continue;
                    }
                    else if(childHeight == parentWidth && childWidth < parentDepth)
                    {
                        count += 1;
                    }
                    else if(childHeight < parentWidth && childWidth == parentDepth )
                    {
                        count += 1;
                    }
                    else if(childHeight < parentWidth && childWidth < parentDepth)
                    {
                        count += 2;
                    }


                }
            }

            return estimateList.Add_CuttingFee(count_Title,unit_Amount,count);
        }

        public async Task InitializeAsync()
        {
            string userDataFolder = _2xUtility.UserAppDataPath;

            // The WebView2 environment keeps its data in the application's user data folder.
            // EnsureCoreWebView2Async must finish before CoreWebView2 exists.
            CoreWebView2Environment envOptions = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
            await webView.EnsureCoreWebView2Async(envOptions);
        }

        private void WebView_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // If initialization failed, CoreWebView2 stays null and the page is not loaded.
            if (webView.CoreWebView2 == null)
            {
                return;
            }

          // The browser's default right-click menu is turned off before navigating to the fixed
          // service page.
          webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;

          webView.CoreWebView2.Navigate("https://cutting-service.example/");
        }


        /// <summary>
        /// Defaults to false, so focus handling stays off until a caller enables it.
        /// </summary>
        public bool IsNeedInnerFocus { get; set; }

        private void EPreCutServiceWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Activated += Window_Activated;
            Deactivated += Window_Deactivated;
            MouseEnter += Window_MouseEnter;
            MouseLeave += Window_MouseLeave;
            MouseMove += Window_MouseMove;
            LocationChanged += Window_LocationChanged;
            SizeChanged += Window_SizeChanged;
            StateChanged += Window_StateChanged;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cleared on closing so later events do not move focus into a web view being torn
            // down.
            IsNeedInnerFocus = false;
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            SetInnerFocus();
        }

        private void SetInnerFocus()
        {
            // Focus moves only when enabled, the window is loaded and the web view core exists.
            // Then InnerFocus is called on the web view, and the window is focused.
            if (!IsNeedInnerFocus) { return; }
            if (!IsLoaded) { return; }
            if (webView == null || webView.CoreWebView2 == null) { return; }
            webView.InnerFocus();
            Focus();
        }

        private void Window_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            SetInnerFocus();
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // A minimized window is skipped so it does not take focus.
            if (WindowState != WindowState.Minimized)
            {
                SetInnerFocus();
            }
        }

    }
}
