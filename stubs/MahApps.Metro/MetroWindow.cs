// Stand-in for MahApps.Metro (not served by NuGet here): only the window base class the program uses.
using System.Windows;

[assembly: System.Windows.Markup.XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>A plain WPF window; ShowMaxRestoreButton hides or shows the maximise button.</summary>
    public class MetroWindow : Window
    {
        public bool ShowMaxRestoreButton
        {
            get { return ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip; }
            set
            {
                if (value) { if (ResizeMode == ResizeMode.CanMinimize) ResizeMode = ResizeMode.CanResize; }
                else if (ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip) ResizeMode = ResizeMode.CanMinimize;
            }
        }
    }
}
