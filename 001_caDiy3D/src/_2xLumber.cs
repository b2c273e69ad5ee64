/*
 * Models a rectangular piece of lumber with eight cut angles and four round sizes and modes, all
 * read and written as comma-separated XML strings. Every setter and the copy constructor finish
 * with makeShape, so the shape always reflects the latest parameters, while the default
 * constructor only lays out the plain box corners.
 */
using System;
using System.Globalization;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Xml;
using System.Xml.Serialization;

namespace caDiy3D
{
    public class _2xLumber : _2xObject
    {
        //--------------------------------------------------------------------------------
        // PUBLIC PROPERTY
        //--------------------------------------------------------------------------------
        [XmlElement("Texture")]
        public override int TextureID
        {
            get { return m_TextureID; }
            set
            {
                // A texture change rebuilds the shape, so loading this element from XML triggers a
                // rebuild as well.
                m_TextureID = value;
                makeShape();
            }
        }

        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            get
            {
                // Angles are joined in index order with commas and the invariant culture, for
                // example "0,45,0,0,0,0,0,0", which is the exact format the setter parses back.
                string ret = "";
                for (int i = 0; i < m_CutAngles.Length; i++)
                {
                    ret += m_CutAngles[i].ToString(CultureInfo.InvariantCulture);
                    if (i < m_CutAngles.Length - 1)
                    {
                        ret += ",";
                    }
                }
                return ret;
            }
            set
            {
                // Parsing uses the invariant culture, matching the getter, so the decimal mark
                // never splits an entry. More than the array length throws.
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_CutAngles[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
                }
                makeShape();
            }
        }

        [XmlElement("RoundValue")]
        public override string RoundValueStr
        {
            get
            {
                // Four sizes in the same invariant, comma-separated format. In the setter, fewer
                // entries leave the remaining sizes unchanged, and a bad entry throws with earlier
                // entries already stored and no rebuild.
                string ret = "";
                for (int i = 0; i < m_RoundSizes.Length; i++)
                {
                    ret += m_RoundSizes[i].ToString(CultureInfo.InvariantCulture);
                    if (i < m_RoundSizes.Length - 1)
                    {
                        ret += ",";
                    }
                }
                return ret;
            }
            set
            {
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundSizes[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
                }
                makeShape();
            }
        }

        [XmlElement("RoundModes")]
        public override string RoundModeStr
        {
            get
            {
                // Always four entries. No culture is passed when the modes are written or parsed.
                string ret = m_RoundModes[0].ToString() + "," +
                              m_RoundModes[1].ToString() + "," +
                              m_RoundModes[2].ToString() + "," +
                              m_RoundModes[3].ToString();
                return ret;
            }
            set
            {
                string[] strs = value.Split(',');
                for (int i = 0; i < strs.Length; i++)
                {
                    m_RoundModes[i] = int.Parse(strs[i]);
                }
                makeShape();
            }
        }

        //--------------------------------------------------------------------------------
        // CONSTRUCT
        //--------------------------------------------------------------------------------
        public _2xLumber()
        {
            // This is a Model
            m_ModelType = ModelType.eModelTypeLumber;

            // Only the box corners are set from m_Size; no makeShape call happens until a setter
            // or the copy constructor runs.
            SetSquareVertex(m_Size, ref m_Vertex);

        }

        public _2xLumber(_2xObject model) : base (model)
        {
            // All eight cut angles and the four round sizes and modes are copied before makeShape,
            // so the first build uses the source's values. The source arrays must have at least
            // these lengths.
            for (int i = 0; i < 8; i++)
            {
                m_CutAngles[i] = model.CutAngles[i];
            }
            for (int i = 0; i < 4; i++)
            {
                m_RoundSizes[i] = model.RoundSizes[i];
                m_RoundModes[i] = model.RoundModes[i];
            }
            makeShape();
        }
    }
}
