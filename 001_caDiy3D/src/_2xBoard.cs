/*
 * Models a rectangular board. Its cut angles (eight), round sizes and round modes (four each) go
 * to and from XML as comma-separated strings, and each of those setters, the texture setter and
 * the copy constructor rebuild the shape with makeShape after changing state. XZRotation turns the
 * board a quarter turn about its own Y axis. It swaps the X and Z dimensions, remaps the cut and
 * round parameters into their new slots, composes the new orientation, and only then rebuilds.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;


namespace caDiy3D
{
    public class _2xBoard : _2xObject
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
                // Changing the texture rebuilds the whole shape, so each texture assignment during
                // XML load also triggers a rebuild.
                m_TextureID = value;
                makeShape();
            }
        }


        [XmlElement("CutValue")]
        public override string CutValueStr
        {
            get
            {
                // Joins the cut angles in index order with the invariant culture, so 22.5 is
                // always written as "22.5" on any locale and the comma can safely separate
                // entries.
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
                // Entries are written from index 0 in order. A shorter list leaves the later
                // angles as they were, and a parse failure throws part way with the earlier
                // entries already changed and no rebuild.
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
                // Same format as the cut string: four sizes, invariant culture, comma-separated,
                // which is what the setter below parses back.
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
                // Always exactly four entries, for example "0,1,0,2". No culture is passed when
                // writing or parsing the modes.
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
        public _2xBoard()
        {
            // This is a Model
            m_ModelType = ModelType.eModelTypePineBoard;

            // The default board only sets its box corners from m_Size; makeShape is not called
            // here.
            SetSquareVertex(m_Size, ref m_Vertex);

        }

        public _2xBoard(_2xObject model) : base(model)
        {
            // Copies all eight cut angles and the four round sizes and modes from the source
            // before makeShape, so the first build uses the copied values. The source arrays must
            // hold at least those counts.
            for(int i = 0; i < 8; i++)
            {
                //図形から切り取る角度
                m_CutAngles[i] = model.CutAngles[i];
            }
            for (int i = 0; i < 4; i++)
            {
                //丸め加工サイズと種類
                m_RoundSizes[i] = model.RoundSizes[i];
                m_RoundModes[i] = model.RoundModes[i];
            }
            makeShape();
        }

		/// <summary>
		/// XZ軸回転
		/// </summary>
		public void XZRotation()
        {

			// The old values are copied out first because the remapping below overwrites entries
			// it still needs to read.
			float[] AngleSave = new float[8];//カット
			float[] RoundSizeSave = new float[4];//丸めサイズ
			int[] RoundModeSave = new int[4];//丸めモード

			// パラメータ退避
			m_CutAngles.CopyTo(AngleSave, 0);
			m_RoundSizes.CopyTo(RoundSizeSave, 0);
			m_RoundModes.CopyTo(RoundModeSave, 0);

			// 直方体は寸法交換のみ
			float x = m_Size.X;
			// For a box, swapping X and Z is the whole size change: (300, 20, 900) becomes (900,
			// 20, 300) while Y stays.
			m_Size.X = m_Size.Z;
			m_Size.Z = x;

			// カットパラメータ交換
			m_CutAngles[0] = AngleSave[4] * -1;
			// Each cut angle moves to a new index and half of the moves also flip sign. For
			// example, 15 at index 4 becomes -15 at index 0, while 15 at index 2 becomes 15 at
			// index 4.
			m_CutAngles[2] = AngleSave[6] * -1;
			m_CutAngles[4] = AngleSave[2];
			m_CutAngles[6] = AngleSave[0];
			m_CutAngles[1] = AngleSave[5] * -1;
			m_CutAngles[3] = AngleSave[7];
			m_CutAngles[5] = AngleSave[3];
			m_CutAngles[7] = AngleSave[1] * -1;

			// 丸めパラメータ交換
			m_RoundSizes[0] = RoundSizeSave[3];
			// Round sizes shift one slot up with wrap-around: [a, b, c, d] becomes [d, a, b, c].
			// The modes move in step so each size keeps its mode.
			m_RoundSizes[1] = RoundSizeSave[0];
			m_RoundSizes[2] = RoundSizeSave[1];
			m_RoundSizes[3] = RoundSizeSave[2];
			m_RoundModes[0] = RoundModeSave[3];
			m_RoundModes[1] = RoundModeSave[0];
			m_RoundModes[2] = RoundModeSave[1];
			m_RoundModes[3] = RoundModeSave[2];


			// 回転
			Vector3d axisY = new Vector3d(0.0, 1.0, 0.0);
			// The float orientation is widened to double. CreateFromQuaternion yields a pure
			// rotation, so transforming (0, 1, 0) gives the board's own Y axis in world space.
			Quaterniond q = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
			Matrix4d WorldMatrix = new Matrix4d();
			WorldMatrix = Matrix4d.CreateFromQuaternion(q);
			Vector3d axisWorldY = Vector3d.Transform(axisY, WorldMatrix);                  // オブジェクトのローカルY軸の向きを、ワールド座標に変換

			// オブジェクトのローカルY軸を中心にオブジェクトを回転
			Quaterniond qlocalY = Quaterniond.FromAxisAngle(axisWorldY, Math.PI / 2);       // オブジェクトのローカルY軸で90度回転するクォータニオン
			Quaterniond qOldRot = new Quaterniond(m_Quaternion.X, m_Quaternion.Y, m_Quaternion.Z, m_Quaternion.W);
			Quaterniond qNewRot = (qlocalY * qOldRot);  // ※「qlocalY * qWorldRotation」の順序だと、親窓のZ軸中心回転で回転軸ズレ、「qWorldRotation * qlocalZ」の順序だと、オブジェクトのローカルZ軸中心に回転する。

			// The result is narrowed back to float and assigned through the Quaternion property
			// rather than the field. makeShape runs last so the rebuild sees the new size,
			// parameters and orientation together.
			Quaternion = new OpenTK.Quaternion((float)qNewRot.X, (float)qNewRot.Y, (float)qNewRot.Z, (float)qNewRot.W);

			makeShape();
		}

    }
}
