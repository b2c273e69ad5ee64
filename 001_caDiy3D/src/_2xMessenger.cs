/// <summary>
/// 画面間のお知らせの窓口。MainWindow.10 が using static で取り込む（今は公開するものはない）。
/// </summary>
public static class _2xMessenger
{
}
