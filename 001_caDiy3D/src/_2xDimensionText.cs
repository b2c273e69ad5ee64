namespace caDiy3D
{
    /// <summary>
    /// 寸法文字オブジェクト（選択のコピー時に型で除外される）
    /// </summary>
    public class _2xDimensionText : _2xObject
    {
    }
}
