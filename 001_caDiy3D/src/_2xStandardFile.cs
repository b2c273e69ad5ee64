/*
 * Holds one named, numbered set of standard sizes for XML under _2xStandardFile. It has one list
 * per material category, plus DIY materials, other imported models and size presets.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace caDiy3D
{
	[XmlRoot("_2xStandardFile")]
	public class _2xStandardFile
	{
		[XmlElement("Version")]
		public string Version { get; set; }

		[XmlElement("FileSetName")]
		public string FileSetName { get; set; }

		/// <summary>
		/// Numeric identifier of the set, stored next to its name.
		/// </summary>
		[XmlElement("FileSetID")]
		public int FileSetID { get; set; }

		[XmlArray("Lumber")]
		public List<_2xStandard> ListLumber { get; set; }

		[XmlArray("PineBoard")]
		public List<_2xStandard> ListPineBoard { get; set; }

		[XmlArray("Plywood")]
		public List<_2xStandard> ListPlywood { get; set; }

		[XmlArray("Cylinder")]
		public List<_2xStandard> ListCylinder { get; set; }

		[XmlArray("RoundBoard")]
		public List<_2xStandard> ListRoundBoard { get; set; }

		[XmlArray("DiyMaterial")]
		public List<DiyMaterialInfo> ListDiyMaterial { get; set; }

		[XmlArray("OtherObject")]
		public List<_2xStandardInportModel> ListOtherObject { get; set; }

		[XmlArray("SizePreset")]
		public List<_2xStandard> ListSizePreset { get; set; }

		/// <summary>
		/// Every list starts empty, so none is null when its element is missing from a loaded file.
		/// </summary>
		public _2xStandardFile()
		{
			this.ListLumber = new List<_2xStandard>();
			this.ListPineBoard = new List<_2xStandard>();
			this.ListPlywood = new List<_2xStandard>();
			this.ListCylinder = new List<_2xStandard>();
			this.ListRoundBoard = new List<_2xStandard>();
			this.ListDiyMaterial = new List<DiyMaterialInfo>();
			this.ListOtherObject = new List<_2xStandardInportModel>();
			this.ListSizePreset = new List<_2xStandard>();
		}
	}
}
