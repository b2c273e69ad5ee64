/*
 * Code-behind for a user control whose only logic is loading its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace caDiy3D
{
    /// <summary>
    /// 規格エクスポート画面の各タブの中身(グループ→規格の2階層ツリー)
    /// </summary>
    public partial class StandardExportTreeView : UserControl
    {
        public StandardExportTreeView()
        {
            InitializeComponent();
        }
    }
}
