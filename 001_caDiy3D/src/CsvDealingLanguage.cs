/*
 * Translates names and labels from CSV files, sample data and saved models into the current UI
 * language. Each lookup compares the text against fixed Japanese, English and, for most tables,
 * German spellings, and returns the matching string from Properties.Resources. Most lookups return
 * an unmatched value unchanged, so text the tables do not know passes through instead of failing.
 * The header properties join localized column titles into comma-separated CSV header lines.
 * getMeshPath and the two path converters resolve model files under the Mesh folder of the
 * software root, and getItemHeader turns tutorial folder names into chapter titles. The class
 * keeps no state, so its methods can be called in any order.
 */
using caDiy3D.Properties;
using System;
using System.IO;

namespace caDiy3D
{
    /// <summary>
    /// The class declares no fields. Results depend only on the arguments, the resources' current
    /// culture, the files present under the Mesh folder and the size text returned by
    /// MainWindow.GetDiyMaterialSizeInfo.
    /// </summary>
    static public class CsvDealingLanguage
    {
        /// <summary>
        /// Each header property reads its resource string on every access and does not cache it. A
        /// header line built after the UI language changes therefore carries the new titles. The
        /// composite header properties further down join these titles in fixed orders.
        /// </summary>
        public static string HeaderItemNoCol
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowcolHeadItemNo;
            }
        }

        public static string HeaderMatNameCol
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowcolHeadMatName;
            }
        }

        public static string HeaderTextureNo
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowTextureNo;
            }
        }

        public static string HeaderColor
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowColor;
            }
        }

        public static string HeaderThickness
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowThickness;
            }
        }

        public static string HeaderWidth
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowWidth;
            }
        }

        public static string HeaderLength
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowLength;
            }
        }

        public static string HeaderPrice
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowPrice;
            }
        }

        public static string HeaderWeight
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowWeight;
            }
        }

        public static string HeaderDiameter
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowDimeter;
            }
        }

        public static string HeaderHeight
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowHeight;
            }
        }

        public static string HeaderTransparent
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowTransparency;
            }
        }

        public static string HeaderReflecton
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindowReflection;
            }
        }

        public static string HeaderRemarks
        {
            get
            {
                return caDiy3D.Properties.Resources.ImportCsvWindow_Lbl_Remarks;
            }
        }

        /// <summary>
        /// The wire diameter and mesh pitch titles come from the colHeaderDiyStd resources, not
        /// from the ImportCsvWindow resources used by the other headers. These two columns
        /// therefore follow whatever text those column-header resources hold.
        /// </summary>
        public static string HeaderWireDiameter
        {
            get
            {
                return caDiy3D.Properties.Resources.colHeaderDiyStdMeshDia;
            }
        }

        public static string HeaderWireMeshPitch
        {
            get
            {
                return caDiy3D.Properties.Resources.colHeaderDiyStdMeshPitch;
            }
        }

        /// <summary>
        /// 角材のCSV項目名の取得
        /// </summary>
        public static string getLumberHeader
        {
            // Builds the ten-column lumber line: item number, name, texture number, colour,
            // thickness, width, length, price, weight and remarks. A comma is the only separator.
            // A localized title that contained a comma would split into two fields and move every
            // later column one position to the right.
            get
            {
                return HeaderItemNoCol + "," +
                    HeaderMatNameCol + "," +
                    HeaderTextureNo + "," +
                    HeaderColor + "," +
                    HeaderThickness + "," +
                    HeaderWidth + "," +
                    HeaderLength + "," +
                    HeaderPrice + "," +
                    HeaderWeight + "," +
                    HeaderRemarks ;
            }
        }

        /// <summary>
        /// 丸材のCSV項目名の取得
        /// </summary>
        public static string getRoundBoardHeader
        {
            get
            {
                // Builds a nine-column line for round boards. Diameter sits at index 4, and length
                // and thickness share one field joined by '・', not by a comma. With titles Length
                // and Thickness that field reads 'Length・Thickness', which puts price at index 6
                // and remarks at index 8.
                return HeaderItemNoCol + "," +
                    HeaderMatNameCol + "," +
                    HeaderTextureNo + "," +
                    HeaderColor + "," +
                    HeaderDiameter + "," +
                    HeaderLength + "・" + HeaderThickness + "," +
                    HeaderPrice + "," +
                    HeaderWeight + "," +
                    HeaderRemarks ;
            }
        }

        /// <summary>
        /// 波板２ｘの材料のCSV項目名の取得
        /// </summary>
        public static string getCorogetedSheetHeader
        {
            get
            {
                // Builds ten columns for corrugated sheets. There is no texture-number column, so
                // index 2 holds colour, and transparency and reflection follow at indices 3 and 4.
                // Width still lands at index 5, the same position it has in the lumber line.
                return HeaderItemNoCol + "," +
                    HeaderMatNameCol + "," +
                    HeaderColor + "," +
                    HeaderTransparent + "," +
                    HeaderReflecton + "," +
                    HeaderWidth + "," +
                    HeaderLength + "," +
                    HeaderPrice + "," +
                    HeaderWeight + "," +
                    HeaderRemarks ;
            }
        }

        /// <summary>
        /// DIYカスタム材料の項目名の取得
        /// </summary>
        public static string getDIYCustomHeaer
        {
            get
            {
                // Builds eight columns for custom materials, the shortest header here. It has no
                // texture, colour or weight column, and height follows length. Price therefore
                // sits at index 6 and remarks at index 7.
                return HeaderItemNoCol + "," +
                    HeaderMatNameCol + "," +
                    HeaderThickness + "," +
                    HeaderWidth + "," +
                    HeaderLength + "," +
                    HeaderHeight + "," +
                    HeaderPrice + "," +
                    HeaderRemarks ;
            }
        }

        /// <summary>
        /// DIYメッシュカスタム材料の項目名の取得
        /// </summary>
        public static string getWireMeshDIYCustomHeader
        {
            get
            {
                // Builds ten columns for custom wire mesh. Colour is at index 2, and wire diameter
                // and mesh pitch take indices 3 and 4 where the lumber line has colour and
                // thickness. Width, length, price, weight and remarks follow.
                return HeaderItemNoCol + "," +
                    HeaderMatNameCol + "," +
                    HeaderColor + "," +
                    HeaderWireDiameter + "," +
                    HeaderWireMeshPitch + "," +
                    HeaderWidth + "," +
                    HeaderLength + "," +
                    HeaderPrice + "," +
                    HeaderWeight + "," +
                    HeaderRemarks ;
            }
        }

        /// <summary>
        /// 主に材料の名称ように、リソースファイルに現在の言語キーの値を探す方法
        /// </summary>
        /// <param name="strvalue">CSVに記されたHeaderの値</param>
        public static string getResoucesModelName(string strvalue, StandardType stdType)
        {
            // Null or empty input goes back exactly as it came, so a null name stays null rather
            // than becoming an empty string.
            if (String.IsNullOrEmpty(strvalue))
            {
                return strvalue;
            }

            // The standard type chooses the table. The six listed types search the stock-material
            // table, and every other type searches the parts-set table in the else branch. A label
            // is recognised only in its own group's table: 'Sedan' passed with the lumber type
            // matches nothing here and comes back unchanged.
            if (stdType == StandardType.eStandardTypeLumber || stdType == StandardType.eStandardTypePineBoard || stdType == StandardType.eStandardTypeRoundBoard
                || stdType == StandardType.eStandardTypePlywood || stdType == StandardType.eStandardTypeCylinder
                || stdType == StandardType.eStandardTypeSizePreset)
            {
                // Each branch accepts one label in Japanese, English or German and returns the
                // resource text for the current language, so a file saved in one language reads
                // back in another. Comparison is exact and case-sensitive: 'spf 2x4' or a label
                // with a trailing space matches nothing.
                if (strvalue == "SPF 1x1材" || strvalue == "SPF 1x1" || strvalue == "SPF 1x1")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x1;
                }
                else if (strvalue == "SPF 1x2材" || strvalue == "SPF 1x2" || strvalue == "SPF 1x2")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x2;
                }
                else if (strvalue == "SPF 1x4材" || strvalue == "SPF 1x4" || strvalue == "SPF 1x4")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x4;
                }
                else if (strvalue == "SPF 1x6材" || strvalue == "SPF 1x6" || strvalue == "SPF 1x6")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x6;
                }
                else if (strvalue == "SPF 1x8材" || strvalue == "SPF 1x8" || strvalue == "SPF 1x8")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x8;
                }
                else if (strvalue == "SPF 1x10材" || strvalue == "SPF 1x10" || strvalue == "SPF 1x10")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x10;
                }
                else if (strvalue == "SPF 1x12材" || strvalue == "SPF 1x12" || strvalue == "SPF 1x12")
                {
                    return caDiy3D.Properties.Resources.STD_SPF1x12;
                }
                else if (strvalue == "SPF 2x2材" || strvalue == "SPF 2x2" || strvalue == "SPF 2x2")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x2;
                }
                else if (strvalue == "SPF 2x3材" || strvalue == "SPF 2x3" || strvalue == "SPF 2x3")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x3;
                }
                else if (strvalue == "SPF 2x4材" || strvalue == "SPF 2x4" || strvalue == "SPF 2x4")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x4;
                }
                else if (strvalue == "SPF 2x6材" || strvalue == "SPF 2x6" || strvalue == "SPF 2x6")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x6;
                }
                else if (strvalue == "SPF 2x8材" || strvalue == "SPF 2x8" || strvalue == "SPF 2x8")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x8;
                }
                else if (strvalue == "SPF 2x10材" || strvalue == "SPF 2x10" || strvalue == "SPF 2x10")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x10;
                }
                else if (strvalue == "SPF 2x12材" || strvalue == "SPF 2x12" || strvalue == "SPF 2x12")
                {
                    return caDiy3D.Properties.Resources.STD_SPF2x12;
                }
                else if (strvalue == "SPF 4x4材" || strvalue == "SPF 4x4" || strvalue == "SPF 4x4")
                {
                    return caDiy3D.Properties.Resources.STD_SPF4x4;
                }
                else if (strvalue == "SPF 6x6材" || strvalue == "SPF 6x6" || strvalue == "SPF 6x6")
                {
                    return caDiy3D.Properties.Resources.STD_SPF6x6;
                }
                else if (strvalue == "パイン集成材 13mm" || strvalue == "Laminated-Pine 13mm" || strvalue == "Kiefernlaminat 13mm")
                {
                    // The laminated boards carry their thickness inside the label. '18mm' and '18
                    // mm' are different strings, and only the form without a space matches.
                    return caDiy3D.Properties.Resources.STD_LaminatedPine13mm;
                }
                else if (strvalue == "パイン集成材 15mm" || strvalue == "Laminated-Pine 15mm" || strvalue == "Kiefernlaminat 15mm")
                {
                    return caDiy3D.Properties.Resources.STD_LaminatedPine15mm;
                }
                else if (strvalue == "パイン集成材 18mm" || strvalue == "Laminated-Pine 18mm" || strvalue == "Kiefernlaminat 18mm")
                {
                    return caDiy3D.Properties.Resources.STD_LaminatedPine18mm;
                }
                else if (strvalue == "パイン集成材 25mm" || strvalue == "Laminated-Pine 25mm" || strvalue == "Kiefernlaminat 25mm")
                {
                    return caDiy3D.Properties.Resources.STD_LaminatedPine25mm;
                }
                else if (strvalue == "桐集成材 13mm" || strvalue == "Laminated-Paulownia 13mm" || strvalue == "Paulownia Brettschichtholz 13mm")
                {
                    return caDiy3D.Properties.Resources.STD_LaminatedPaulownia13mm;
                }
                else if (strvalue == "ラワンベニヤ" || strvalue == "Lauan Veneer" || strvalue == "Rawan Furnier")
                {
                    // From here the table covers plywood sheets, cylinders and pipes, round boards
                    // and size presets. They are all reached through the same six standard types.
                    // A pipe label passed with the lumber type therefore resolves exactly as it
                    // does with the cylinder type.
                    return caDiy3D.Properties.Resources.STD_LauanVeneer;
                }
                else if (strvalue == "シナベニヤ" || strvalue == "Basswood Plywood" || strvalue == "Basswood Sperrholz")
                {
                    return caDiy3D.Properties.Resources.STD_BasswoodPlywood;
                }
                else if (strvalue == "針葉樹合板" || strvalue == "Softwood Plywood" || strvalue == "Nadelholz Sperrholz")
                {
                    return caDiy3D.Properties.Resources.STD_SoftwoodPlywood;
                }
                else if (strvalue == "OSB合板" || strvalue == "OSB Plywood" || strvalue == "OSB-Sperrholz")
                {
                    return caDiy3D.Properties.Resources.STD_OSBPlywood;
                }
                else if (strvalue == "南洋材丸棒" || strvalue == "Tropical Wood Cylinder" || strvalue == "Runder Stab des südlichen Ozeans")
                {
                    return caDiy3D.Properties.Resources.STD_TropicalWoodCylinder;
                }
                else if (strvalue == "ホワイトアッシュ丸棒" || strvalue == "White Ash Cylinder" || strvalue == "Rundstab aus weißer Asche")
                {
                    return caDiy3D.Properties.Resources.STD_WhiteAshCylinder;
                }
                else if (strvalue == "ステンレスパイプ" || strvalue == "Stainless steel pipe" || strvalue == "Rostfreies Stahlrohr")
                {
                    // The pipe labels here return STD_ resources. getDiyMaterialGroupName and
                    // GetDiyMatGroupMultilanguage map the same three spellings to grpdiyMatTube
                    // resources instead, so the same pipe label can give different text depending
                    // on which method is called.
                    return caDiy3D.Properties.Resources.STD_StainlessPipe;
                }
                else if (strvalue == "塩ビパイプ" || strvalue == "PVC pipe" || strvalue == "PVC-Rohr")
                {
                    return caDiy3D.Properties.Resources.STD_PVCPipe;
                }
                else if (strvalue == "樹脂コーティングパイプ" || strvalue == "Resin coated pipe" || strvalue == "Harzbeschichtetes Rohr")
                {
                    return caDiy3D.Properties.Resources.STD_SteelPipe;
                }
                else if (strvalue == "メッキパイプ" || strvalue == "Plated pipe" || strvalue == "Beschichtetes Rohr")
                {
                    return caDiy3D.Properties.Resources.STD_PlatedPipe;
                }
                else if (strvalue == "単管パイプ" || strvalue == "Single pipe" || strvalue == "Einzelne Leitung")
                {
                    return caDiy3D.Properties.Resources.STD_SinglePipe;
                }
                else if (strvalue == "パイン丸板" || strvalue == "Pine Round Board" || strvalue == "Kiefer runde Platte")
                {
                    return caDiy3D.Properties.Resources.STD_PineRoundBoard;
                }
                else if (strvalue == "丸い板材" || strvalue == "Round Board" || strvalue == "Runde Platte")
                {
                    return caDiy3D.Properties.Resources.STD_RoundBoard;
                }
                else if (strvalue == "6尺" || strvalue == "6-feet" || strvalue == "6 Fuß")
                {
                    // Size presets match on their foot label, for example '6-feet' or '6 Fuß', and
                    // give the matching STD_SizePreset resource.
                    return caDiy3D.Properties.Resources.STD_SizePreset6feet;
                }
                else if (strvalue == "8尺" || strvalue == "8-feet" || strvalue == "8 Fuß")
                {
                    return caDiy3D.Properties.Resources.STD_SizePreset8feet;
                }
            }
            else //パーツセットの文字列
            {
                // Parts-set labels cover bricks, cars, concrete blocks, human figures, hardware,
                // tiles, and adjuster and shelf parts. Any label this chain does not match goes on
                // to the private parts switch called at the end of the branch.
                if (strvalue == "赤レンガ（キホン）" || strvalue == "Brick (Common)" || strvalue == "Ziegel (Common)")
                {
                    return caDiy3D.Properties.Resources.BrickCommon;
                }
                else if (strvalue == "赤レンガ（ハンマス）" || strvalue == "Brick (Half)" || strvalue == "Ziegel (halb)")
                {
                    return caDiy3D.Properties.Resources.BrickHalf;
                }
                else if (strvalue == "赤レンガ（ヨーカン）" || strvalue == "Brick (Other)" || strvalue == "Ziegel (Andere)")
                {
                    return caDiy3D.Properties.Resources.BrickOther;
                }
                else if (strvalue == "赤レンガ（ハンペン）" || strvalue == "Brick (Thin)" || strvalue == "Ziegel (dünn)")
                {
                    return caDiy3D.Properties.Resources.BrickThin;
                }
                else if (strvalue == "敷・積両用レンガ ブリックヤード（キホン）" || strvalue == "Paving Brick (Common)" || strvalue == "Pflasterstein (Common)")
                {
                    return caDiy3D.Properties.Resources.BrickPavingCommon;
                }
                else if (strvalue == "敷・積両用レンガ ブリックヤード（ハンマス）" || strvalue == "Paving Brick (Half)" || strvalue == "Pflasterstein (halb)")
                {
                    return caDiy3D.Properties.Resources.BrickPavingHalf;
                }
                else if (strvalue == "コンパクトカー" || strvalue == "Compact Car" || strvalue == "Kleinwagen")
                {
                    return caDiy3D.Properties.Resources.CarCompact;
                }
                else if (strvalue == "軽自動車" || strvalue == "Light Vehicle" || strvalue == "Leichtes Auto")
                {
                    return caDiy3D.Properties.Resources.CarLightVehicle;
                }
                else if (strvalue == "ミニバン" || strvalue == "Minivan" || strvalue == "Minivan")
                {
                    return caDiy3D.Properties.Resources.CarMinivan;
                }
                else if (strvalue == "セダン" || strvalue == "Sedan" || strvalue == "Limousine")
                {
                    return caDiy3D.Properties.Resources.CarSedan;
                }
                else if (strvalue == "沓石2x4ブロック 75用" || strvalue == "Base-Stone 2 x 4 Block 75" || strvalue == "Grundstein 2 x 4 Block 75")
                {
                    // The concrete labels carry their sizes inside the text, so each size is its
                    // own branch. The Japanese fence block is written '180x250' and the English
                    // one '180 x 250'. An English label written without the spaces is not
                    // recognised.
                    return caDiy3D.Properties.Resources.ConcreteBasesSone75;
                }
                else if (strvalue == "沓石2x4ブロック 90用" || strvalue == "Base-Stone 2 x 4 Block 90" || strvalue == "Grundstein 2 x 4 Block 90")
                {
                    return caDiy3D.Properties.Resources.ConcreteBaseStone90;
                }
                else if (strvalue == "羽子板付 沓石 150" || strvalue == "Base-Stone With Paddle 150" || strvalue == "Grundstein Mit Paddel 150")
                {
                    return caDiy3D.Properties.Resources.ConcreteBaseStonePaddle150;
                }
                else if (strvalue == "羽子板付 沓石 240" || strvalue == "Base-Stone With Paddle 240" || strvalue == "Grundstein Mit Paddel 240")
                {
                    return caDiy3D.Properties.Resources.ConcreteBaseStonePaddle240;
                }
                else if (strvalue == "フェンスブロック180x250" || strvalue == "Fence Block 180 x 250" || strvalue == "Zaunblock 180 x 250")
                {
                    return caDiy3D.Properties.Resources.ConcreteFenceBlock250;
                }
                else if (strvalue == "フェンスブロック180x450" || strvalue == "Fence Block 180 x 450" || strvalue == "Zaunblock 180 x 450")
                {
                    return caDiy3D.Properties.Resources.ConcreteFenceBlock450;
                }
                else if (strvalue == "軽量ブロック10cm（キホン）" || strvalue == "Lightweight Block 10cm  (Common)" || strvalue == "Leichter Block 10cm (Common)")
                {
                    // The English lightweight-block labels have two spaces before the parenthesis,
                    // as in 'Lightweight Block 10cm  (Common)'. A label with a single space
                    // matches neither this table nor getMeshPath.
                    return caDiy3D.Properties.Resources.ConcreteLightweight10Common;
                }
                else if (strvalue == "軽量ブロック10cm（半マス）" || strvalue == "Lightweight Block 10cm  (Half)" || strvalue == "Leichter Block 10cm (halb)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight10Half;
                }
                else if (strvalue == "軽量ブロック10cm（ヨーカン）" || strvalue == "Lightweight Block 10cm  (Other)" || strvalue == "Leichter Block 10cm (Yokan)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight10Other;
                }
                else if (strvalue == "軽量ブロック10cm（スミ）" || strvalue == "Lightweight Block 10cm  (Thin)" || strvalue == "Leichter Block 10cm (dünn)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight10Thin;
                }
                else if (strvalue == "軽量ブロック12cm（キホン）" || strvalue == "Lightweight Block 12cm  (Common)" || strvalue == "Leichter Block 12cm (Common)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight12Common;
                }
                else if (strvalue == "軽量ブロック12cm（半マス）" || strvalue == "Lightweight Block 12cm  (Half)" || strvalue == "Leichter Block 12cm (halb)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight12Half;
                }
                else if (strvalue == "軽量ブロック12cm（スミ）" || strvalue == "Lightweight Block 12cm  (Thin)" || strvalue == "Leichter Block 12cm (dünn)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight12Thin;
                }
                else if (strvalue == "軽量ブロック15cm（キホン）" || strvalue == "Lightweight Block 15cm  (Common)" || strvalue == "Leichter Block 15cm (Common)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight15Common;
                }
                else if (strvalue == "軽量ブロック15cm（半マス）" || strvalue == "Lightweight Block 15cm  (Half)" || strvalue == "Leichter Block 15cm (halb)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight15Half;
                }
                else if (strvalue == "軽量ブロック15cm（スミ）" || strvalue == "Lightweight Block 15cm  (Thin)" || strvalue == "Leichter Block 15cm (dünn)")
                {
                    return caDiy3D.Properties.Resources.ConcreteLightweight15Thin;
                }
                else if (strvalue == "大人170cm" || strvalue == "Adult 170cm" || strvalue == "Erwachsener 170cm")
                {
                    // The figure labels include their height in centimetres. Sitting and standing
                    // figures of the same height are separate labels with separate resources.
                    return caDiy3D.Properties.Resources.DollAdult170;
                }
                else if (strvalue == "幼児100cm" || strvalue == "Baby 100cm" || strvalue == "Kleinkind 100cm")
                {
                    return caDiy3D.Properties.Resources.DollBaby100;
                }
                else if (strvalue == "子供130cm" || strvalue == "Child 130cm" || strvalue == "Kind 130cm")
                {
                    return caDiy3D.Properties.Resources.DollChild130;
                }
                else if (strvalue == "座った大人170cm" || strvalue == "Sitting Adult 170cm" || strvalue == "Erwachsener sitzt 170cm")
                {
                    return caDiy3D.Properties.Resources.DollSittingAdult170;
                }
                else if (strvalue == "座った幼児100cm" || strvalue == "Sitting Baby 100cm" || strvalue == "Kleinkind sitzt 100cm")
                {
                    return caDiy3D.Properties.Resources.DollSittingBaby100;
                }
                else if (strvalue == "座った子供130cm" || strvalue == "Sitting Child 130cm" || strvalue == "130cm sitzendes Kind")
                {
                    return caDiy3D.Properties.Resources.DollSittingChild130;
                }
                else if (strvalue == "キャスター30mm（耐荷重5kg）" || strvalue == "Castor-30mm (Capacity 5kg)" || strvalue == "Rolle 30mm (5kg Tragfähigkeit)")
                {
                    // Castor labels combine wheel size and load capacity. Both must match as
                    // written, for example 'Castor-40mm (Capacity 10kg)'.
                    return caDiy3D.Properties.Resources.MetallicCastor305kg;
                }
                else if (strvalue == "キャスター40mm（耐荷重10kg）" || strvalue == "Castor-40mm (Capacity 10kg)" || strvalue == "Rolle 40mm (Tragfähigkeit 10kg)")
                {
                    return caDiy3D.Properties.Resources.MetallicCastor4010kg;
                }
                else if (strvalue == "キャスター50mm（耐荷重15kg）" || strvalue == "Castor-50mm (Capacity 15kg)" || strvalue == "Rolle 50mm (Belastbarkeit 15kg)")
                {
                    return caDiy3D.Properties.Resources.MetallicCastor5015kg;
                }
                else if (strvalue == "陶器つまみ" || strvalue == "Ceramics Knob" || strvalue == "Ceramics Konb" || strvalue == "Keramikknopf")
                {
                    // This branch accepts two English spellings, 'Ceramics Knob' and 'Ceramics
                    // Konb'. getMeshPath recognises only 'Ceramics Konb' and the Japanese label,
                    // so 'Ceramics Knob' translates here but finds no mesh file there.
                    return caDiy3D.Properties.Resources.MetallicCeramicsKonb;
                }
                else if (strvalue == "取手（大）" || strvalue == "Handle (Large)" || strvalue == "Toride (groß)")
                {
                    return caDiy3D.Properties.Resources.MetallicHandleLarge;
                }
                else if (strvalue == "取手（小）" || strvalue == "Handle (Small)" || strvalue == "Toride (klein)")
                {
                    return caDiy3D.Properties.Resources.MetallicHandleSmall;
                }
                else if (strvalue == "内装タイル 100角" || strvalue == "Interior Tile 100 Square" || strvalue == "Innenfliese 100 Quadratmeter")
                {
                    return caDiy3D.Properties.Resources.TileInterior100;
                }
                else if (strvalue == "内装タイル 50角" || strvalue == "Interior Tile 50 Square" || strvalue == "Innenfliese 50 Quadratmeter")
                {
                    return caDiy3D.Properties.Resources.TileInterior50;
                }
                else if (strvalue == "1×4アジャスター下側" || strvalue == "1x4 Adjuster-Bottom" || strvalue == "1x4 Einsteller-Boden")
                {
                    // The adjuster, joint, prop-cap, shelf-holder and hanger labels are tested
                    // before the private switch runs. A label matched here, such as '2x4
                    // Adjuster-Bottom', returns this chain's resource, and the switch is not
                    // called for it.
                    return caDiy3D.Properties.Resources.LabricoAdjusterBottomwhite1x4;
                }
                else if (strvalue == "2×4アジャスター下側" || strvalue == "2x4 Adjuster-Bottom" || strvalue == "2x4 Einsteller-Boden")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjusterBottomwhite2x4;
                }
                else if (strvalue == "1×4アジャスターサポート" || strvalue == "1x4 Adjuster support" || strvalue == "1x4 Einsteller-Unterstützung")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjustersupport1x4;
                }
                else if (strvalue == "1×4アジャスター上側" || strvalue == "1x4 Adjuster-Top" || strvalue == "1x4 Einsteller-Oberteil")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjusterTopwhite1x4;
                }
                else if (strvalue == "2×4アジャスター上側" || strvalue == "2x4 Adjuster-Top" || strvalue == "2x4 Einsteller-Oberteil")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjusterTopwhite2x4;
                }
                else if (strvalue == "2×4ジョイント_セット" || strvalue == "2x4 Joint Set" || strvalue == "2x4 Gelenk-Set")
                {
                    return caDiy3D.Properties.Resources.LabricoJointwhite2x4;
                }
                else if (strvalue == "2×4強力突ぱりキャップ下側" || strvalue == "2x4 Strong prop cap bottom" || strvalue == "2x4 Starker Stützenkappenboden")
                {
                    return caDiy3D.Properties.Resources.Labricopropbottomwhite2x4;
                }
                else if (strvalue == "2×4強力突ぱりキャップ上側" || strvalue == "2x4 Strong prop cap top" || strvalue == "2x4 Starke Stützenkappe oben")
                {
                    return caDiy3D.Properties.Resources.Labricoproptopwhite2x4;
                }
                else if (strvalue == "2×4棚受ダブル" || strvalue == "2x4 Shelf holder-double" || strvalue == "2x4 Regalhalter-Doppel")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholderdoublewhite2x4;
                }
                else if (strvalue == "2×4棚受シングル" || strvalue == "2x4 Shelf holder-single" || strvalue == "2x4 Regalhalter-Einzel")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholdersinglewhite2x4;
                }
                else if (strvalue == "シェルフサポート" || strvalue == "Shelf holder" || strvalue == "Regalhalter")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholderwhite;
                }
                else if (strvalue == "1×4棚受" || strvalue == "1x4 Shelf holder" || strvalue == "1x4 Regalhalter")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholderwhite1x4;
                }
                else if (strvalue == "1×6棚受" || strvalue == "1x6 Shelf holder" || strvalue == "1x6 Regalhalter")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholderwhite1x6;
                }
                else if (strvalue == "1×8棚受" || strvalue == "1x8 Shelf holder" || strvalue == "1x8 Regalhalter")
                {
                    return caDiy3D.Properties.Resources.LabricoShelfholderwhite1x8;
                }
                else if (strvalue == "テレビハンガー" || strvalue == "TV hanger" || strvalue == "TV-Aufhänger")
                {
                    return caDiy3D.Properties.Resources.LabricoTVhanger;
                }
                else if (strvalue == "2×4ジョイント" || strvalue == "2x4 Joint" || strvalue == "2x4 Gelenke")
                {
                    return caDiy3D.Properties.Resources.LabricoJointsinglesidewhite2x4;
                }
                else if (strvalue == "1×4アジャスター" || strvalue == "1x4 Adjuster" || strvalue == "1x4 -Einsteller")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjuster1x4;
                }
                else if (strvalue == "2×4アジャスター" || strvalue == "2x4 Adjuster" || strvalue == "2x4 -Einsteller")
                {
                    return caDiy3D.Properties.Resources.LabricoAdjuster2x4;
                }
                else if (strvalue == "2×4強力突ぱりキャップ" || strvalue == "2x4 Strong prop cap" || strvalue == "2x4  starke Schlagkappe")
                {
                    return caDiy3D.Properties.Resources.LabricoStrongPropCap2x4;
                }

                // Runs only on the parts-set path when no branch above matched. The helper returns
                // its own resource for a label it knows, otherwise the same text. The return below
                // hands that result back.
                strvalue = LabricoAndHingePartsMultilanguage(strvalue);

            }
            // This is also the exit for the standard-type path when nothing matched, so there the
            // caller gets its own string back. Nothing signals to the caller that a lookup found
            // no match.
            return strvalue;
        }

        /// <summary>
        /// ジャンル名を変換する
        /// </summary>
        public static string getGenre(string strValue)
        {
            string genre = strValue;
            // The switch compares whole labels exactly. An empty or null genre returns before it,
            // unchanged.
            if (string.IsNullOrEmpty(strValue))
            {
                return strValue;
            }


            // Each genre maps one label per language to an OtherGenre resource. English and German
            // wording can differ widely: 'Metallic Material' and 'Hardware' both select the same
            // metal-parts genre.
            switch (genre)
            {
                case "Concrete":
                case "コンクリート製品":
                case "Betonprodukte":
                    return caDiy3D.Properties.Resources.OtherGenreConcrete;

                case "Tile":
                case "タイル":
                case "Fliesen":
                    return caDiy3D.Properties.Resources.OtherGenreTile;

                case "Brick":
                case "レンガ":
                case "Ziegel":
                    return caDiy3D.Properties.Resources.OtherGenreBrick;

                case "Car Model":
                case "車モデル":
                case "Automodell":
                    return caDiy3D.Properties.Resources.OtherGenreCarModel;

                case "Doll Model":
                case "人モデル":
                case "Menschen Modell":
                    return caDiy3D.Properties.Resources.OtherGenreDollModel;

                case "Metallic Material":
                case "金物など":
                case "Hardware":
                    return caDiy3D.Properties.Resources.OtherGenreMetallicMaterial;

                // The two brand genres here have no German label. They match on the brand name
                // alone or with its Japanese reading in parentheses, and the iron variant also
                // accepts both a hyphenated and a spaced English form.
                case "LABRICO":
                case "LABRICO(ラブリコ)":
                    return caDiy3D.Properties.Resources.OtherGenreLABRICO;

                case "LABRICO-IRON":
                case "LABRICO IRON":
                case "LABRICO IRON(ラブリコアイアン)":
                    return caDiy3D.Properties.Resources.OtherGenreLABRICOIRON;

                // The hinge genre accepts English, German and Japanese labels, in that order in
                // the case list.
                case "Hinge":
                case "Scharniere":
                case "蝶番":
                    return caDiy3D.Properties.Resources.OtherGenreHinge;

                default:
                    // Unlisted genres are returned as given, so a new folder or CSV genre shows
                    // its stored text untranslated.
                    return genre;
            }

        }

        /// <summary>
        /// Vesion1のサンプル材にそって、画像のパスは訳しておきたいです。
        /// </summary>
        public static string setPreviousVersionImagePath(string ImagePath)
        {
            // Only the file name without its extension is used as the lookup key; the stored
            // directory and extension are discarded. For example 'x\\Sedan.jpg' gives the key
            // 'Sedan', which getMeshPath resolves under the Car Model folder.
            String meshFilePath = getMeshPath(Path.GetFileNameWithoutExtension(ImagePath));

            // The mesh path is split into directory and base name so that only the extension
            // changes.
            string filePath = Path.GetDirectoryName(meshFilePath);
            // The image is expected next to the mesh file, with the same base name and a .png
            // extension. '<root>\\Mesh\\Car Model\\Sedan.dmesh' becomes '<root>\\Mesh\\Car
            // Model\\Sedan.png'.
            string itemNoWithPng = Path.GetFileNameWithoutExtension(meshFilePath) + ".png";
            return Path.Combine(filePath, itemNoWithPng);

        }

        /// <summary>
        /// 文字列で選択されたフォルダの名前に合わせて、Headerのリソースファイルと比べて、ヘッダを戻る
        /// </summary>
        public static string getItemHeader(string _folder)
        {
            // Only the last path segment counts, so the same folder name gives the same header
            // whatever parent folder it sits in. A path that ends in a separator has an empty last
            // segment and reaches the empty-string return at the end.
            string folderName = Path.GetFileName(_folder);

            if (folderName.Length > 0)
            {
                // Folder names match in English only, number prefix included. Numbers repeat
                // across chapters, as in '01 Add Folder' and '01 Add Materials', so it is the
                // whole name, not the number, that tells the chapters apart.
                switch (folderName)
                {
                    case "01 How to use Quick Start":
                        // Each matched case passes its chapter resource through Header, which
                        // drops the first space-separated token of the localized title.
                        return Header(caDiy3D.Properties.Resources.TutorialChap01);

                    case "01 Add Folder":
                        return Header(caDiy3D.Properties.Resources.TutorialChap05_01);

                    case "02 Put Objects into Folder":
                        return Header(caDiy3D.Properties.Resources.TutorialChap05_02);

                    case "03 Functions of Folder":
                        return Header(caDiy3D.Properties.Resources.TutorialChap05_03);

                    case "04 Record Camera Position":
                        return Header(caDiy3D.Properties.Resources.TutorialChap05_04);

                    // '05 Maximum use of Folder' maps to the chapter-level TutorialChap05
                    // resource, while the folders numbered 01 to 04 of that group map to
                    // TutorialChap05_01 to TutorialChap05_04.
                    case "05 Maximum use of Folder":
                        return Header(caDiy3D.Properties.Resources.TutorialChap05);

                    case "02 Mouse at Workspace":
                        return Header(caDiy3D.Properties.Resources.TutorialChap02);

                    case "03 Design a Bookshelf":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03);

                    case "01 Add Materials":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_01);

                    case "02 Handle Materials":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_02);

                    case "03 Layout Materials":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_03);

                    case "04 Draw Dimensions":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_04);

                    case "05 Screw Layout":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_05);

                    case "06 Put Comments":
                        return Header(caDiy3D.Properties.Resources.TutorialChap03_06);

                    case "04 Handling Objects":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04);

                    case "01 Move Objects":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04_01);

                    case "02 Rotate Objects":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04_02);

                    case "03 Changed Objects Length":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04_03);

                    case "04 Diagonal processing":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04_04);

                    case "05 Corner Shapping":
                        return Header(caDiy3D.Properties.Resources.TutorialChap04_05);

                    default:
                        // An unlisted folder name is returned whole, with its leading number still
                        // in place, because Header is applied only to resource titles.
                        return folderName;
                }

            }

            // Reached only when the folder name is empty.
            return "";
        }

        /// <summary>
        /// 先頭の番号は要らない情報になるので、削る。
        /// </summary>
        /// <param name="strValue"></param>
        private static string Header(string strValue)
        {

            // A null or empty resource title gives an empty header, not null.
            if (string.IsNullOrEmpty(strValue))
            {
                return "";
            }

            // Splitting on a single space keeps empty tokens where spaces repeat. Blanking element
            // 0 and joining again therefore rebuilds the rest of the title with its spacing
            // intact. For '3 Design a Bookshelf' the tokens become '', 'Design', 'a', 'Bookshelf'.
            string[] array = strValue.Split(' ');
            if (array.Length > 0)
            {
                array[0] = "";
            }
            else
            {
                return "";
            }

            // The join yields ' Design a Bookshelf', and Trim removes the leading space left by
            // the blanked token. A title with no space, such as 'Intro', becomes '' because its
            // only token is the one removed.
            return String.Join(" ", array).Trim();
        }

        /// <summary>
        /// 旧3Dのモデルのパスを新3Dのモデルのパスに換える
        /// </summary>
        /// <param name="modelName">　例：SPF1x4</param>
        public static string ConvertModelName(string modelName)
        {
            // modelName is taken relative to the Mesh folder under the software root. If a file
            // exists at that spot, the name is already usable and is returned untouched.
            string checkpath = Path.Combine(Path.Combine(_2xUtility.getSoftRootFolder(), "Mesh"), modelName);
            if (File.Exists(checkpath))
            {
                return modelName;
            }
            // Otherwise the base name is looked up as a label. 'Sedan.dmesh', not found at the top
            // of the Mesh folder, is tried as 'Sedan' and resolves to '<root>\\Mesh\\Car
            // Model\\Sedan.dmesh'.
            string meshFilePath = getMeshPath(Path.GetFileNameWithoutExtension(checkpath));
            // getMeshPath returns an empty string for an unknown label, and File.Exists is false
            // for an empty path, so unknown names skip to the final return.
            if (File.Exists(meshFilePath))
            {
                // The result is rebuilt relative to the Mesh folder as genre folder plus file
                // name, for example 'Car Model\\Sedan.dmesh'. A second call with this result
                // passes the first existence check and comes back unchanged.
                return Path.Combine(Path.GetFileName(Path.GetDirectoryName(meshFilePath)), Path.GetFileName(meshFilePath));
            }

            // When neither check finds a file, the name comes back as given. A caller cannot tell
            // a converted name from an unresolved one without testing the file itself.
            return modelName;

        }

        /// <summary>
        /// 文字列のリソース参考できる
        /// </summary>
        public static string getMeshPath(string strvalue)
        {
            // Every result has the form '<root>\\Mesh\\<genre folder>\\<English label>.dmesh'.
            // This table recognises Japanese and English labels only; German labels return an
            // empty string.
            string moduelPath = Path.Combine(_2xUtility.getSoftRootFolder(), "Mesh");
            // Stays empty when no label matches, and that empty string is what unknown names
            // return.
            string resultPath = "";
            // 赤レンガ
            if (strvalue == "赤レンガ（キホン）" || strvalue == "Brick (Common)")
            {
                // In each branch the file name is the English label plus '.dmesh', whichever
                // language was passed. '赤レンガ（キホン）' and 'Brick (Common)' both give 'Brick
                // (Common).dmesh' in the Brick folder.
                resultPath = Path.Combine(moduelPath, "Brick", "Brick (Common).dmesh");
            }
            else if (strvalue == "赤レンガ（ハンマス）" || strvalue == "Brick (Half)")
            {
                resultPath = Path.Combine(moduelPath, "Brick", "Brick (Half).dmesh");
            }
            else if (strvalue == "赤レンガ（ヨーカン）" || strvalue == "Brick (Other)")
            {
                resultPath = Path.Combine(moduelPath, "Brick", "Brick (Other).dmesh");
            }
            else if (strvalue == "赤レンガ（ハンペン）" || strvalue == "Brick (Thin)")
            {
                resultPath = Path.Combine(moduelPath, "Brick", "Brick (Thin).dmesh");
            }
            else if (strvalue == "敷・積両用レンガ ブリックヤード（キホン）" || strvalue == "Paving Brick (Common)")
            {
                resultPath = Path.Combine(moduelPath, "Brick", "Paving Brick (Common).dmesh");
            }
            else if (strvalue == "敷・積両用レンガ ブリックヤード（ハンマス）" || strvalue == "Paving Brick (Half)")
            {
                resultPath = Path.Combine(moduelPath, "Brick", "Paving Brick (Half).dmesh");
            }
            //車モデル
            else if (strvalue == "コンパクトカー" || strvalue == "Compact Car")
            {
                // The folder names used here, such as 'Car Model', 'Doll Model' and 'Metallic
                // Material', are the same texts as the English genre labels handled by getGenre.
                resultPath = Path.Combine(moduelPath, "Car Model", "Compact Car.dmesh");
            }
            else if (strvalue == "軽自動車" || strvalue == "Light Vehicle")
            {
                resultPath = Path.Combine(moduelPath, "Car Model", "Light Vehicle.dmesh");
            }
            else if (strvalue == "ミニバン" || strvalue == "Minivan")
            {
                resultPath = Path.Combine(moduelPath, "Car Model", "Minivan.dmesh");
            }
            else if (strvalue == "セダン" || strvalue == "Sedan")
            {
                resultPath = Path.Combine(moduelPath, "Car Model", "Sedan.dmesh");
            }

            //コンクリート
            else if (strvalue == "沓石2x4ブロック 75用" || strvalue == "Base-Stone 2 x 4 Block 75")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Base-Stone 2 x 4 Block 75.dmesh");
            }
            else if (strvalue == "沓石2x4ブロック 90用" || strvalue == "Base-Stone 2 x 4 Block 90")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Base-Stone 2 x 4 Block 90.dmesh");
            }
            else if (strvalue == "羽子板付 沓石 150" || strvalue == "Base-Stone With Paddle 150")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Base-Stone With Paddle 150.dmesh");
            }
            else if (strvalue == "羽子板付 沓石 240" || strvalue == "Base-Stone With Paddle 240")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Base-Stone With Paddle 240.dmesh");
            }
            else if (strvalue == "フェンスブロック180x250" || strvalue == "Fence Block 180 x 250")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Fence Block 180 x 250.dmesh");
            }
            else if (strvalue == "フェンスブロック180x450" || strvalue == "Fence Block 180 x 450")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Fence Block 180 x 450.dmesh");
            }

            else if (strvalue == "軽量ブロック10cm（キホン）" || strvalue == "Lightweight Block 10cm  (Common)")
            {
                // The two spaces inside the English label carry into the file name, so the file on
                // disk must have them too.
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 10cm  (Common).dmesh");
            }
            else if (strvalue == "軽量ブロック10cm（半マス）" || strvalue == "Lightweight Block 10cm  (Half)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 10cm  (Half).dmesh");
            }

            else if (strvalue == "軽量ブロック10cm（ヨーカン）" || strvalue == "Lightweight Block 10cm  (Other)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 10cm  (Other).dmesh");
            }
            else if (strvalue == "軽量ブロック10cm（スミ）" || strvalue == "Lightweight Block 10cm  (Thin)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 10cm  (Thin).dmesh");
            }

            else if (strvalue == "軽量ブロック12cm（キホン）" || strvalue == "Lightweight Block 12cm  (Common)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 12cm  (Common).dmesh");
            }
            else if (strvalue == "軽量ブロック12cm（半マス）" || strvalue == "Lightweight Block 12cm  (Half)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 12cm  (Half).dmesh");
            }

            else if (strvalue == "軽量ブロック12cm（スミ）" || strvalue == "Lightweight Block 12cm  (Thin)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 12cm  (Thin).dmesh");
            }

            else if (strvalue == "軽量ブロック15cm（キホン）" || strvalue == "Lightweight Block 15cm  (Common)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 15cm  (Common).dmesh");
            }
            else if (strvalue == "軽量ブロック15cm（半マス）" || strvalue == "Lightweight Block 15cm  (Half)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 15cm  (Half).dmesh");
            }
            else if (strvalue == "軽量ブロック15cm（スミ）" || strvalue == "Lightweight Block 15cm  (Thin)")
            {
                resultPath = Path.Combine(moduelPath, "Concrete", "Lightweight Block 15cm  (Thin).dmesh");
            }

            //人モデル
            else if (strvalue == "大人170cm" || strvalue == "Adult 170cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Adult 170cm.dmesh");
            }
            else if (strvalue == "幼児100cm" || strvalue == "Baby 100cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Baby 100cm.dmesh");
            }
            else if (strvalue == "子供130cm" || strvalue == "Child 130cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Child 130cm.dmesh");
            }
            else if (strvalue == "座った大人170cm" || strvalue == "Sitting Adult 170cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Sitting Adult 170cm.dmesh");
            }
            else if (strvalue == "座った幼児100cm" || strvalue == "Sitting Baby 100cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Sitting Baby 100cm.dmesh");
            }
            else if (strvalue == "座った子供130cm" || strvalue == "Sitting Child 130cm")
            {
                resultPath = Path.Combine(moduelPath, "Doll Model", "Sitting Child 130cm.dmesh");
            }


            //金物
            else if (strvalue == "キャスター30mm（耐荷重5kg）" || strvalue == "Castor-30mm (Capacity 5kg)")
            {
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Castor-30mm (Capacity 5kg).dmesh");
            }
            else if (strvalue == "キャスター40mm（耐荷重10kg）" || strvalue == "Castor-40mm (Capacity 10kg)")
            {
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Castor-40mm (Capacity 10kg).dmesh");
            }
            else if (strvalue == "キャスター50mm（耐荷重15kg）" || strvalue == "Castor-50mm (Capacity 15kg)")
            {
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Castor-50mm (Capacity 15kg).dmesh");
            }
            else if (strvalue == "陶器つまみ" || strvalue == "Ceramics Konb")
            {
                // Only 'Ceramics Konb' and the Japanese label lead to this file. The 'Ceramics
                // Knob' spelling accepted by getResoucesModelName matches nothing here.
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Ceramics Konb.dmesh");
            }
            else if (strvalue == "取手（大）" || strvalue == "Handle (Large)")
            {
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Handle (Large).dmesh");
            }
            else if (strvalue == "取手（小）" || strvalue == "Handle (Small)")
            {
                resultPath = Path.Combine(moduelPath, "Metallic Material", "Handle (Small).dmesh");
            }

            // タイル
            else if (strvalue == "内装タイル 100角" || strvalue == "Interior Tile 100 Square")
            {
                resultPath = Path.Combine(moduelPath, "Tile", "Interior Tile 100 Square.dmesh");
            }
            else if (strvalue == "内装タイル 50角" || strvalue == "Interior Tile 50 Square")
            {
                resultPath = Path.Combine(moduelPath, "Tile", "Interior Tile 50 Square.dmesh");
            }

            // This method does not check whether the file exists. ConvertModelName tests the
            // returned path itself before using it.
            return resultPath;
        }


        /// <summary>
        /// メーカー名
        /// </summary>
        public static string GetMakerNameMultilanguage(string value)
        {
            // Four maker labels are recognised, each in one Japanese and one English spelling. The
            // Japanese forms use a single-character corporate abbreviation, so a version that
            // spells it out in ordinary parentheses does not match.
            if (!String.IsNullOrEmpty(value))
            {
                if (value == "平安伸銅工業㈱" || value == "HEIAN SHINDO KOGYO CO., LTD.")
                {
                    value = caDiy3D.Properties.Resources.MakerName_HEIANSHINDO;
                }
                else if (value == "㈱吉田隆" || value == "YOSHIDA TAKA")
                {
                    value = caDiy3D.Properties.Resources.MakerName_YOSHIDA_TAKA;
                }
                else if (value == "ターナー色彩㈱" || value == "TURNER COLOUR WORKS LTD.")
                {
                    value = caDiy3D.Properties.Resources.MakerName_TURNER;
                }
                else if (value == "北三㈱" || value == "HOXAN, LTD.")
                {
                    value = caDiy3D.Properties.Resources.MakerName_HOXAN;
                }
            }
            // Null, empty and unknown maker names all come back unchanged.
            return value;
        }

        /// <summary>
        /// 標準のパーツ（色の名前）
        /// </summary>
        public static string GetPresetPartsColorName(string value)
        {
            // The keys are English identifiers, not display text, and match case-sensitively:
            // 'White' maps, 'white' does not. A null value matches no case and is returned as
            // null.
            switch (value)
            {
                case ("OffWhite"):
                    return caDiy3D.Properties.Resources.LabricColorOffwhite;
                case ("VintageGreen"):
                    return caDiy3D.Properties.Resources.LabricColorVintageGreen;
                case ("Bronze"):
                    return caDiy3D.Properties.Resources.LabricColorBronze;
                case ("Black"):
                    return caDiy3D.Properties.Resources.LabricColorBlack;
                case ("White"):
                    return caDiy3D.Properties.Resources.LabricColorWhite;
            }
            return value;
        }


        /// <summary>ブランド名</summary>
        public static string GetBrandNameMultilanguage(string value)
        {
            // Six brand labels, in Japanese or English, map to BrandName resources. Anything else,
            // including null, is returned unchanged.
            if (!String.IsNullOrEmpty(value))
            {
                if (value == "ミルクペイント" || value == "MILKPAINT")
                {
                    value = caDiy3D.Properties.Resources.BrandName_MILKPAINT;
                }
                else if (value == "LABRICO(ラブリコ)" || value == "LABRICO")
                {
                    value = caDiy3D.Properties.Resources.BrandName_LABRICO;
                }
                else if (value == "ミルクペイントforガーデン" || value == "Milk Paint for Garden")
                {
                    value = caDiy3D.Properties.Resources.BrandName_GARDENPAINT;
                }
                else if (value == "アイアンペイント" || value == "Iron Paint")
                {
                    value = caDiy3D.Properties.Resources.BrandName_IRONPAINT;
                }
                else if (value == "オールドウッドワックス" || value == "OLD WOOD WAX")
                {
                    value = caDiy3D.Properties.Resources.BrandName_OLDWOODWAX;
                }
                else if (value == "ワトコオイル" || value == "WATCO OIL")
                {
                    value = caDiy3D.Properties.Resources.BrandName_WATCOOIL;
                }
            }
            return value;
        }


        /// <summary>説明</summary>
        public static string GetRemarksMultilanguage(string value)
        {
            // Remarks match only as whole sentences, punctuation included. The Japanese forms end
            // in a full-width period, so a copy without it, or with extra trailing text, comes
            // back untranslated.
            if (!String.IsNullOrEmpty(value))
            {
                // The five recognised remarks describe how a part belongs to a set: one of two
                // identical pieces, the top or bottom of a pair, or the right or left of a pair.
                if (value == "この商品は2個で1セットです。" || value == "This parts is a set of 2 pieces." || value == "Dieses Produkt ist ein Satz von 2 Stück.")
                {
                    return caDiy3D.Properties.Resources.RemarksSetSameTwoParts;
                }
                else if (value == "この商品は上下セットの上側です。" || value == "This parts is the top part of the top-bottom set." || value == "Dieses Produkt ist die Oberseite des oberen und unteren Satzes.")
                {
                    return caDiy3D.Properties.Resources.RemarksSetTopBottomParts_Top;
                }
                else if (value == "この商品は上下セットの下側です。" || value == "This parts is the bottom part of the top-bottom set." || value == "Dieses Element ist die Unterseite des oberen und unteren Satzes.")
                {
                    return caDiy3D.Properties.Resources.RemarksSetTopBottomParts_Bottom;
                }
                else if (value == "この商品は左右セットの右側です。" || value == "Right side of the left-right set." || value == "Dieses Element ist die rechte Seite des linken und rechten Satzes.")
                {
                    return caDiy3D.Properties.Resources.RemarksSetLeftRightParts_Right;
                }
                else if (value == "この商品は左右セットの左側です。" || value == "Left side of the left-right set." || value == "Dieser Punkt ist die linke Seite des linken und rechten Satzes.")
                {
                    return caDiy3D.Properties.Resources.RemarksSetLeftRightParts_Left;
                }
            }
            return value;
        }

        /// <summary>
        /// 標準の塗料
        /// </summary>
        public static string GetPresetPaintName(string strPaintName)
        {
            // Unlike most lookups here, a null name gives an empty string, so a null input never
            // comes back as null.
            if (String.IsNullOrEmpty(strPaintName))
            {
                return "";
            }

            // The paint table is one chain searched from the top. It runs in six blocks, separated
            // by blank lines, in the same order as the sets of GetPresetPaintSetName. This first
            // block holds the 28 basic colours returned as stdPaintSet_ resources.
            if (strPaintName == "ホワイト" || strPaintName == "White" || strPaintName == "weiß")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_white;
            }
            else if (strPaintName == "イエロー" || strPaintName == "Yellow" || strPaintName == "gelb")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_yellow;
            }
            else if (strPaintName == "グリーン" || strPaintName == "Green" || strPaintName == "grün")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_green;
            }
            else if (strPaintName == "シアン" || strPaintName == "Cyan" || strPaintName == "cyan")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_cyan;
            }
            else if (strPaintName == "ブルー" || strPaintName == "Blue" || strPaintName == "blau")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_blue;
            }
            else if (strPaintName == "バイオレット" || strPaintName == "Violet" || strPaintName == "violett")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_violet;
            }
            else if (strPaintName == "マゼンタ" || strPaintName == "Magenta" || strPaintName == "magenta")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_magenta;
            }
            else if (strPaintName == "レッド" || strPaintName == "Red" || strPaintName == "rot")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_red;
            }
            else if (strPaintName == "オレンジ" || strPaintName == "Orange" || strPaintName == "orange")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_orange;
            }
            else if (strPaintName == "ゴールド" || strPaintName == "Gold" || strPaintName == "Gold")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_gold;
            }
            else if (strPaintName == "ブラック" || strPaintName == "Black" || strPaintName == "schwarz")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_black;
            }
            else if (strPaintName == "グレー" || strPaintName == "Gray" || strPaintName == "grau")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_gray;
            }
            else if (strPaintName == "ライトグレー" || strPaintName == "Light gray" || strPaintName == "hellgrau")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_lightgray;
            }
            else if (strPaintName == "グラスグリーン" || strPaintName == "Glass green" || strPaintName == "Glasgrün")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_glassgreen;
            }
            else if (strPaintName == "ブルーグリーン" || strPaintName == "Blue-green" || strPaintName == "blau-grün")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_bluegreen;
            }
            else if (strPaintName == "ライトブルー" || strPaintName == "Light blue" || strPaintName == "hellblau")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_lightblue;
            }
            else if (strPaintName == "ラベンダー" || strPaintName == "Lavender" || strPaintName == "Lavendel")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_lavender;
            }
            else if (strPaintName == "ピンク" || strPaintName == "Pink" || strPaintName == "rosa")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_pink;
            }
            else if (strPaintName == "ピーチ" || strPaintName == "Peach" || strPaintName == "Pfirsich")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_peach;
            }
            else if (strPaintName == "ベージュ" || strPaintName == "Beige" || strPaintName == "beige")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_beige;
            }
            else if (strPaintName == "オークル" || strPaintName == "Ochre" || strPaintName == "ockerfarben")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_ochre;
            }
            else if (strPaintName == "オリーブ" || strPaintName == "Olive" || strPaintName == "oliv")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_olive;
            }
            else if (strPaintName == "ダークグリーン" || strPaintName == "Dark green" || strPaintName == "dunkelgrün")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_darkgreen;
            }
            else if (strPaintName == "ダークブルー" || strPaintName == "Dark blue" || strPaintName == "dunkelblau")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_darkblue;
            }
            else if (strPaintName == "パープル" || strPaintName == "Purple" || strPaintName == "violett")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_purple;
            }
            else if (strPaintName == "ワインレッド" || strPaintName == "Wine red" || strPaintName == "weinrot")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_winered;
            }
            else if (strPaintName == "レンガ" || strPaintName == "Brick" || strPaintName == "Baustein")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_brick;
            }
            else if (strPaintName == "ブラウン" || strPaintName == "Brown" || strPaintName == "braun")
            {
                return caDiy3D.Properties.Resources.stdPaintSet_brown;
            }

            else if (strPaintName == "アンティークコーラル" || strPaintName == "Antique coral" || strPaintName == "antike Koralle")
            {
                // The second block starts here: 16 names belonging to the second paint set of
                // GetPresetPaintSetName.
                return caDiy3D.Properties.Resources.milkPaint_antiquecoral;
            }
            else if (strPaintName == "インクブラック" || strPaintName == "Ink black" || strPaintName == "Tinte schwarz")
            {
                return caDiy3D.Properties.Resources.milkPaint_inkblack;
            }
            else if (strPaintName == "インディアンターコイズ" || strPaintName == "Indian turquoise" || strPaintName == "Indischer Türkis")
            {
                return caDiy3D.Properties.Resources.milkPaint_Indianturquoise;
            }
            else if (strPaintName == "クリームバニラ" || strPaintName == "Cream vanilla" || strPaintName == "Sahne-Vanille")
            {
                return caDiy3D.Properties.Resources.milkPaint_creamvanilla;
            }
            else if (strPaintName == "グリーンアーミー" || strPaintName == "Green army" || strPaintName == "grüne Armee")
            {
                return caDiy3D.Properties.Resources.milkPaint_greenarmy;
            }
            else if (strPaintName == "クロコダイルグリーン" || strPaintName == "Crocodile green" || strPaintName == "Krokodilgrün")
            {
                return caDiy3D.Properties.Resources.milkPaint_crocodilegreen;
            }
            else if (strPaintName == "ゴールデンレッド" || strPaintName == "Golden red" || strPaintName == "Goldrot")
            {
                return caDiy3D.Properties.Resources.milkPaint_goldenred;
            }
            else if (strPaintName == "サンフラワーオレンジ" || strPaintName == "Sunflower orange" || strPaintName == "Sonnenblumen-Orange")
            {
                return caDiy3D.Properties.Resources.milkPaint_sunflowerorange;
            }
            else if (strPaintName == "スノーホワイト" || strPaintName == "Snow white" || strPaintName == "Schneewittchen")
            {
                return caDiy3D.Properties.Resources.milkPaint_snowwhite;
            }
            else if (strPaintName == "ディキシーブルー" || strPaintName == "Dixie blue" || strPaintName == "Dixie-Blau")
            {
                return caDiy3D.Properties.Resources.milkPaint_Dixieblue;
            }
            else if (strPaintName == "トリトンブルー" || strPaintName == "Triton blue" || strPaintName == "Tritonblau")
            {
                return caDiy3D.Properties.Resources.milkPaint_Tritonblue;
            }
            else if (strPaintName == "ハニーマスタード" || strPaintName == "Honey mustard" || strPaintName == "Honig-Senf")
            {
                return caDiy3D.Properties.Resources.milkPaint_honeymustard;
            }
            else if (strPaintName == "ピスタチオグリーン" || strPaintName == "Pistachio green" || strPaintName == "Pistaziengrün")
            {
                return caDiy3D.Properties.Resources.milkPaint_pistachiogreen;
            }
            else if (strPaintName == "ビンテージワイン" || strPaintName == "Vintage wine" || strPaintName == "Jahrgangswein")
            {
                return caDiy3D.Properties.Resources.milkPaint_vintagewine;
            }
            else if (strPaintName == "フロリダピンク" || strPaintName == "Florida pink" || strPaintName == "Florida rosa")
            {
                return caDiy3D.Properties.Resources.milkPaint_Floridapink;
            }
            else if (strPaintName == "ヘンプベージュ" || strPaintName == "Hemp beige" || strPaintName == "Hanf beige")
            {
                return caDiy3D.Properties.Resources.milkPaint_hempbeige;
            }

            else if (strPaintName == "ミルキーホワイト" || strPaintName == "Milky white" || strPaintName == "milchig weiß")
            {
                // The third block: 14 names belonging to the third paint set.
                return caDiy3D.Properties.Resources.TunerGardePaint_milkywhite;
            }
            else if (strPaintName == "バタークリーム" || strPaintName == "Butter cream" || strPaintName == "Buttercreme")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_buttercream;
            }
            else if (strPaintName == "ミルクティーグレージュ" || strPaintName == "Milk tea glaze" || strPaintName == "Milch-Tee-Glasur")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_milkteaglaze;
            }
            else if (strPaintName == "チョコレートブラウン" || strPaintName == "Chocolate brown" || strPaintName == "schokoladenbraun")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_chocolatebrown;
            }
            else if (strPaintName == "ナチュラルミント" || strPaintName == "Natural mint" || strPaintName == "natürliche Minze")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_naturalmint;
            }
            else if (strPaintName == "カントリーオリーブ" || strPaintName == "Country olive" || strPaintName == "Land Olive")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_countryolive;
            }
            else if (strPaintName == "クラウディーブルー" || strPaintName == "Cloudy blue" || strPaintName == "Wolkenblau")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_cloudyblue;
            }
            else if (strPaintName == "モルタルグレー" || strPaintName == "Mortar gray" || strPaintName == "Mörser grau")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_mortargray;
            }
            else if (strPaintName == "クランベリーレッド" || strPaintName == "Cranberry red" || strPaintName == "Preiselbeerrot")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_cranberryred;
            }
            else if (strPaintName == "アンティークローズ" || strPaintName == "Antique rose" || strPaintName == "antike Rose")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_antiquerose;
            }
            else if (strPaintName == "ミモザイエロー" || strPaintName == "Mimosa yellow" || strPaintName == "Mimose gelb")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_mimosayellow;
            }
            else if (strPaintName == "フォレストツリー" || strPaintName == "Forest tree" || strPaintName == "Waldbaum")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_foresttree;
            }
            else if (strPaintName == "ジーンズブルー" || strPaintName == "Jeans blue" || strPaintName == "Jeansblau")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_jeansblue;
            }
            else if (strPaintName == "ミッドナイトブルー" || strPaintName == "Midnight blue" || strPaintName == "Mitternachtsblau")
            {
                return caDiy3D.Properties.Resources.TunerGardePaint_midnightblue;
            }

            else if (strPaintName == "アイアンブラック" || strPaintName == "Iron black" || strPaintName == "Eisenschwarz")
            {
                // The fourth block: 8 metallic and patina finishes belonging to the fourth paint
                // set.
                return caDiy3D.Properties.Resources.TunerIronPaint_ironblack;
            }
            else if (strPaintName == "アイアンブラウン" || strPaintName == "Iron brown" || strPaintName == "eisenbraun")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_ironbrown;
            }
            else if (strPaintName == "アンティークゴールド" || strPaintName == "Antique gold" || strPaintName == "Antikgold")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_antiquegold;
            }
            else if (strPaintName == "アンティークシルバー" || strPaintName == "Antique silver" || strPaintName == "Antikes Silber")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_AntiqueSilver;
            }
            else if (strPaintName == "アンティークブロンズ" || strPaintName == "Antique bronze" || strPaintName == "Antike Bronze")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_AntiqueBronze;
            }
            else if (strPaintName == "ライトゴールド" || strPaintName == "Light gold" || strPaintName == "helles Gold")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_lightgold;
            }
            else if (strPaintName == "ブロンズグリーン" || strPaintName == "Bronze-green" || strPaintName == "bronze-grün")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_bronzegreen;
            }
            else if (strPaintName == "グリーンパティナ" || strPaintName == "Green patina" || strPaintName == "grüne Patina")
            {
                return caDiy3D.Properties.Resources.TunerIronPaint_greenpatina;
            }

            else if (strPaintName == "ジャコビーン" || strPaintName == "Jacobean" || strPaintName == "Jakobikum")
            {
                // The fifth block: 9 wax shades belonging to the fifth paint set.
                return caDiy3D.Properties.Resources.TunerWoodWax_Jacobean;
            }
            else if (strPaintName == "チュダーオーク" || strPaintName == "Cheddar oak" || strPaintName == "Cheddar-Eiche")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_cheddaroak;
            }
            else if (strPaintName == "ラスティックパイン" || strPaintName == "Rustic pine" || strPaintName == "Rustikale Kiefer")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_RusticPine;
            }
            else if (strPaintName == "ウォルナット" || strPaintName == "Walnut" || strPaintName == "Nussbaum")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_walnut;
            }
            else if (strPaintName == "チーク" || strPaintName == "Cheek" || strPaintName == "Wange")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_cheek;
            }
            else if (strPaintName == "アンティークグレー" || strPaintName == "Antique gray" || strPaintName == "antik-grau")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_antiquegray;
            }
            else if (strPaintName == "チャコールグレー" || strPaintName == "Charcoal gray" || strPaintName == "kohlegrau")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_charcoalgray;
            }
            else if (strPaintName == "スモークグレー" || strPaintName == "Smoke gray" || strPaintName == "rauchgrau")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_smokegray;
            }
            else if (strPaintName == "ベージュグレー" || strPaintName == "Beige gray" || strPaintName == "beige-grau")
            {
                return caDiy3D.Properties.Resources.TunerWoodWax_beigegray;
            }

            else if (strPaintName == "ナチュラル" || strPaintName == "Natural" || strPaintName == "Natürlich")
            {
                // The sixth block holds 7 oil shades. Several English and German labels here have
                // no space between words, such as 'MediumWalnut' and 'DarkWalnut', so 'Medium
                // walnut' does not match.
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_Natural;
            }
            else if (strPaintName == "チェリー" || strPaintName == "Cherry" || strPaintName == "Kirsche")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_Cherry;
            }
            else if (strPaintName == "マホガニー" || strPaintName == "Mahogany" || strPaintName == "Mahogany")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_Mahogany;
            }
            else if (strPaintName == "エボニー" || strPaintName == "Ebony" || strPaintName == "Ebenholz")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_Ebony;
            }
            else if (strPaintName == "ドリフトウッド" || strPaintName == "DriftWood" || strPaintName == "DriftHolz")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_DriftWood;
            }
            else if (strPaintName == "ミディアムウォルナット" || strPaintName == "MediumWalnut" || strPaintName == "MediumWalnuss")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_MediumWalnut;
            }
            else if (strPaintName == "ダークウォルナット" || strPaintName == "DarkWalnut" || strPaintName == "DunkelWalnuss")
            {
                return caDiy3D.Properties.Resources.HOXANWATCOOIL_DarkWalnut;
            }

            // A name outside all six blocks, such as a user-defined paint, is returned unchanged.
            return strPaintName;
        }




        /// <summary>
        /// 標準の塗料セット
        /// </summary>
        public static string GetPresetPaintSetName(string strPaintSetName)
        {
            // Null or empty input gives an empty string, the same rule as GetPresetPaintName.
            if (String.IsNullOrEmpty(strPaintSetName))
            {
                return "";
            }

            // Six paint sets are recognised. Only the first has a German label that differs from
            // its English one; the other sets match on their Japanese or English labels.
            if (strPaintSetName == "標準の塗料セット" || strPaintSetName == "Standard Paint Set" || strPaintSetName == "Standard-Farbsatz")
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_stdPaintSet;
            }
            else if (strPaintSetName == "ミルクペイント / ターナー色彩" || strPaintSetName == "Turner's Milk Paint" || strPaintSetName == "Turner's Milk Paint")
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_turnerMilkPaint;
            }
            else if (strPaintSetName == "ミルクペイントforガーデン / ターナー色彩" || strPaintSetName == "Turner's Milk Paint for Grarden" )
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_turnerGardenPaint;
            }
            else if (strPaintSetName == "アイアンペイント / ターナー色彩" || strPaintSetName == "Turner's Iron Paint" )
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_turnerIronPaint;
            }
            else if (strPaintSetName == "オールドウッドワックス / ターナー色彩" || strPaintSetName == "Turner's OLD WOOD WAX")
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_turnerWoodWaxPaint;
            }
            else if (strPaintSetName == "ワトコオイル / 北三" || strPaintSetName == "HOXAN's WATCO OIL" )
            {
                return caDiy3D.Properties.Resources.stdPaintSetName_HOXANWATCOOIL;
            }

            return strPaintSetName;

        }

        /// <summary>
        /// 標準の材料
        /// </summary>
        public static string getDiyMaterialGroupName(string strvalue)
        {
            // Maps material group labels in three languages to grpdiyMat resources. Unlike
            // GetDiyMatGroupMultilanguage it has no empty check, though a null value matches
            // nothing and comes back as null. It also lacks the aluminium H-type and C-type
            // groups, so those labels pass through unchanged here.
            if (strvalue == "アルミ材 Lアングル" || strvalue == "Aluminum material L angle" || strvalue == "Aluminiummaterial L Winkel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiAngle;
            }
            else if (strvalue == "アルミ材 フラットバー" || strvalue == "Aluminum material Flat bar" || strvalue == "Aluminiummaterial Flachstange")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiFlatbar;
            }
            else if (strvalue == "アルミ材 角パイプ" || strvalue == "Aluminum material Square pipe" || strvalue == "Aluminiummaterial Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiPipe;
            }
            else if (strvalue == "アルミ材 チャンネル" || strvalue == "Aluminum material Channel" || strvalue == "Aluminiummaterial Channel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiChannel;
            }
            else if (strvalue == "鋼材 Lアングル" || strvalue == "Steel material L angle" || strvalue == "Stahl L Winkel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelAngle;
            }
            else if (strvalue == "鋼材 フラットバー" || strvalue == "Steel material Flat bar" || strvalue == "Stahlstange")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelFlatbar;
            }
            else if (strvalue == "鋼材 角パイプ" || strvalue == "Steel material Square pipe" || strvalue == "Quadratisches Stahlrohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelPipe;
            }
            else if (strvalue == "鋼材 Ｈ形鋼" || strvalue == "Steel material H type" || strvalue == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_h;
            }
            else if (strvalue == "鋼材 Ｃ形鋼" || strvalue == "Steel material C type" || strvalue == "Stahl C-Profil Stahl")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_c;
            }
            else if (strvalue == "鋼材 Ｔ形鋼" || strvalue == "Steel material T type" || strvalue == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_t;
            }
            else if (strvalue == "波板" || strvalue == "Corrugated sheet" || strvalue == "Wellplatten")
            {
                return caDiy3D.Properties.Resources.grpdiyMatWaveBoard;
            }
            else if (strvalue == "金網" || strvalue == "Wire Mesh" || strvalue == "Drahtgeflecht")
            {
                return caDiy3D.Properties.Resources.grpDiyMatMetalNet;
            }
            else if (strvalue == "ステンレスパイプ" || strvalue == "Stainless steel pipe" || strvalue == "Rostfreies Stahlrohr")
            {
                // The pipe groups start here. The same labels appear in getResoucesModelName but
                // map to STD_ resources there.
                return caDiy3D.Properties.Resources.grpdiyMatTubeStainlessPipe;
            }
            else if (strvalue == "塩ビパイプ" || strvalue == "PVC pipe" || strvalue == "PVC-Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePVCPipe;
            }
            else if (strvalue == "単管パイプ" || strvalue == "Single pipe" || strvalue == "Einzelne Leitung")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeSinglePipe;
            }
            else if (strvalue == "樹脂コーティングパイプ" || strvalue == "Resin coated pipe" || strvalue == "Harzbeschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeResincoatedpipe;
            }
            else if (strvalue == "メッキパイプ" || strvalue == "Plated pipe" || strvalue == "Beschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePlatedPipe;
            }
            else if (strvalue == "丸パイプ" || strvalue == "Pipe" || strvalue == "Pipe")
            {
                // '丸パイプ'/'Pipe' is the general pipe group. Because every comparison is on the
                // whole string, 'PVC pipe' and the other named pipes never land here even though
                // they also end in 'pipe'.
                return caDiy3D.Properties.Resources.grpdiyMatTube;
            }

            // Unknown groups are returned unchanged.
            return strvalue;
        }


        /// <summary>
        /// LABRICOとHingeのパーツの名前
        /// </summary>
        private static string LabricoAndHingePartsMultilanguage(string partsName)
        {
            // Called only from getResoucesModelName, for parts-set labels its chain did not match.
            // Each case group lists the English, Japanese and German labels for one part, and some
            // add a short form such as 'Joint' or 'Rod L'. Every label in a group selects the same
            // resource.
            switch (partsName)
            {
                case "1x4 Adjuster Iron":
                case "1×4アジャスターアイアン":
                case "1x4-Justiereisen":
                    return caDiy3D.Properties.Resources.LabricoIron1x4Adjuster;

                case "2x4 Adjuster Iron":
                case "2×4アジャスターアイアン":
                case "2x4-Justiereisen":
                    return caDiy3D.Properties.Resources.LabricoIron2x4Adjuster;

                case "Joint":
                case "Joint Iron":
                case "ジョイントアイアン":
                case "Gelenkeisen":
                    return caDiy3D.Properties.Resources.LabricoIronJoint;

                // Rods come in L, M and S sizes, each with a left-hand variant further down. The
                // size letter and suffix are part of the exact label, so 'Rod L' and 'Rod L-Left'
                // select different resources.
                case "Rod L":
                case "Adjustable Iron Rod (L)":
                case "伸縮アイアンロッドL":
                case "Teleskopische Eisenstange (L)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Large;

                case "Rod M":
                case "Adjustable Iron Rod (M)":
                case "伸縮アイアンロッドM":
                case "Teleskopische Eisenstange (M)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Medium;

                case "Rod S":
                case "Adjustable Iron Rod (S)":
                case "伸縮アイアンロッドS":
                case "Teleskopische Eisenstange (S)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Small;

                case "Shelf Support":
                case "Shelf Support Iron":
                case "シェルフサポートアイアン":
                case "Regalstütze Eisen":
                    return caDiy3D.Properties.Resources.LabricoIronShelfSupport;

                case "1x4 Adjuster-Bottom":
                case "1x4 Adjuster Iron (Bottom)":
                case "1×4アジャスターアイアン(下)":
                case "1x4-Justiereisen (unten)" :
                    return caDiy3D.Properties.Resources.LabricoIron1x4Adjuster_Bottom;

                case "2x4 Adjuster-Bottom":
                case "2x4 Adjuster Iron (Bottom)":
                case "2×4アジャスターアイアン(下 )":
                case "2x4-Justiereisen (unten)":
                    return caDiy3D.Properties.Resources.LabricoIron2x4Adjuster_Bottom;

                case "Rod L-Left":
                case "Adjustable Iron Rod - Left (L)":
                case "伸縮アイアンロッド-左(L)":
                case "Teleskopische Eisenstangen - links (L)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Large_Left;

                case "Rod M-Left":
                case "Adjustable Iron Rod - Left (M)":
                case "伸縮アイアンロッド-左(M)":
                case "Teleskopische Eisenstangen - links (M)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Medium_Left;

                case "Rod S-Left":
                case "Adjustable Iron Rod - Left (S)":
                case "伸縮アイアンロッド-左(S)":
                case "Teleskopische Eisenstangen - links (S)":
                    return caDiy3D.Properties.Resources.LabricoIronRod_Small_Left;


                // Hinges are keyed by size in millimetres, with no space before 'mm'. Five sizes
                // are known, from 25 to 64.
                case "Hinge 25mm":
                case "蝶番25mm":
                case "Scharniere 25mm":
                    return caDiy3D.Properties.Resources.Hinge25mm;

                case "Hinge 32mm":
                case "蝶番32mm":
                case "Scharniere 32mm":
                    return caDiy3D.Properties.Resources.Hinge32mm;

                case "Hinge 38mm":
                case "蝶番38mm":
                case "Scharniere 38mm":
                    return caDiy3D.Properties.Resources.Hinge38mm;

                case "Hinge 51mm":
                case "蝶番51mm":
                case "Scharniere 51mm":
                    return caDiy3D.Properties.Resources.Hinge51mm;

                case "Hinge 64mm":
                case "蝶番64mm":
                case "Scharniere 64mm":
                    return caDiy3D.Properties.Resources.Hinge64mm;

                default:
                    // Unrecognised part names come back unchanged, and getResoucesModelName
                    // returns that text.
                    return partsName;
            }
        }

        /// <summary>
        /// DIYの標準材料の名前
        /// </summary>
        public static string GetDiyMatNameMultilanguage(DiyMaterialInfo stdDiyMat)
        {

            // Builds a display name from the material's own data. The first line of Name gives a
            // type label, which is translated. The sizes are then formatted again from Size.X,
            // Size.Z, Thickness and Pitch. Any later lines already in Name are discarded and
            // replaced by the freshly formatted size text.
            string matName = stdDiyMat.Name;

            // An empty or null name is returned as is, before any size formatting runs.
            if (string.IsNullOrEmpty(matName))
            {
                return matName;
            }

            //　アルミＬアングル
            string strPartsType_L = matName.Split('\n')[0];

            //　幅(mm)   
            float width = stdDiyMat.Size.X;
            //　高さ(mm)   
            float height = stdDiyMat.Size.Z;
            //　厚み(mm)    
            float thickness = stdDiyMat.Thickness;
            //　補と(mm)   
            float pitch = stdDiyMat.Pitch;

            //　幅(mm)   
            width = width * 1000;
            //　高さ(mm)   
            height = height * 1000;
            //　補と(mm)   
            pitch = pitch * 1000;
            //　厚み(mm)    
            thickness = thickness * 1000;


            //　サイズ指定値    
            string _sizeInfo = MainWindow.GetDiyMaterialSizeInfo(stdDiyMat.Type, width, height, thickness, pitch);

            // By this point the four dimensions have been multiplied by 1000, so a Size.X of 0.03
            // reaches the formatter as 30. They have been formatted by
            // MainWindow.GetDiyMaterialSizeInfo together with the material Type. A name whose
            // first line is empty, such as one starting with '\n', gives the size text alone.
            if (String.IsNullOrEmpty(strPartsType_L))
            {
                return _sizeInfo;
            }


            //類型１：アルミＬアングル
            if (strPartsType_L == "アルミ Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "Aluminium L Winkel")
            {
                // Each matched type returns the localized type name, a newline, then the size
                // text, which keeps the two-line shape of the stored Name. For an English
                // 'Channel' material, the first line becomes the channel resource text and the
                // second the formatted sizes.
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiAngle1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "Aluminium L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiAngle2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "Aluminium L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiAngle3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "Aluminium L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiAngle4 + "\n" + _sizeInfo;
            }



            //類型２：アルミチャンネル
            else if (strPartsType_L == "アルミ チャンネル" || strPartsType_L == "Channel" || strPartsType_L == "Aluminium-Channel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiChannel1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ チャンネル" || strPartsType_L == "Channel" || strPartsType_L == "Aluminium-Channel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiChannel2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ チャンネル" || strPartsType_L == "Channel" || strPartsType_L == "Aluminium-Channel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiChannel3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ チャンネル" || strPartsType_L == "Channel" || strPartsType_L == "Aluminium-Channel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiChannel4 + "\n" + _sizeInfo;
            }

            //類型３：アルミフラッドバー
            else if (strPartsType_L == "アルミ フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Aluminium-Flachstange")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiFlatbar1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Aluminium-Flachstange")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiFlatbar2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Aluminium-Flachstange")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiFlatbar3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Aluminium-Flachstange")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiFlatbar4 + "\n" + _sizeInfo;
            }

            //類型４：アルミ角
            else if (strPartsType_L == "アルミ 角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Aluminium Vierkantrohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiPipe1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ 角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Aluminium Vierkantrohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiPipe2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ 角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Aluminium Vierkantrohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiPipe3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "アルミ 角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Aluminium Vierkantrohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatAlumiPipe4 + "\n" + _sizeInfo;
            }

            //類型５：鋼材　C型鋼
            else if (strPartsType_L == "鋼材 Ｃ形鋼" || strPartsType_L == "Steel material C type" || strPartsType_L == "Stahl C-Profil Stahl")
            {
                // The steel sections are told apart by the full label, including the full-width
                // letters 'Ｃ', 'Ｈ' and 'Ｔ' in the Japanese forms. An ASCII 'C形鋼' matches nothing
                // here and keeps its text.
                return caDiy3D.Properties.Resources.ResName_diyMatChannel_c1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｃ形鋼" || strPartsType_L == "Steel material C type" || strPartsType_L == "Stahl C-Profil Stahl")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatChannel_c2+ "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｃ形鋼" || strPartsType_L == "Steel material C type" || strPartsType_L == "Stahl C-Profil Stahl")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatChannel_c3 + "\n" + _sizeInfo;
            }

            //類型６：鋼材　Ｈ型鋼
            else if (strPartsType_L == "鋼材 Ｈ形鋼" || strPartsType_L == "Steel material H type" || strPartsType_L == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMathSteel1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｈ形鋼" || strPartsType_L == "Steel material H type" || strPartsType_L == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMathSteel2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｈ形鋼" || strPartsType_L == "Steel material H type" || strPartsType_L == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMathSteel3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｈ形鋼" || strPartsType_L == "Steel material H type" || strPartsType_L == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMathSteel4 + "\n" + _sizeInfo;
            }

            //類型７：鋼材　Lアングル
            else if (strPartsType_L == "Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelAngle1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelAngle2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelAngle3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "Lアングル" || strPartsType_L == "L angle" || strPartsType_L == "L Winkel")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelAngle4 + "\n" + _sizeInfo;
            }

            //類型８：鋼材　フラッドバー
            else if (strPartsType_L == "フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Flacher Stab")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelFlatbar1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Flacher Stab")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelFlatbar2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Flacher Stab")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelFlatbar3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "フラットバー" || strPartsType_L == "Flat bar" || strPartsType_L == "Flacher Stab")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelFlatbar4 + "\n" + _sizeInfo;
            }

            //類型９：鋼材　角型
            else if (strPartsType_L == "角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelPipe1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelPipe2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelPipe3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "角パイプ" || strPartsType_L == "Square pipe" || strPartsType_L == "Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatSteelPipe4 + "\n" + _sizeInfo;
            }

            //類型１０：　鋼材　Ｔ形鋼
            else if (strPartsType_L == "鋼材 Ｔ形鋼" || strPartsType_L == "Steel material T type" || strPartsType_L == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMattSteel1 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｔ形鋼" || strPartsType_L == "Steel material T type" || strPartsType_L == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMattSteel2 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｔ形鋼" || strPartsType_L == "Steel material T type" || strPartsType_L == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMattSteel3 + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "鋼材 Ｔ形鋼" || strPartsType_L == "Steel material T type" || strPartsType_L == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.ResName_diyMattSteel4 + "\n" + _sizeInfo;
            }

            //類型１１：　ポリカ
            else if (strPartsType_L == "ポリカ波板" || strPartsType_L == "Polycarbonate Wave" || strPartsType_L == "Polycarbonat-Wellblech")
            {
                // Each corrugated-sheet and wire-mesh label maps to exactly one resource, so the
                // label alone decides the first line of the result.
                return caDiy3D.Properties.Resources.ResName_diyMatWaveBoard1 + "\n" + _sizeInfo;
            }
            //類型１２：　トタン
            else if (strPartsType_L == "トタン波板" || strPartsType_L == "Zinc Wave" || strPartsType_L == "Verzinktes Blech")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWaveBoard2 + "\n" + _sizeInfo;
            }
            //類型１３：　ガルバリウム
            else if (strPartsType_L == "ガルバリウム波板" || strPartsType_L == "Galvalume Wave" || strPartsType_L == "Galvalume Wellblech")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWaveBoard3 + "\n" + _sizeInfo;
            }

            //類型１４：　トタン
            else if (strPartsType_L == "トタン角波" || strPartsType_L == "Zinc angle" || strPartsType_L == "Tin Winkelwelle")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWaveBoard4 + "\n" + _sizeInfo;
            }

            //類型１５：　ガルバリウム
            else if (strPartsType_L == "ガルバリウム角波" || strPartsType_L == "Galvalume angle" || strPartsType_L == "Galvalume Rechteckwelle")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWaveBoard5 + "\n" + _sizeInfo;
            }

            //類型１６：　ビニール
            if (strPartsType_L == "ビニール亀甲金網" || strPartsType_L == "Vinyl Tortoise Shell Wire Mesh" || strPartsType_L == "Vinyl Schildkröte Maschendraht")
            {
                // This test starts a new if instead of continuing the else-if chain. Every earlier
                // branch returns, so control reaches it only when nothing above matched, the same
                // as an else-if.
                return caDiy3D.Properties.Resources.ResName_diyMatWireMesh1 + "\n" + _sizeInfo;
            }
            //類型１７：　ステンレス
            else if (strPartsType_L == "ステンレス平織金網" || strPartsType_L == "Steel plain wire mesh" || strPartsType_L == "Rostfreies Drahtgewebe")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWireMesh2 + "\n" + _sizeInfo;
            }
            //類型１８：　亜鉛
            else if (strPartsType_L == "亜鉛引平織金網" || strPartsType_L == "Zinc coated plain wire mesh" || strPartsType_L == "Verzinkte Leinwandbindung")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWireMesh3 + "\n" + _sizeInfo;
            }
            //類型１９：　アルミ
            else if (strPartsType_L == "アルミエキスパンドメタル" || strPartsType_L == "Aluminum expanded metal" || strPartsType_L == "Aluminium Streckmetall")
            {
                return caDiy3D.Properties.Resources.ResName_diyMatWireMesh4 + "\n" + _sizeInfo;
            }

            //類型２０：　ステンレス
            else if (strPartsType_L == "ステンレスパイプ" || strPartsType_L == "Stainless steel pipe" || strPartsType_L == "Rostfreies Stahlrohr")
            {
                // Pipes reuse the grpdiyMatTube group resources as their type name, so the first
                // line of a pipe's display name equals its group name.
                return caDiy3D.Properties.Resources.grpdiyMatTubeStainlessPipe + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "塩ビパイプ" || strPartsType_L == "PVC pipe" || strPartsType_L == "PVC-Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePVCPipe + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "単管パイプ" || strPartsType_L == "Single pipe" || strPartsType_L == "Einzelne Leitung")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeSinglePipe + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "樹脂コーティングパイプ" || strPartsType_L == "Resin coated pipe" || strPartsType_L == "Harzbeschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeResincoatedpipe + "\n" + _sizeInfo;
            }
            else if (strPartsType_L == "メッキパイプ" || strPartsType_L == "Plated pipe" || strPartsType_L == "Beschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePlatedPipe + "\n" + _sizeInfo;
            }
            else
            {
                // An unrecognised type keeps its first line as written and is still followed by
                // the regenerated size text, so this path always yields two lines.
                return strPartsType_L + "\n" + _sizeInfo;
            }

        }

        /// <summary>
        /// DIYの標準材料のグループ名
        /// </summary>
        public static string GetDiyMatGroupMultilanguage(string diyStdGroup)
        {
            // Null or empty input is returned as given.
            if (string.IsNullOrEmpty(diyStdGroup))
            {
                return diyStdGroup;
            }

            // Uses the same group labels as getDiyMaterialGroupName plus the aluminium H-type and
            // C-type groups. All comparisons are whole-string and case-sensitive.
            if (diyStdGroup == "アルミ材 Lアングル" || diyStdGroup == "Aluminum material L angle" || diyStdGroup == "Aluminiummaterial L Winkel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiAngle;
            }
            else if (diyStdGroup == "アルミ材 フラットバー" || diyStdGroup == "Aluminum material Flat bar" || diyStdGroup == "Aluminiummaterial Flachstange")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiFlatbar;
            }
            else if (diyStdGroup == "アルミ材 角パイプ" || diyStdGroup == "Aluminum material Square pipe" || diyStdGroup == "Aluminiummaterial Quadratisches Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiPipe;
            }
            else if (diyStdGroup == "アルミ材 Ｈ形鋼" || diyStdGroup == "Aluminum material H type" || diyStdGroup == "Aluminium H-Profil Stahl")
            {
                // Within this class, the aluminium H-type and C-type group labels are translated
                // only by this method.
                return caDiy3D.Properties.Resources.grpdiyMatAlum_h;
            }
            else if (diyStdGroup == "アルミ材 Ｃ形鋼" || diyStdGroup == "Aluminum material C type" || diyStdGroup == "Aluminiumwerkstoff C-Profil Stahl")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlum_c;
            }
            else if (diyStdGroup == "鋼材 Lアングル" || diyStdGroup == "Steel material L angle" || diyStdGroup == "Stahl L Winkel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelAngle;
            }
            else if (diyStdGroup == "鋼材 フラットバー" || diyStdGroup == "Steel material Flat bar" || diyStdGroup == "Stahlstange")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelFlatbar;
            }
            else if (diyStdGroup == "鋼材 角パイプ" || diyStdGroup == "Steel material Square pipe" || diyStdGroup == "Quadratisches Stahlrohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteelPipe;
            }
            else if (diyStdGroup == "鋼材 Ｈ形鋼" || diyStdGroup == "Steel material H type" || diyStdGroup == "Stahl H-Träger")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_h;
            }
            else if (diyStdGroup == "鋼材 Ｃ形鋼" || diyStdGroup == "Steel material C type" || diyStdGroup == "Stahl C-Profil Stahl")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_c;
            }
            else if (diyStdGroup == "鋼材 Ｔ形鋼" || diyStdGroup == "Steel material T type" || diyStdGroup == "Stahl-T-Träger")
            {
                return caDiy3D.Properties.Resources.grpdiyMatSteel_t;
            }
            else if (diyStdGroup == "波板" || diyStdGroup == "Corrugated sheet" || diyStdGroup == "Wellplatten")
            {
                return caDiy3D.Properties.Resources.grpdiyMatWaveBoard;
            }
            else if (diyStdGroup == "アルミ材 チャンネル" || diyStdGroup == "Aluminum material Channel" || diyStdGroup == "Aluminiummaterial Channel")
            {
                return caDiy3D.Properties.Resources.grpdiyMatAlumiChannel;
            }
            else if (diyStdGroup == "金網" || diyStdGroup == "Wire Mesh" || diyStdGroup == "Drahtgeflecht")
            {
                return caDiy3D.Properties.Resources.grpDiyMatMetalNet;
            }
            else if (diyStdGroup == "ステンレスパイプ" || diyStdGroup == "Stainless steel pipe" || diyStdGroup == "Rostfreies Stahlrohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeStainlessPipe;
            }
            else if (diyStdGroup == "塩ビパイプ" || diyStdGroup == "PVC pipe" || diyStdGroup == "PVC-Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePVCPipe;
            }
            else if (diyStdGroup == "単管パイプ" || diyStdGroup == "Single pipe" || diyStdGroup == "Einzelne Leitung")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeSinglePipe;
            }
            else if (diyStdGroup == "樹脂コーティングパイプ" || diyStdGroup == "Resin coated pipe" || diyStdGroup == "Harzbeschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubeResincoatedpipe;
            }
            else if (diyStdGroup == "メッキパイプ" || diyStdGroup == "Plated pipe" || diyStdGroup == "Beschichtetes Rohr")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTubePlatedPipe;
            }
            else if ( diyStdGroup == "丸パイプ" || diyStdGroup == "Pipe" || diyStdGroup == "Pipe")
            {
                return caDiy3D.Properties.Resources.grpdiyMatTube;
            }

            // Unknown groups come back unchanged.
            return diyStdGroup;
        }


        /// <summary>
        /// CADIYのDIY鋼材配置アイテムのDIY材料が、長尺タイプDIYアイテム属性である。
        /// </summary>
        public static bool IsLongRodTypeDiyMaterial(_2xObject boolMaterial)
        {

            // Decides from CommentText alone, by substring search, whether the placed material is
            // a long profile. That covers angles, flat bars, square pipes, channels, H, C and T
            // sections, and PVC, single, resin-coated and plated pipes. A text such as 'Wire Mesh
            // 10x10' contains none of the substrings and gives false.
            string strCommentText = boolMaterial.CommentText;
            // Contains is ordinal and case-sensitive, so 'l angle' does not match. Because the
            // test is for a substring, a label can sit anywhere in a longer comment, for example
            // after a line of sizes.
            if (strCommentText.Contains("Lアングル") || strCommentText.Contains("L angle") || strCommentText.Contains("L Winkel"))
            {
                return true;
            }
            else if (strCommentText.Contains("フラットバー") || strCommentText.Contains("Flat bar") || strCommentText.Contains("Flacher Stab"))
            {
                return true;

            }
            else if (strCommentText.Contains("角パイプ") || strCommentText.Contains("Square pipe") || strCommentText.Contains("Quadratisches Rohr"))
            {
                return true;

            }

            //アルミ系
            else if (strCommentText.Contains("アルミ Lアングル") || strCommentText.Contains("L angle") || strCommentText.Contains("Aluminium L Winkel"))
            {
                return true;
            }
            else if (strCommentText.Contains("アルミ フラットバー") || strCommentText.Contains("Flat bar") || strCommentText.Contains("Aluminium-Flachstange"))
            {
                return true;

            }
            else if (strCommentText.Contains("アルミ 角パイプ") || strCommentText.Contains("Square pipe") || strCommentText.Contains("Aluminium Vierkantrohr"))
            {
                return true;

            }

            else if (strCommentText.Contains("アルミ チャンネル") || strCommentText.Contains("Channel") || strCommentText.Contains("Aluminium-Channel"))
            {
                // 'Channel' matches anywhere in the text, so a comment that contains that word is
                // treated as a long profile whatever else it says.
                return true;
            }
            else if (strCommentText.Contains("鋼材 Ｈ形鋼") || strCommentText.Contains("Steel material H type") || strCommentText.Contains("Stahl H-Träger"))
            {
                return true;
            }

            else if (strCommentText.Contains("鋼材 Ｃ形鋼") || strCommentText.Contains("Steel material C type") || strCommentText.Contains("Stahl C-Profil Stahl"))
            {
                return true;
            }
            else if (strCommentText.Contains("鋼材 Ｔ形鋼") || strCommentText.Contains("Steel material T type") || strCommentText.Contains("Stahl-T-Träger"))
            {
                return true;
            }
            else if (strCommentText.Contains("塩ビパイプ") || strCommentText.Contains("PVC pipe") || strCommentText.Contains("PVC-Rohr"))
            {
                return true;
            }
            else if (strCommentText.Contains("単管パイプ") || strCommentText.Contains("Single pipe") || strCommentText.Contains("Einzelne Leitung"))
            {
                return true;
            }
            else if (strCommentText.Contains("樹脂コーティングパイプ") || strCommentText.Contains("Resin coated pipe") || strCommentText.Contains("Harzbeschichtetes Rohr"))
            {
                return true;
            }
            else if (strCommentText.Contains("メッキパイプ") || strCommentText.Contains("Plated pipe") || strCommentText.Contains("Beschichtetes Rohr"))
            {
                return true;
            }


            // Any other comment text, including an empty one, gives false.
            return false;
        }

        /// <summary>
        /// 標準の規格セット
        /// </summary>
        public static string GetStandardDataSetName(string strStandardSetName)
        {
            // Null or empty input is returned as given.
            if (String.IsNullOrEmpty(strStandardSetName))
            {
                return strStandardSetName;
            }

            // Three set names are recognised. Only the first has a separate German label; the
            // other two match on their Japanese or English labels.
            if (strStandardSetName == "標準の規格" || strStandardSetName == "Standard Data Set" || strStandardSetName == "Standards Normen")
            {
                return caDiy3D.Properties.Resources.StandardDataSetBasic;
            }
            else if (strStandardSetName == "Kicori便専用" || strStandardSetName == "Kicori Delivery Support Set" || strStandardSetName == "Kicori Delivery Support Set")
            {
                return caDiy3D.Properties.Resources.StandardDataSetKicori;
            }
            else if (strStandardSetName == "使用中の規格セット" || strStandardSetName == "Set is in Use" || strStandardSetName == "Set is in Use")
            {
                // The in-use set maps to a MainWindow resource, not to a StandardDataSet resource
                // like the other two.
                return caDiy3D.Properties.Resources.MainWindowStandard_NameUsedSet;
            }
        
            return strStandardSetName;

        }


        /// <summary>
        /// マルチランゲージ化が必要なフィルター項目
        /// </summary>
        public static string GetMultilingualFilteringItems(string groupFilter)
        {
            // Null or empty input is returned as given.
            if ( string.IsNullOrEmpty(groupFilter))
            {
                return groupFilter;
            }

            //フィルターの項目
            switch (groupFilter)
            {
                // Filter labels match in Japanese or English only, so German labels fall to the
                // default and show as stored. This first case uses a full-width 'Ｓ', so an ASCII
                // 'S金具' does not match.
                case ("Ｓ金具"):
                case ("S Fittings"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_SFittings;

                case ("パイプコネクタ"):
                case ("Pipe Connectors"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_PipeConnectors;

                case ("つまみ"):
                case ("Pinchers"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_Pinchers;

                case ("コンクリートブロック"):
                case ("Concrete Blocks"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_ConcreteBlocks;

                case ("ラティス"):
                case ("Lattice"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_Lattice;

                case ("季節パーツ"):
                case ("Seasonal Parts"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_SeasonalParts;

                case ("2x材固定具"):
                case ("2x Lumber Fixings"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_2xLumberFixings;

                case ("工具"):
                case ("Tools"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_Tools;

                case ("蝶番"):
                case ("Hinges"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_Hinges;

                case ("単管パイプ用金具"):
                case ("Single Tube Pipe Fittings"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_SingleTubePipeFittings;

                case ("金具錠"):
                case ("Hardware lock"):
                    return caDiy3D.Properties.Resources.FilterPartsModel_Hardwarelock;

                // The English label is compared exactly as spelled here, 'Undifined', so stored
                // data has to carry the same spelling to be translated.
                case ("分類なし"):
                case ("Undifined"):
                    return caDiy3D.Properties.Resources.SampleModel_Undifined;

                case ("その他"):
                case ("Other"):
                    return caDiy3D.Properties.Resources.SampleModel_Other;

                case ("ガーデニング"):
                case ("Gardening"):
                    return caDiy3D.Properties.Resources.SampleModel_Gardening;

                case ("屋外"):
                case ("Outdoor"):
                    return caDiy3D.Properties.Resources.SampleModel_Outdoor;

                case ("屋内"):
                case ("Indoor"):
                    return caDiy3D.Properties.Resources.SampleModel_Indoor;

                case ("ドゥーパ！"):
                case ("Dopa!"):
                    return caDiy3D.Properties.Resources.SampleModel_Dopa;

                case ("Kicori便"):
                case ("Kicori Delivery"):
                    return caDiy3D.Properties.Resources.SampleModel_KicoriDelivery;

                // The parenthesized subcategories are separate exact labels from the plain
                // '屋内'/'Indoor' and '屋外'/'Outdoor' cases above. They map to UserPost resources,
                // not SampleModel ones.
                case ("屋内（インテリア）"):
                case ("Indoor (Interior)"):
                    return caDiy3D.Properties.Resources.UserPost_Indoor_Interior;

                case ("屋内（家具）"):
                case ("Indoor (Furniture)"):
                    return caDiy3D.Properties.Resources.UserPost_Indoor_Furniture;

                case ("屋内（小物）"):
                case ("Indoor (Accessories)"):
                    return caDiy3D.Properties.Resources.UserPost_Indoor_Accessories;

                case ("屋外（エクステリア）"):
                case ("Outdoor (Exterior)"):
                    return caDiy3D.Properties.Resources.UserPost_Outdoor_Exterior;

                case ("屋外（家具）"):
                case ("Outdoor (Furniture)"):
                    return caDiy3D.Properties.Resources.UserPost_Outdoor_Furniture;

                case ("屋外（小物）"):
                case ("Outdoor (Accessories)"):
                    return caDiy3D.Properties.Resources.UserPost_Outdoor_Accessories;

                case ("子供向け"):
                case ("Children's Model"):
                    return caDiy3D.Properties.Resources.UserPost_ChildrensModel;

                case ("カワイイ"):
                case ("Pretty Model"):
                    return caDiy3D.Properties.Resources.UserPost_PrettyModel;

                case ("カッコいい"):
                case ("Gorgeous Model"):
                    return caDiy3D.Properties.Resources.UserPost_GorgeousModel;

                case ("便利＆アイデア"):
                case ("Convenient & Innovative"):
                    return caDiy3D.Properties.Resources.UserPost_Convenient_Innovative;

                case ("間取り、シミュレーション"):
                case ("House Plan, Simulation"):
                    return caDiy3D.Properties.Resources.UserPost_HousePlan_Simulation;

                case ("キャンプ"):
                case ("Camping"):
                    return caDiy3D.Properties.Resources.UserPost_Camping;

                default:
                    // Unlisted filter labels come back unchanged.
                    return groupFilter;
            }

        }

    }
}
