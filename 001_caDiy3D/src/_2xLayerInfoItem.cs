/*
 * Serializable snapshot of one layer. SetInfo copies a LayerListItem's state into it before
 * saving, and GetInfo writes the same state back onto a LayerListItem after loading. Per-part
 * visibility goes through the item's SaveLayerVisible and LoadLayerVisible. XmlSerializer skips
 * the Brush, so the colour is stored through LayerColorString instead.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Media;
using caDiy3D.Properties;

namespace caDiy3D
{
	public class _2xLayerInfoItem
	{
		private string m_LayerName;
		private int m_LayerID;
		/// <summary>
		/// Per-layer camera; null unless a LayerListItem supplies one.
		/// </summary>
		private _2xCamera m_Camera;
		private bool m_LayerVisible;               //各パーツのレイヤ表示状態
		private System.Collections.Generic.List<LayerVisibleInfo> m_LayerVisibleList;
		private bool m_LayerLocked;
		private bool m_LayerColorMode;
		private Brush m_LayerColor;

		public string LayerName
		{
			get => this.m_LayerName;
			set => this.m_LayerName = value;
		}

		public int LayerID
		{
			get => this.m_LayerID;
			set => this.m_LayerID = value;
		}

		public _2xCamera Camera
		{
			get => this.m_Camera;
			set => this.m_Camera = value;
		}

		public bool LayerVisible
		{
			get => this.m_LayerVisible;
			set => this.m_LayerVisible = value;
		}
		
		[XmlArray("_2xLayerVisibleList")]
		public System.Collections.Generic.List<LayerVisibleInfo> LayerVisibleList
		{
			get => this.m_LayerVisibleList;
			set => this.m_LayerVisibleList = value;
		}

		public bool LayerLocked
		{
			get => this.m_LayerLocked;
			set => this.m_LayerLocked = value;
		}

		public bool LayerColorMode
		{
			get => this.m_LayerColorMode;
			set => this.m_LayerColorMode = value;
		}

		[XmlIgnore]
		public Brush LayerColor
		{
			get => this.m_LayerColor;
			set => this.m_LayerColor = value;
		}
		/// <summary>
		/// A null brush round-trips as an empty string. On load the text is parsed by
		/// ColorConverter and rebuilt with FromRgb, so the alpha is dropped and the brush comes
		/// back opaque; text that isn't a colour throws.
		/// </summary>
		[XmlElement("LayerColor")]
		public string LayerColorString
		{
			get => (this.m_LayerColor != null) ? this.m_LayerColor.ToString() : "";
			set
			{
				if (value != "")
				{
					System.Windows.Media.Color color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(value);
					m_LayerColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
				}
				else
				{
					m_LayerColor = null;
				}
			}
		}
		/// <summary>
		/// Defaults to a visible, unlocked layer named from resources, with ID 0, no camera, no
		/// visibility list and no colour.
		/// </summary>
		public _2xLayerInfoItem()
		{
			this.m_LayerName = Resources._2xFilefolder;
			this.m_LayerID = 0;
			this.m_Camera = null;
			this.m_LayerVisible = true;
			this.m_LayerLocked = false;
			this.m_LayerColorMode = false;
			this.m_LayerVisibleList = null;
			this.m_LayerColor = null;
		}

		public void SetInfo(LayerListItem item)
		{
			this.m_LayerName = item.LayerText;
			this.m_LayerID = item.LayerID;
			this.m_Camera = item.Camera;
			this.m_LayerVisible = item.IsLayerVisible;
			this.m_LayerLocked = item.IsLocked;
			this.m_LayerColorMode = item.LayerColorMode;
			this.m_LayerColor = item.LayerColor;
			// Fills the field through out, replacing whatever list it held.
			item.SaveLayerVisible(out m_LayerVisibleList);
		}

		/// <summary>
		/// Inverse of SetInfo: every stored value goes back onto the item, and a null visibility
		/// list is passed through as is.
		/// </summary>
		public void GetInfo(LayerListItem item)
		{
			item.LayerText = this.m_LayerName;
			item.LayerID = this.m_LayerID;
			item.Camera = this.m_Camera;
			item.IsLayerVisible = this.m_LayerVisible;
			item.IsLocked = this.m_LayerLocked;
			item.LayerColorMode = this.m_LayerColorMode;
			item.LayerColor = this.m_LayerColor;
			item.LoadLayerVisible(this.m_LayerVisibleList);
		}
	}
}
