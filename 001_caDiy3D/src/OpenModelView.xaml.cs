/*
 * A paging bar control that turns its button clicks and combo box changes into public events for a
 * parent to handle. The page combo forwards its original sender and selection args; every other
 * event sends this control and EventArgs.Empty, so handlers must read the control's state
 * themselves. The control only raises events and does not change pages or apply filters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using caDiy3D.Properties;

namespace caDiy3D
{
	public partial class OnlineModelView : UserControl
	{
		/// <summary>
		/// Unlike the other events, this passes the combo box itself as sender along with the
		/// selection change details.
		/// </summary>
		public event EventHandler<SelectionChangedEventArgs> ComboPageSelectionChanged;
		protected virtual void OnComboPageSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null reference.
			EventHandler<SelectionChangedEventArgs> handler = ComboPageSelectionChanged;
			if( handler != null )
			{
				handler(sender, e);
			}
		}
		/// <summary>
		/// Raised for the next page button; the parent decides the new page and updates the labels.
		/// </summary>
		public event EventHandler<EventArgs> ViewNextClick;
		protected virtual void OnViewNextClick(EventArgs e)
		{
			EventHandler<EventArgs> handler = ViewNextClick;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised for the previous page button with no data attached.
		/// </summary>
		public event EventHandler<EventArgs> ViewPreviousClick;
		protected virtual void OnViewPreviousClick(EventArgs e)
		{
			EventHandler<EventArgs> handler = ViewPreviousClick;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised for the last page button with no data attached.
		/// </summary>
		public event EventHandler<EventArgs> ViewLastClick;
		protected virtual void OnViewLastClick(EventArgs e)
		{
			EventHandler<EventArgs> handler = ViewLastClick;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Raised for the first page button with no data attached.
		/// </summary>
		public event EventHandler<EventArgs> ViewFirstClick;
		protected virtual void OnViewFirstClick( EventArgs e)
		{
			EventHandler<EventArgs> handler = ViewFirstClick;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// The selected filter is not passed along, so handlers read the filter combo box directly.
		/// </summary>
		public event EventHandler<EventArgs> ComboBoxFilteringSelectionChanged;
		protected virtual void OnComboBoxFilteringSelectionChanged(EventArgs e)
		{
			EventHandler<EventArgs> handler = ComboBoxFilteringSelectionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		//------------------------------------------------------------------------------------------
		//	機能	:	ユーザーコントロールのコンストラクタ
		//	引数	:	なし
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		public OnlineModelView()
		{
			// ユーザーコントロールの初期化
			this.InitializeComponent();
			// 表示の初期化
			this.lblViewPageNo.Content = "1 / 1";
			// Shows zero items followed by the localized label text until the parent fills in real
			// counts.
			this.lblViewInfo.Content = "0" + caDiy3D.Properties.Resources.OlstWndlblViewInfoPageListVeiw;
			// The progress bar stays hidden until the parent shows it.
			this.progressBar.Visibility = Visibility.Collapsed;
		}
		//	ページ番号コンボボックスの選択変更
		private void cmPageNum_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			OnComboPageSelectionChanged(sender, e);
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	前ページボタンを押下
		//	引数	:	sender	押されたコントロール
		//				e		イベント発生時のイベント
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		private void btnViewPrevious_Click(object sender, RoutedEventArgs e)
		{
			OnViewPreviousClick(EventArgs.Empty);
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	次ページボタンを押下
		//	引数	:	sender	押されたコントロール
		//				e		イベント発生時のイベント
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		private void btnViewNext_Click(object sender, RoutedEventArgs e)
		{
			OnViewNextClick(EventArgs.Empty);
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	最終ページボタンを押下
		//	引数	:	sender	押されたコントロール
		//				e		イベント発生時のイベント
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		private void btnViewLast_Click(object sender, RoutedEventArgs e)
		{
			OnViewLastClick(EventArgs.Empty);
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	先頭ページボタンを押下
		//	引数	:	sender	押されたコントロール
		//				e		イベント発生時のイベント
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		private void btnViewFirst_Click(object sender, RoutedEventArgs e)
		{
			OnViewFirstClick(EventArgs.Empty);
		}


		//------------------------------------------------------------------------------------------
		//	機能	:	フィルタリング選択時の挙動
		//	引数	:	sender	イベント発生元のコントロール
		//				e		イベント発生時のイベント
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		private void comboBoxFiltering_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			OnComboBoxFilteringSelectionChanged(EventArgs.Empty);
		}
	}
}
