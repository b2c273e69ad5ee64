/*
 * Holds the fetched online model entries and derives paging from them: PageMax is the count
 * divided by ViewNum, rounded up. AddItem and the ViewNum setter recompute it, ClearItem resets
 * it, and Position is only stored for callers.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace caDiy3D
{
	public class OnlineModelInfo
	{
		//	ファイルリスト収集用
		private List<OpenListItem> m_ModelList;
		//	１ページ当たりの表示数
		private int m_ViewNum;
		//	総ページ数
		private int m_PageMax;
		//	表示中のページ位置
		private int m_PagePosition;
		//	取得したモデル数
		public int ItemNum
		{
			get { return m_ModelList.Count; }
		}
		//	取得したモデルデータ
		public OpenListItem Item(int i)
		{
			return m_ModelList[i];
		}
		//	１ページ当たりの表示数
		public int ViewNum
		{
			get
			{
				return m_ViewNum;
			}
			set
			{
				m_ViewNum = value;
				// ViewNum must be nonzero, as zero divides by zero here; 120 items at 50 per page
				// gives 2 plus 1 for the remainder, so 3 pages.
				m_PageMax = m_ModelList.Count / m_ViewNum;
				if( m_ModelList.Count % m_ViewNum > 0 )
				{
					m_PageMax++;
				}
			}
		}
		//	総ページ数
		public int PageMax
		{
			get
			{
				return m_PageMax;
			}
			set
			{
				m_PageMax = value;
			}
		}
		//	表示中のページ位置
		public int Position
		{
			get
			{
				return m_PagePosition;
			}
			set
			{
				m_PagePosition = value;
			}
		}
		//------------------------------------------------------------------------------------------
		//	機能	:	コンストラクタ
		//	引数	:	なし
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		public OnlineModelInfo()
		{
			m_ModelList = new List<OpenListItem>();
			m_ViewNum = 50;
			m_PageMax = 0;
			// Paging starts at 0 here, while ClearItem resets it to 1.
			m_PagePosition = 0;
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	要素追加
		//	引数	:	item		追加するモデル情報
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		public void AddItem( OpenListItem item)
		{
			m_ModelList.Add(item);
			m_PageMax = m_ModelList.Count / m_ViewNum;
			if( m_ModelList.Count % m_ViewNum > 0 )
			{
				m_PageMax++;
			}
		}

		//------------------------------------------------------------------------------------------
		//	機能	:	要素削除
		//	引数	:	clearImage		サムネイル画像を削除する場合はtrue
		//	戻り値	:	無し
		//------------------------------------------------------------------------------------------
		public void ClearItem(bool clearImage = true)
		{
			// Each entry is collapsed in the UI before the list drops it; passing false keeps the
			// thumbnails in memory.
			foreach( OpenListItem element in m_ModelList )
			{
				element.Visibility = Visibility.Collapsed;
				if( clearImage )
				{
					element.imgFileImage.Source = null;
				}
			}

			m_ModelList.Clear();
			m_PageMax = 1;		//	表示上は１から始まるので調整
			m_PagePosition = 1;	//	表示上は１から始まるので調整
		}
	}
}
