using MahApps.Metro.Controls;
using System.Windows.Controls;
using System.Windows;
using OpenTK;
using OpenTK.Graphics;
using System.Windows.Controls.Primitives;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
    }
}
