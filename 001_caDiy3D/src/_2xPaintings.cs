/*
 * Data types for one paint and its size or price entries, stored as XML. _2xPaintings keeps its
 * color as a WPF Color and reads and writes it to XML as a string. The maker and brand values pass
 * through CsvDealingLanguage whenever they are set. The copy constructor makes new detail objects,
 * so a copied paint's detail list is independent of the source. _2xPaintDetail stores capacity,
 * area and price and builds display text from resource format strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Media;

namespace caDiy3D
{
    [Serializable]
    public class _2xPaintDetail
    {
        /// <summary>
        /// Only these three numbers go into the XML; the text properties below are rebuilt from
        /// them each time they are read.
        /// </summary>
        [XmlElement("Capacity")]
        public float capacity;
        [XmlElement("Area")]
        public float area;
        [XmlElement("Price")]
        public float price;
        [XmlIgnore]
        public string Detail
        {
            get
            {
                // The resource format string receives capacity, area, price and the square-meter
                // unit text, as arguments 0 to 3.
                string detail = string.Format(Properties.Resources._2xPaintings_Detail,
                    capacity, area, price, _2xUtility.SquareMeter);
                return detail;
            }
        }
        [XmlIgnore]
        public string DetailShort
        {
            get
            {
                // Same as Detail but without the price: capacity, area and unit text are arguments
                // 0 to 2.
                string detail = string.Format(Properties.Resources._2xPaintings_DetailShort,
                    capacity, area, _2xUtility.SquareMeter);
                return detail;
            }
        }

        public _2xPaintDetail()
        {
            this.capacity = 0.0f;
            this.area = 0.0f;
            this.price = 0.0f;
        }
        public _2xPaintDetail(_2xPaintDetail detail)
        {
            this.capacity = detail.capacity;
            this.area = detail.area;
            this.price = detail.price;
        }
    }

    [Serializable]
    public class _2xPaintings
    {
        private string  m_PaintMaker;
        private string  m_PaintBrand;
    
        [XmlElement("PaintID")]
        public int PaintID { get; set; }

        [XmlElement("PaintName")]
        public string PaintName { get; set; }

        /// <summary>
        /// XML round-trip for PaintColor: Color.ToString gives its hex text, and ColorConverter
        /// parses that text back when the element is read.
        /// </summary>
        [XmlElement("PaintColor")]
        public string PaintColorStr
        {
            get { return PaintColor.ToString(); }
            set { PaintColor = (Color)ColorConverter.ConvertFromString(value); }
        }
        [XmlIgnore]
        public Color PaintColor { get; set; }

        [XmlElement("PaintSpecular")]
        public double Specular { get; set; }

        [XmlElement("PaintMaker")]
        public string PaintMaker
        {
            get { return m_PaintMaker; }
            // The stored value is whatever GetMakerNameMultilanguage returns for the assigned
            // text, so reading it back may not give the exact string that was set.
            set { m_PaintMaker = CsvDealingLanguage.GetMakerNameMultilanguage(value); }
        }

        [XmlElement("PaintBrand")]
        public string PaintBrand
        {
            get { return m_PaintBrand; }
            // Same conversion as PaintMaker, through GetBrandNameMultilanguage.
            set { m_PaintBrand = CsvDealingLanguage.GetBrandNameMultilanguage(value); }
        }
        [XmlElement("PaintURL")]
        public string PaintURL { get; set; }
        [XmlElement("PaintImage")]
        public string PaintImage { get; set; }
        [XmlElement("PaintInfo")]
        public string PaintInfo { get; set; }
        [XmlElement("PaintTextureID")]
        public int PaintTextureID { get; set; }
        [XmlElement("PaintDetails")]
        public List<_2xPaintDetail> Details { get; set; }

        public _2xPaintings()
        {
            // -1 marks a paint with no ID yet; _2xPaintManager.AddPaint replaces any negative ID
            // with a generated one.
            this.PaintID = -1;
            this.PaintName = "";
            // Default Color has all four channels at zero.
            this.PaintColor = new Color();
            this.Specular = 0.0;
            this.PaintMaker = "";
            this.PaintBrand = "";
            this.PaintURL = "";
            this.PaintImage = "";
            this.PaintInfo = "";
            this.PaintTextureID = -1;
            this.Details = new List<_2xPaintDetail>();
        }
        public _2xPaintings(_2xPaintings paint)
        {
            this.PaintID = paint.PaintID;
            this.PaintName = paint.PaintName;
            this.PaintColor = paint.PaintColor;
            this.Specular = paint.Specular;
            // The value passes through the maker conversion again on this assignment.
            this.PaintMaker = paint.PaintMaker;
            this.PaintBrand = paint.PaintBrand;
            this.PaintURL = paint.PaintURL;
            this.PaintImage = paint.PaintImage;
            this.PaintInfo = paint.PaintInfo;
            this.PaintTextureID = paint.PaintTextureID;
            // Each detail is copied, so later edits to this paint's details do not reach the
            // source paint.
            this.Details = new List<_2xPaintDetail>();
            foreach (_2xPaintDetail detail in paint.Details)
            {
                this.Details.Add(new _2xPaintDetail(detail));
            }
        }

        /// <summary>
        /// Stores the caller's instance, not a copy.
        /// </summary>
        public void AddDetail(_2xPaintDetail detail)
        {
            if (this.Details != null)
            {
                this.Details.Add(detail);
            }
        }
        public void RemoveDetail(_2xPaintDetail detail)
        {
            if (this.Details != null)
            {
                this.Details.Remove(detail);
            }
        }
        /// <summary>
        /// Moves the detail one place toward the front; it does nothing when the detail is already
        /// first.
        /// </summary>
        public void ExchangePrevDetail(_2xPaintDetail detail)
        {
            if (this.Details != null)
            {
                int index = this.Details.IndexOf(detail);
                if (index == 0)
                {
                    return;
                }
                index--;
                this.Details.Remove(detail);
                this.Details.Insert(index, detail);
            }
        }
        /// <summary>
        /// Moves the detail one place toward the end; it does nothing when the detail is already
        /// last.
        /// </summary>
        public void ExchangeNextDetail(_2xPaintDetail detail)
        {
            if (this.Details != null)
            {
                int index = this.Details.IndexOf(detail);
                if (index >= this.Details.Count - 1)
                {
                    return;
                }
                index++;
                this.Details.Remove(detail);
                this.Details.Insert(index, detail);
            }
        }
    }
}
