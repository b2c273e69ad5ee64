/*
 * Clipboard container for copied parts; XmlSerializer writes it under the root _2xClipModel with a
 * version string, a handle string and the part list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace caDiy3D
{
	[Serializable]
	[XmlRoot("_2xClipModel")]
	public class _2xClipboard
	{
		//	ファイルのバージョン
		[XmlElement("Version")]
		public string Version { get; set; }

		[XmlElement("Handle")]
		public string Handle { get; set; }

		//	解析済みパーツリスト
		[XmlArray("_2xObject")]
		[XmlArrayItem(typeof(_2xLumber))]
		[XmlArrayItem(typeof(_2xBoard))]
		[XmlArrayItem(typeof(_2xCylinder))]
		[XmlArrayItem(typeof(_2xRoundBoard))]
		[XmlArrayItem(typeof(_2xPolygon))]
		[XmlArrayItem(typeof(_2xBoolean))]
		[XmlArrayItem(typeof(_2xDiyMaterial))]
		[XmlArrayItem(typeof(_2xWireMesh))]
		[XmlArrayItem(typeof(_2xComment))]
		[XmlArrayItem(typeof(_2xDimension))]
		[XmlArrayItem(typeof(_2xProtractor))]
		[XmlArrayItem(typeof(_2xScrew))]
		[XmlArrayItem(typeof(_2xPicture))]
		public List<_2xObject> listObject { get; set; }

		public _2xClipboard()
		{
			// Starts empty, so the list is never null after construction.
			this.listObject = new List<_2xObject>();
		}
	}

}
