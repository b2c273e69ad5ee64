/*
 * Shows the blog article list in a WebView2 inside a notification window and records what the user
 * chose before it closes. Callers read IsCancelClose, IsArticleClicked, ClickedArticleID and
 * HasCheckedAlreadyRead after closing; only the OK button and a navigation away from the list set
 * IsCancelClose to false. Updates must be assigned before InitializeAsync or any Set*Render call,
 * since these read it. m_IsClosing stops the Activated and Deactivated handlers from reloading the
 * list while the window is shutting down, and GotFocus clears it again.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Microsoft.Web.WebView2.Core;
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace caDiy3D
{
	public partial class NotifyNewBlogArticlesWindow : MetroWindow
	{
		/// <summary>
		/// Starts true, so any close that is neither OK nor an article click reports a cancel.
		/// </summary>
		public bool IsCancelClose { get; private set; } = true;
		public _2xUpdates Updates { get; set; }
		public int ClickedArticleID { get; set; }
		public bool HasCheckedAlreadyRead { get; set; }
		public bool IsArticleClicked { get; set; }

		private bool m_IsClosing = false;	//	画面を閉じているかどうか

		public NotifyNewBlogArticlesWindow()
		{
			InitializeComponent();
		}
		private void buttonNotifyUpdateOK_Click(object sender, RoutedEventArgs e)
		{
			m_IsClosing = true;

			if( checkBoxNotNotify.IsChecked == true )
			{
				Updates.SetNotNotify_BlogArticlesID = true;
			}
			else
			{
				Updates.SetNotNotify_BlogArticlesID = false;
			}

			// When the box is disabled (trial mode), or enabled but unchecked,
			// HasCheckedAlreadyRead keeps whatever value it already had.
			if( checkBoxMarkAllAsRead.IsEnabled )
			{
				if( checkBoxMarkAllAsRead.IsChecked == true )
				{
					HasCheckedAlreadyRead = true;
				}
			}

			IsArticleClicked = false;
			IsCancelClose = false;
			this.Close();
			webView2.Dispose();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += delegate { DragMove(); };
			Activated += NotifyNewBlogArticlesWindow_Activated;
			Deactivated += NotifyNewBlogArticlesWindow_Deactivated;
			GotFocus += NotifyNewBlogArticlesWindow_GotFocus;
		}

		/// <summary>
		/// Despite being the minimize button, this closes the window through buttonClose_Click,
		/// reporting a cancel with nothing marked as read.
		/// </summary>
		private void buttonMinimized_Click(object sender, RoutedEventArgs e)
		{
			HasCheckedAlreadyRead = false;
			IsArticleClicked = false;
			IsCancelClose = true;
			m_IsClosing = true;
			buttonClose_Click(sender, e);
		}

		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			IsArticleClicked = false;
			this.Close();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_IsClosing = true;
		}

		/// <summary>
		/// Trial mode forces both options off and also clears the stored not-notify flag, so it
		/// stays off whatever the OK handler later writes.
		/// </summary>
		public void SetTrialModeRender(bool isTrialMode)
		{
			if( isTrialMode )
			{
				checkBoxNotNotify.IsEnabled = false;
				checkBoxNotNotify.IsChecked = false;
				checkBoxNotNotify.ToolTip = caDiy3D.Properties.Resources.mainmenuTtipDisableLicense2;
				checkBoxMarkAllAsRead.IsEnabled = false;
				checkBoxMarkAllAsRead.IsChecked = false;
				checkBoxMarkAllAsRead.ToolTip = caDiy3D.Properties.Resources.mainmenuTtipDisableLicense2;
				Updates.SetNotNotify_BlogArticlesID = false;
			}
		}

		public void SetTabletModeRender(bool isTabletMode)
		{
			if( isTabletMode )
			{
				this.Activate();
				this.WindowState = WindowState.Maximized;
				this.Topmost = true;
				this.ShowMaxRestoreButton = false;
			}
		}

		/// <summary>
		/// Hiding the box but loading it from Updates means the OK handler writes back the stored
		/// value unchanged.
		/// </summary>
		public void SetVisibilityFromClicked()
		{
			this.checkBoxNotNotify.Visibility = System.Windows.Visibility.Hidden;
			this.checkBoxNotNotify.IsChecked = Updates.GetNotNotify_BlogArticlesID;
		}

		public async Task InitializeAsync()
		{
			// WebView2 keeps its browser data under the application's user data folder instead of
			// its default location.
			string userDataDir = _2xUtility.UserAppDataPath;
			var env = await CoreWebView2Environment.CreateAsync(null, userDataDir);
			await webView2.EnsureCoreWebView2Async(env);
		}

		/// <summary>
		/// Runs once the browser is ready; if initialization failed CoreWebView2 is null and
		/// nothing is loaded.
		/// </summary>
		private void WebView2_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
		{
			if( webView2.CoreWebView2 == null )
			{
				return;
			}
			webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
			webView2.CoreWebView2.Navigate(Updates.LatestVersion.BlogArticlesList);
		}

		private void WebView2_NavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
		{
			Uri now = new Uri(e.Uri);
			// Any navigation whose local path differs from the list address is treated as an
			// article click, including the first load if the two do not match.
			if( now.LocalPath != Updates.LatestVersion.BlogArticlesList )
			{
				m_IsClosing = true;
				webView2.Stop();

				if( checkBoxNotNotify.IsChecked == true )
				{
					Updates.SetNotNotify_BlogArticlesID = true;
				}
				else
				{
					Updates.SetNotNotify_BlogArticlesID = false;
				}

				try
				{
					if( now.Scheme == Uri.UriSchemeHttp || now.Scheme == Uri.UriSchemeHttps )
					{
						// Only http and https links are handed to the default browser; other
						// schemes are just parsed.
						Process.Start(e.Uri);
					}
					ClickedArticleID = int.Parse(Regex.Replace(e.Uri, "(.*)(?>/?p=)", ""));
				}
				catch
				{
				}


				IsArticleClicked = true;

				if( checkBoxMarkAllAsRead.IsEnabled )
				{
					HasCheckedAlreadyRead = (bool) checkBoxMarkAllAsRead.IsChecked;
				}

				IsCancelClose = false;
				this.Close();
			}
		}

		private void NotifyNewBlogArticlesWindow_Activated(object sender, EventArgs e)
		{
			if( !this.IsLoaded )
			{
				return;
			}
			if( webView2.CoreWebView2 == null )
			{
				return;
			}
			if( m_IsClosing )
			{
				return;
			}
			// Reloads the list each time the window is activated, putting the view back on the
			// list page.
			webView2.CoreWebView2.Navigate(Updates.LatestVersion.BlogArticlesList);
			// Hands Win32 focus to the browser's child window so keyboard input reaches the page.
			webView2.InnerFocus();
		}

		private void NotifyNewBlogArticlesWindow_Deactivated(object sender, EventArgs e)
		{
			if( webView2.CoreWebView2 == null )
			{
				return;
			}
			if( m_IsClosing )
			{
				return;
			}
			webView2.CoreWebView2.Navigate(Updates.LatestVersion.BlogArticlesList);
			webView2.InnerFocus();
		}

		private void NotifyNewBlogArticlesWindow_GotFocus(object sender, RoutedEventArgs e)
		{
			m_IsClosing = false;
		}
	}
}
