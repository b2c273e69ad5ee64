/*
 * Root object of a saved model, read and written by XmlSerializer under the element _2xModel. It
 * gathers document-wide text and view settings, the scene camera, per-layer and supporting tables,
 * the parts and the cut list. The constructor fills in defaults first, so an element missing from
 * a loaded document keeps its default value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace caDiy3D
{
	[XmlRoot("_2xModel")]
	public class _2xFile
	{
		//	ファイルのバージョン
		[XmlElement("Version")]
		public string Version { get; set; }

		[XmlElement("User")]
		public string user { get; set; }

		[XmlElement("Thumbnail")]
		public string thumbnail { get; set; }

		/// <summary>
		/// A fresh camera with its own defaults, so a document without a Camera element still has
		/// one.
		/// </summary>
		[XmlElement("Camera")]
		public _2xCamera camera { get; set; }

		[XmlElement("ObjectTextSize")]
		public TextSize ObjectTextSize { get; set; }

		[XmlElement("ObjectTextBillboard")]
		public bool ObjectTextBillboard { get; set; }

		[XmlElement("ObjectTextStyle")]
		public System.Drawing.FontStyle ObjectTextStyle { get; set; }

		[XmlElement("ObjectTextFont")]
		public string ObjectTextFont { get; set; }

		/// <summary>
		/// Stored separately from the camera's own view mode.
		/// </summary>
		[XmlElement("Perspective")]
		public PersMode Perspective { get; set; }

		[XmlElement("SceneDrawMode")]
		public ModelDrawMode SceneDrawMode { get; set; }

		[XmlArray("_2xLayer")]
		public List<_2xLayerInfoItem> listLayer { get; set; }

		[XmlArray("_2xPaint")]
		public List<_2xPaintings> listPaint { get; set; }

		[XmlArray("_2xBooleanMeshInfo")]
		public List<_2xBooleanMeshInfo> listBooleanMeshInfo { get; set; }

		[XmlArray("_2xPictureImageInfos")]
		public List<_2xPictureImageInfo> listPictureImageInfo { get; set; }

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

		/// <summary>
		/// Cut-list entries are stored polymorphically; only these four subtypes can appear in the
		/// list.
		/// </summary>
		[XmlArray("CutList")]
		[XmlArrayItem(typeof(CutListPartsSeparator))]
		[XmlArrayItem(typeof(CutListPartsBase))]
		[XmlArrayItem(typeof(CutListPartsComment))]
		[XmlArrayItem(typeof(CutListPartsNewPage))]
		public List<CutListParts> listCutListParts { get; set; }

		public _2xFile()
		{
			// Version and user stay null until set; the thumbnail starts as an empty string and
			// every list starts empty rather than null.
			this.thumbnail = "";
			this.camera = new _2xCamera();
			this.ObjectTextSize = TextSize.e_TextSizeNon;

			this.ObjectTextBillboard = false;
			this.ObjectTextStyle = System.Drawing.FontStyle.Regular;
			this.ObjectTextFont = "Meiryo UI";

			this.Perspective = PersMode.e_PersNone;
			this.SceneDrawMode = ModelDrawMode.eDrawFaceAndEdge;

			this.listLayer = new List<_2xLayerInfoItem>();

			this.listPaint = new List<_2xPaintings>();

			this.listBooleanMeshInfo = new List<_2xBooleanMeshInfo>();

			this.listPictureImageInfo = new List<_2xPictureImageInfo>();

			this.listObject = new List<_2xObject>();

			this.listCutListParts = new List<CutListParts>();
		}
	}
}
