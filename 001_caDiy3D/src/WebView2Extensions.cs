/*
 * Gives keyboard focus to the WebView2's inner native window, found as the first child (GW_CHILD)
 * of its host window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace caDiy3D
{
	public static class WebView2Extensions
	{
		public const uint GW_CHILD = 5u;

		[DllImport("user32.dll", EntryPoint = "GetWindow")]
		public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

		[DllImport("user32.dll", EntryPoint = "SetFocus")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		public static void InnerFocus(this Microsoft.Web.WebView2.Wpf.WebView2 webView2)
		{
			SetFocus(GetWindow(((HwndHost)webView2).Handle, GW_CHILD));
		}
	}
}
