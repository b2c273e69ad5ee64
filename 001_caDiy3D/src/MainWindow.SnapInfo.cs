/*
 * Builds the translucent preview objects (protractor, screw, comment and picture) that follow a
 * hot model face, and copies the line, font and size choices from the window's combo boxes and
 * check boxes onto them or onto dimension, protractor and comment objects. Each preview is sized
 * and turned from the hot face's Size, HotFaceIndex and Quaternion, then given a text scale from
 * the camera's distance and field of view. The fields m_Camera, m_Settings, m_ControlDC, the
 * colour fields and the display-pattern fields are read, never written, by these builders. The two
 * selection-changed handlers write a combo value onto the matching selected objects, push an undo
 * step once if anything changed, and re-render the scene. On each builder, ResetText is called
 * after the font and size fields are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OpenTK;
using OpenTK.Graphics;

using Net3dBool;

namespace caDiy3D
{
    public partial class MainWindow
    {
        /// <summary>
        /// Fills four-slot arrays describing two edges of the hot face: slots 0 and 1 hold the
        /// endpoints of one edge, and slots 2 and 3 hold the endpoints of another. Each case sets
        /// transform slots 0 and 1 alongside the first pair and slots 2 and 3 alongside the second,
        /// each slot being an axis vector with a matching angle in degrees.
        /// </summary>
        private void getDiemsnionInformationFromHotObject(_2xObject objFaceSelectedObject, ref Vector3[] lstVetexPos, ref Vector3[] lstTransform, ref float[] fAngleInfo)
        {
            // The arrays are always replaced with new four-element arrays, so whatever the caller
            // passed in, including null, is discarded.
            lstVetexPos = new Vector3[4];
            lstTransform = new Vector3[4];
            fAngleInfo = new float[4];
            IsSpecailModel(objFaceSelectedObject);
            getDimensionValuePosition();
            // These defaults are the Top vertices, so a HotFaceIndex outside the six listed cases
            // returns the Top edges with all axes zero and all angles zero.
            Vector3 vPos1 = objFaceSelectedObject.GetWorldVertex(5);
            Vector3 vPos2 = objFaceSelectedObject.GetWorldVertex(4);
            Vector3 vTransform2 = new Vector3(0, 0, 0);
            Vector3 vTransform3 = new Vector3(0, 0, 0);
            float fAngle2 = 0;
            float fAngle3 = 0;
            Vector3 vPos4 = objFaceSelectedObject.GetWorldVertex(4);
            Vector3 vPos5 = objFaceSelectedObject.GetWorldVertex(0);
            Vector3 vTransform4 = new Vector3(0, 0, 0);
            Vector3 vTransform5 = new Vector3(0, 0, 0);
            float fAngle4 = 0;
            float fAngle5 = 0;
            // A slot that a case does not set stays a zero vector with angle 0; for example Top
            // fills only transform slot 0 as (0,1,0) at 90 degrees.
            switch (objFaceSelectedObject.HotFaceIndex)
            {
                case FaceIndex.Top:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(5);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(4);
                    vTransform2.Y = 1;
                    fAngle2 = 90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(4);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(0);
                    break;
                case FaceIndex.Bottom:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(2);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(3);
                    vTransform2.X = 1;
                    vTransform3.Y = 1;
                    fAngle2 = 180;
                    fAngle3 = 90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(3);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(7);
                    vTransform4.X = 1;
                    fAngle4 = 180;
                    break;
                case FaceIndex.Right:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(4);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(0);
                    vTransform2.X = 1;
                    vTransform3.Z = 1;
                    fAngle2 = 180;
                    fAngle3 = -90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(7);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(4);
                    vTransform4.X = 1;
                    vTransform5.Z = 1;
                    fAngle4 = -270;
                    fAngle5 = 270;
                    break;
                case FaceIndex.Left:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(1);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(5);
                    vTransform2.Z = 1;
                    fAngle2 = 90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(1);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(2);
                    vTransform4.X = 1;
                    vTransform5.Z = 1;
                    fAngle4 = -270;
                    fAngle5 = 90;
                    break;
                case FaceIndex.Front:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(0);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(1);
                    vTransform2.Y = 1;
                    vTransform3.Z = 1;
                    fAngle2 = -270;
                    fAngle3 = 90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(3);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(0);
                    vTransform4.X = 1;
                    fAngle4 = 90;
                    break;
                case FaceIndex.Back:
                    vPos1 = objFaceSelectedObject.GetWorldVertex(4);
                    vPos2 = objFaceSelectedObject.GetWorldVertex(5);
                    vTransform2.Y = 1;
                    vTransform3.Z = 1;
                    fAngle2 = 270;
                    fAngle3 = 90;

                    vPos4 = objFaceSelectedObject.GetWorldVertex(5);
                    vPos5 = objFaceSelectedObject.GetWorldVertex(6);
                    vTransform4.X = 1;
                    vTransform5.Z = 1;
                    fAngle4 = -270;
                    fAngle5 = 180;
                    break;
            }
            // The order here is fixed: a caller reading slot 2 gets the start of the second edge,
            // not the second point of the first edge.
            lstVetexPos[0] = vPos1;
            lstVetexPos[1] = vPos2;
            lstVetexPos[2] = vPos4;
            lstVetexPos[3] = vPos5;
            lstTransform[0] = vTransform2;
            lstTransform[1] = vTransform3;
            lstTransform[2] = vTransform4;
            lstTransform[3] = vTransform5;
            fAngleInfo[0] = fAngle2;
            fAngleInfo[1] = fAngle3;

            fAngleInfo[2] = fAngle4;
            fAngleInfo[3] = fAngle5;
        }

        /// <summary>
        /// Gets the type of the line end.
        /// </summary>
        /// <param name="objDim_Protractor_Comment">The object dim_ protractor_ comment.</param>
        private ArrowType getLineEndType(_2xObject objDim_Protractor_Comment)
        {
            // An 'as' cast yields null for any other type, so at most one of the three branches
            // below can run.
            _2xDimension objDimension = objDim_Protractor_Comment as _2xDimension;
            _2xProtractor objProtractor = objDim_Protractor_Comment as _2xProtractor;
            _2xComment objComment = objDim_Protractor_Comment as _2xComment;
            // eEndQube is kept when the object is none of the three annotation types and no combo
            // item is selected.
            ArrowType arrowLineEndType = ArrowType.eEndQube;
            if (objDimension != null)
            {
                arrowLineEndType = objDimension.LineEndType;
            }
            else if (objProtractor != null)
            {
                arrowLineEndType = objProtractor.LineEndType;
            }
            else if (objComment != null)
            {
                arrowLineEndType = objComment.LineEndType;
            }
            // Any combo selection overrides the object's stored end type; the index is cast
            // straight to ArrowType, so the combo items must stay in the enum's declared order.
            if (comboLineEndType.SelectedIndex >= 0)
            {
                arrowLineEndType = (ArrowType)comboLineEndType.SelectedIndex;
            }

            return arrowLineEndType;
        }

        /// <summary>
        /// Gets the picture image file path.
        /// </summary>
        private string getPictureImageFilePath()
        {
            // The path is read from the text box's Tag, not from its displayed text.
            string strImageFilePath = "";
            if (textPictureFileName.Tag != null)
            {
                strImageFilePath = textPictureFileName.Tag.ToString().Trim();
            }

            // A missing Tag or a whitespace-only Tag both end here as an empty string, because
            // Trim runs first.
            if (string.IsNullOrEmpty(strImageFilePath))
            {
                return strImageFilePath;
            }

            // The file is checked at call time, so a path whose file has been moved or deleted
            // also comes back as an empty string.
            if (File.Exists(strImageFilePath))
            {
                return strImageFilePath;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the image pituer object.
        /// </summary>
        /// <param name="picture">The picture.</param>
        /// <param name="strImagePath">The string image path.</param>
        private void setImagePitureObject(_2xPicture picture, string strImagePath, bool preserveSize = false)
        {
            // Each guard returns silently, leaving the picture untouched, for an empty path, a
            // path with no file on disk, or a null picture.
            if (string.IsNullOrEmpty(strImagePath))
            {
                return;
            }

            if (!File.Exists(strImagePath))
            {
                return;
            }

            if (picture == null)
            {
                return;
            }


            // Only pictures in image mode take the path; a text-mode picture is left unchanged.
            if (picture.ImageMode == true)
            {
                picture.ImagePath = strImagePath;
                // The texture is rebuilt right after the path changes so the new image is loaded.
                picture.CreateTextTexture();
                // With preserveSize, the current X length is applied again with the aspect lock
                // forced on, and the user's earlier lock setting is restored afterwards, so the
                // saved flag does not change.
                if (preserveSize == true)
                {
                    bool orgAspRatioChecked = picture.AspectRatioFixed;
                    picture.AspectRatioFixed = true;
                    picture.SetLength(picture.Size.X, 0);
                    picture.AspectRatioFixed = orgAspRatioChecked;
                }
            }
        }

        /// <summary>
        /// Sets the dim prot comment properties.
        /// </summary>
        /// <param name="objDim_Protractor_Comment">The object dim_ protractor_ comment.</param>
        private void setDimProtCommentProperties(_2xObject objDim_Protractor_Comment, bool blnPreview = false)
        {
            // m_LineColor holds byte channels 0 to 255 and Color4 wants 0 to 1, so each is divided
            // by 255; R=255 gives 1.0 and R=51 gives 0.2.
            Color4 crLine = new Color4(m_LineColor.R / 255.0f, m_LineColor.G / 255.0f, m_LineColor.B / 255.0f, 1.0f);
            // Previews use alpha 0.3 so they draw translucent; committed objects keep alpha 1.
            if (blnPreview == true)
            {
                crLine = new Color4(m_LineColor.R / 255.0f, m_LineColor.G / 255.0f, m_LineColor.B / 255.0f, 0.3f);
            }
            bool bDispDimText = true;
            int iLinePattern1 = 0;
            int iLinePattern2 = 0;
            float fLineWidth = 1.0f;
            // The arrow-inside default is used for dimensions and protractors; comments start from
            // a cube end instead.
            ArrowType eLineEndType = ArrowType.eEndArrowInside;
            if (objDim_Protractor_Comment.ModelType == ModelType.eModelTypeComment)
            {
                eLineEndType = ArrowType.eEndQube;
            }

            // The selected index is passed on as the pattern number, so index 0 is pattern 0.
            if (comboLineType.SelectedIndex >= 0)
            {
                iLinePattern1 = comboLineType.SelectedIndex;
            }

            if (comboLineType2.SelectedIndex >= 0)
            {
                iLinePattern2 = comboLineType2.SelectedIndex;
            }

            if (comboLineWidth.SelectedIndex >= 0)
            {
                // Width steps by half units: index 0 gives 0.5, index 1 gives 1.0, index 3 gives
                // 2.0.
                int width = comboLineWidth.SelectedIndex + 1;
                fLineWidth = width * 0.5f;
            }

            // When an item is selected, this also replaces the cube default for comments.
            if (comboLineEndType.SelectedIndex >= 0)
            {
                eLineEndType = (ArrowType)comboLineEndType.SelectedIndex;
            }

            // A null (indeterminate) check state leaves the text visible.
            if (CheckBoxDimTextVisibled.IsChecked != null)
            {
                bDispDimText = (bool)CheckBoxDimTextVisibled.IsChecked;
            }

            _2xDimension obj_Dim = objDim_Protractor_Comment as _2xDimension;
            _2xProtractor obj_Prot = objDim_Protractor_Comment as _2xProtractor;
            _2xComment obj_Comm = objDim_Protractor_Comment as _2xComment;

            // The branch follows ModelType, not the cast, so ModelType must agree with the
            // object's class; otherwise the matching cast variable is null when it is used. Any
            // other model type gets no properties.
            switch (objDim_Protractor_Comment.ModelType)
            {
                case ModelType.eModelTypeDimension:
                    obj_Dim.LineColor          = crLine;
                    obj_Dim.LinePattern1       = iLinePattern1;
                    obj_Dim.LinePattern2       = iLinePattern2;
                    obj_Dim.LineWidth          = fLineWidth;
                    obj_Dim.LineEndType        = eLineEndType;
                    obj_Dim.TextVisibled       = bDispDimText;
                    // Only dimensions also take the value position and symbol;
                    // getDimensionValuePosition falls back to Top when nothing is selected.
                    obj_Dim.PosDimensionValue = getDimensionValuePosition();
                    obj_Dim.DimensionSymbol = getSelectedDimensionSymbol();

                    break;
                case ModelType.eModelTypeProtractor:
                    obj_Prot.LineColor = crLine;
                    obj_Prot.LinePattern1 = iLinePattern1;
                    obj_Prot.LinePattern2 = iLinePattern2;
                    obj_Prot.LineWidth = fLineWidth;
                    obj_Prot.LineEndType = eLineEndType;
                    obj_Prot.TextVisibled = bDispDimText;
                    break;
                // Comments have a single line pattern and no text-visibility flag, so LinePattern2
                // and the check box are ignored for them.
                case ModelType.eModelTypeComment:
                    obj_Comm.LineColor = crLine;
                    obj_Comm.LinePattern = iLinePattern1;
                    obj_Comm.LineWidth = fLineWidth;
                    obj_Comm.LineEndType = eLineEndType;
                    break;
            }
        }

        /// <summary>
        /// Makes the preview protractor.
        /// </summary>
        private _2xProtractor MakePreviewProtractor()
        {
            // The shared preview protractor on m_SnapProtractor is changed in place, not copied,
            // so each call overwrites the previous preview's settings.
            _2xObject objPreviewProtractor = m_SnapProtractor.PreviewProtractor;
            // The text scale grows with camera distance times field of view, using the same
            // factors as getDimDrawRate; distance 2 and fov 45 with Large text gives 2*45*0.0025 =
            // 0.225.
            if (m_Settings.ObjectTextSize == TextSize.e_TextSizeLarge)
            {
                objPreviewProtractor.DimensionDrawRate = (float)(m_Camera.dist * m_Camera.fov * 0.0025);
            }
            else if (m_Settings.ObjectTextSize == TextSize.e_TextSizeMedium)
            {
                objPreviewProtractor.DimensionDrawRate = (float)(m_Camera.dist * m_Camera.fov * 0.0018);
            }
            else
            {
                objPreviewProtractor.DimensionDrawRate = (float)(m_Camera.dist * m_Camera.fov * 0.0014);
            }
            // The preview is centred on the snap centre with a fixed 0.3 by 0.3 footprint and zero
            // height.
            objPreviewProtractor.Location = m_SnapProtractor.Center;
            objPreviewProtractor.SetHDC(m_ControlDC);
            objPreviewProtractor.Size = new Vector3(0.3f, 0.0f, 0.3f);
            // Properties are applied in preview mode first, so the line colour has alpha 0.3
            // before the rotation is applied.
            setDimProtCommentProperties(objPreviewProtractor, true);
            RotPreviewedProtractor(objPreviewProtractor);
            (objPreviewProtractor as _2xProtractor).FontStyle = m_Settings.ObjectTextStyle;
            (objPreviewProtractor as _2xProtractor).FontFamily = m_Settings.ObjectTextFont;
            (objPreviewProtractor as _2xProtractor).DimensionDrawBillboard =
            m_Settings.ObjectTextBillboard;
            // The preview object is assumed to be a _2xProtractor; the cast above and here relies
            // on that. The text is rebuilt last, after the font settings.
            _2xProtractor obj_Protractor = objPreviewProtractor as _2xProtractor;
            obj_Protractor.ResetText();
            return obj_Protractor;
        }

        /// <summary>
        /// Makes the preview screw.
        /// </summary>
        /// <param name="objHotModelFace">The object hot model face.</param>
        private _2xScrew MakePreviewScrew(_2xObject objHotModelFace)
        {
            double theta = 0;
            Vector3 vec = new Vector3();
            Quaternion objModelQuaternion = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
            Matrix4 rotMatrix = new Matrix4();
            // A new screw is created on each call; nothing here is cached.
            _2xObject obj = new _2xScrew();
            obj.SetHDC(m_ControlDC);
            float fObjSizeinDirX = 0;
            // Round boards take their thickness from Size.Z and others from Size.Y; the size set
            // below is temporary, because a size from the face switch replaces it later.
            if (objHotModelFace.ModelType == ModelType.eModelTypeRoundBoard)
            {
                fObjSizeinDirX = objHotModelFace.Size.Z;
            }
            else
            {
                fObjSizeinDirX = objHotModelFace.Size.Y;
            }
            obj.Size = new Vector3(objHotModelFace.Size.X, fObjSizeinDirX * 2, objHotModelFace.Size.X);
            // The screw is centred on the midpoint of vertices 0 and 2 of the selected face.
            Vector3[] aVertex = objHotModelFace.GetVerticesSelectFace();
            Vector3 vCenter = (aVertex[0] + aVertex[2]) / 2.0f;
            obj.Location = vCenter;
            // The screw starts with the model's orientation; the face and pattern turns below are
            // multiplied onto it.
            obj.Quaternion = objHotModelFace.Quaternion;

            float fScrewlayoutSize = 0;
            float fScrewTypeSize = 0;
            // Each face picks which model size is the thickness, which is the layout extent and
            // which is the type extent; for Top, thickness is Size.Y, layout is X and type is Z.
            // For the six listed faces this replaces the round-board choice made above.
            switch (objHotModelFace.HotFaceIndex)
            {
                case FaceIndex.Top:
                case FaceIndex.Bottom:
                    fObjSizeinDirX = objHotModelFace.Size.Y;
                    fScrewlayoutSize = objHotModelFace.Size.X;
                    fScrewTypeSize = objHotModelFace.Size.Z;
                    break;
                case FaceIndex.Right:
                case FaceIndex.Left:
                    fObjSizeinDirX = objHotModelFace.Size.X;
                    fScrewlayoutSize = objHotModelFace.Size.Y;
                    fScrewTypeSize = objHotModelFace.Size.Z;
                    break;
                case FaceIndex.Front:
                case FaceIndex.Back:
                    fObjSizeinDirX = objHotModelFace.Size.Z;
                    fScrewlayoutSize = objHotModelFace.Size.X;
                    fScrewTypeSize = objHotModelFace.Size.Y;
                    break;
            }

            // Angles are in degrees about a model-local axis; Top keeps theta 0 and a zero axis,
            // so no turn is applied for it.
            switch (objHotModelFace.HotFaceIndex)
            {
                case FaceIndex.Top:
                    theta = 0;
                    break;
                case FaceIndex.Bottom:
                    theta = 180;
                    vec = new Vector3(1, 0, 0);
                    break;
                case FaceIndex.Right:
                    theta = 270;
                    vec = new Vector3(0, 0, 1);
                    break;
                case FaceIndex.Left:
                    theta = -270;
                    vec = new Vector3(0, 0, 1);
                    break;
                case FaceIndex.Front:
                    theta = 90;
                    vec = new Vector3(1, 0, 0);
                    break;
                case FaceIndex.Back:
                    theta = 270;
                    vec = new Vector3(1, 0, 0);
                    break;
            }

            // Patterns 2 and 4 are the quarter turns (90 and 270 degrees below), so the layout and
            // type extents trade places; the Y extent is twice the thickness in every case.
            if (m_ScrewDispPattern == eScrewDispPattern.dispPattern2 || m_ScrewDispPattern == eScrewDispPattern.dispPattern4)
            {
                obj.Size = new Vector3(fScrewTypeSize, fObjSizeinDirX * 2, fScrewlayoutSize);
            }
            else
            {
                obj.Size = new Vector3(fScrewlayoutSize, fObjSizeinDirX * 2, fScrewTypeSize);
            }

            // The local axis is first carried into world space by the current orientation, then
            // the turn is multiplied on the left, so it happens about that world axis; 90 degrees
            // becomes about 1.5708 radians.
            if (theta != 0)
            {
                rotMatrix = Matrix4.CreateFromQuaternion(obj.Quaternion);
                vec = Vector3.TransformPosition(vec, rotMatrix);
                objModelQuaternion = Quaternion.FromAxisAngle(vec, (float)(theta * Math.PI / 180.0));
                obj.Quaternion = objModelQuaternion * obj.Quaternion;
            }

            // Pattern 1 adds no turn; patterns 2, 3 and 4 spin the screw 90, 180 or 270 degrees
            // about its own Y axis after the face turn.
            if (m_ScrewDispPattern != eScrewDispPattern.dispPattern1)
            {
                theta = 0;
                switch (m_ScrewDispPattern)
                {
                    case eScrewDispPattern.dispPattern2:
                        theta = 90;
                        break;
                    case eScrewDispPattern.dispPattern3:
                        theta = 180;
                        break;
                    case eScrewDispPattern.dispPattern4:
                        theta = 270;
                        break;
                }
                rotMatrix = Matrix4.CreateFromQuaternion(obj.Quaternion);
                objModelQuaternion = Quaternion.FromAxisAngle(Vector3.TransformPosition(Vector3.UnitY, rotMatrix), (float)(theta * Math.PI / 180.0));
                obj.Quaternion = objModelQuaternion * obj.Quaternion;
            }

            obj.ResetText();
            _2xScrew obj_Screw = obj as _2xScrew;
            obj_Screw.FontStyle = m_Settings.ObjectTextStyle;
            obj_Screw.FontFamily = m_Settings.ObjectTextFont;
            obj.DimensionDrawBillboard = m_Settings.ObjectTextBillboard;
            // The screw body colour is opaque, unlike the translucent line colour.
            obj_Screw.ScrewColor = new Color4(m_ScrewColor.R / 255.0f, m_ScrewColor.G / 255.0f, m_ScrewColor.B / 255.0f, 1.0f);

            // The diameter is set through a ref call on the screw before the length is chosen.
            SetScrewDiameter(ref obj_Screw);
            float fScrewLength = 0;

            // The target length is twice the thickness along the face normal, in the same units as
            // Size.
            float fTotalSize = fObjSizeinDirX * 2;
            Dictionary<ComboBoxItem, float> dicScrewLengths = new Dictionary<ComboBoxItem, float>();
            // Each item's Label reads like "12mm"; removing "mm" and dividing by 1000 gives 0.012.
            // float.Parse uses the current culture and throws on a label that is not a number.
            foreach (ComboBoxItem tmp in comboScrewLength.Items)
            {
                float fPrevLength = float.Parse(((Label)tmp.Content).Content.ToString().Replace("mm", "")) / 1000.0f;
                float fDiff = fTotalSize - fPrevLength;
                dicScrewLengths.Add(tmp, Math.Abs(fDiff));
            }

            // The nearest length is the item with the smallest absolute difference; OrderBy is
            // stable, so on a tie the earlier combo item wins. For example, a target of 0.02 with
            // 16mm and 25mm gives differences 0.004 and 0.005, so 16mm is chosen.
            if (dicScrewLengths.Count > 0)
            {
                fScrewLength = float.Parse(((Label)dicScrewLengths.OrderBy(x => x.Value).ElementAt(0).Key.Content).Content.ToString().Replace("mm", "")) / 1000.0f;
                obj_Screw.ScrewLength = fScrewLength;
            }
            else
            {
                // This fallback runs only when the combo has no items: the selected item is tried
                // first, then the screw's own default length is kept.
                ComboBoxItem selItem = (ComboBoxItem)comboScrewLength.SelectedItem;
                if (selItem != null)
                {
                    fScrewLength = float.Parse(((Label)selItem.Content).Content.ToString().Replace("mm", "")) / 1000.0f;
                    obj_Screw.ScrewLength = fScrewLength;
                }
                else
                {
                    fScrewLength = obj_Screw.ScrewLength;
                }
            }

            // An indeterminate check box counts as unchecked.
            obj_Screw.DispDimension = CheckBoxScrewDispDimension.IsChecked == true;

            //======================================================================================
            //LineColor
            //======================================================================================
            obj_Screw.LineColor = new Color4(m_ScrewPropertyColor.R / 255.0f, m_ScrewPropertyColor.G / 255.0f, m_ScrewPropertyColor.B / 255.0f, 0.3f);

            //======================================================================================
            //LinePattern2
            //======================================================================================        
            if (comboScrewLineType2.SelectedIndex >= 0)
            {
                // Pattern numbers come from the combo index, the same way as the dimension line
                // patterns.
                obj_Screw.LinePattern2 = comboScrewLineType2.SelectedIndex;
            }

            //======================================================================================
            //LinePattern1
            //======================================================================================        
            if (comboScrewLineType.SelectedIndex >= 0)
            {
                obj_Screw.LinePattern1 = comboScrewLineType.SelectedIndex;
            }

            //======================================================================================
            //LineWidth
            //======================================================================================
            if (comboScrewLineWidth.SelectedIndex >= 0)
            {
                // Half-unit steps as before: index 2 gives width 1.5.
                int width = comboScrewLineWidth.SelectedIndex + 1;
                float fLineWidth = width * 0.5f;
                obj_Screw.LineWidth = fLineWidth;
            }

            if (comboScrewLayout.SelectedIndex >= 0)
            {
                // Layout and type are cast straight from their combo indices, so the item order
                // must match the enum order.
                obj_Screw.ScrewLayout = (ScrewLayout)comboScrewLayout.SelectedIndex;
            }

            if (comboScrewType.SelectedIndex >= 0)
            {
                obj_Screw.ScrewType = (ScrewType)comboScrewType.SelectedIndex;
            }

            // The text scale depends on the camera at build time, so a preview built before a zoom
            // keeps its old scale.
            obj_Screw.DimensionDrawRate = getDimDrawRate();

            // The text is rebuilt last so it reflects the length, type and layout set above.
            obj_Screw.ResetText();
            return obj_Screw;
        }

        /// <summary>
        /// Gets the dim draw rate.
        /// </summary>
        private float getDimDrawRate()
        {
            // Large, Medium and any other size map to 0.0025, 0.0018 and 0.0014 times distance
            // times fov; distance 2 and fov 45 give 0.225, 0.162 and 0.126.
            if (m_Settings.ObjectTextSize == TextSize.e_TextSizeLarge)
            {
                return (float)(m_Camera.dist * m_Camera.fov * 0.0025);
            }
            else if (m_Settings.ObjectTextSize == TextSize.e_TextSizeMedium)
            {
                return (float)(m_Camera.dist * m_Camera.fov * 0.0018);
            }
            else
            {
                return (float)(m_Camera.dist * m_Camera.fov * 0.0014);
            }
        }

        /// <summary>
        /// Gets the parts name draw rate.
        /// </summary>
        private float getPartsNameDrawRate()
        {
            // Unlike the dimension rate, part-name scales are fixed and ignore the camera; any
            // size other than Large or Medium gives 0.14.
            if (m_Settings.PartsNameSize == TextSize.e_TextSizeLarge)
            {
                return 0.25f;
            }
            else if (m_Settings.PartsNameSize == TextSize.e_TextSizeMedium)
            {
                return 0.18f;
            }
            else
            {
                return 0.14f;
            }
        }

        /// <summary>
        /// Makes the preview comment.
        /// </summary>
        /// <param name="objHotModelFace">The object hot model face.</param>
        private _2xComment MakePreviewComment(_2xObject objHotModelFace)
        {
            // A new comment with the placeholder text "Text" is built on each call, and its text
            // is reset once the fonts are set.
            _2xComment objPreviewComment = new _2xComment();
            objPreviewComment.SetHDC(m_ControlDC);
            objPreviewComment.CommentText = "Text";
            objPreviewComment.FontStyle = m_Settings.ObjectTextStyle;
            objPreviewComment.FontFamily = m_Settings.ObjectTextFont;
            objPreviewComment.DimensionDrawBillboard = m_Settings.ObjectTextBillboard;
            objPreviewComment.ResetText();

            // With no hot face, the start point is the camera centre dropped to Y = 0, and the
            // leader end is offset by (+0.05, +0.05, -0.05) from it.
            if (objHotModelFace == null)
            {
                Vector3 vstart = new Vector3((float)m_Camera.vCenter.X, 0, (float)m_Camera.vCenter.Z);
                Vector3 vend = new Vector3(vstart.X + 0.05f, vstart.Y + 0.05f, vstart.Z - 0.05f);
                objPreviewComment.SetCommentPosition(m_Camera, vstart, vend);
            }
            else
            {
                Vector3[] aVertex = objHotModelFace.GetVerticesSelectFace();
                // The leader starts at the midpoint of vertices 0 and 2 of the selected face.
                Vector3 Startpos = (aVertex[0] + aVertex[2]) / 2.0f;
                Vector3 Endpos = new Vector3();
                ModelType modelType = objHotModelFace.ModelType;
                // A boolean result uses the model type it was made from, so one built from a round
                // board takes the round-board offsets.
                if (modelType == ModelType.eModelTypeBoolean)
                {
                    _2xBoolean curModel = objHotModelFace as _2xBoolean;
                    if (curModel != null)
                    {
                        modelType = curModel.OriginalModelType;
                    }
                }

                // Each face picks a diagonal direction in model space; round boards use a separate
                // table, for example Bottom points (-1,-1,-1) instead of (1,-1,1).
                if (modelType != ModelType.eModelTypeRoundBoard)
                {
                    switch (objHotModelFace.HotFaceIndex)
                    {
                        case FaceIndex.Top:
                        case FaceIndex.Right:
                            Endpos = new Vector3(1, 1, -1);
                            break;
                        case FaceIndex.Bottom:
                            Endpos = new Vector3(1, -1, 1);
                            break;
                        case FaceIndex.Left:
                            Endpos = new Vector3(-1, 1, 1);
                            break;
                        case FaceIndex.Front:
                            Endpos = new Vector3(1, 1, 1);
                            break;
                        case FaceIndex.Back:
                            Endpos = new Vector3(-1, 1, -1);
                            break;
                    }
                }
                else
                {
                    switch (objHotModelFace.HotFaceIndex)
                    {
                        case FaceIndex.Top:
                            Endpos = new Vector3(1, 1, -1);
                            break;
                        case FaceIndex.Bottom:
                            Endpos = new Vector3(-1, -1, -1);
                            break;
                        case FaceIndex.Back:
                        case FaceIndex.Right:
                            Endpos = new Vector3(1, -1, -1);
                            break;
                        case FaceIndex.Left:
                            Endpos = new Vector3(-1, 1, -1);
                            break;
                        case FaceIndex.Front:
                            Endpos = new Vector3(1, 1, 1);
                            break;
                    }
                }

                // The direction is scaled to 0.05, turned by the model's orientation and added to
                // the start; Front gives a local offset of (0.05, 0.05, 0.05).
                Endpos *= 0.05f;
                Matrix4 rotMatrix = Matrix4.CreateFromQuaternion(objHotModelFace.Quaternion);
                Endpos = Vector3.TransformPosition(Endpos, rotMatrix);
                Endpos += Startpos;
                objPreviewComment.SetCommentPosition(m_Camera, Startpos, Endpos);
            }

            if (objPreviewComment != null)
            {
                // Cube is the default end; getLineEndType is called only when a combo item is
                // selected, so it then returns that item's type.
                objPreviewComment.LineEndType = ArrowType.eEndQube;
                // The preview line colour is translucent at alpha 0.3, matching the other
                // previews.
                objPreviewComment.LineColor = new Color4(m_LineColor.R / 255.0f, m_LineColor.G / 255.0f, m_LineColor.B / 255.0f, 0.3f);
                if (comboLineType.SelectedIndex >= 0)
                {
                    objPreviewComment.LinePattern = comboLineType.SelectedIndex;
                }

                if (comboLineWidth.SelectedIndex >= 0)
                {
                    int width = comboLineWidth.SelectedIndex + 1;
                    float fLineWidth = width * 0.5f;
                    objPreviewComment.LineWidth = fLineWidth;
                }

                if (comboLineEndType.SelectedIndex >= 0)
                {
                    objPreviewComment.LineEndType = getLineEndType(objPreviewComment);
                }

                objPreviewComment.DimensionDrawRate = getDimDrawRate();

                // The rotation is applied before the final text reset so the text is rebuilt for
                // the turned comment.
                RotPreviewedComment(objPreviewComment);
                objPreviewComment.ResetText();
            }

            return objPreviewComment;
        }

        /// <summary>
        /// Makes the preview picture.
        /// </summary>
        /// <param name="objHotModelFace">The object hot model face.</param>
        private _2xPicture MakePreviewPicture(_2xObject objHotModelFace)
        {
            double theta = 0;
            Vector3 vec = new Vector3();
            Quaternion objModelQuaternion = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

            _2xPicture obj_pic = new _2xPicture();
            obj_pic.SetHDC(m_ControlDC);

            // Indeterminate check boxes are written back as unchecked, which changes the visible
            // control state as well as the picture.
            if (CheckBoxPictureFrameVisibled.IsChecked == null)
            {
                CheckBoxPictureFrameVisibled.IsChecked = false;
            }
            obj_pic.FrameVisibled = (bool)CheckBoxPictureFrameVisibled.IsChecked;

            if (CheckBoxPictureAspectRatioFixed.IsChecked == null)
            {
                CheckBoxPictureAspectRatioFixed.IsChecked = false;
            }
            //Aspect Ratio
            obj_pic.AspectRatioFixed = (bool)CheckBoxPictureAspectRatioFixed.IsChecked;

            // Tab index 0, or no tab selected (index -1), means image mode; any other tab builds a
            // text picture.
            if (tabPictureMode.SelectedIndex <= 0)
            {
                obj_pic.ImageMode = true;
                // With no usable file, no path is set, but a texture is still created.
                string strImageFile = getPictureImageFilePath();
                if (string.IsNullOrEmpty(strImageFile) == false)
                {
                    setImagePitureObject(obj_pic, strImageFile);
                }
                obj_pic.CreateTextTexture();
            }
            else
            {
                obj_pic.ImageMode = false;

                // The font size grows from 60 in steps of 5; a combo value of 2 gives 70.
                int fontSize = getTextPictureFontSize();
                obj_pic.FontSize = 60 + 5 * fontSize;

                // The foreground colour keeps the alpha of m_PictureForeColor, unlike the line
                // colours, which set alpha explicitly.
                obj_pic.ForeColor = System.Drawing.Color.FromArgb(m_PictureForeColor.A, m_PictureForeColor.R, m_PictureForeColor.G, m_PictureForeColor.B);

                // Bold and Italic are OR-ed together, so both can apply at once.
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
                if (ckPictureFontStyleBold.IsChecked == true)
                {
                    style |= System.Drawing.FontStyle.Bold;
                }

                if (ckPictureFontStyleItalic.IsChecked == true)
                {
                    style |= System.Drawing.FontStyle.Italic;
                }

                obj_pic.FontStyle = style;
                obj_pic.BackColorMode = ckPictureBackColorMode.IsChecked == true;

                if (comboPictureFontFamily.SelectedIndex >= 0)
                {
                    var selitem = comboPictureFontFamily.SelectedItem as ComboBoxItem;
                    if (selitem != null)
                    {
                        // The family name is the item's Content as a string.
                        obj_pic.FontFamily = selitem.Content.ToString();
                    }
                }

                obj_pic.ResetText();
            }

            // This location is temporary; the picture is moved to the face centre after rotation.
            obj_pic.Location = new Vector3(objHotModelFace.Location.X, objHotModelFace.Location.Y, objHotModelFace.Location.Z);
            obj_pic.Quaternion = objHotModelFace.Quaternion;

            float fObjSizeX = 0;
            float fObjSizeY = 0;
            // Each face picks its two in-plane extents: Top and Bottom use X and Z, Right and Left
            // use Y and Z, and Front and Back use X and Y.
            switch (objHotModelFace.HotFaceIndex)
            {
                case FaceIndex.Top:
                case FaceIndex.Bottom:
                    fObjSizeX = objHotModelFace.Size.X;
                    fObjSizeY = objHotModelFace.Size.Z;
                    break;
                case FaceIndex.Right:
                case FaceIndex.Left:
                    fObjSizeX = objHotModelFace.Size.Y;
                    fObjSizeY = objHotModelFace.Size.Z;
                    break;
                case FaceIndex.Front:
                case FaceIndex.Back:
                    fObjSizeX = objHotModelFace.Size.X;
                    fObjSizeY = objHotModelFace.Size.Y;
                    break;
            }


            // Patterns 2 and 4 are quarter turns, so the width and depth swap. A locked aspect
            // fits the image inside the face only in image mode; text pictures always fill the
            // face.
            if (m_PictureDispPattern == ePictureDispPattern.dispPattern2 || m_PictureDispPattern == ePictureDispPattern.dispPattern4)
            {
                if ((obj_pic.AspectRatioFixed == false) || (obj_pic.ImageMode == false))
                {
                    obj_pic.Size = new Vector3(fObjSizeY, obj_pic.Size.Y, fObjSizeX);
                }
                else
                {
                    // Quarter-turn fit: with X=0.4, Y=0.3 and aspect 0.5, 1.333 > 0.5, so the size
                    // becomes (0.3, _, 0.15).
                    if ((fObjSizeX / fObjSizeY) > obj_pic.AspectRatio)
                    {
                        obj_pic.Size = new Vector3(fObjSizeY, obj_pic.Size.Y, fObjSizeY * obj_pic.AspectRatio);
                    }
                    else
                    {
                        obj_pic.Size = new Vector3(fObjSizeX / obj_pic.AspectRatio, obj_pic.Size.Y, fObjSizeX);
                    }
                }


            }
            else
            {
                if ((obj_pic.AspectRatioFixed == false) || (obj_pic.ImageMode == false))
                {
                    obj_pic.Size = new Vector3(fObjSizeX, obj_pic.Size.Y, fObjSizeY);
                }
                else
                {
                    // Unturned fit: with X=0.4, Y=0.3 and aspect 0.5, 0.75 > 0.5, so the size
                    // becomes (0.4, _, 0.2); with aspect 1, 0.75 < 1 gives (0.3, _, 0.3).
                    if ((fObjSizeY / fObjSizeX) > obj_pic.AspectRatio)
                    {
                        obj_pic.Size = new Vector3(fObjSizeX, obj_pic.Size.Y, fObjSizeX * obj_pic.AspectRatio);
                    }
                    else
                    {
                        obj_pic.Size = new Vector3(fObjSizeY / obj_pic.AspectRatio, obj_pic.Size.Y, fObjSizeY);
                    }
                }
            }

            // These are the same face turns as for screws: degrees about a model-local axis.
            switch (objHotModelFace.HotFaceIndex)
            {
                case FaceIndex.Top:
                    theta = 0;
                    break;
                case FaceIndex.Bottom:
                    theta = 180;
                    vec = new Vector3(1, 0, 0);
                    break;
                case FaceIndex.Right:
                    theta = 270;
                    vec = new Vector3(0, 0, 1);
                    break;
                case FaceIndex.Left:
                    theta = -270;
                    vec = new Vector3(0, 0, 1);
                    break;
                case FaceIndex.Front:
                    theta = 90;
                    vec = new Vector3(1, 0, 0);
                    break;
                case FaceIndex.Back:
                    theta = 270;
                    vec = new Vector3(1, 0, 0);
                    break;
            }
            // The face turn is applied on every call, unlike the screw; for Top the angle is 0.
            Matrix4 rotMatrix = Matrix4.CreateFromQuaternion(obj_pic.Quaternion);
            objModelQuaternion = Quaternion.FromAxisAngle(Vector3.TransformPosition(vec, rotMatrix), (float)(theta * Math.PI / 180.0));
            obj_pic.Quaternion = objModelQuaternion * obj_pic.Quaternion;
            // The picture is placed on the midpoint of vertices 0 and 2 of the selected face only
            // after it has been turned.
            Vector3[] aVertex = objHotModelFace.GetVerticesSelectFace();
            Vector3 vCenter = (aVertex[0] + aVertex[2]) / 2.0f;
            obj_pic.Location = vCenter;
            obj_pic.DimensionDrawRate = getDimDrawRate();

            // The extra spin about the picture's own Y axis is 90, 180 or 270 degrees for patterns
            // 2, 3 and 4; pattern 1 adds none.
            if (m_PictureDispPattern != ePictureDispPattern.dispPattern1)
            {
                theta = 0;
                switch (m_PictureDispPattern)
                {
                    case ePictureDispPattern.dispPattern2:
                        theta = 90;
                        break;
                    case ePictureDispPattern.dispPattern3:
                        theta = 180;
                        break;
                    case ePictureDispPattern.dispPattern4:
                        theta = 270;
                        break;
                }
                rotMatrix = Matrix4.CreateFromQuaternion(obj_pic.Quaternion);
                objModelQuaternion = Quaternion.FromAxisAngle(Vector3.TransformPosition(Vector3.UnitY, rotMatrix), (float)(theta * Math.PI / 180.0));
                obj_pic.Quaternion = objModelQuaternion * obj_pic.Quaternion;
            }
            obj_pic.ResetText();

            return obj_pic;
        }

        /// <summary>
        /// Gets the dimension value position.
        /// </summary>
        private PositionDimensionValue getDimensionValuePosition()
        {
            // Top is used when nothing is selected; otherwise the index is cast to the enum, so
            // the combo order must match the enum.
            PositionDimensionValue position_DimensionValue = PositionDimensionValue.Top;
            if (comboDimensionValuePosition.SelectedIndex >= 0)
            {
                position_DimensionValue = (PositionDimensionValue)comboDimensionValuePosition.SelectedIndex;
            }

            return position_DimensionValue;
        }


        /// <summary>
        /// The combo value screw type changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboScrewType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This flag records whether any screw changed, so at most one undo step is pushed per
            // selection change.
            bool bUndoRedo = false;

            // Both early returns happen before the try, so in those cases no render takes place.
            if (m_SelectedModels == null)
            {
                return;
            }

            if (comboScrewType.SelectedIndex < 0)
            {
                return;
            }

            try
            {
                foreach (_2xObject obj in m_SelectedModels)
                {
                    _2xScrew obj_screw = obj as _2xScrew;
                    // Only screws whose type differs from the selection are touched, so
                    // re-selecting the same type pushes no undo step.
                    if ((obj_screw != null) && ((int)obj_screw.ScrewType != comboScrewType.SelectedIndex))
                    {
                        obj_screw.ScrewType = (ScrewType)comboScrewType.SelectedIndex;
                        // The name text is rebuilt from the new type, then the drawn text is
                        // refreshed.
                        obj_screw.CommentText = getScrewName(obj_screw);
                        obj_screw.ResetText();
                        bUndoRedo = true;
                    }
                }
            }
            finally
            {
                // Running in finally means that an exception thrown partway through the loop still
                // pushes undo for the screws already changed and still re-renders, before the
                // exception continues outward.
                if (bUndoRedo == true)
                {
                    UndoPushExecute(false);
                }

                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }

        /// <summary>
        /// The combo value dimension value position changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboDimensionValuePosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This handler follows the same pattern as the screw-type handler, here for dimension
            // value positions.
            var bUndoRedo = false;

            if (m_SelectedModels == null)
            {
                return;
            }

            if (comboDimensionValuePosition.SelectedIndex < 0)
            {
                return;
            }

            try
            {
                foreach (_2xObject obj in m_SelectedModels)
                {
                    _2xDimension obj_dimension = obj as _2xDimension;
                    // Dimensions whose position already matches are skipped; unlike the screw
                    // handler, no text reset is done after the change.
                    if ((obj_dimension != null) && ((int)obj_dimension.PosDimensionValue != comboDimensionValuePosition.SelectedIndex))
                    {
                        obj_dimension.PosDimensionValue = (PositionDimensionValue)comboDimensionValuePosition.SelectedIndex;
                        bUndoRedo = true;
                    }
                }
            }
            finally
            {
                // One undo step is pushed for the whole batch, and only if at least one dimension
                // changed; the scene is re-rendered either way.
                if (bUndoRedo == true)
                {
                    UndoPushExecute(false);
                }

                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera, false);
            }
        }
    }
}
