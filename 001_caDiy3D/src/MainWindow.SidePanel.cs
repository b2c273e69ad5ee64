/*
 * Fills the property side panel from the models in m_SelectedModels, then turns the matching
 * toolbar items, menu entries and panel controls on or off. SetProperty takes one of three paths.
 * With no selection it clears the fields. With one model it copies that model's values straight
 * into the controls. With several models it merges their values, so a control shows a value only
 * when every contributing model agrees; otherwise the control is cleared or left indeterminate.
 * Along the way it raises local flags such as isStyle, isDim, isScrew and isPictureFrame, and the
 * closing block combines those flags with the selection count and m_LimitMode to set each
 * IsEnabled state. It also writes the shared colour fields m_LineColor, m_ScrewPropertyColor,
 * m_ScrewColor and m_PictureForeColor, and changes the item list of comboLineEndType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace caDiy3D {
    public partial class MainWindow {
        /// <summary>
        /// Rebuilds the side panel for the current selection, so call it whenever m_SelectedModels
        /// changes. Each capability flag below is set only by the branch that matches the
        /// selection. A flag that branch leaves false keeps its controls disabled in the closing
        /// block.
        /// </summary>
        private void SetProperty() {
            bool isDim = false; // 寸法
            bool isScrew = false; //ネジ（Screw）
            bool isStyle = false; // アイテムスタイル（色など）
            bool isAttribute = false; // 集計対象外の設定可否
            bool isDummy = false; // ダミーかどうか
            bool isGroup = false; // 所属グループ
            bool isItem = false; // アイテム（置換可能）
            bool isoutLine = false; // アウトライン
            bool isSideText = false; // スタイルサイドパネル（色以外のUI）
            bool isPictureFrame = false; // 画像枠
            bool isPictureSelected = false; // 画像選択
            bool isProperty = false; //プロパティを設定可能か  非グループオブジェクト or グループ化（select1以上）
            bool isTextureChange = false; // テクスチャ選択可能状態

            // Set by the multi-select pass (which starts it at true and clears it for any
            // dimension or protractor) and by the single-select pass (only for a comment). True
            // means comboLineEndType loses its two arrow entries, and the second line type and
            // text visibility controls are disabled.
            bool isLineEndTypeAvailable = false; // 寸法・分度器を含まない（矢印終点なし）

            // Name editing stays allowed unless a later branch switches it off. The X and Z size
            // flags are switched off only for a _2xDiyMaterial whose Edit.X or Edit.Z is zero.
            bool isTextEditAvailable = true;//テキスト再表示可能
            bool isLumberSizeEditAvailable = true; //材料サイズ変更可能（X）
            bool isLumberSizeZEditAvailable = true; //材料サイズ変更可能（Z）

            //画像
            bool isPictureSameModel = false;
            // With nothing selected, the fields are cleared and every flag keeps its initial
            // value, so the closing block disables the per-type style panels.
            if (m_SelectedModels.Count <= 0) {
                //非選択時のプロパティ表示
                textboxPartsName.Text = "";
                labelPartsNameIDNumber.Content = "--";
                comboBoxLayer.SelectedIndex = -1;
                comboBoxObjectStyle.SelectedIndex = -1;
                checkBoxNoAggregate.IsChecked = false;
                checkBoxDummyModel.IsChecked = false;
                checkBoxCriteria.IsChecked = false;
                //ネジ
                scrollScrewPosition.Value = 0;
                // Uses the same millimetre format as the other screw position updates, giving "0mm
                // " with a trailing space.
                textBoxScrewPosition.Text = string.Format("{0:0}mm ", 0);
                //テキスト
                textPictureFontSize.Text = "";
                textPictureFileName.Text = "";
                textPictureFileName.Tag = "";
                cmbMainTexture.SelectedIndex = -1;
            } else if (m_SelectedModels.Count > 1) {
                //1選択以外の場合(複数選択時)のプロパティ表示
                //名前は選択をグループ化した場合ようやく設定可能になる。
                textboxPartsName.Text = "";
                labelPartsNameIDNumber.Content = "--";
                //アイテムのスタイル
                checkBoxNoAggregate.IsChecked = null;
                checkBoxDummyModel.IsChecked = null;
                checkBoxCriteria.IsChecked = null;

                // Layer and texture indexes come from helpers that look at the whole selection. A
                // texture index below zero leaves the texture combo disabled later on.
                comboBoxLayer.SelectedIndex = GetMultiModelLayerCombo();
                cmbMainTexture.SelectedIndex = GetTextureComboIndex();
                if (cmbMainTexture.SelectedIndex >= 0) {
                    isTextureChange = true;
                }

                // The layer list selection changes only when the helper returns a non-negative
                // index; otherwise the previous selection stays.
                int multiLayer = GetMultiModelLayerList();

                if (multiLayer >= 0) {
                    listBoxLayer.SelectedIndex = multiLayer;
                    listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);
                }
                //アイテムのスタイル
                int itmeStyle = -2;
                // The merge counters use two encodings. itmeStyle and the line and screw values
                // start at -2 ("nothing seen yet"), take the first value seen, and drop to -1 once
                // a later model differs. The check-box counters start at -1, hold 0 or 1 while all
                // models agree, and become 2 on disagreement. For example, NoAggregated true,
                // true, false goes -1 → 1 → 1 → 2, which later shows as an indeterminate check
                // box.
                int intNoAgg = -1;
                int intDummy = -1;
                int intCiteria = -1;
                //寸法系
                int iLinePattern1 = -2;
                int iLinePattern2 = -2;
                int iLineWidth = -2;
                int iLineEndType = -2;
                // iTextVisibled uses the check-box encoding. Comments never supply a text
                // visibility, so they never change it.
                int iTextVisibled = -1;
                //ネジ
                int iLinePattern1_s = -2;
                int iLinePattern2_s = -2;
                int iLineWidth_s = -2;
                int iScrewLayout = -2;
                int iScrewType = -2;
                int iScrewPosition = -2;
                int iScrewLengh = -2;
                int iDisDim = -1;
                int iScrewDia = -2;
                //画像
                int iTabmode = -1;
                // iTabmode and iFontItem stay -1 until the first picture fills them in, and fall
                // back to -1 once pictures disagree.
                int iFontItem = -1;
                // True until the first picture is seen. That picture loads its values straight
                // into the controls, and every later picture only compares itself against what
                // those controls show.
                isPictureSameModel = true;
                // The first selected model's name is the reference that every item's name is
                // compared against.
                string commonName = m_SelectedModels[0].LinkedCutPartsText;
                bool isEmptyName = false;

                // Starts true and is cleared by any dimension or protractor, so it stays true when
                // comments are the only line objects selected.
                isLineEndTypeAvailable = true;
                // Counts the item-type models (ModelType at or below eModelTypeBoolean). The
                // boolean operations and the name field both depend on this count.
                int cntSelModel = 0;

                //複数選択時のプロパティ表示
                foreach (_2xObject mdl in m_SelectedModels) {
                    //グループIDが1以上なら
                    if (mdl.GroupID >= 1)
                        isGroup = true;

                    // Types ordered at or below eModelTypeBoolean are treated as items, which
                    // carry style, aggregation and outline settings.
                    if (mdl.ModelType <= ModelType.eModelTypeBoolean) {
                        //アイテムなので、style
                        isAttribute = isStyle = isItem = true;

                        // Wire meshes get the item settings but not the outline flag, and that
                        // flag is what enables checkBoxCriteria.
                        if ((mdl is _2xWireMesh) == false)
                            isoutLine = true;

                        //アイテムのスタイル
                        if ((int)mdl.Style == 0) {
                            // Style 0 maps to combo index 0 and any other style to index 1. Two
                            // items with different mapped styles give -1, which leaves the style
                            // combo empty.
                            itmeStyle = itmeStyle == 0 || itmeStyle == -2 ? 0 : -1;
                        } else {
                            itmeStyle = itmeStyle == 1 || itmeStyle == -2 ? 1 : -1;
                        }

                        //アイテムのスタイル
                        if (mdl.NoAggregated) {
                            intNoAgg = intNoAgg == 1 || intNoAgg == -1 ? 1 : 2;
                        } else {
                            intNoAgg = intNoAgg == 0 || intNoAgg == -1 ? 0 : 2;
                        }

                        // Criteria is only ever raised to 1. The check box therefore shows checked
                        // when any item has GroupCriteria and unchecked otherwise, and is never
                        // indeterminate.
                        if (mdl.GroupCriteria)
                            intCiteria = 1;
                        // Polygon, DiyMaterial and Boolean items have no dummy setting. Every
                        // other item enables it, and its Dummy value joins the merge.
                        if (mdl.ModelType != ModelType.eModelTypePolygon &&
                            mdl.ModelType != ModelType.eModelTypeDiyMaterial &&
                            mdl.ModelType != ModelType.eModelTypeBoolean) {
                            //ノンパラでないならdummy
                            isDummy = true;

                            if (mdl.Dummy) {
                                intDummy = intDummy == 1 || intDummy == -1 ? 1 : 2;
                            } else {
                                intDummy = intDummy == 0 || intDummy == -1 ? 0 : 2;
                            }
                        }
                        // Only items with a PartsName take part in the name check. A
                        // LinkedCutPartsText that differs from the first model's, compared
                        // ordinally and case-sensitively, blanks the shared name. Any text written
                        // here is replaced by the name logic after the loop.
                        if (mdl.PartsName != null) {
                            if (!commonName.Equals(mdl.LinkedCutPartsText, StringComparison.Ordinal)) {
                                isEmptyName = true;
                            }
                        } else {
                            textboxPartsName.Text = "";
                        }

                        cntSelModel++;
                    } else {
                        // Dimensions, protractors and comments share the line-style controls, and
                        // any of them forces the name field blank.
                        if (mdl.ModelType == ModelType.eModelTypeDimension || mdl.ModelType == ModelType.eModelTypeProtractor || mdl.ModelType == ModelType.eModelTypeComment) {
                            isDim = true;
                            isEmptyName = true;
                            // The per-model values start at -1, so a field a type lacks (such as a
                            // comment's second line pattern) stays unset.
                            int linePattern1 = -1;
                            int linePattern2 = -1;
                            int lineWidth = -1;
                            int lineEndType = -1;
                            bool? textVisibled = null;
                            if (mdl.ModelType == ModelType.eModelTypeDimension) {
                                isLineEndTypeAvailable = false;
                                _2xDimension dimension = (_2xDimension)mdl;
                                linePattern1 = dimension.LinePattern1;
                                linePattern2 = dimension.LinePattern2;
                                // The line width becomes a combo index as LineWidth * 2 - 1. A
                                // width of 0.5 gives index 0, 1.0 gives 1 and 1.5 gives 2.
                                lineWidth = (int)(dimension.LineWidth * 10 / 5) - 1;
                                lineEndType = (int)dimension.LineEndType;
                                textVisibled = dimension.TextVisibled;
                                // Only dimensions set isSideText, which is needed to enable the
                                // value position and symbol combos.
                                isSideText = true;
                            } else if (mdl.ModelType == ModelType.eModelTypeProtractor) {
                                isLineEndTypeAvailable = false;
                                _2xProtractor protractor = (_2xProtractor)mdl;
                                linePattern1 = protractor.LinePattern1;
                                linePattern2 = protractor.LinePattern2;
                                lineWidth = (int)(protractor.LineWidth * 10 / 5) - 1;
                                lineEndType = (int)protractor.LineEndType;
                                textVisibled = protractor.TextVisibled;
                            } else if (mdl.ModelType == ModelType.eModelTypeComment) {
                                _2xComment comment = (_2xComment)mdl;
                                linePattern1 = comment.LinePattern;
                                lineWidth = (int)(comment.LineWidth * 10 / 5) - 1;
                                lineEndType = (int)comment.LineEndType;
                            }
                            // Each line value keeps the first model's value while later models
                            // match. On a mismatch it becomes -1, which clears the combo
                            // selection.
                            iLinePattern1 = iLinePattern1 == linePattern1 || iLinePattern1 == -2 ? linePattern1 : -1;
                            iLineWidth = iLineWidth == lineWidth || iLineWidth == -2 ? lineWidth : -1;
                            iLineEndType = iLineEndType == lineEndType || iLineEndType == -2 ? lineEndType : -1;
                            // Comments have a single line pattern, so they leave the
                            // second-pattern merge untouched.
                            if (mdl.ModelType != ModelType.eModelTypeComment) {
                                iLinePattern2 = iLinePattern2 == linePattern2 || iLinePattern2 == -2 ? linePattern2 : -1;
                            }
                            // A null textVisibled, as comments have, leaves the merge unchanged.
                            if (textVisibled == true) {
                                iTextVisibled = iTextVisibled == 1 || iTextVisibled == -1 ? 1 : 2;
                            } else if (textVisibled == false) {
                                iTextVisibled = iTextVisibled == 0 || iTextVisibled == -1 ? 0 : 2;
                            }
                        } else if (mdl.ModelType == ModelType.eModelTypeScrew) {
                            // Screws get the aggregation setting but not style or outline, and
                            // their presence blanks the name like other non-item models.
                            isScrew = true;
                            isAttribute = true;
                            isEmptyName = true;
                            _2xScrew screw = (_2xScrew)mdl;
                            int linePattern1 = screw.LinePattern1;
                            int linePattern2 = screw.LinePattern2;
                            int lineWidth = (int)(screw.LineWidth * 10 / 5) - 1;
                            int screwLayout = (int)screw.ScrewLayout;
                            int screwType = (int)screw.ScrewType;
                            // The position is converted to millimetres and negated for the scroll
                            // bar; for example, a ScrewPosition of 0.5 becomes -500.
                            int screwPosition = 0 - (int)(screw.ScrewPosition * 1000);
                            int screwDiameter = GetScrewDiameterSelectedIndex(screw);
                            int screwLength = -1;
                            // Finds the length entry whose label, with "mm" stripped and divided
                            // by 1000, equals ScrewLength; a label "40mm" yields 0.04. When no
                            // entry is equal, the index stays -1.
                            foreach (ComboBoxItem item in comboScrewLength.Items) {
                                float value = float.Parse(((Label)item.Content).Content.ToString().Replace("mm", "")) / 1000;
                                if (screw.ScrewLength == value) {
                                    screwLength = comboScrewLength.Items.IndexOf(item);
                                    break;
                                }
                            }
                            // DispDimension is merged with the check-box encoding.
                            if (screw.DispDimension) {
                                iDisDim = iDisDim == 1 || iDisDim == -1 ? 1 : 2;
                            } else {
                                iDisDim = iDisDim == 0 || iDisDim == -1 ? 0 : 2;
                            }
                            iLinePattern1_s = iLinePattern1_s == linePattern1 || iLinePattern1_s == -2 ? linePattern1 : -1;
                            iLinePattern2_s = iLinePattern2_s == linePattern2 || iLinePattern2_s == -2 ? linePattern2 : -1;
                            iLineWidth_s = iLineWidth_s == lineWidth || iLineWidth_s == -2 ? lineWidth : -1;
                            iScrewLayout = iScrewLayout == screwLayout || iScrewLayout == -2 ? screwLayout : -1;
                            iScrewType = iScrewType == screwType || iScrewType == -2 ? screwType : -1;
                            iScrewPosition = iScrewPosition == screwPosition || iScrewPosition == -2 ? screwPosition : -1;
                            iScrewLengh = iScrewLengh == screwLength || iScrewLengh == -2 ? screwLength : -1;
                            iScrewDia = iScrewDia == screwDiameter || iScrewDia == -2 ? screwDiameter : -1;
                            // Screws share intNoAgg with items, so a mix of screws and items
                            // merges into one aggregation state.
                            if (mdl.NoAggregated) {
                                intNoAgg = intNoAgg == 1 || intNoAgg == -1 ? 1 : 2;
                            } else {
                                intNoAgg = intNoAgg == 0 || intNoAgg == -1 ? 0 : 2;
                            }
                        } else if (mdl.ModelType == ModelType.eModelTypePicture) {
                            _2xPicture picture = (_2xPicture)mdl;
                            isPictureSelected = true;
                            isEmptyName = true;
                            // The first picture writes its settings directly into the picture
                            // controls and records its tab and font indexes.
                            if (isPictureSameModel) {
                                isPictureFrame = true;
                                iTabmode = picture.ImageMode ? 0 : 1;
                                for (int i = 0; i < comboPictureFontFamily.Items.Count; i++) {
                                    ComboBoxItem item = (ComboBoxItem)comboPictureFontFamily.Items[i];
                                    if (item.Content.ToString() == picture.FontFamily) {
                                        iFontItem = i;
                                        break;
                                    }
                                }
                                CheckBoxPictureFrameVisibled.IsChecked = picture.FrameVisibled;
                                CheckBoxPictureAspectRatioFixed.IsChecked = picture.AspectRatioFixed;
                                // Italic and bold are read as separate bits of the System.Drawing
                                // FontStyle flags.
                                ckPictureFontStyleItalic.IsChecked = (picture.FontStyle & System.Drawing.FontStyle.Italic) != 0;
                                ckPictureFontStyleBold.IsChecked = (picture.FontStyle & System.Drawing.FontStyle.Bold) != 0;
                                // ForeColor components are already bytes and are copied without
                                // scaling, unlike the 0–1 line colours used for dimensions and
                                // screws.
                                m_PictureForeColor = Color.FromArgb(picture.ForeColor.A, picture.ForeColor.R, picture.ForeColor.G, picture.ForeColor.B);
                                buttonPictureForeColor.Background = new SolidColorBrush(m_PictureForeColor);
                                (iconPictureForeColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_PictureForeColor);
                                // Font size is shown as a step offset from 60 in steps of 5: size
                                // 70 shows "+2", 50 shows "-2", and 60 shows "0". Integer division
                                // truncates, so 63 also shows "0".
                                int fontSizeNotch = ((int)picture.FontSize - 60) / 5;
                                textPictureFontSize.Text = fontSizeNotch.ToString("+0;-0;0");
                                textPictureFileName.Text = System.IO.Path.GetFileName(picture.ImagePath);
                                textPictureFileName.Tag = System.IO.Path.GetFileName(picture.ImagePath);
                                ckPictureBackColorMode.IsChecked = picture.BackColorMode;
                                // Cleared so that every following picture takes the comparison
                                // branch.
                                isPictureSameModel = false;
                            } else {
                                // Later pictures compare themselves against what the controls
                                // currently show, and clear or null any control that differs.
                                int tabItem = picture.ImageMode ? 0 : 1;
                                if (iTabmode != tabItem) {
                                    iTabmode = -1;
                                }
                                // A font found at a different index than iFontItem sets it to -1.
                                // A font missing from the list leaves iFontItem as it was.
                                for (int i = 0; i < comboPictureFontFamily.Items.Count; i++) {
                                    ComboBoxItem item = (ComboBoxItem)comboPictureFontFamily.Items[i];
                                    if (item.Content.ToString() == picture.FontFamily) {
                                        tabItem = i;
                                        if (iFontItem == tabItem) {
                                            break;
                                        }
                                        iFontItem = -1;
                                        break;
                                    }
                                }
                                // This is a nullable comparison: once a check box is null it never
                                // equals a bool, so it stays indeterminate for the remaining
                                // pictures.
                                if (CheckBoxPictureFrameVisibled.IsChecked != picture.FrameVisibled) {
                                    CheckBoxPictureFrameVisibled.IsChecked = null;
                                }

                                if (CheckBoxPictureAspectRatioFixed.IsChecked != picture.AspectRatioFixed) {
                                    CheckBoxPictureAspectRatioFixed.IsChecked = null;
                                }
                                int backupFontsize = ((int)picture.FontSize - 60) / 5;
                                // Once the text has been cleared, no later picture can match it,
                                // so the field stays empty.
                                if (textPictureFontSize.Text != backupFontsize.ToString("+0;-0;0")) {
                                    textPictureFontSize.Text = "";
                                }
                                if (ckPictureFontStyleItalic.IsChecked != ((picture.FontStyle & System.Drawing.FontStyle.Italic) != 0)) {
                                    ckPictureFontStyleItalic.IsChecked = null;
                                }
                                if (ckPictureFontStyleBold.IsChecked != ((picture.FontStyle & System.Drawing.FontStyle.Bold) != 0)) {
                                    ckPictureFontStyleBold.IsChecked = null;
                                }
                                if (textPictureFileName.Text != System.IO.Path.GetFileName(picture.ImagePath)) {
                                    textPictureFileName.Text = "";
                                    textPictureFileName.Tag = "";
                                }
                                if (ckPictureBackColorMode.IsChecked != picture.BackColorMode) {
                                    ckPictureBackColorMode.IsChecked = null;
                                }
                            }
                        }
                    }
                }
                // isProperty needs at least two items, and it gates the union, difference and
                // intersection commands below.
                if (cntSelModel > 1) {
                    isProperty = true;
                } else {
                    isProperty = false;
                }
                // The name shows only when every item shares the first model's name and no other
                // type is mixed in. If any item is present, the field is blanked with an empty
                // hint; with no items at all, name editing is switched off.
                if (isEmptyName) {
                    if (cntSelModel > 0) {
                        textboxPartsName.Text = "";
                        MaterialDesignThemes.Wpf.HintAssist.SetHint(textboxPartsName, "");
                    } else {
                        isTextEditAvailable = false;
                        textboxPartsName.Text = "";
                    }
                } else {
                    textboxPartsName.Text = commonName;
                }
                //アイテムのスタイル
                if (itmeStyle >= 0) {
                    comboBoxObjectStyle.SelectedIndex = itmeStyle;
                } else {
                    comboBoxObjectStyle.SelectedIndex = -1;
                }

                //アイテムのスタイル
                if (intNoAgg <= 0) {
                    checkBoxNoAggregate.IsChecked = false;
                } else if (intNoAgg == 1) {
                    checkBoxNoAggregate.IsChecked = true;
                } else {
                    checkBoxNoAggregate.IsChecked = null;
                }

                if (intDummy <= 0) {
                    checkBoxDummyModel.IsChecked = false;
                } else if (intDummy == 1) {
                    checkBoxDummyModel.IsChecked = true;
                } else {
                    checkBoxDummyModel.IsChecked = null;
                }

                if (intCiteria <= 0) {
                    checkBoxCriteria.IsChecked = false;
                } else if (intCiteria == 1) {
                    checkBoxCriteria.IsChecked = true;
                } else {
                    checkBoxCriteria.IsChecked = null;
                }
                //-------------------------------------------------                    
                //アイテムを複数選択した場合の処理
                if (isDim) {
                    if (!isLineEndTypeAvailable) {
                        if (comboLineEndType.Items.Count == 2) {
                            comboLineEndType.Items.Insert(2, LineEndTypeArrowInside);
                            comboLineEndType.Items.Insert(3, LineEndTypeArrowOutside);
                        }
                    } else {
                        if (comboLineEndType.Items.Count == 4) {
                            comboLineEndType.Items.Remove(LineEndTypeArrowInside);
                            comboLineEndType.Items.Remove(LineEndTypeArrowOutside);
                        }
                    }

                    //寸法のプロパティ
                    comboLineType.SelectedIndex = iLinePattern1;
                    // With only comments selected, the second line pattern has no value and is
                    // cleared.
                    comboLineType2.SelectedIndex = isLineEndTypeAvailable ? -1 : iLinePattern2;
                    comboLineWidth.SelectedIndex = iLineWidth;
                    comboLineEndType.SelectedIndex = iLineEndType;
                    // If no model supplied a text visibility, the check box keeps its current
                    // state.
                    if (iTextVisibled == 0) {
                        CheckBoxDimTextVisibled.IsChecked = false;
                    } else if (iTextVisibled == 1) {
                        CheckBoxDimTextVisibled.IsChecked = true;
                    } else if (iTextVisibled == 2) {
                        CheckBoxDimTextVisibled.IsChecked = null;
                    }
                }
                if (isScrew) {
                    if (iDisDim <= 0) {
                        CheckBoxScrewDispDimension.IsChecked = false;
                    } else if (iDisDim == 1) {
                        CheckBoxScrewDispDimension.IsChecked = true;
                    } else {
                        CheckBoxScrewDispDimension.IsChecked = null;
                    }
                    comboScrewLineType.SelectedIndex = iLinePattern1_s;
                    comboScrewLineType2.SelectedIndex = iLinePattern2_s;
                    comboScrewLineWidth.SelectedIndex = iLineWidth_s;
                    comboScrewLayout.SelectedIndex = iScrewLayout;
                    comboScrewType.SelectedIndex = iScrewType;
                    comboScrewLength.SelectedIndex = iScrewLengh;
                    ComboBoxScrewDiameter.SelectedIndex = iScrewDia;
                    if (iScrewPosition < 0) {
                        scrollScrewPosition.Value = 0;
                    }
                    scrollScrewPosition.Value = iScrewPosition;
                    // The text is read back from the scroll bar after the assignment, so it shows
                    // the value the bar actually holds.
                    textBoxScrewPosition.Text = string.Format("{0:0}mm ", scrollScrewPosition.Value);
                }

                // Tab and font are set only when all pictures agreed; otherwise these two controls
                // are left unchanged.
                if (isPictureFrame) {
                    if (iTabmode > -1) {
                        tabPictureMode.SelectedIndex = iTabmode;
                    }
                    if (iFontItem > -1) {
                        comboPictureFontFamily.SelectedIndex = iFontItem;
                    }
                }
            } else {
                //1つだけ選択時のプロパティ表示

                _2xObject existingObj = (_2xObject)m_SelectedModels[0];

                //アイテムのスタイル
                checkBoxDummyModel.IsChecked = existingObj.Dummy;
                // A single selection copies values directly. The dummy, aggregation and criteria
                // boxes are filled for every type, but whether they are enabled depends on the
                // flags set below.
                checkBoxNoAggregate.IsChecked = existingObj.NoAggregated;
                checkBoxCriteria.IsChecked = existingObj.GroupCriteria;

                //名前
                if (existingObj.ModelType >= ModelType.eModelTypePicture) { //参照のみ
                    // Types ordered at or above eModelTypePicture get a read-only name: editing is
                    // switched off, and only the resource hint and a "--" ID show.
                    isTextEditAvailable = false;
                    textboxPartsName.Text = "";
                    MaterialDesignThemes.Wpf.HintAssist.SetHint(textboxPartsName, Properties.Resources.TextBoxPartsName_Hint);
                    labelPartsNameIDNumber.Content = "--";
                } else {
                    // Other types show their LinkedCutPartsText and UniqueID, and a blank text
                    // gets the resource hint instead.
                    if (existingObj.PartsName != null) {
                        textboxPartsName.Text = existingObj.LinkedCutPartsText;
                        if (string.IsNullOrWhiteSpace(existingObj.LinkedCutPartsText))
                            MaterialDesignThemes.Wpf.HintAssist.SetHint(textboxPartsName, Properties.Resources.TextBoxPartsName_Hint);
                    } else {
                        textboxPartsName.Text = "";
                    }
                    isTextEditAvailable = true;
                    labelPartsNameIDNumber.Content = existingObj.UniqueID.ToString();
                }

                //layer
                foreach (object o in listBoxLayer.Items) {
                    // Finds the layer list entry whose LayerID equals the model's layer, selects
                    // the combo entry with the same text, then selects that list entry and scrolls
                    // to it. If nothing matches, both keep their previous selection.
                    LayerListItem layerItem = o as LayerListItem;
                    if (layerItem != null) {
                        if (existingObj.Layer == layerItem.LayerID) {
                            foreach (ComboBoxItem item in comboBoxLayer.Items) {
                                if (layerItem.LayerText == item.Content.ToString()) {
                                    comboBoxLayer.SelectedItem = item;
                                    break;
                                }

                            }
                            listBoxLayer.SelectedItem = layerItem;
                            listBoxLayer.ScrollIntoView(listBoxLayer.SelectedItem);
                            break;
                        }
                    }
                }

                // The texture combo is enabled only when the helper finds an index for this model.
                cmbMainTexture.SelectedIndex = GetTextureComboIndex();
                if (cmbMainTexture.SelectedIndex >= 0)
                    isTextureChange = true;

                //アイテムのスタイル
                // A single item always turns name editing back on, even if the earlier step turned
                // it off.
                if (existingObj.ModelType <= ModelType.eModelTypeBoolean) {
                    // Items get the style, outline and attribute settings. Style 0 maps to combo
                    // index 0 and any other style to index 1.
                    isAttribute = isStyle = isItem = isoutLine = isTextEditAvailable = true;
                    if ((int)existingObj.Style == 0) {
                        comboBoxObjectStyle.SelectedIndex = 0;
                    } else {
                        comboBoxObjectStyle.SelectedIndex = 1;
                    }

                    //ノンパラでないならdummy
                    if (existingObj.ModelType != ModelType.eModelTypePolygon &&
                        existingObj.ModelType != ModelType.eModelTypeDiyMaterial &&
                        existingObj.ModelType != ModelType.eModelTypeBoolean) {
                        isDummy = true;
                    }
                } else {
                    //アイテム以外に表示する項目
                    comboBoxObjectStyle.SelectedIndex = -1;
                }
                //寸法
                if (existingObj.ModelType == ModelType.eModelTypeDimension || existingObj.ModelType == ModelType.eModelTypeProtractor || existingObj.ModelType == ModelType.eModelTypeComment) {
                    // The arrow end types are added here for any line object. A comment removes
                    // them again further down, before its index is set.
                    isDim = true;
                    if (comboLineEndType.Items.Count == 2) {
                        comboLineEndType.Items.Insert(2, LineEndTypeArrowInside);
                        comboLineEndType.Items.Insert(3, LineEndTypeArrowOutside);
                    }
                    if (existingObj.ModelType == ModelType.eModelTypeDimension) {
                        isSideText = true;
                    }
                }
                //乗算の表示
                if (existingObj is _2xLumber) {
                    // Lumber, boards, cylinders and round boards show four round sizes converted
                    // to millimetres with one decimal, so 0.089 shows as "89.0mm". Other types
                    // leave the four boxes with their previous text.
                    _2xLumber lumber = (_2xLumber)existingObj;
                    textBoxRound1.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(0) * 1000);
                    textBoxRound2.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(1) * 1000);
                    textBoxRound3.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(2) * 1000);
                    textBoxRound4.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(3) * 1000);
                }
                if (existingObj is _2xBoard) {
                    _2xBoard lumber = (_2xBoard)existingObj;
                    textBoxRound1.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(0) * 1000);
                    textBoxRound2.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(1) * 1000);
                    textBoxRound3.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(2) * 1000);
                    textBoxRound4.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(3) * 1000);
                }
                if (existingObj is _2xCylinder) {
                    _2xCylinder lumber = (_2xCylinder)existingObj;
                    textBoxRound1.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(0) * 1000);
                    textBoxRound2.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(1) * 1000);
                    textBoxRound3.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(2) * 1000);
                    textBoxRound4.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(3) * 1000);
                }
                if (existingObj is _2xRoundBoard) {
                    _2xRoundBoard lumber = (_2xRoundBoard)existingObj;
                    textBoxRound1.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(0) * 1000);
                    textBoxRound2.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(1) * 1000);
                    textBoxRound3.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(2) * 1000);
                    textBoxRound4.Text = string.Format("{0:F1}mm", lumber.GetRoundSize(3) * 1000);
                }
                //DIY胴縁の場合
                if (existingObj is _2xDiyMaterial) {
                    _2xDiyMaterial dm = (_2xDiyMaterial)existingObj;
                    // A zero Edit component marks that axis as not editable, so the closing block
                    // disables the matching pair of size boxes.
                    if (dm.Edit.X == 0.0f) {
                        isLumberSizeEditAvailable = false;
                    }
                    if (dm.Edit.Z == 0.0f) {
                        isLumberSizeZEditAvailable = false;
                    }
                }

                //寸法の表示
                if (existingObj is _2xDimension) {
                    _2xDimension dimension = (_2xDimension)existingObj;
                    // Line colour components are 0–1 floats scaled to bytes with truncation, so
                    // 0.5 gives 127.
                    m_LineColor = Color.FromArgb(
                        (byte)(dimension.LineColor.A * 255),
                        (byte)(dimension.LineColor.R * 255),
                        (byte)(dimension.LineColor.G * 255),
                        (byte)(dimension.LineColor.B * 255));
                    buttonLineColor.Background = new SolidColorBrush(m_LineColor);
                    (iconLineColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_LineColor);
                    comboLineType.SelectedIndex = dimension.LinePattern1;
                    comboLineType2.SelectedIndex = dimension.LinePattern2;
                    comboLineWidth.SelectedIndex = (int)(dimension.LineWidth * 10 / 5) - 1;
                    comboLineEndType.SelectedIndex = (int)dimension.LineEndType;
                    CheckBoxDimTextVisibled.IsChecked = dimension.TextVisibled;
                    // Value position and symbol are filled only for dimensions; the symbol index
                    // comes from getIndex_DimensionSymbolCombobox.
                    comboDimensionValuePosition.SelectedIndex = (int)dimension.PosDimensionValue;
                    comboDimensionSymbol.SelectedIndex = getIndex_DimensionSymbolCombobox(dimension);
                }
                if (existingObj is _2xProtractor) {
                    _2xProtractor protractor = (_2xProtractor)existingObj;
                    m_LineColor = Color.FromArgb(
                        (byte)(protractor.LineColor.A * 255),
                        (byte)(protractor.LineColor.R * 255),
                        (byte)(protractor.LineColor.G * 255),
                        (byte)(protractor.LineColor.B * 255));
                    buttonLineColor.Background = new SolidColorBrush(m_LineColor);
                    (iconLineColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_LineColor);
                    comboLineType.SelectedIndex = protractor.LinePattern1;
                    comboLineType2.SelectedIndex = protractor.LinePattern2;
                    comboLineWidth.SelectedIndex = (int)(protractor.LineWidth * 10 / 5) - 1;
                    // Selecting a protractor also copies its angle into m_Manipulator.
                    m_Manipulator.Angle = protractor.Angle;
                    comboLineEndType.SelectedIndex = (int)protractor.LineEndType;
                    CheckBoxDimTextVisibled.IsChecked = protractor.TextVisibled;
                }
                if (existingObj is _2xComment) {
                    // Marks a comment as using only the two base line-end entries, which also
                    // disables the second line type and text visibility controls.
                    isLineEndTypeAvailable = true;
                    _2xComment comment = (_2xComment)existingObj;
                    m_LineColor = Color.FromArgb(
                        (byte)(comment.LineColor.A * 255),
                        (byte)(comment.LineColor.R * 255),
                        (byte)(comment.LineColor.G * 255),
                        (byte)(comment.LineColor.B * 255));
                    buttonLineColor.Background = new SolidColorBrush(m_LineColor);
                    (iconLineColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_LineColor);
                    int lineEndType = (int)comment.LineEndType;
                    // The arrow entries are removed before SelectedIndex is set, so the index
                    // refers to the two-entry list.
                    if (comboLineEndType.Items.Count == 4) {
                        comboLineEndType.Items.Remove(LineEndTypeArrowInside);
                        comboLineEndType.Items.Remove(LineEndTypeArrowOutside);
                    }
                    comboLineType.SelectedIndex = comment.LinePattern;
                    // Comments have no second line pattern, so that combo is cleared.
                    comboLineType2.SelectedIndex = -1;
                    comboLineWidth.SelectedIndex = (int)(comment.LineWidth * 10 / 5) - 1;
                    comboLineEndType.SelectedIndex = lineEndType;

                }

                //ネジの表示
                if (existingObj is _2xScrew) {
                    isAttribute = true;
                    isScrew = true;
                    _2xScrew screw = (_2xScrew)existingObj;
                    // Two colours are kept: the line colour shown on the property button and the
                    // screw body colour, both scaled from 0–1 floats to bytes.
                    m_ScrewPropertyColor = Color.FromArgb(
                        (byte)(screw.LineColor.A * 255),
                        (byte)(screw.LineColor.R * 255),
                        (byte)(screw.LineColor.G * 255),
                        (byte)(screw.LineColor.B * 255));
                    m_ScrewColor = Color.FromArgb(
                        (byte)(screw.ScrewColor.A * 255),
                        (byte)(screw.ScrewColor.R * 255),
                        (byte)(screw.ScrewColor.G * 255),
                        (byte)(screw.ScrewColor.B * 255));
                    buttonScrewPropertyColor.Background = new SolidColorBrush(m_ScrewPropertyColor);
                    (iconScrewPropertyColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_ScrewPropertyColor);
                    buttonScrewColor.Background = new SolidColorBrush(m_ScrewColor);
                    (iconScrewColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_ScrewColor);
                    CheckBoxScrewDispDimension.IsChecked = screw.DispDimension;
                    comboScrewLineType.SelectedIndex = screw.LinePattern1;
                    comboScrewLineType2.SelectedIndex = screw.LinePattern2;
                    comboScrewLineWidth.SelectedIndex = (int)(screw.LineWidth * 10 / 5) - 1;
                    ComboBoxScrewDiameter.SelectedIndex = GetScrewDiameterSelectedIndex(screw);
                    // Uses the same label-to-length match as the multi-select pass. Without a
                    // match, the combo keeps its previous selection.
                    foreach (ComboBoxItem item in comboScrewLength.Items) {
                        float value = float.Parse(((Label)item.Content).Content.ToString().Replace("mm", "")) / 1000;
                        if (screw.ScrewLength == value) {
                            comboScrewLength.SelectedItem = item;
                            break;
                        }
                    }
                    // The range is set before Value because the scroll bar coerces Value into
                    // Minimum..Maximum. The range runs from -1.5 to +0.5 times ScrewLength, scaled
                    // by const_CUT_SIDE_PANEL_MIN_W.
                    scrollScrewPosition.Minimum = 0 - (int)(screw.ScrewLength * 1.5 * const_CUT_SIDE_PANEL_MIN_W);  //-1.5W
                    scrollScrewPosition.Maximum = (int)(screw.ScrewLength * 0.5 * const_CUT_SIDE_PANEL_MIN_W);    //0.5W
                    scrollScrewPosition.Value = 0 - (int)(screw.ScrewPosition * 1000);
                    textBoxScrewPosition.Text = string.Format("{0:0}mm ", scrollScrewPosition.Value);
                    comboScrewLayout.SelectedIndex = (int)screw.ScrewLayout;
                    comboScrewType.SelectedIndex = (int)screw.ScrewType;
                }

                //画像の表示
                if (existingObj is _2xPicture) {
                    isPictureFrame = true;
                    _2xPicture picture = (_2xPicture)existingObj;
                    // Image mode selects tab 0 and text mode selects tab 1.
                    if (picture.ImageMode) {
                        tabPictureMode.SelectedIndex = 0;
                    } else {
                        tabPictureMode.SelectedIndex = 1;
                    }
                    m_PictureForeColor = Color.FromArgb(picture.ForeColor.A, picture.ForeColor.R, picture.ForeColor.G, picture.ForeColor.B);
                    buttonPictureForeColor.Background = new SolidColorBrush(m_PictureForeColor);
                    (iconPictureForeColor.Children[0] as System.Windows.Shapes.Path).Fill = new SolidColorBrush(m_PictureForeColor);
                    if (!CheckBoxPictureFrameVisibled.IsChecked.HasValue) {
                        CheckBoxPictureFrameVisibled.IsChecked = false;
                    }
                    CheckBoxPictureFrameVisibled.IsChecked = picture.FrameVisibled;
                    CheckBoxPictureAspectRatioFixed.IsChecked = picture.AspectRatioFixed;
                    int fontSizeNotch = ((int)picture.FontSize - 60) / 5;
                    textPictureFontSize.Text = fontSizeNotch.ToString("+0;-0;0");
                    ckPictureFontStyleItalic.IsChecked = (picture.FontStyle & System.Drawing.FontStyle.Italic) != 0;
                    ckPictureFontStyleBold.IsChecked = (picture.FontStyle & System.Drawing.FontStyle.Bold) != 0;
                    ckPictureBackColorMode.IsChecked = picture.BackColorMode;
                    // Selects the font whose item text equals FontFamily; an unknown font leaves
                    // the previous selection.
                    foreach (ComboBoxItem item in comboPictureFontFamily.Items) {
                        if (item.Content.ToString() == picture.FontFamily) {
                            comboPictureFontFamily.SelectedItem = item;
                            break;
                        }
                    }
                    textPictureFileName.Text = System.IO.Path.GetFileName(picture.ImagePath);
                    // Marking a picture as selected makes limit mode lock the name field in the
                    // closing block.
                    isPictureSelected = true;
                }
            }
            // From here on, enabled states come from the selection count, the flags gathered above
            // and m_LimitMode, which blocks the style panels and the boolean menu entry.
            bool IsModelSelected = (m_SelectedModels.Count > 0);
            bool IsMultiModelSelected = (m_SelectedModels.Count > 1);
            // Grouping, the overlap check and the layout commands use CountSlectedModelsNum rather
            // than m_SelectedModels.Count.
            bool CanGrouping = (CountSlectedModelsNum() > 1);

            toolBarHome_ListViewItem_Grouping.IsEnabled = CanGrouping;
            MenuEditGrouping.IsEnabled = CanGrouping;
            // Only the multi-select pass sets isGroup, so with zero or one selected model the
            // ungroup commands stay disabled.
            toolBarHome_ListViewItem_UnGrouping.IsEnabled = isGroup;
            MenuEditUnGrouping.IsEnabled = isGroup;
            // Boolean operations need several selected models, at least two of which are items.
            toolBarHome_ListViewItem_ProcessUnion.IsEnabled = IsMultiModelSelected && isProperty;
            toolBarHome_ListViewItem_ProcessDifference.IsEnabled = IsMultiModelSelected && isProperty;
            toolBarHome_ListViewItem_ProcessIntersection.IsEnabled = IsMultiModelSelected && isProperty;
            MenuEditBoolean.IsEnabled = IsMultiModelSelected && isProperty && (!m_LimitMode);
            tbButtonEditContentCut.IsEnabled = IsModelSelected;
            MenuEditContentCut.IsEnabled = IsModelSelected;
            MenuEditDelete.IsEnabled = IsModelSelected;
            tbButtonEditCopy.IsEnabled = IsModelSelected;
            MenuEditCopy.IsEnabled = IsModelSelected;
            toolBarHome_ListViewItem_SelectedHide.IsEnabled = IsModelSelected;
            MenuEditHide.IsEnabled = IsModelSelected;
            toolBarHome_ListViewItem_PutFloor.IsEnabled = IsModelSelected;
            MenuEditPutFloor.IsEnabled = IsModelSelected;

            toolBarHome_ListViewItem_PutDrop.IsEnabled = IsModelSelected;
            MenuEditPutDrop.IsEnabled = IsModelSelected;


            toolBarHome_ListViewItem_PutFloorAll.IsEnabled = IsModelSelected;
            MenuEditPutFloorAll.IsEnabled = IsModelSelected;
            MenuEdtiCheckOverlap.IsEnabled = CanGrouping;
            MenuObjectPutFigCopy.IsEnabled = IsModelSelected;
            MenuEditLayoutFB.IsEnabled = CanGrouping;
            MenuEditLayoutLR.IsEnabled = CanGrouping;
            MenuEditLayoutTB.IsEnabled = CanGrouping;
            MenuObjectReplace.IsEnabled = isItem;

            // The name box is disabled when name editing is off, or in limit mode while a picture
            // is selected.
            textboxPartsName.IsEnabled = (isTextEditAvailable && (!m_LimitMode || !isPictureSelected));

            comboBoxLayer.IsEnabled = IsModelSelected;
            comboBoxObjectStyle.IsEnabled = isStyle;
            checkBoxNoAggregate.IsEnabled = isAttribute;
            checkBoxDummyModel.IsEnabled = isDummy;
            // The criteria check box follows the outline flag, so it stays disabled when the only
            // items selected are wire meshes.
            checkBoxCriteria.IsEnabled = isoutLine;
            cmbMainTexture.IsEnabled = IsModelSelected && isTextureChange;
            expanderCommon.IsEnabled = IsModelSelected;
            textBoxSizeX1.IsEnabled = IsModelSelected && isLumberSizeEditAvailable;
            textBoxSizeX2.IsEnabled = IsModelSelected && isLumberSizeEditAvailable;
            textBoxSizeZ1.IsEnabled = IsModelSelected && isLumberSizeZEditAvailable;
            textBoxSizeZ2.IsEnabled = IsModelSelected && isLumberSizeZEditAvailable;
            rbLineStyle.IsEnabled = isDim && (!m_LimitMode);
            rbLineStyleOnDrawer.IsEnabled = isDim && (!m_LimitMode);
            wpanelDimSidePanel.IsEnabled = isDim && (!m_LimitMode);
            // The second line type and text visibility apply only when a dimension or protractor
            // is in the selection.
            comboLineType2.IsEnabled = isDim && (isLineEndTypeAvailable == false) && (!m_LimitMode);
            CheckBoxDimTextVisibled.IsEnabled = isDim && (isLineEndTypeAvailable == false) && (!m_LimitMode);
            // An indeterminate text-visibility box counts as hidden, which disables the value
            // position and symbol combos.
            bool isLumberVisibled = CheckBoxDimTextVisibled.IsChecked == null ? false : (bool)CheckBoxDimTextVisibled.IsChecked;
            comboDimensionValuePosition.IsEnabled = isDim && isLumberVisibled && isSideText && (!m_LimitMode);  //メジャー位置
            comboDimensionSymbol.IsEnabled = isDim && isLumberVisibled && isSideText && (!m_LimitMode);//メジャーの種類
            rbScrewStyle.IsEnabled = isScrew && (!m_LimitMode);
            rbScrewStyleOnDrawer.IsEnabled = isScrew && (!m_LimitMode);
            wpanelScrewSidePanel.IsEnabled = isScrew && (!m_LimitMode);
            rbPictureStyle.IsEnabled = isPictureFrame && (!m_LimitMode);
            rbPictureStyleOnDrawer.IsEnabled = isPictureFrame && (!m_LimitMode);
            CheckBoxPictureFrameVisibled.IsEnabled = isPictureFrame && (!m_LimitMode);
            tabPictureMode.IsEnabled = isPictureFrame && (!m_LimitMode);
        }
    }
}
