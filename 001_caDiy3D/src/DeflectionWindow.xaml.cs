/*
 * Estimates beam deflection from section width, height, length, load and a Young's modulus that is
 * picked by wood class or typed in. The constructor can prefill the three dimensions from a lumber
 * or board model. ButtonDeflection_Click parses the text boxes, rejects a zero length, load, width
 * or height, and writes two deflections in millimetres to the labels. The other handlers swap
 * width and height, select text on hover or focus, and close the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace caDiy3D{
	/// <summary>
	/// DeflectionWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class DeflectionWindow : MetroWindow{
		public DeflectionWindow(){
			InitializeComponent();
		}
		public DeflectionWindow(_2xObject model){
			InitializeComponent();
			if(model != null){
				SetObject(model);
			}
		}
		private void SetObject(_2xObject model){
			if(model as _2xLumber != null){
				// Model sizes are multiplied by 1000 and shown to one decimal, giving the
				// millimetre values that ButtonDeflection_Click later divides by 10; both model
				// types use the same mapping.
				textboxDeflectionW.Text = string.Format("{0:F1}", model.Size.X * 1000);
				textboxDeflectionH.Text = string.Format("{0:F1}", model.Size.Y * 1000);
				textboxDeflectionL.Text = string.Format("{0:F1}", model.Size.Z * 1000);
			}
			if(model as _2xBoard != null){
				textboxDeflectionW.Text = string.Format("{0:F1}", model.Size.X * 1000);
				textboxDeflectionH.Text = string.Format("{0:F1}", model.Size.Y * 1000);
				textboxDeflectionL.Text = string.Format("{0:F1}", model.Size.Z * 1000);
			}
		}
		private void ButtonDeflection_Click(object sender, RoutedEventArgs e){
			// Each value starts at 0, and a length, load, width or height still at 0 after parsing
			// is reported as not entered, with focus moved to that box.
			float L, W, H, I, P, DyLC, DyCL, E;
			W = 0;
			H = 0;
			L = 0;
			P = 0;
			I = 0;
			E = 0;
			_2xMath.GetText2Float(textboxDeflectionW.Text, ref W);
			_2xMath.GetText2Float(textboxDeflectionH.Text, ref H);
			_2xMath.GetText2Float(textboxDeflectionL.Text, ref L);
			_2xMath.GetText2Float(textboxDeflectionP.Text, ref P);
			_2xMath.GetText2Float(textboxYoung.Text, ref E);
			
			//入力チェック
			if(L == 0){
				var tmpmsgLengthEmpty = caDiy3D.Properties.Resources.mainmsgDeflactionLengthEmpty;//長さが未入力です
				CustomMessageBox.Show(this, 
			                            tmpmsgLengthEmpty,
			                            caDiy3D.Properties.Resources.mainmsgTtlDeflaction, //たわみ
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Exclamation );

				textboxDeflectionL.Focus();
				return;
			}
			if(P == 0){
				var tmpmsgWeightEmpty = caDiy3D.Properties.Resources.mainmsgDeflactionWeightEmpty;//荷重が未入力です
				CustomMessageBox.Show(this, 
			                            tmpmsgWeightEmpty,
			                            caDiy3D.Properties.Resources.mainmsgTtlDeflaction, //たわみ
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Exclamation );
				textboxDeflectionP.Focus();
				return;
			}
			if(W == 0){
				var tmpmsgWidthEmpty = caDiy3D.Properties.Resources.mainmsgDeflactionWidthEmpty;//幅が未入力です
				CustomMessageBox.Show(this, 
			                            tmpmsgWidthEmpty,
			                            caDiy3D.Properties.Resources.mainmsgTtlDeflaction, //たわみ
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Exclamation );
				textboxDeflectionW.Focus();
				return;
			}
			if(H == 0){
				var tmpmsgHeightEmpty = caDiy3D.Properties.Resources.mainmsgDeflactionHeightEmpty;//高さが未入力です
				CustomMessageBox.Show(this, 
			                            tmpmsgHeightEmpty,
			                            caDiy3D.Properties.Resources.mainmsgTtlDeflaction, //たわみ
			                            MessageBoxButton.OK,
			                            MessageBoxImage.Exclamation );
				textboxDeflectionH.Focus();
				return;
			}
			
			//mmからcmに
			L /= 10;
			W /= 10;
			H /= 10;
			
			// I = W·H³/12 is the second moment of a rectangular section about its width axis. DyLC
			// is P·L³/(48·E·I), a simply supported span loaded at its centre, and DyCL is
			// P·L³/(3·E·I), a cantilever loaded at its end. E is multiplied by 1000, and the final
			// *10 turns centimetres back into millimetres. Example: W 40 and H 90 mm become 4 and
			// 9 cm, so I = 4·729/12 = 243.
			I = W * H * H * H / 12;
			DyLC = P * L * L * L / (48 * I * E * 1000) * 10;
			DyCL = P * L * L * L / (3 * I * E * 1000) * 10;
			
			labelDeflection1.Content = string.Format("{0:F1}mm", DyLC);
			labelDeflection2.Content = string.Format("{0:F1}mm", DyCL);
		}
		
		private void comboboxWoodClass_SelectionChanged(object sender, SelectionChangedEventArgs e){
			// SelectionChanged can fire while the XAML is still loading, before textboxYoung
			// exists, and the null test skips that call. Each class index writes a fixed value
			// into textboxYoung, which the calculation reads as E; an index above 12 leaves the
			// text unchanged.
			if (textboxYoung == null){return;}
			switch(comboboxWoodClass.SelectedIndex){
			case 0:
				textboxYoung.Text = "220";
				break;
			case 1:
				textboxYoung.Text = "185";
				break;
			case 2:
				textboxYoung.Text = "160";
				break;
			case 3:
				textboxYoung.Text = "145";
				break;
			case 4:
				textboxYoung.Text = "125";
				break;
			case 5:
				textboxYoung.Text = "120";
				break;
			case 6:
				textboxYoung.Text = "115";
				break;
			case 7:
				textboxYoung.Text = "100";
				break;
			case 8:
				textboxYoung.Text = "90";
				break;
			case 9:
				textboxYoung.Text = "85";
				break;
			case 10:
				textboxYoung.Text = "80";
				break;
			case 11:
				textboxYoung.Text = "75";
				break;
			case 12:
				textboxYoung.Text = "50";
				break;
			};
		}
		
        /// <summary>
        /// Hovering over a box focuses it and selects its text, so typing replaces the old value.
        /// </summary>
        void textBox_MouseEnter(object sender, MouseEventArgs e) {
            var textbox = sender as TextBox;
            if (textbox != null){
            	textbox.SelectAll();
            	textbox.Focus();
			}
        }
		void textbox_GotFocus(object sender, RoutedEventArgs e) {
            var tb = sender as TextBox;
            if (tb != null){
            	tb.SelectAll();
			}
		}
		
		/// <summary>
		/// Swaps the width and height texts, so the next calculation uses the section turned on its
		/// side.
		/// </summary>
		private void ButtonChange_Click(object sender, RoutedEventArgs e){
			string tmp = textboxDeflectionW.Text;
			textboxDeflectionW.Text = textboxDeflectionH.Text;
			textboxDeflectionH.Text = tmp;
		}

		private void ButtonClose_Click(object sender, RoutedEventArgs e){
			// Setting DialogResult closes the window when it was opened with ShowDialog.
			DialogResult = true;
		}
	}
}
