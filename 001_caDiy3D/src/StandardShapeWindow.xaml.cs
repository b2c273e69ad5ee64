/*
 * Builds a preview mesh for a standard solid chosen in this dialog and hands it to listeners
 * through events. Window_Activated creates EditModel with default material values the first time
 * the window is activated. ChangeShape then reads the shape choice and the size boxes and builds
 * vertices and faces, either for a solid stretched between a base outline and a scaled top outline
 * or for one of the four solids in the sphere group. It passes them to EditModel.SetMesh and
 * raises ModelChanged. Material controls write into EditModel and raise ModelChanged, while the
 * Add buttons only validate the boxes and raise ModelAdd. m_IsShowed keeps handlers away from
 * EditModel until first activation, and m_EventStop stops size text written by code from starting
 * another rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OpenTK;
using OpenTK.Graphics;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    public partial class StandardShapeWindow : MetroWindow
    {
        //起動中
        private bool m_IsShowed;

        //12の標準図形
        private enum StandardShapeType
        {
            /// <summary>
            /// Values 0–7 are base outlines chosen from comboboxShapeType, and 8–11 are solids
            /// chosen from comboboxSphereType. ChangeShape and ChangeVisivleButttonRadius parse
            /// each ComboBoxItem's Tag string as an int and cast it to this enum, so the Tags must
            /// keep these numbers.
            /// </summary>
            Circle = 0,
            Rectangle,
            RightTriangle,
            IsoscelesTriangle,
            Pentagon,
            Hexagon,
            Heptagon,
            Octagon,
            Sphere = 8,
            Octahedron,
            Dodecahedron,
            Icosahedron,
        }

        //追加するオブジェクトの定義
        public _2xBoolean EditModel { get; set; }

        /// <summary>
        /// TextboxSize_TextChanged returns at once while this is set. Size text written by code
        /// therefore neither clears the radius box nor starts another ChangeShape.
        /// </summary>
        private bool m_EventStop;

        //値の変更を知らせる
        public event EventHandler<EventArgs> ModelChanged;
        /// <summary>
        /// Raised after EditModel's mesh, colour, specular, name, weight or price changes. The
        /// null-conditional call does nothing when there are no subscribers.
        /// </summary>
        protected virtual void OnModelChanged(EventArgs e)
        {
            ModelChanged?.Invoke(this, e);
        }

        //値をシーンに追加する
        public event EventHandler<EventArgs> ModelAdd;
        /// <summary>
        /// Raised only by AddShapeObject after every box passes validation. It carries
        /// EventArgs.Empty, so a subscriber has to read EditModel from this window.
        /// </summary>
        protected virtual void OnModelAdd(EventArgs e)
        {
            ModelAdd?.Invoke(this, e);
        }

        //終了を通知
        public event EventHandler<EventArgs> WindowClosed;
        protected virtual void OnWindowClosed(EventArgs e)
        {
            WindowClosed?.Invoke(this, e);
        }

        //コンストラクタ
        public StandardShapeWindow()
        {
            //画面部品読み込み
            InitializeComponent();

            //起動中
            m_IsShowed = false;

            // Both flags start false, so handlers that fire before the first activation skip their
            // work.
            m_EventStop = false;
        }

        //アクティブ
        private void Window_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the window regains focus. Only the first activation builds
            // EditModel, so returning from another window does not reset the user's edits.
            if (m_IsShowed) return;

            // Set before ChangeShape is called below, because ChangeShape returns at once while
            // this flag is false.
            m_IsShowed = true;

            //作成する立体の初期値
            EditModel = new _2xBoolean();
            EditModel.OriginalModelType = ModelType.eModelTypePolygon;
            EditModel.ObjectTextureID = 0;
            EditModel.TextureID = 0;
            // Diffuse starts from the colour button and opacity slider, and Specular from the
            // specular slider, so the preview matches the controls as they stand at first
            // activation.
            EditModel.Diffuse = GetColor();
            EditModel.Specular = (float)(sliderSpecular.Value * 0.01f);
            // Weight and price start at 0 rather than being read from their boxes. They change
            // only when TextboxWeight_TextChanged or TextboxPrice_TextChanged runs.
            EditModel.SpecificGravity = 0.0f;
            EditModel.UnitPrice = 0.0f;
            EditModel.Remarks = "";
            EditModel.CommentText = textboxName.Text;
            // NoAggregated starts true whatever the checkbox shows, and is copied from
            // checkBoxNoAggregate only when it is clicked.
            EditModel.NoAggregated = true;

            //シーンに表示する
            ChangeShape();
        }

        //キャンセル
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is added here. Window_Closed runs next and raises WindowClosed.
            Close();

        }

        //終了
        private void Window_Closed(object sender, EventArgs e)
        {
            // Raising the event here rather than in ButtonClose_Click covers every way the window
            // closes, including the close after a successful add.
            OnWindowClosed(EventArgs.Empty);

        }
        //追加
        private void ButttonAdd_Clicked(object sender, RoutedEventArgs e)
        {
            // The result is ignored, so the window stays open whether or not validation passed,
            // and the user can add several shapes in a row.
            AddShapeObject();
        }

        //追加して閉じる。OKボタン
        private void ButttonAddClose_Clicked(object sender, RoutedEventArgs e)
        {
            // The window closes only when AddShapeObject succeeded. On failure the message has
            // already been shown and the faulty box keeps focus.
            if (AddShapeObject()) Close();
        }
        //追加。値が不正の場合は中止して表示する
        private bool AddShapeObject()
        {
            // The boxes are checked in a fixed order and the else-if chain stops at the first
            // failure, so at most one message is shown, naming the first bad field.
            string strErrMsg = "";
            TextBox targetControl = null;

            //幅
            float f;
            // Width, depth and height must parse as floats and be strictly positive, so "0", "-3"
            // or "abc" fail. The label's text is put into the resource message.
            if(!float.TryParse(textboxBottomWidth.Text, out f) || f <= 0){
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgIncorectInt, labelBottomWidth.Content.ToString());
                targetControl = textboxBottomWidth;
            }
            //奥行
            else if (!float.TryParse(textboxBottomDepth.Text, out f) || f <= 0)
            {
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgIncorectInt, labelBottomDepth.Content.ToString());
                targetControl = textboxBottomDepth;
            }
            //高さ
            else if (!float.TryParse(textboxHeight.Text, out f) || f <= 0)
            {
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgIncorectInt, labelHeight.Content.ToString());
                targetControl = textboxHeight;
            }
            //頂上のサイズ
            else if (stackPanelTopSize.Visibility == Visibility.Visible && (!float.TryParse(textboxTopSize.Text, out f) || f < 0 || f > 100))
            {
                // Top size is a percentage from 0 to 100 and is checked only while its panel is
                // visible, which RadioButtonShape_Click allows only for the frustum choice.
                strErrMsg = string.Format(Properties.Resources.MsgErrorTopSizeOutofRange, labelTopSize.Content.ToString());
                targetControl = textboxTopSize;
            }
            //名前
            else if (textboxName.Text.Trim() == "")
            {
                // Blank or all-space names are rejected, but CommentText keeps the text untrimmed,
                // as typed.
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgEmptyInput, labelName.Content.ToString());
                targetControl = textboxName;
            }
            //単位重量
            else if (!float.TryParse(textboxWeight.Text, out f) || f < 0)
            {
                // Weight and price may be zero but not negative.
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgIncorectInt2, labelWeight.Content.ToString());
                targetControl = textboxWeight;
            }
            //単価
            else if (!float.TryParse(textboxPrice.Text, out f) || f < 0)
            {
                strErrMsg = string.Format(Properties.Resources.MainWindowStandardmsgIncorectInt2, labelPrice.Content.ToString());
                targetControl = textboxPrice;
            }

            //入力が不足しているか
            if (strErrMsg != "")
            {
                //フォーカスしてエラーを表示する
                targetControl.Focus();
                // Selecting the whole text lets the user type over the bad value at once.
                targetControl.SelectionStart = 0;
                targetControl.SelectionLength = targetControl.Text.Length;
                CustomMessageBox.Show(this, strErrMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);

                // Nothing is raised on failure, so listeners see no change.
                return false;
            }
            //追加する
            OnModelAdd(EventArgs.Empty);

            // Validation writes nothing into EditModel. It already holds what the change handlers
            // and ChangeShape put there.
            return true;
        }

        //色
        private void ButtonColor_Click(object sender, RoutedEventArgs e)
        {
            //色選択のダイアログを表示する
            ColorPickerWindow colorPicker = new ColorPickerWindow();
            // The button's Background serves as the stored colour. It is read here as the picker's
            // starting colour and again by GetColor.
            SolidColorBrush colorBrush = buttonColor.Background as SolidColorBrush;
            colorPicker.Owner = this;
            colorPicker.SelectColor = colorBrush.Color;
            // ShowDialog blocks until the picker closes. Only a result of true applies the colour;
            // false or null leaves everything unchanged.
            bool? result = colorPicker.ShowDialog();
            if (result == true)
            {
                //色変更
                colorBrush = new SolidColorBrush(colorPicker.SelectColor);
                // A new brush replaces the old one, and GetColor reads it back on the next line.
                buttonColor.Background = colorBrush;

                //ターゲットの色を変更する
                EditModel.Diffuse = GetColor();

                //通知
                OnModelChanged(EventArgs.Empty);
            }
       }

        //色を取得する
        private Color4 GetColor()
        {
            //色
            SolidColorBrush colorBrush = buttonColor.Background as SolidColorBrush;
            // The slider value is truncated to an int and treated as a transparency percentage.
            int intOpacity = (int)(sliderOpacity.Value);
            // The RGB bytes become floats from 0 to 1, and alpha is 1 minus the percentage. For
            // example, a slider value of 30 gives alpha 0.7, and 0 gives alpha 1.
            return new Color4(colorBrush.Color.R / 255.0f, colorBrush.Color.G / 255.0f, colorBrush.Color.B / 255.0f, 1f - (intOpacity * 0.01f));
        }

        //不透明度
        private void SliderOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //ターゲットの色を変更する
            EditModel.Diffuse = GetColor();

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //反射
        private void SliderSpecular_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider percentage becomes a factor from 0 to 1, for example 50 gives 0.5.
            // Window_Activated uses the same formula for the starting value.
            EditModel.Specular = (float)(sliderSpecular.Value * 0.01f);

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //名前
        private void TextboxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skipped before first activation, when Window_Activated has not yet created
            // EditModel.
            if (!m_IsShowed) return;

            EditModel.CommentText = textboxName.Text;

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //単位重量
        private void TextboxWeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!m_IsShowed) return;

            //編集モデル
            float f;
            // TryParse leaves f at 0 for text that does not parse, so a half-typed "-" or "abc"
            // stores 0 until the text parses. AddShapeObject rejects such text when adding.
            float.TryParse(textboxWeight.Text, out f);
            EditModel.SpecificGravity = f;

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //単価
        private void TextboxPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!m_IsShowed) return;

            //編集モデル
            float f;
            // Same as weight: text that does not parse stores 0.
            float.TryParse(textboxPrice.Text, out f);
            EditModel.UnitPrice = f;

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //集計無視
        private void CheckBoxNoAggregate_Click(object sender, RoutedEventArgs e)
        {
            // Only NoAggregated changes here, and no ModelChanged is raised for this flag.
            if (!m_IsShowed) return;

            //編集モデル
            EditModel.NoAggregated = (bool)checkBoxNoAggregate.IsChecked;
        }

        //立体の形
        private void RadioButtonShape_Click(object sender, RoutedEventArgs e)
        {
            //変更
            RadioButton radioButton = sender as RadioButton;

            // The sphere radio switches to the solid list; every other radio uses the outline
            // list.
            if (radioButton == radioButtonSphere)
            {
                stackPanelSphereType.Visibility = Visibility.Visible;
                stackPanelShapeType.Visibility = Visibility.Collapsed;
                // Hiding the top-size panel also takes it out of AddShapeObject's range check.
                stackPanelTopSize.Visibility = Visibility.Hidden;
                stackPanelBottomRadius.Visibility = Visibility.Hidden;
            }
            else
            {
                stackPanelSphereType.Visibility = Visibility.Collapsed;
                stackPanelShapeType.Visibility = Visibility.Visible;
                // Only the frustum radio shows the top-size box. Pillar and gimlet get fixed top
                // sizes in ChangeShape.
                if (radioButton == radioButtonFrustum)
                    stackPanelTopSize.Visibility = Visibility.Visible;
                else
                    stackPanelTopSize.Visibility = Visibility.Hidden;

                // Radius panel visibility follows the current outline again, which matters when
                // coming back from the sphere choice that hid it.
                ChangeVisivleButttonRadius();
            }

            // Called for every radio, including the sphere one; ChangeShape itself checks
            // m_IsShowed.
            ChangeShape();
        }

        //形の種類固定
        private void ComboboxShapeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_IsShowed) return;

            // Called before ChangeShape so the radius box matches the new outline.
            ChangeVisivleButttonRadius();

            //形を描く
            ChangeShape();
        }

        private void ChangeVisivleButttonRadius()
        {
            // Uses the same Tag mapping as ChangeShape. SelectedItem must be a ComboBoxItem with a
            // numeric string Tag.
            StandardShapeType shapeType = (StandardShapeType)int.Parse((string)((ComboBoxItem)comboboxShapeType.SelectedItem).Tag);

            // Values 8–11 match no case and leave the panel as it is.
            switch (shapeType)
            {
                // ChangeShape reads the radius only for these outlines with five to eight corners,
                // so only they show the radius box.
                case StandardShapeType.Pentagon:
                case StandardShapeType.Hexagon:
                case StandardShapeType.Heptagon:
                case StandardShapeType.Octagon:
                    stackPanelBottomRadius.Visibility = Visibility.Visible;
                    break;

                // For circle, rectangle and triangles the box is hidden but its text is kept.
                // ChangeShape ignores it for their vertices, though a non-zero leftover value
                // still makes it rewrite the width and depth text.
                case StandardShapeType.Circle:
                case StandardShapeType.Rectangle:
                case StandardShapeType.RightTriangle:
                case StandardShapeType.IsoscelesTriangle:
                    stackPanelBottomRadius.Visibility = Visibility.Hidden;
                    break;
            }
        }

        //形の種類固定
        private void ComboboxSphereType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!m_IsShowed) return;

            //形を描く
            ChangeShape();
        }

        //寸法値を変更した
        private void TextboxSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Guards against re-entry: text written while m_EventStop is set, here or in
            // ChangeShape, does nothing.
            if (m_EventStop) return;

            m_EventStop = true;
            TextBox tbox = sender as TextBox;
            if (tbox == textboxBottomWidth || tbox == textboxBottomDepth)
            {
                // Typing a width or depth drops the radius before the rebuild, so the polygon goes
                // back to being sized from width and depth.
                textboxBottomRadius.Text = "";
            }
            // Cleared before ChangeShape, which sets it again around its own writes.
            m_EventStop = false;

            //形を描く
            ChangeShape();
        }

        //形を更新
        private void ChangeShape()
        {
            // Several handlers call this; it does nothing until first activation has created
            // EditModel.
            if (!m_IsShowed) return;

            //どの形か
            StandardShapeType shapeType = StandardShapeType.Sphere;
            // The sphere radio picks from comboboxSphereType (values 8–11); any other radio uses
            // comboboxShapeType (values 0–7).
            if (radioButtonSphere.IsChecked == false)
            {
                shapeType = (StandardShapeType)int.Parse((string)((ComboBoxItem)comboboxShapeType.SelectedItem).Tag);
            }
            else
            {
                shapeType = (StandardShapeType)int.Parse((string)((ComboBoxItem)comboboxSphereType.SelectedItem).Tag);
            }

            //幅,奥行,高さ
            float radius, width, depth, height, topSize;
            // Empty or unparsable text gives 0. An empty radius box therefore means the polygon is
            // not sized by radius further down.
            float.TryParse(textboxBottomRadius.Text, out radius);
            float.TryParse(textboxBottomWidth.Text, out width);
            float.TryParse(textboxBottomDepth.Text, out depth);
            float.TryParse(textboxHeight.Text, out height);
            float.TryParse(textboxTopSize.Text, out topSize);

            //範囲
            if (radius < 0)
                radius = 0;
            // Negative values are clamped to 0 and top size to the range 0 to 100, so the
            // generators never get negative extents.
            if (width < 0)
                width = 0;
            if (depth < 0)
                depth = 0;
            if (height < 0)
                height = 0;
            if (topSize < 0)
                topSize = 0;
            if (topSize > 100)
                topSize = 100;
            // Sizes from the boxes are scaled by 1/1000 for the mesh, for example 250 becomes
            // 0.25. The write-back below multiplies by 1000 again. Top size is not scaled here.
            width *= 0.001f;
            depth *= 0.001f;
            height *= 0.001f;
            radius *= 0.001f;

            //上部のサイズ
            if ((bool)radioButtonPillar.IsChecked)
            {
                // Pillar forces a top as large as the base and gimlet a top shrunk to a point;
                // only the frustum keeps the typed percentage.
                topSize = 100;
            }
            else if ((bool)radioButtonGimlet.IsChecked)
            {
                topSize = 0;
            }
            // The percentage becomes a factor, for example 40 becomes 0.4, which each outline
            // generator applies to its top ring.
            topSize /= 100f;

            //頂点の作成
            List<Vector3> verticies = new List<Vector3>();

            //面情報の作成
            List<FaceInfo> faceInfos = new List<FaceInfo>();

            //大きさ
            Vector3 size = new Vector3(width, height, depth);

            //どの形か
            switch (shapeType)
            {
                // With 64 divisions the sphere has 31 latitude rings of 64 points plus two poles.
                // The face builder must be given the same count.
                case StandardShapeType.Sphere:              //球（緯度経度を分割）
                    verticies = CreateVerticiesSpere(64, size);
                    faceInfos = CreateFaceInfoSpere(64);
                    break;

                case StandardShapeType.Octahedron:          //正八面体

                    // CreatePentahedron builds the six-vertex, eight-face solid used for the
                    // Octahedron choice.
                    CreatePentahedron(size, out verticies, out faceInfos);
                    break;

                case StandardShapeType.Dodecahedron:        //正12面体

                    CreateDodecahedron(size, out verticies, out faceInfos);
                    break;

                case StandardShapeType.Icosahedron:         //正20面体

                    CreateIcosahedron(size, out verticies, out faceInfos);
                    break;

                // Outline shapes fill only verticies here; their faces come from
                // CreateFaceInfoShape in the next switch.
                case StandardShapeType.Rectangle:
                    verticies = CreateVerticiesRectangle(size, topSize);
                    break;

                case StandardShapeType.RightTriangle:
                    verticies = CreateVerticiesRightTriangle(size, topSize);
                    break;

                case StandardShapeType.IsoscelesTriangle:
                    verticies = CreateVerticiesIsoscelesTriangle(size, topSize);
                    break;

                case StandardShapeType.Pentagon:
                    // A radius of 0 (empty or unparsable box) fits the outline into width and
                    // depth. Any other radius builds a regular polygon whose real bounding size
                    // comes back through size and replaces width and depth.
                    if (radius == 0) verticies = CreateVerticiesPolygon(5, size, topSize);
                    else verticies = CreateVerticiesPolygonRegular(5, radius, height, topSize, out size);
                    break;
                
                case StandardShapeType.Hexagon:
                    if (radius == 0) verticies = CreateVerticiesPolygon(6, size, topSize);
                    else verticies = CreateVerticiesPolygonRegular(6, radius, height, topSize, out size);
                    break;
                
                case StandardShapeType.Heptagon:
                    if (radius == 0) verticies = CreateVerticiesPolygon(7, size, topSize);
                    else verticies = CreateVerticiesPolygonRegular(7, radius, height, topSize, out size);
                    break;

                case StandardShapeType.Octagon:
                    if (radius == 0) verticies = CreateVerticiesPolygon(8, size, topSize);
                    else verticies = CreateVerticiesPolygonRegular(8, radius, height, topSize, out size);
                    break;
               
                case StandardShapeType.Circle:

                    // Circle is a 64-segment ellipse with half-axes of width/2 and depth/2.
                    verticies = CreateVerticiesEllipse(64, size, topSize);
                    break;
            }

            //面
            switch (shapeType)
            {
                // These solids already built their own faces above.
                case StandardShapeType.Sphere:              //球（緯度経度を分割）
                case StandardShapeType.Octahedron:          //正八面体
                case StandardShapeType.Dodecahedron:        //正12面体
                case StandardShapeType.Icosahedron:         //正20面体
                    break;

                default:
                    // Every outline generator returns a top ring followed by a bottom ring of the
                    // same length, which is the layout CreateFaceInfoShape expects.
                    faceInfos = CreateFaceInfoShape(verticies.Count);

                    //半径指定の場合は幅と奥行を更新する
                    if (radius != 0.0f)
                    {
                        // For the regular polygons this writes the bounding width and depth
                        // computed from the radius back into the boxes, times 1000 with one
                        // decimal. m_EventStop keeps these writes from clearing the radius box and
                        // rebuilding again.
                        m_EventStop = true;
                        textboxBottomWidth.Text = (size.X * 1000f).ToString("0.0");
                        textboxBottomDepth.Text = (size.Z * 1000f).ToString("0.0");
                        m_EventStop = false;
                    }
                    break;
            }

            //大きさを調節して原点に配置する:これが一番重要
            EditModel.SetMesh(size, verticies, faceInfos);

            //ターゲットの範囲が変更
            EditModel.SetSurfaceArea_AABB(true,false);

            //通知
            OnModelChanged(EventArgs.Empty);
        }

        //球のメッシュを作成する
        private List<Vector3> CreateVerticiesSpere(int anglesCount, Vector3 size)
        {
            // Builds an ellipsoid with half-axes size/2: anglesCount/2 − 1 latitude rings of
            // anglesCount points, from the top down, then the top and bottom poles. With 64 that
            // is 31 rings and 1984 ring vertices, with the top pole at 1984 and the bottom pole at
            // 1985.
            List<Vector3> verticies = new List<Vector3>();

            //幅
            float rx = size.X / 2.0f;
            float ry = size.Y / 2.0f;
            float rz = size.Z / 2.0f;

            //角度
            double angleInc = 2.0f * Math.PI / anglesCount;

            // Rings start one step below the top pole and end one step above the bottom pole, so
            // the poles are not repeated. With 64, angle1 runs from 2π/64 to 31·2π/64.
            for (int i = 0, length = anglesCount / 2 - 1; i < length; i++)
            {
                double angle1 = angleInc * (i + 1);

                // y follows the cosine of the polar angle. The ring's X and Z half-widths follow
                // its sine, scaled separately by rx and rz so the shape stretches to fill the box.
                float y = (float)(ry * Math.Cos(angle1));
                float r = (float)(rx * Math.Sin(angle1));

                float z = (float)(rz * Math.Sin(angle1));

                for (int j = 0; j < anglesCount; j++)
                {
                    double angle2 = angleInc * j;
                    // Within a ring, j = 0 sits at −Z and the points turn through −X. The face
                    // builder relies on this order.
                    verticies.Add(new Vector3(-(float)(r * Math.Sin(angle2)), y, -(float)(z * Math.Cos(angle2))));
                }
            }

            // The poles come last, at index rings × anglesCount and the index after it.
            verticies.Add(new Vector3(0, ry, 0));
            verticies.Add(new Vector3(0, -ry, 0));

            return verticies;
        }


        //球の面情報を作成する
        private List<FaceInfo> CreateFaceInfoSpere(int anglesCount)
        {
            // Every index assumes the vertex layout of CreateVerticiesSpere with the same
            // anglesCount.
            List<FaceInfo> faceInfos = new List<FaceInfo>();
            int midLineCount = anglesCount / 2 - 1;                     //中間のレイヤー数

            // index is the top pole, just after all ring vertices.
            int index = anglesCount * midLineCount;
            // The top cap is a fan from the pole to each neighbouring pair on ring 0. The triangle
            // added after the loop closes it from point anglesCount − 1 back to 0.
            for (int i = 0; i < anglesCount - 1; i++)
            {
                faceInfos.Add(new FaceInfo(3, new int[] { index, i, i + 1 }, false, -1, new int[3]));
            }
            faceInfos.Add(new FaceInfo(3, new int[] { index, anglesCount - 1, 0 }, false, -1, new int[3]));


            // Each band of quads joins ring j to ring j + 1, so midLineCount rings give
            // midLineCount − 1 bands: 30 bands of 64 quads with 64.
            for (int j = 0; j < midLineCount - 1; j++)
            {
                for (int i = 0; i < anglesCount - 1; i++)
                {
                    int top = anglesCount * j + i;

                    faceInfos.Add(new FaceInfo(4, new int[] { top + 1, top, top + anglesCount, top + anglesCount + 1 }, false, -1, new int[4]));
                }
                // The closing quad of each band wraps from the last point of both rings back to
                // their first.
                faceInfos.Add(new FaceInfo(4, new int[] { anglesCount * j, anglesCount * (j + 1) - 1, anglesCount * (j + 2) - 1, anglesCount * (j + 1) }, false, -1, new int[4]));
            }

            // n is the bottom pole. The bottom cap fans from the last ring, which starts at
            // anglesCount × (midLineCount − 1), with n as the third index.
            int n = anglesCount * midLineCount + 1;
            for (int i = 0; i < anglesCount - 1; i++)
            {
                int top = anglesCount * (midLineCount - 1) + i;
                faceInfos.Add(new FaceInfo(3, new int[] { top + 1, top, n }, false, -1, new int[3]));
            }
            faceInfos.Add(new FaceInfo(3, new int[] { anglesCount * (midLineCount - 1), anglesCount * midLineCount - 1, n }, false, -1, new int[3]));

            // With 64 the total is 64 + 1920 + 64 = 2048 faces.
            return faceInfos;
        }

        //多面体 8面体：w:X方向の幅,h:Y方向の幅,d:Z方向の幅
        private void CreatePentahedron(Vector3 size, out List<Vector3> verticies, out List<FaceInfo> faceInfos)
        {
            // Puts one vertex at each end of every axis, at ±size/2, so the bounding box equals
            // size. Indices 0 and 3 are the −X and +X ends.
            float offsetX = size.X / 2.0f;
            float offsetY = size.Y / 2.0f;
            float offsetZ = size.Z / 2.0f;

            verticies = new List<Vector3>
            {
                new Vector3(-offsetX, 0,  0),
                new Vector3(0, -offsetY,  0),
                new Vector3(0,  0, -offsetZ),
                new Vector3(offsetX, 0,  0),
                new Vector3(0,  offsetY,  0),
                new Vector3(0,  0,  offsetZ),
            };

            faceInfos = new List<FaceInfo>();

            // Each triangle uses vertex 0 or 3 and two neighbouring vertices from the other axes,
            // giving four faces around each X end.
            int[][] faceIndices = new int[][]
            {
                new int[] { 0, 2, 1},
                new int[] { 0, 4, 2},
                new int[] { 0, 5, 4},
                new int[] { 0, 1, 5},
                new int[] { 3, 1 ,2},
                new int[] { 3, 2, 4},
                new int[] { 3, 4, 5},
                new int[] { 3, 5, 1},
            };

            for (int i = 0; i < faceIndices.Length; i++)
            {
                faceInfos.Add(new FaceInfo(faceIndices[i].Length, faceIndices[i], false, -1, new int[4]));
            }
        }

        //多面体 12面体：w:X方向の幅,h:Y方向の幅,d:Z方向の幅
        private void CreateDodecahedron(Vector3 size, out List<Vector3> verticies, out List<FaceInfo> faceInfos)
        {
            // p is the golden ratio, so oneOfP = 1/p ≈ 0.618 and oneOfPP = 1/p² ≈ 0.382.
            double p = (1 + Math.Sqrt(5)) / 2;
            float oneOfP = (float)(1 / p);
            float oneOfPP = (float)(1 / p / p);

            // Eight corners sit at (±1/p, ±1/p, ±1/p). The other twelve each have one zero
            // coordinate, one ±1 and one ±1/p², so the solid reaches exactly ±1 on each axis.
            verticies = new List<Vector3>
            {
                new Vector3(0, -oneOfPP, -1),
                new Vector3(0, oneOfPP, -1),
                new Vector3(0, -oneOfPP,  1),
                new Vector3(0,  oneOfPP,  1),
                new Vector3(-oneOfPP, -1,  0),
                new Vector3(oneOfPP, -1,  0),
                new Vector3(-oneOfPP,  1,  0),
                new Vector3(oneOfPP,  1,  0),
                new Vector3(-1, 0, -oneOfPP),
                new Vector3(-1, 0,  oneOfPP),
                new Vector3(1, 0, -oneOfPP),
                new Vector3(1, 0,  oneOfPP),
                new Vector3(-oneOfP, -oneOfP, -oneOfP),
                new Vector3(-oneOfP, -oneOfP,  oneOfP),
                new Vector3(-oneOfP,  oneOfP, -oneOfP),
                new Vector3(-oneOfP,  oneOfP,  oneOfP),
                new Vector3(oneOfP, -oneOfP, -oneOfP),
                new Vector3(oneOfP, -oneOfP,  oneOfP),
                new Vector3(oneOfP,  oneOfP, -oneOfP),
                new Vector3(oneOfP,  oneOfP,  oneOfP),
             };

            // Multiplying each axis by size/2 turns the ±1 extents into a box of exactly width ×
            // height × depth. Unequal sizes stretch the solid instead of keeping it regular.
            Vector3 offsetV = size / 2.0f;
            for (int i = 0; i < verticies.Count; i++)
            {
                verticies[i] *= offsetV;
            }


            faceInfos = new List<FaceInfo>();

            // Twelve pentagons, each listing its five corners in order around the face.
            int[][] faceIndices = new int[][]
            {
                new int[] { 0 ,1 ,18 ,10 ,16 },
                new int[] { 1 ,0 ,12 , 8 ,14 },
                new int[] { 2 ,3 ,15 , 9 ,13 },
                new int[] { 3 ,2 ,17 ,11 ,19 },
                new int[] { 4 ,5 ,17 , 2 ,13 },
                new int[] { 5 ,4 ,12 , 0 ,16 },
                new int[] { 6 ,7 ,18 , 1 ,14 },
                new int[] { 7 ,6 ,15 , 3 ,19 },
                new int[] { 8 ,9 ,15 , 6 ,14 },
                new int[] { 9 ,8 ,12 , 4 ,13 },
                new int[] { 10 ,11 ,17 , 5 ,16 },
                new int[] { 11 ,10 ,18 , 7 ,19 }
            };

            for (int i = 0; i < faceIndices.Length; i++)
            {
                faceInfos.Add(new FaceInfo(faceIndices[i].Length, faceIndices[i], false, -1, new int[5]));
            }
        }

       //多面体 20面体：w:X方向の幅,h:Y方向の幅,d:Z方向の幅
        private void CreateIcosahedron(Vector3 size, out List<Vector3> verticies, out List<FaceInfo> faceInfos)
        {
            // Same golden-ratio constant as in CreateDodecahedron.
            double p = (1 + Math.Sqrt(5)) / 2;
            float oneOfP = (float)(1 / p);

            // Three groups of four corners, each group in one coordinate plane with ±1 on one axis
            // and ±1/p on another, so the extent is again ±1 per axis before scaling.
            verticies = new List<Vector3>
            {
                new Vector3(0, -oneOfP, -1),
                new Vector3(0,  oneOfP, -1),
                new Vector3(0, -oneOfP,  1),
                new Vector3(0,  oneOfP,  1),

                new Vector3(-1,  0 ,-oneOfP),
                new Vector3(-1,  0,  oneOfP),
                new Vector3( 1,  0 ,-oneOfP),
                new Vector3( 1,  0 , oneOfP),

                new Vector3(-oneOfP, -1,  0),
                new Vector3( oneOfP, -1,  0),
                new Vector3(-oneOfP,  1,  0),
                new Vector3( oneOfP,  1,  0),
            };

            Vector3 offsetV = size / 2.0f;
            for (int i = 0; i < verticies.Count; i++)
            {
                verticies[i] *= offsetV;
            }

            faceInfos = new List<FaceInfo>();

            // The first twelve triangles each share an edge between two corners of one group. The
            // last eight each take one corner from every group.
            int[][] faceIndices = new int[][]
            {
                new int[] { 0, 1, 6 }, new int[] { 1, 0, 4 }, new int[] { 2, 3, 5 }, new int[] { 3, 2, 7 },
                new int[] { 4, 5,10 }, new int[] { 5, 4, 8 }, new int[] { 6, 7, 9 }, new int[] { 7, 6,11 },
                new int[] { 8, 9 ,2 }, new int[] { 9, 8, 0 }, new int[] { 10,11, 1}, new int[] { 11, 10, 3},
            
                new int[] { 0, 6, 9 }, new int[] { 0, 8 ,4 }, new int[] { 1, 4,10 }, new int[] { 1, 11, 6},
                new int[] { 2, 5, 8 }, new int[] { 2, 9 ,7 }, new int[] { 3, 7,11 }, new int[] { 3, 10, 5},
            };

            for (int i = 0; i < faceIndices.Length; i++)
            {
                faceInfos.Add(new FaceInfo(faceIndices[i].Length, faceIndices[i], false, -1, new int[3]));
            }
        }


        //多角形の正多角形のメッシュを作成する
        private List<Vector3> CreateVerticiesPolygonRegular(int anglesCount, float radius,float height, float topSize, out Vector3 size)
        {
            // Builds a regular polygon of circumradius radius as a top ring (radius × topSize) at
            // +height/2 and a bottom ring at −height/2. It then reports and centres the bottom
            // ring's bounding box.
            List<Vector3> verticies = new List<Vector3>();

            float half = height / 2.0f;
            float topRadius = radius * topSize;

            //size計算用
            float minX = 0.0f;
            // Starting the limits at 0 does not distort them, because the ring surrounds the
            // origin, so its minimum is never above 0 and its maximum never below.
            float maxX = 0.0f;
            float minZ = 0.0f;
            float maxZ = 0.0f;

            double angleInc = 2.0f * Math.PI / anglesCount;
            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                float x = -(float)(topRadius * Math.Sin(angle1));
                // Corner 0 sits at −Z and the ring turns through −X, the same order as the other
                // generators.
                float z = -(float)(topRadius * Math.Cos(angle1));
                verticies.Add(new Vector3(x, half, z));
            }

            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                float x = -(float)(radius * Math.Sin(angle1));
                float z = -(float)(radius * Math.Cos(angle1));
                verticies.Add(new Vector3(x, -half, z));

                //サイズの計算用
                if (x < minX) minX = x;
                if (x > maxX) maxX = x;
                if (z < minZ) minZ = z;
                if (z > maxZ) maxZ = z;
            }

            //サイズを保存
            size = new Vector3(maxX - minX, height, maxZ - minZ);

            //中心座標分ずらす
            Vector3 offset = new Vector3(maxX + minX, 0, maxZ + minZ) / 2;
            // offset is the centre of the bottom ring's box. A pentagon of radius 0.1 spans z from
            // −0.1 to 0.081 and x ±0.095, so size becomes about 0.190 × height × 0.181, and every
            // vertex, top ring included, moves about +0.0096 in Z.
            if (offset.Length != 0)
            {
                for (int i = 0; i < verticies.Count; i++)
                {
                    verticies[i] -= offset;
                }
            }

            return verticies;
        }

        //多角形の多角形のメッシュを作成する
        private List<Vector3> CreateVerticiesPolygon(int anglesCount, Vector3 size, float topSize)
        {
            // Fits a polygon into size.X by size.Z by stretching the ring separately on X and Z,
            // so the bottom outline's width and depth equal the requested values, then centres it.
            List<Vector3> verticies = new List<Vector3>();

            float half = size.Y / 2.0f;

            //作成のための中間の座標を探す角度位置
            int minPosX = (int)Math.Round(anglesCount / 4.0f * 3);
            // minPosX picks the corner with the most negative sine (largest x), and minPosZ the
            // corner nearest 180°, opposite corner 0. Where n/4·3 or n/2 ends in .5, both
            // neighbours are mirror images with the same sine or cosine, so the rounding direction
            // does not matter.
            int minPosZ = (int)Math.Round(anglesCount / 2.0f);

            //作成用の大きさ
            float minX = 0.0f;
            float maxX = 0.0f;
            float minZ = 0.0f;
            float maxZ = 0.0f;
            double angleInc = 2.0f * Math.PI / anglesCount;
            // proRatioX makes that corner's x equal size.X/2. For a pentagon of width W, sin 288°
            // ≈ −0.951, so proRatioX ≈ 0.526W and corners 1 and 4 land at ∓W/2.
            float proRatioX = -size.X / 2.0f / (float)Math.Sin(angleInc * minPosX);
            // proRatioZ makes the span from corner 0 (z = −proRatioZ) to the far corner equal
            // size.Z. For a pentagon of depth 1, cos 144° ≈ −0.809, so proRatioZ ≈ 0.553 and z
            // runs from −0.553 to 0.447.
            float proRatioZ = size.Z / (1 - (float)Math.Cos(angleInc * minPosZ));

            //上部の作成用座標
            float topRatioX = proRatioX * topSize;
            // The top ring uses the same per-axis factors times topSize, scaled around the
            // unshifted centre. The offset below moves both rings together.
            float topRatioZ = proRatioZ * topSize;
            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                float x = -(float)(topRatioX * Math.Sin(angle1));
                float z = -(float)(topRatioZ * Math.Cos(angle1));
                verticies.Add(new Vector3(x, half, z));
            }

            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                float x = -(float)(proRatioX * Math.Sin(angle1));
                float z = -(float)(proRatioZ * Math.Cos(angle1));
                verticies.Add(new Vector3(x, -half, z));

                //サイズの計算用
                if (x < minX) minX = x;
                if (x > maxX) maxX = x;
                if (z < minZ) minZ = z;
                if (z > maxZ) maxZ = z;
            }


            //中心座標分ずらす
            Vector3 offset = new Vector3(maxX + minX, 0, maxZ + minZ) / 2;
            // In the pentagon example the Z centre is −0.053, so every vertex moves +0.053 and the
            // bottom spans ±0.5. X is already symmetric.
            if (offset.Length != 0)
            {
                for (int i = 0; i < verticies.Count; i++)
                {
                    verticies[i] -= offset;
                }
            }

            return verticies;
        }

        //楕円のメッシュを作成する
        private List<Vector3> CreateVerticiesEllipse(int anglesCount, Vector3 size, float topSize)
        {
            // Same two-ring layout with anglesCount points per ring. The bottom is the ellipse
            // that fits width × depth and the top is that ellipse times topSize; both are centred
            // already, so no offset is needed.
            List<Vector3> verticies = new List<Vector3>();

            float half = size.Y / 2.0f;
            float rx = size.X / 2.0f;
            float rz = size.Z / 2.0f;

            float rtx = rx * topSize;
            float rtz = rz * topSize;

            double angleInc = 2.0f * Math.PI / anglesCount;
            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                verticies.Add(new Vector3(-(float)(rtx * Math.Sin(angle1)), half, -(float)(rtz * Math.Cos(angle1))));
            }

            for (int i = 0; i < anglesCount; i++)
            {
                double angle1 = angleInc * i;
                verticies.Add(new Vector3(-(float)(rx * Math.Sin(angle1)), -half, -(float)(rz * Math.Cos(angle1))));
            }

            return verticies;
        }

        //矩形のメッシュを作成する
        private List<Vector3> CreateVerticiesRectangle(Vector3 size, float topSize)
        {
            // sx and sz are the top's half-extents shrunk by topSize, while the unscaled topSizeX
            // and topSizeZ go on the bottom. Both rings list corners in the same order, so
            // CreateFaceInfoShape joins corner k to corner k + 4.
            float sx = size.X / 2.0f * topSize;
            float sz = size.Z / 2.0f * topSize;

            float topSizeX = size.X / 2.0f;
            float topSizeZ = size.Z / 2.0f;
            float half = size.Y / 2.0f;

            return new List<Vector3>()
            {
                new Vector3(sx, half, sz), new Vector3(sx, half, -sz), new Vector3(-sx, half, -sz), new Vector3(-sx, half, sz),        //上部
                new Vector3(topSizeX, -half , topSizeZ), new Vector3(topSizeX, -half, -topSizeZ) ,new Vector3(-topSizeX, -half,-topSizeZ), new Vector3(-topSizeX, -half, topSizeZ)
            };
        }

        //直角三角形のメッシュを作成する
        private List<Vector3> CreateVerticiesRightTriangle(Vector3 size, float topSize)
        {
            //x,z
            float width = size.X / 2.0f;
            // The bottom triangle has its right angle at (+X, +Z), with legs running to −Z and −X.
            // The top keeps that corner and shortens both legs by topSize.
            float depth = size.Z / 2.0f;
            // Legs shrink by a share of the full size, not the half. For width 0.2 and topSize
            // 0.5, changeWidth is 0.1, so the top's third corner sits at x = 0 instead of −0.1.
            // With topSize 1 the top equals the bottom.
            float changeWidth = size.X * topSize;
            float changeDepth = size.Z * topSize;

            float h = size.Y / 2.0f;

            return new List<Vector3>()
            {
                new Vector3( width, h  , depth), new Vector3( width, h , depth-changeDepth), new Vector3( width - changeWidth, h  , depth),        //上部
                new Vector3( width, -h , depth), new Vector3( width, -h ,      -depth), new Vector3(-width, -h, depth)
            };
        }

        //二等辺三角形のメッシュを作成する
        private List<Vector3> CreateVerticiesIsoscelesTriangle(Vector3 size, float topSize)
        {
            // The apex sits at −Z and the two equal sides end at (±width, +depth). The top is the
            // same triangle scaled about the origin by topSize, so its apex stays on the Z axis.
            float width = size.X / 2.0f;
            float depth = size.Z / 2.0f;
            float changeWidth = width * topSize;
            float changeDepth = depth * topSize;


            float h = size.Y / 2.0f;

            return new List<Vector3>()
            {
                new Vector3( changeWidth, h  , changeDepth), new Vector3(0, h , -changeDepth),   new Vector3( -changeWidth, h  , changeDepth),        //上部
                new Vector3( width, -h , depth),       new Vector3(0, -h ,  -depth),             new Vector3(-width, -h, depth)
            };
        }

        //底面の図形から作る立体の面情報を作成する
        private List<FaceInfo> CreateFaceInfoShape(int verticeisCount)
        {
            // Turns two rings of equal length, top ring first and bottom ring second, into a
            // closed solid.
            List<FaceInfo> faceInfos = new List<FaceInfo>();          //面情報

            // halfCount is the ring length; for example, a rectangle's 8 vertices give 4.
            int halfCount = verticeisCount / 2;

            //上部
            for (int i = 2; i < halfCount; i++)
            {
                // The top cap is a fan from vertex 0 that fills the ring with halfCount − 2
                // triangles. For a rectangle these are (0,1,2) and (0,2,3).
                faceInfos.Add(new FaceInfo(3, new int[] { 0, i - 1, i }, false, -1, new int[3]));
            }

            //下部
            for (int i = verticeisCount - 1; i > halfCount + 1; i--)
            {
                // The bottom fan from vertex halfCount walks backwards, so its triangles wind the
                // opposite way to the top's. For a rectangle these are (4,7,6) and (4,6,5).
                faceInfos.Add(new FaceInfo(3, new int[] { halfCount, i, i - 1 }, false, -1, new int[3]));
            }

            //上辺と下辺をつなぐ
            for (int i = 1; i < halfCount; i++)
            {
                // Each side quad joins top edge (i − 1, i) to the bottom edge below it, where each
                // bottom vertex is its top vertex + halfCount. For a rectangle these are
                // (1,0,4,5), (2,1,5,6) and (3,2,6,7).
                faceInfos.Add(new FaceInfo(4, new int[] { i, i - 1, i + halfCount - 1, i + halfCount }, false, -1, new int[4]));
            }
            // The closing side quad wraps from the last corner back to corner 0, which makes
            // halfCount side faces. For a rectangle it is (0,3,7,4).
            faceInfos.Add(new FaceInfo(4, new int[] { 0, halfCount - 1, verticeisCount - 1, halfCount }, false, -1, new int[4]));


            // The total is 2·(halfCount − 2) + halfCount faces, for example 12 for a rectangle and
            // 188 for the 64-segment circle.
            return faceInfos;
        }


        //入力ボックスのMouseOverで選択状態
        private void TextBoxStandard_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            // Hovering focuses the box, and TextBoxStandard_GotFocus then selects its whole text,
            // so the user can type over a value without clicking.
            if (tbox != null) tbox.Focus();
        }

        //入力ボックスのGotFocusで選択状態
        private void TextBoxStandard_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (tbox != null) tbox.SelectAll();
        }

        //Enterを押したときに、次の入力ボックスに移動する
        private void TextBoxStandard_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return moves focus to the next control in tab order. It is marked handled so the box
            // does not act on the key itself.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UIElement objfocus = sender as UIElement;
                if (objfocus != null)
                {
                    objfocus.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            }
        }
    }
}
