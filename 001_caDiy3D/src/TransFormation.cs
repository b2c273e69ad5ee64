using caDiy3D;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace caDiy3D
{
    /// <summary>
    /// ドロップダウンメニューで選択できるモード
    /// </summary>
    public enum ScrewLayout : int {
        /// <summary>
        /// Values run 0 to 6, and the digit in a name is not its value: eScrewLayout4 is 5.
        /// </summary>
        eScrewLayout1 = 0,      // レイアウト1
        eScrewLayout2,          // レイアウト2
        eScrewLayout2B,         // レイアウト2B
        eScrewLayout3A,         // レイアウト3A
        eScrewLayout3B,         // レイアウト3B
        eScrewLayout4,          // レイアウト4
        eScrewLayout5,          // レイアウト5
    };

    public enum ScrewType : int {
        Screw = 0,      // ビス
        Nail,           // 釘
    };



}
