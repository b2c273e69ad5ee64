/*
 * Draws a screw preview for one object. PreviewDraw places the object at its virtual location and
 * orientation, draws its edges, and derives the screws' vertical range and current height from
 * m_ScrewLength and m_ScrewPosition. It then builds the text display lists and hands off to the
 * routine for the current m_ScrewLayout. The remaining helpers draw a pair of screw holes and
 * screws, vertical guide lines, arrow triangles, and dimension labels that either lie flat on the
 * plane or turn toward the camera. They read the m_Ymin, m_Ymax and m_Yposition values and the
 * display lists that PreviewDraw sets up before dispatching. ScrewInformation is a static table
 * whose fourth column is matched against the screw diameter.
 */
using System.Collections.Generic;   //リストコレクションで必要
using System.Linq;                  //iListに必要
using System.IO;                    //常に必要

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using System.Drawing;
using System.Drawing.Imaging;


namespace caDiy3D
{
    public partial class _2xScrew : _2xObject
    {
        //ネジ情報テーブル
        public static float[,] ScrewInformation = new float[,]
        {
            { 3.6f, 0.1f, 1.2f, 1.5f },
            { 3.8f, 0.1f, 1.2f, 1.7f },
            { 4.0f, 0.1f, 1.2f, 1.9f },
            { 4.2f, 0.2f, 1.3f, 2.1f },
            { 4.8f, 0.2f, 1.4f, 2.4f },
            { 5.4f, 0.2f, 1.6f, 2.7f },
            { 6.0f, 0.3f, 1.7f, 3.3f },
            { 7.0f, 0.3f, 1.9f, 3.8f },
            { 8.2f, 0.3f, 2.3f, 4.2f },
            { 8.7f, 0.3f, 2.4f, 4.5f },
        };


        //係数描画関数
        public void PreviewDraw(_2xCamera camera)
        {
            UniqueID = -1;              //初期ファセットＩＤ
            //行列状態待避
            GL.PushMatrix();			//モデル座標系保存

            // The translation comes before the rotation, so the object turns about its own origin
            // placed at VirtualLocation. Everything drawn below, including the layout routines,
            // inherits this transform until PopMatrix.
            GL.Translate(VirtualLocation);	        //仮想展開領域位置
            Matrix4 rotation = new Matrix4();
            rotation = Matrix4.CreateFromQuaternion(m_Quaternion); //四元数から回転マトリックスへの変換
            GL.MultMatrix(ref rotation);

            //描画パラメータ設定
            GL.Color3(0.1f, 0.1f, 0.1f);
            GL.Disable(EnableCap.Lighting);             //ライト無効
            GL.LineWidth(m_LineWidth);                  //ラインの太さセット

            // 枠描画(エッジライン)
            DrawEdge(true, ref m_Vertex, m_FaceInfo);

            //ネジの全体移動幅の決定（ネジの全長の1.5倍）
            m_Ymin = -(m_ScrewLength * 1.5f);
            // Worked example: an m_ScrewLength of 0.01 gives m_Ymin -0.015 and m_Ymax 0.015. The
            // guide lines in AuxiliaryDrawLayout2B_YDir span exactly this range.
            m_Ymax = (m_ScrewLength * 1.5f);

            //ネジ移動域の決定
            m_YminMove = -(m_ScrewLength * 0.5f);
            // The move range is asymmetric: for the same length of 0.01 it runs from -0.005 to
            // 0.015.
            m_YmaxMove = (m_ScrewLength * 1.5f);

            //ネジの高さ算出
            m_Yposition = m_ScrewPosition + 0.00025f;

            //テキスト関連情報作成
            CreateTextDisplayList();

            //個別レイアウトごとの描画
            switch (m_ScrewLayout)
            {
                // Every layout routine receives true as its second argument. A layout value not
                // listed here draws only the edge frame.
                case ScrewLayout.eScrewLayout1:
                    DrawScrewLayout1(camera, true);
                    break;

                case ScrewLayout.eScrewLayout2:
                    DrawScrewLayout2(camera, true);
                    break;

                case ScrewLayout.eScrewLayout2B:
                    DrawScrewLayout2B(camera, true);
                    break;

                case ScrewLayout.eScrewLayout3A:
                    DrawScrewLayout3A(camera, true);
                    break;

                case ScrewLayout.eScrewLayout3B:
                    DrawScrewLayout3B(camera, true);
                    break;

                case ScrewLayout.eScrewLayout4:
                    DrawScrewLayout4(camera, true);
                    break;

                case ScrewLayout.eScrewLayout5:
                    DrawScrewLayout5(camera, true);
                    break;
            }

            // レイアウトを戻す
            GL.PopMatrix();
        }

        // ネジのデフォルトカラーを取得する
        private Color4 getScrewDefaultColor()
        {
            // The System.Drawing colour bytes are divided by 255 to get the 0..1 floats that
            // Color4 uses, with alpha fixed at 1.
            return new Color4(System.Drawing.Color.Silver.R / 255f, System.Drawing.Color.Silver.G / 255f, System.Drawing.Color.Silver.B / 255f, 1f);
        }

        /// <summary>
        /// Scans the rows in order and returns the first one whose fourth column divided by 1000
        /// equals ScrewDiameter exactly; for example, 0.0024 matches row 4 (2.4 / 1000). The test
        /// is exact float equality, and when no row matches the result is 0, the same as a match on
        /// the first row.
        /// </summary>
        public int GetScrewDrawInformationIndex()
        {
            for (int i = 0; i <= ScrewInformation.GetUpperBound(0); i++)
            {
                float screwSize = (float)(ScrewInformation[i, 3] / 1000f);
                if (ScrewDiameter == screwSize) return i;
            }
            return 0;
        }

        /// <summary>
        /// 矢印マーカー作成関数(垂直マーカー)
        /// </summary>
        /// <param name="tansVector">処理点</param>
        /// <param name="arrowSize">矢印の大きさ</param>
        /// <param name="direction">矢印の上向き下向き判定 1:下向き -1:上向き</param>
        private void ArrowDrawLayout2B_XDir(Vector3 tansVector, float arrowSize, float textHeight
                                                    , float textWidth, float dx, int direction)
        {
            // Draws one flat triangle in the XZ plane at tansVector. When dx leaves room for the
            // text plus twelve arrow sizes, the tip sits on the point and the base lies
            // direction*4*arrowSize along X; for example, arrowSize 0.001 and direction 1 put the
            // base at x = 0.004, z = ±0.001. Otherwise the triangle flips to the other side of the
            // point and shifts by half the text height in -Z.
            GL.PushMatrix();
            GL.Translate(tansVector);            //処理点に移動
            GL.Begin(PrimitiveType.Triangles);
            if (dx > (textWidth + (arrowSize * 12)))
            {
                float arrowSizeAuxiliary = direction * (arrowSize * 4);
                GL.Vertex3(new Vector3(arrowSizeAuxiliary, 0, arrowSize));
                GL.Vertex3(new Vector3(0, 0, 0));
                GL.Vertex3(new Vector3(arrowSizeAuxiliary, 0, -arrowSize));
            }
            else
            {
                float arrowSizeAuxiliary = direction * (-arrowSize * 4);
                GL.Vertex3(new Vector3(arrowSizeAuxiliary, 0, arrowSize - (textHeight / 2)));
                GL.Vertex3(new Vector3(0, 0, -(textHeight / 2)));
                GL.Vertex3(new Vector3(arrowSizeAuxiliary, 0, -arrowSize - (textHeight / 2)));
            }
            GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// 矢印マーカー作成関数(水平マーカー)
        /// </summary>
        /// <param name="tansVector">処理点</param>
        /// <param name="arrowSize">矢印の大きさ</param>
        /// <param name="direction">矢印の上向き下向き判定 1:下向き -1:上向き</param>
        private void ArrowDrawLayout2B_YDir(Vector3 tansVector, float arrowSize, float textHeight
                                                        , float textWidth, float dz, int direction)
        {
            // Works like the X version with the axes exchanged: the base lies along Z, and the
            // flipped case shifts the triangle by half the text height in -X.
            GL.PushMatrix();
            GL.Translate(tansVector);                      //処理点に移動
            GL.Begin(PrimitiveType.Triangles);
            if (dz > (textWidth + (arrowSize * 12)))
            {
                float arrowSizeAuxiliary = direction * (arrowSize * 4);
                GL.Vertex3(new Vector3(arrowSize, 0, arrowSizeAuxiliary));
                GL.Vertex3(new Vector3(0, 0, 0));
                GL.Vertex3(new Vector3(-arrowSize, 0, arrowSizeAuxiliary));
            }
            else
            {
                float arrowSizeAuxiliary = direction * (-arrowSize * 4);
                GL.Vertex3(new Vector3(arrowSize - (textHeight / 2), 0, arrowSizeAuxiliary));
                GL.Vertex3(new Vector3(-(textHeight / 2), 0, 0));
                GL.Vertex3(new Vector3(-arrowSize - (textHeight / 2), 0, arrowSizeAuxiliary));
            }
            GL.End();
            GL.PopMatrix();
        }


        /// <summary>
        /// 2BレイアウトのX軸上の各点寸法のテキスト
        /// </summary>
        /// <param name="camera">状態</param>
        /// <param name="Size">高さ</param>
        /// <param name="rate">比率</param>
        /// <param name="textIndex">テキスト配列とサイズ情報の開始位置</param>
        private void TextDraw2BLayout_X(_2xCamera camera, Vector3 Size, float rate, int textIndex)
        {

            // Splits Size.X into an arrow segment of Size.X/6 (minimum 0.01) and the remainder.
            // For example, a Size.X of 0.06 gives arrowLineLength 0.01, lineLengthX 0.05,
            // arrowlenth1 0.02 and arrowlenth2 -0.02. The label at textIndex goes with the first
            // segment and the label at textIndex+1 with the second.
            float halfDismentionSizeX = Size.X / 2;
            float halfDismentionSizeZ = Size.Z / 2;
            float arrowLineLength = GetLayout2BOffsetValue(Size.X, 6);

            float lineLengthX = Size.X - arrowLineLength;
            float arrowlenth1 = halfDismentionSizeX - arrowLineLength;
            float arrowlenth2 = halfDismentionSizeX - lineLengthX;
            //サイズ設定
            float datum = m_DimensionDrawRate * 0.02f * rate;
            float positionX = m_DimensionDrawRate * 0.15f * rate;
            float positionY = (0.00001f) * rate;
            float arrowSize = m_DimensionDrawRate * 0.03f * rate;

            // The X components of m_TextSize become label widths and the Y components become
            // stacking offsets. textWidthDistance1_5 - textWidthDistance1 works out to one Y
            // offset d1, while the second label sits at 2*d1 + 0.5*d2, so the two labels land on
            // separate rows further out in Z.
            float textWidth = m_TextSize[textIndex].X * positionX;
            float textWidthDistance1 = m_TextSize[textIndex].Y * positionX;
            float textWidthDistance1_5 = textWidthDistance1 * 2f;
            float textWidth2 = m_TextSize[textIndex + 1].X * positionX;
            float textWidthDistance2 = m_TextSize[textIndex + 1].Y * positionX;
            float textWidthDistance2_5 = textWidthDistance1_5 + (textWidthDistance2 * 1.5f);
            // A label that fits its segment with twelve arrow sizes to spare is centred in it.
            // Otherwise it moves past the segment end by five arrow sizes and outward by datum.
            GL.PushMatrix();
            GL.Color4(m_LineColor);
            //ベースの線と線より上にテキストが覗く状態にする線
            if (arrowLineLength > textWidth + (arrowSize * 12))
            {
                GL.Translate(halfDismentionSizeX - ((arrowLineLength - textWidth) / 2), positionY, halfDismentionSizeZ + textWidthDistance1_5 - textWidthDistance1);
            }
            else
            {
                GL.Translate(arrowlenth1 - (arrowSize * 5), positionY, halfDismentionSizeZ + textWidthDistance1_5 - textWidthDistance1 + datum);
            }
            GL.Scale(positionX, positionX, positionX);

            // Flat mode turns the glyphs to lie in the XZ plane facing +Y. Billboard mode first
            // undoes the object's m_Quaternion rotation, then applies the camera's theta and phai
            // so the text turns toward the viewer.
            if (m_DimensionDrawBillboard == false)
            {
                //外部との接触面から直線を引いていく
                GL.Rotate(180, 0, 1, 0);
                GL.Rotate(-90, 1, 0, 0);
            }
            else
            {
                //ビルボード描画
                Matrix4 rotation = new Matrix4();
                rotation = Matrix4.CreateFromQuaternion(m_Quaternion);
                Matrix4 inverRotation = rotation.Inverted();
                GL.MultMatrix(ref inverRotation);
                GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
            }
            // Each character has its own display list, at consecutive names starting from
            // m_ListText[textIndex], so the loop calls one list per character of
            // m_SizeText[textIndex].
            for (int i = 0; i < m_SizeText[textIndex].Length; i++)
            {
                GL.CallList(m_ListText[textIndex] + (uint)i);
            }
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Color4(m_LineColor);
            // The second label gets the same fit test and placement, measured against the
            // remaining segment lineLengthX.
            if (lineLengthX > textWidth2 + (arrowSize * 12))
            {
                GL.Translate(halfDismentionSizeX - ((lineLengthX - textWidth2) / 2), positionY, halfDismentionSizeZ + textWidthDistance2_5 - textWidthDistance2);
            }
            else
            {
                GL.Translate(arrowlenth2 - (arrowSize * 5), positionY, halfDismentionSizeZ + textWidthDistance2_5 - textWidthDistance2 + datum);
            }
            GL.Scale(positionX, positionX, positionX);

            if (m_DimensionDrawBillboard == false)
            {
                //外部との接触面から直線を引いていく
                GL.Rotate(180, 0, 1, 0);
                GL.Rotate(-90, 1, 0, 0);
            }
            else
            {
                //ビルボード描画
                Matrix4 rotation = new Matrix4();
                rotation = Matrix4.CreateFromQuaternion(m_Quaternion);
                Matrix4 inverRotation = rotation.Inverted();
                GL.MultMatrix(ref inverRotation);
                GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
            }
            for (int i = 0; i < m_SizeText[textIndex + 1].Length; i++)
            {
                GL.CallList(m_ListText[textIndex + 1] + (uint)i);
            }
            GL.PopMatrix();
        }

        /// <summary>
        /// 2BレイアウトのY軸上の各点寸法のテキスト
        /// </summary>
        /// <param name="camera">状態</param>
        /// <param name="Size">高さ</param>
        /// <param name="rate">比率</param>
        /// <param name="textIndex">テキスト配列とサイズ情報の開始位置</param>
        private void TextDraw2BLayout_Y(_2xCamera camera, Vector3 Size, float rate, int textIndex)
        {

            float halfDismentionSizeX = Size.X / 2;
            float halfDismentionSizeZ = Size.Z / 2;
            // The same scheme along Z: Size.Z is split into Size.Z/6 (minimum 0.01) and the rest,
            // and the labels are stacked outward in X instead of Z.
            float arrowLineLength = GetLayout2BOffsetValue(Size.Z, 6);

            float lineLengthY = Size.Z - arrowLineLength;

            float arrowlenth1 = halfDismentionSizeZ - arrowLineLength;
            float arrowlenth2 = halfDismentionSizeZ - lineLengthY;
            //サイズ設定
            float datum = m_DimensionDrawRate * 0.02f * rate;
            float positionX = m_DimensionDrawRate * 0.15f * rate;
            float positionY = (0.00001f) * rate;
            float arrowSize = m_DimensionDrawRate * 0.03f * rate;

            float textWidth = m_TextSize[textIndex].X * positionX;
            float textWidthDistance1 = m_TextSize[textIndex].Y * positionX;
            float textWidth2 = m_TextSize[textIndex + 1].X * positionX;
            float textWidthDistance2 = m_TextSize[textIndex + 1].Y * positionX;
            float textWidthDistance1_5 = textWidthDistance1 * 2f;
            float textWidthDistance2_5 = textWidthDistance1_5 + (textWidthDistance2 * 1.5f);
            // A fitting label is centred on its segment in Z. Otherwise it moves to
            // halfDismentionSizeZ plus five arrow sizes, and outward by datum in X.
            GL.PushMatrix();
            GL.Color4(m_LineColor);
            //ベースの線と線より上にテキストが覗く状態にする線
            if (arrowLineLength > textWidth + (arrowSize * 12))
            {
                GL.Translate(halfDismentionSizeX + textWidthDistance1_5 - textWidthDistance1, positionY, arrowlenth1 + ((arrowLineLength - textWidth) / 2));
            }
            else
            {
                GL.Translate(halfDismentionSizeX + textWidthDistance1_5 - textWidthDistance1 + datum, positionY, halfDismentionSizeZ + (arrowSize * 5));
            }
            GL.Scale(positionX, positionX, positionX);
            // In flat mode, a rotation of -90 about Y (instead of 180) makes the text run along Z.
            if (m_DimensionDrawBillboard == false)
            {
                //外部との接触面から直線を引いていく
                GL.Rotate(-90, 0, 1, 0);
                GL.Rotate(-90, 1, 0, 0);
            }
            else
            {
                //ビルボード描画
                Matrix4 rotation = new Matrix4();
                rotation = Matrix4.CreateFromQuaternion(m_Quaternion);
                Matrix4 inverRotation = rotation.Inverted();
                GL.MultMatrix(ref inverRotation);
                GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
            }
            for (int i = 0; i < m_SizeText[textIndex].Length; i++)
            {
                GL.CallList(m_ListText[textIndex] + (uint)i);
            }
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Color4(m_LineColor);
            if (lineLengthY > textWidth2 + (arrowSize * 12))
            {
                GL.Translate(halfDismentionSizeX + textWidthDistance2_5 - textWidthDistance2, positionY, arrowlenth2 + ((lineLengthY - textWidth2) / 2));
            }
            else
            {
                GL.Translate(halfDismentionSizeX + textWidthDistance2_5 - textWidthDistance2 + datum, positionY, halfDismentionSizeZ + (arrowSize * 5));
            }
            GL.Scale(positionX, positionX, positionX);
            if (m_DimensionDrawBillboard == false)
            {
                //外部との接触面から直線を引いていく
                GL.Rotate(-90, 0, 1, 0);
                GL.Rotate(-90, 1, 0, 0);
            }
            else
            {
                //ビルボード描画
                Matrix4 rotation = new Matrix4();
                rotation = Matrix4.CreateFromQuaternion(m_Quaternion);
                Matrix4 inverRotation = rotation.Inverted();
                GL.MultMatrix(ref inverRotation);
                GL.Rotate(camera.theta, new Vector3d(0, 1, 0));
                GL.Rotate(camera.phai, new Vector3d(-1, 0, 0));
            }
            for (int i = 0; i < m_SizeText[textIndex + 1].Length; i++)
            {
                GL.CallList(m_ListText[textIndex + 1] + (uint)i);
            }
            GL.PopMatrix();
        }


        /// <summary>
        /// Layout2B用の矢印ラインの基本オフセットを算出する
        /// </summary>
        /// <param name="sizeXorY">計算したいX,Y,Zいずれかの部分</param>
        /// <param name="division">計算したい部分を何分割するか</param>
        /// <returns>結果</returns>
        private float GetLayout2BOffsetValue(float sizeXorY, int division)
        {
            // Returns size/division, raised to at least 0.01; division 0 also gives 0.01. For
            // example, 0.03 / 6 = 0.005 becomes 0.01, while 0.12 / 6 gives 0.02; zero or negative
            // sizes also end at 0.01.
            if (division == 0) return 0.01f;
            float arrowLineLength = (float)(sizeXorY / division);

            return (arrowLineLength < 0.01f) ? 0.01f : arrowLineLength;
        }

        /// <summary>
        /// レイアウト2B（上下左右からの３Ｄプリンタ向けレイアウト)のネジ穴＆ネジレイアウト処理
        /// </summary>
        /// <param name="posX1">1本目のX座標</param>
        /// <param name="posX2">2本目のX座標</param>
        /// <param name="posZ1">1本目のZ座標</param>
        /// <param name="posZ2">2本目のZ座標</param>
        /// <param name="posFaceY">穴を描く面のY座標</param>
        private void HoleAndScrewDrawLayout2B(float posX1, float posX2, float posZ1, float posZ2, float posFaceY)
        {
            // Holes are drawn unlit on the face at posFaceY, and screws are drawn lit at the
            // shared height m_Yposition. Lighting stays enabled on return.
            GL.Disable(EnableCap.Lighting);

            //穴（ネジ内径）の表示処理

            GL.PushMatrix();
            GL.Translate(posX1, posFaceY, posZ1);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(posX2, posFaceY, posZ2);
            m_Primitive.DrawCircle(ScrewHoleRadius);
            GL.PopMatrix();

            GL.Enable(EnableCap.Lighting);

            GL.PushMatrix();
            GL.Translate(posX1, m_Yposition, posZ1);
            // The screw turns as it travels, by -m_ScrewPosition * 45000 degrees; for example, a
            // position of 0.002 gives -90 degrees. Both screws get the same angle.
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Translate(posX2, m_Yposition, posZ2);
            GL.Rotate(-m_ScrewPosition * 45 * 1000, 0f, 1f, 0f);
            m_Primitive.DrawScrew(this);
            GL.PopMatrix();
        }

        /// <summary>
        /// レイアウト2Bの補助線作成
        /// </summary>
        /// <param name="posX1">1本目のX座標</param>
        /// <param name="posX2">2本目のX座標</param>
        /// <param name="posZ1">1本目のZ座標</param>
        /// <param name="posZ2">2本目のZ座標</param>
        private void AuxiliaryDrawLayout2B_YDir(float posX1, float posX2, float posZ1, float posZ2)
        {
            // Draws one vertical line through each screw position, from the m_Ymin to the m_Ymax
            // that PreviewDraw sets. The m_LinePattern1 stipple only shows where GL line stipple
            // is enabled.
            GL.Color4(m_LineColor);
            GL.LineStipple(1, GetLinePattern(m_LinePattern1));
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(new Vector3(posX1, m_Ymin, posZ1));
            GL.Vertex3(new Vector3(posX1, m_Ymax, posZ1));
            GL.End();

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(new Vector3(posX2, m_Ymin, posZ2));
            GL.Vertex3(new Vector3(posX2, m_Ymax, posZ2));
            GL.End();

        }
    }
}
