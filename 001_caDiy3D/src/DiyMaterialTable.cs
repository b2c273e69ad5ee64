/*
 * Builds the catalogue of DIY materials for the 3D application: wire meshes, corrugated boards,
 * steel and aluminium sections, and tubes. Each one is a DiyMaterialInfo with an id, a group, a
 * display label, a type, a size vector, a thickness, colour values and further numbers.
 * SetMaterialTable empties the caller's list and fills it from one of two hard-coded blocks,
 * chosen by whether the running App's culture is Japanese. It then appends the tube entries built
 * by AddDiyTubeMaterial. Both blocks add the same ids in the same order and differ mostly in how
 * labels are written. Tube entries have their colour, weight, name and specular value recomputed
 * by helper calls after they are constructed.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using System.Windows;


namespace caDiy3D
{
    /// <summary>
    /// Holds no state. Every call to SetMaterialTable rebuilds the table from literals and resource
    /// lookups instead of caching a previous result.
    /// </summary>
    public static class DiyMaterialTable
    {
        /// <summary>
        /// Fills the caller's list in place, so the caller keeps the same list object and anything
        /// already in it is lost. Afterwards the list holds 60 entries in either culture: 48 from
        /// the culture block plus 12 tube entries (four tube types × three each). A given id lands
        /// at the same index in both branches, because both blocks add the same ids in the same
        /// order.
        /// </summary>
        public static void SetMaterialTable(ref List<DiyMaterialInfo> list)
        {
            // Clearing first means a second call does not duplicate entries. A null list throws
            // here, before any other work is done.
            list.Clear();
            // Requires Application.Current to be of type App. Otherwise the as cast yields null
            // and reading curCulture in the next statement throws.
            App CurrentApp = System.Windows.Application.Current as App;

            // Scratch group name. It is assigned before the H, C and T steel runs in each block
            // and before each tube group, so its initial empty value never reaches a constructor.
            string grpName = "";
            // Any culture other than the Japanese one takes this first block, where labels are a
            // resource name followed by an English size suffix. The Japanese culture takes the
            // else block, where labels are literal strings. Sizes, thicknesses, colours and almost
            // every numeric argument are identical between the two blocks.
            if (!CurrentApp.curCulture.Equals(CultureResources.JapanCulture))
            {
                // Mesh labels line up with the numbers. Φ0.85mm is the 0.00085f thickness, the Y
                // size 0.0017f is twice that diameter, and the 10mm opening is the trailing
                // 0.0100f. All four meshes share X 0.45f and Z 1.0f and pass (1,0,1) as the third
                // vector, as the boards do. They are the only entries in this table with a
                // non-empty maker and link.
                list.Add(new DiyMaterialInfo("diyMatWireMesh1", Properties.Resources.grpDiyMatMetalNet,
                    Properties.Resources.ResName_diyMatWireMesh1 + "\nΦ0.85mm 10mm Mesh",
                    DiyMaterialType.diyMatTypeWireMesh1,
                    new Vector3(0.45f, 0.0017f, 1.0f), 0.00085f,
                    new Color4(0.0f, 0.3f, 0.0f, 1.0f), 0.1f,
                    new Vector3(1.0f, 0.0f, 1.0f), 330.0f, 1200.0f, 0.0100f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));
                // The same pattern applies here. The 0.47mm wire gives a 0.00047f thickness and a
                // 0.00094f Y size, and the 2.07mm opening is the trailing 0.00207f.
                list.Add(new DiyMaterialInfo("diyMatWireMesh2", Properties.Resources.grpDiyMatMetalNet,
                    Properties.Resources.ResName_diyMatWireMesh2 + "\nΦ0.47mm 2.07mm Mesh",
                    DiyMaterialType.diyMatTypeWireMesh2,
                    new Vector3(0.45f, 0.00094f, 1.0f), 0.00047f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 490.0f, 3000.0f, 0.00207f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html",""));
                // Passes diyMatTypeWireMesh2, the same type value as the previous entry. These two
                // meshes are therefore told apart by id and numbers, not by type. The 5.55mm
                // opening is the trailing 0.00555f.
                list.Add(new DiyMaterialInfo("diyMatWireMesh3", Properties.Resources.grpDiyMatMetalNet,
                    Properties.Resources.ResName_diyMatWireMesh3 + "\nΦ0.8mm 5.55mm Mesh",
                    DiyMaterialType.diyMatTypeWireMesh2,
                    new Vector3(0.45f, 0.0016f, 1.0f), 0.0008f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 550.0f, 1200.0f, 0.00555f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));
                // The pitch entry keeps the doubling rule with a sheet thickness: 0.0005f gives a
                // Y size of 0.001f. The trailing 0.01000f matches the 10mm side of the 5x10mm
                // pitch.
                list.Add(new DiyMaterialInfo("diyMatWireMesh4", Properties.Resources.grpDiyMatMetalNet,
                    Properties.Resources.ResName_diyMatWireMesh4 + "\nt0.5mm 5x10mm Pitch",
                    DiyMaterialType.diyMatTypeWireMesh3,
                    new Vector3(0.45f, 0.001f, 1.0f), 0.0005f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 210.0f, 4500.0f, 0.01000f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));


                // All five boards share the size 0.655 × 0.009 × 1.82, which matches the 655mm by
                // 1820mm label. They pass 0.0f as the trailing number and leave the last three
                // strings empty. This first board is the only entry in the table whose colour
                // alpha is below 1 (0.8f).
                list.Add(new DiyMaterialInfo("diyMatWaveBoard1", Properties.Resources.grpdiyMatWaveBoard,
                    Properties.Resources.ResName_diyMatWaveBoard1 + "\n655mm 1820mm",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.0007f,
                    new Color4(0.8f, 0.8f, 1.0f, 0.8f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 1200.0f, 1000.0f, 0.0f, "", "", ""));
                // The boards differ only in thickness, colour, the scalar after the colour and the
                // two numbers after the third vector. This one pairs a 0.00019f thickness with
                // 2330.0f and 800.0f.
                list.Add(new DiyMaterialInfo("diyMatWaveBoard2", Properties.Resources.grpdiyMatWaveBoard,
                    Properties.Resources.ResName_diyMatWaveBoard2 + "\n655mm 1820mm",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00019f,
                    new Color4(0.1f, 0.4f, 0.1f, 1.0f), 0.2f,
                    new Vector3(1.0f, 0.0f, 1.0f), 2330.0f, 800.0f, 0.0f, "", "", ""));
                // This is the last board of diyMatTypeWaveBoard1. The two boards that follow use
                // diyMatTypeWaveBoard2.
                list.Add(new DiyMaterialInfo("diyMatWaveBoard3", Properties.Resources.grpdiyMatWaveBoard,
                    Properties.Resources.ResName_diyMatWaveBoard3 + "\n655mm 1820mm",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00027f,
                    new Color4(0.4f, 0.4f, 0.4f, 1.0f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 3240.0f, 1000.0f, 0.0f, "", "", ""));

                // This board has the same thickness (0.00019f) and scalar (0.2f) as
                // diyMatWaveBoard2, but a different type, colour and numbers.
                list.Add(new DiyMaterialInfo("diyMatWaveBoard4", Properties.Resources.grpdiyMatWaveBoard,
                    Properties.Resources.ResName_diyMatWaveBoard4 + "\n655mm 1820mm",
                    DiyMaterialType.diyMatTypeWaveBoard2,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00019f,
                    new Color4(0.96f, 0.87f, 0.79f, 1.0f), 0.2f,
                    new Vector3(1.0f, 0.0f, 1.0f), 2110.0f, 1000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatWaveBoard5", Properties.Resources.grpdiyMatWaveBoard,
                    Properties.Resources.ResName_diyMatWaveBoard5 + "\n655mm 1820mm",
                    DiyMaterialType.diyMatTypeWaveBoard2,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00027f,
                    new Color4(0.4f, 0.4f, 0.4f, 1.0f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 3230.0f, 1500.0f, 0.0f, "", "", ""));

                // For steel angles, the number right after the (0,0,1) vector equals the L
                // cross-section in mm² times 7.8. Here (20 + 20 − 3) × 3 = 111 mm², and 111 × 7.8
                // = 865.8. Every steel section in both blocks passes 0.0f after its colour and
                // (0,0,1) as the third vector.
                list.Add(new DiyMaterialInfo("diyMatSteelAngle1", Properties.Resources.grpdiyMatSteelAngle,
                    Properties.Resources.ResName_diyMatSteelAngle1 + "\n20mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 865.8f, 300.0f, 0.0f, "", "", ""));
                // Same rule: (30 + 30 − 3) × 3 = 171 mm², and 171 × 7.8 = 1333.8.
                list.Add(new DiyMaterialInfo("diyMatSteelAngle2", Properties.Resources.grpdiyMatSteelAngle,
                    Properties.Resources.ResName_diyMatSteelAngle2 + "\n30mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1333.8f, 400.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelAngle3", Properties.Resources.grpdiyMatSteelAngle,
                    Properties.Resources.ResName_diyMatSteelAngle3 + "\n40mm t:4mm",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.040f, 0.04f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1801.8f, 500.0f, 0.0f, "", "", ""));
                // With the 0.004f thickness the rule gives (50 + 50 − 4) × 4 = 384 mm², and 384 ×
                // 7.8 = 2995.2.
                list.Add(new DiyMaterialInfo("diyMatSteelAngle4", Properties.Resources.grpdiyMatSteelAngle,
                    Properties.Resources.ResName_diyMatSteelAngle4 + "\n50mm t:4mm",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.050f, 0.05f, 1.0f), 0.004f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 2995.2f, 600.0f, 0.0f, "", "", ""));

                // Flat bars use width × thickness instead: 19 × 3 = 57 mm², and 57 × 7.8 = 444.6.
                // The Y size equals the 0.003f thickness, whereas angles and pipes use the outer
                // width for both X and Y.
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar1", Properties.Resources.grpdiyMatSteelFlatbar,
                    Properties.Resources.ResName_diyMatSteelFlatbar1 + "\n19mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.019f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 444.6f, 250.0f, 0.0f, "", "", ""));
                // 25 × 3 = 75 mm², and 75 × 7.8 = 585.0. The number after that stays at 250.0f for
                // the first three flat bars.
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar2", Properties.Resources.grpdiyMatSteelFlatbar,
                    Properties.Resources.ResName_diyMatSteelFlatbar2 + "\n25mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.025f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 585.0f, 250.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar3", Properties.Resources.grpdiyMatSteelFlatbar,
                    Properties.Resources.ResName_diyMatSteelFlatbar3 + "\n32mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.032f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 748.8f, 250.0f, 0.0f, "", "", ""));
                // 50 × 3 = 150 mm², and 150 × 7.8 = 1170.0.
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar4", Properties.Resources.grpdiyMatSteelFlatbar,
                    Properties.Resources.ResName_diyMatSteelFlatbar4 + "\n50mm t:3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.050f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1170.0f, 300.0f, 0.0f, "", "", ""));

                // Square pipes use the hollow square. 19² − (19 − 2 × 1.6)² = 361 − 249.64 =
                // 111.36 mm², and 111.36 × 7.8 ≈ 868.6.
                list.Add(new DiyMaterialInfo("diyMatSteelPipe1", Properties.Resources.grpdiyMatSteelPipe,
                    Properties.Resources.ResName_diyMatSteelPipe1 + "\n19mm t:1.6mm",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.019f, 0.019f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 868.6f, 450.0f, 0.0f, "", "", ""));
                // 21² − 17.8² = 441 − 316.84 = 124.16 mm², and 124.16 × 7.8 ≈ 968.4.
                list.Add(new DiyMaterialInfo("diyMatSteelPipe2", Properties.Resources.grpdiyMatSteelPipe,
                    Properties.Resources.ResName_diyMatSteelPipe2 + "\n21mm t:1.6mm",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.021f, 0.021f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 968.4f, 550.0f, 0.0f, "", "", ""));
                // 25² − 21.8² = 625 − 475.24 = 149.76 mm², and 149.76 × 7.8 ≈ 1168.1.
                list.Add(new DiyMaterialInfo("diyMatSteelPipe3", Properties.Resources.grpdiyMatSteelPipe,
                    Properties.Resources.ResName_diyMatSteelPipe3 + "\n25mm t:1.6mm",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.025f, 0.025f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1168.1f, 650.0f, 0.0f, "", "", ""));
                // The 2.3mm wall gives 30² − 25.4² = 900 − 645.16 = 254.84 mm², and 254.84 × 7.8 ≈
                // 1987.7.
                list.Add(new DiyMaterialInfo("diyMatSteelPipe4", Properties.Resources.grpdiyMatSteelPipe,
                    Properties.Resources.ResName_diyMatSteelPipe4 + "\n30mm t:2.3mm",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1987.7f, 750.0f, 0.0f, "", "", ""));
                    



                // From here the group name is read into grpName and also starts the label, so the
                // H, C and T entries show their group name on the first label line in both culture
                // blocks.
                grpName = Properties.Resources.grpdiyMatSteel_h;
                // This first H entry is 1.0f long in Z. The next entry repeats the same profile,
                // thickness and label at 6.0f, so the two differ only in id, length and the two
                // numbers after the third vector.
                list.Add(new DiyMaterialInfo("diyMathSteel1", grpName,
                    grpName + "\n100mm 6mm t:(8mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.1f, 0.1000f, 1.0f), 0.008f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 16900.0f, 3200.0f, 0.0f, "", "", ""));
                // Same profile as diyMathSteel1 but 6.0f long. The label alone does not show which
                // of the two entries is selected.
                list.Add(new DiyMaterialInfo("diyMathSteel2", grpName,
                    grpName + "\n100mm 6mm t:(8mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.1f, 0.1000f, 6.0f), 0.008f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 101688.0f, 14000.0f, 0.0f, "", "", ""));
                // In this block the number after 186751.0f is 42952.0f. The Japanese block uses
                // 43000.0f for the same id.
                list.Add(new DiyMaterialInfo("diyMathSteel3", grpName,
                    grpName + "\n150mm 7mm t:(10mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.15f, 0.1500f, 6.0f), 0.010f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 186751.0f, 42952.0f, 0.0f, "", "", ""));
                // Likewise, 68821.0f follows 299226.0f here, while the Japanese block uses
                // 69000.0f. The remaining H numbers are the same in both blocks.
                list.Add(new DiyMaterialInfo("diyMathSteel4", grpName,
                    grpName + "\n200mm 8mm t:(12mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.2f, 0.2000f, 6.0f), 0.012f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 299226.0f, 68821.0f, 0.0f, "", "", ""));

                // Channel entries put the label's 60, 75 or 100mm into X and a smaller figure into
                // Y (0.03f, 0.045f, 0.05f). All three share the 0.0023f thickness and the 1.0f
                // length.
                grpName = Properties.Resources.grpdiyMatSteel_c;
                list.Add(new DiyMaterialInfo("diyMatChannel_c1", grpName,
                    grpName + "\n60mm  t:2.3",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.0600f, 0.03f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 2250.0f, 702.0f, 0.0f, "", "", ""));
                // In each channel entry, the second number after the third vector is 0.312 times
                // the first: 2250 × 0.312 = 702, and 3250 × 0.312 = 1014.
                list.Add(new DiyMaterialInfo("diyMatChannel_c2", grpName,
                    grpName + "\n75mm t:2.3",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.0750f, 0.045f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 3250.0f, 1014.0f, 0.0f, "", "", ""));
                // The same ratio holds: 4060 × 0.312 ≈ 1266.7, yet 1296.0f is given, so the
                // pattern does not hold exactly for this entry.
                list.Add(new DiyMaterialInfo("diyMatChannel_c3", grpName,
                    grpName + "\n100mm t:2.3",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.1000f, 0.05f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 4060.0f, 1296.0f, 0.0f, "", "", ""));

                // The T-section entries are 4 m long. Their price here differs from the Japanese
                // branch for the same ids.
                grpName = Properties.Resources.grpdiyMatSteel_t;
                // In T entries the label's size matches the Y component, not X. Here 50mm is
                // 0.0500f, and in the next entry 75mm is 0.0750f while X stays at 0.05f.
                list.Add(new DiyMaterialInfo("diyMattSteel1", grpName,
                    grpName + "\n50mm t:(5.0mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.05f, 0.0500f, 4.0f), 0.005f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 14900.0f, 14000.0f, 0.0f, "", "", ""));
                // The thickness grows from 0.005f to 0.006f. The next entry has 0.008f, and the
                // last drops back to 0.006f.
                list.Add(new DiyMaterialInfo("diyMattSteel2", grpName,
                    grpName + "\n75mm t:(6.0mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.05f, 0.0750f, 4.0f), 0.006f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 22419.0f, 25000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMattSteel3", grpName,
                    grpName + "\n100mm t:( 8.0mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.075f, 0.1000f, 4.0f), 0.008f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 41950.0f, 34000.0f, 0.0f, "", "", ""));
                // The largest T entry, with X and Y both 0.125f. The T group ends the steel part
                // of this block.
                list.Add(new DiyMaterialInfo("diyMattSteel4", grpName,
                    grpName + "\n125mm t:(6.0mm)",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.125f, 0.1250f, 4.0f), 0.006f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 45969.0f, 38000.0f, 0.0f, "", "", ""));


                // Aluminium rows follow the same cross-section rule as steel, but with a factor of
                // 2.7: (15 + 15 − 1.5) × 1.5 = 42.75 mm², and 42.75 × 2.7 ≈ 115.4. They all pass
                // light grey and 0.6f after it, where steel passes 0.0f.
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle1", Properties.Resources.grpdiyMatAlumiAngle,
                    Properties.Resources.ResName_diyMatAlumiAngle1 + "\n15mm t:1.5mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.0015f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 115.4f, 310.0f, 0.0f, "", "", ""));
                // (20 + 20 − 2) × 2 = 76 mm², and 76 × 2.7 = 205.2.
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle2", Properties.Resources.grpdiyMatAlumiAngle,
                    Properties.Resources.ResName_diyMatAlumiAngle2 + "\n20mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 205.2f, 520.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle3", Properties.Resources.grpdiyMatAlumiAngle,
                    Properties.Resources.ResName_diyMatAlumiAngle3 + "\n30mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 313.2f, 800.0f, 0.0f, "", "", ""));
                // (40 + 40 − 2) × 2 = 156 mm², and 156 × 2.7 = 421.2.
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle4", Properties.Resources.grpdiyMatAlumiAngle,
                    Properties.Resources.ResName_diyMatAlumiAngle4 + "\n40mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.040f, 0.040f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 421.2f, 1000.0f, 0.0f, "", "", ""));

                // Flat bar: 10 × 2 = 20 mm², and 20 × 2.7 = 54.0. As with steel flat bars, the Y
                // size equals the thickness.
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar1", Properties.Resources.grpdiyMatAlumiFlatbar,
                    Properties.Resources.ResName_diyMatAlumiFlatbar1 + "\n10mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.010f, 0.002f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 54.0f, 200.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar2", Properties.Resources.grpdiyMatAlumiFlatbar,
                    Properties.Resources.ResName_diyMatAlumiFlatbar2 + "\n20mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.020f, 0.002f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 108.0f, 300.0f, 0.0f, "", "", ""));
                // 20 × 3 = 60 mm², and 60 × 2.7 = 162.0. Only the thickness separates this entry
                // from the previous one.
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar3", Properties.Resources.grpdiyMatAlumiFlatbar,
                    Properties.Resources.ResName_diyMatAlumiFlatbar3 + "\n20mm t:3mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.020f, 0.0030f, 1.0f), 0.003f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 162.0f, 450.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar4", Properties.Resources.grpdiyMatAlumiFlatbar,
                    Properties.Resources.ResName_diyMatAlumiFlatbar4 + "\n30mm t:3mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.030f, 0.0030f, 1.0f), 0.003f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 243.0f, 650.0f, 0.0f, "", "", ""));


                // Square pipe: 15² − 12² = 81 mm², and 81 × 2.7 = 218.7.
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe1", Properties.Resources.grpdiyMatAlumiPipe,
                    Properties.Resources.ResName_diyMatAlumiPipe1 + "\n15mm t:1.5mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.0015f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 218.7f, 600.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe2", Properties.Resources.grpdiyMatAlumiPipe,
                    Properties.Resources.ResName_diyMatAlumiPipe2 + "\n20mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 388.8f, 1000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe3", Properties.Resources.grpdiyMatAlumiPipe,
                    Properties.Resources.ResName_diyMatAlumiPipe3 + "\n30mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 604.8f, 1400.0f, 0.0f, "", "", ""));
                // 40² − 36² = 304 mm², and 304 × 2.7 = 820.8.
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe4", Properties.Resources.grpdiyMatAlumiPipe,
                    Properties.Resources.ResName_diyMatAlumiPipe4 + "\n40mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.040f, 0.04f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 820.8f, 1900.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatAlumiChannel1", Properties.Resources.grpdiyMatAlumiChannel,
                    Properties.Resources.ResName_diyMatAlumiChannel1 + "\n10mm t:1.6mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.010f, 0.01f, 1.0f), 0.0016f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 115.7f, 350.0f, 0.0f, "", "", ""));
                // Channels count three walls minus the two overlaps: (3 × 15 − 2 × 2) × 2 = 82
                // mm², and 82 × 2.7 = 221.4.
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel2", Properties.Resources.grpdiyMatAlumiChannel,
                    Properties.Resources.ResName_diyMatAlumiChannel2 + "\n15mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 221.4f, 600.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel3", Properties.Resources.grpdiyMatAlumiChannel,
                    Properties.Resources.ResName_diyMatAlumiChannel3 + "\n20mm t:2mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 302.4f, 700.0f, 0.0f, "", "", ""));
                // (3 × 30 − 2 × 2.4) × 2.4 = 204.48 mm², and 204.48 × 2.7 ≈ 552.1. This is the
                // last entry of the first block.
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel4", Properties.Resources.grpdiyMatAlumiChannel,
                    Properties.Resources.ResName_diyMatAlumiChannel4 + "\n30mm t:2.4mm",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.0024f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 552.1f, 1400.0f, 0.0f, "", "", ""));
            }
            else
            {
                // Japanese-culture block. It uses the same ids, types, sizes, colours and order as
                // the block above. Labels are literal strings instead of ResName_ resources, and
                // group names still come from resources.
                list.Add(new DiyMaterialInfo("diyMatWireMesh1", Properties.Resources.grpDiyMatMetalNet,
                    "ビニール亀甲金網\nΦ0.85mm 10mm目",
                    DiyMaterialType.diyMatTypeWireMesh1,
                    new Vector3(0.45f, 0.0017f, 1.0f), 0.00085f,
                    new Color4(0.0f, 0.3f, 0.0f, 1.0f), 0.1f,
                    new Vector3(1.0f, 0.0f, 1.0f), 330.0f, 1200.0f, 0.0100f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));
                // The mesh numbers are identical to the other block. Only the label text changes,
                // with the opening sizes kept.
                list.Add(new DiyMaterialInfo("diyMatWireMesh2", Properties.Resources.grpDiyMatMetalNet,
                    "ステンレス平織金網\nΦ0.47mm 2.07mm目",
                    DiyMaterialType.diyMatTypeWireMesh2,
                    new Vector3(0.45f, 0.00094f, 1.0f), 0.00047f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 490.0f, 3000.0f, 0.00207f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html",""));
                list.Add(new DiyMaterialInfo("diyMatWireMesh3", Properties.Resources.grpDiyMatMetalNet,
                    "亜鉛引平織金網\nΦ0.8mm 5.55mm目",
                    DiyMaterialType.diyMatTypeWireMesh2,
                    new Vector3(0.45f, 0.0016f, 1.0f), 0.0008f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 550.0f, 1200.0f, 0.00555f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));
                list.Add(new DiyMaterialInfo("diyMatWireMesh4", Properties.Resources.grpDiyMatMetalNet,
                    "アルミエキスパンドメタル\nt0.5mm 5x10mmピッチ",
                    DiyMaterialType.diyMatTypeWireMesh3,
                    new Vector3(0.45f, 0.001f, 1.0f), 0.0005f,
                    new Color4(0.1f, 0.1f, 0.1f, 1.0f), 0.3f,
                    new Vector3(1.0f, 0.0f, 1.0f), 210.0f, 4500.0f, 0.01000f, MakerName.YOSHIDA_TAKA, "http://mesh-vendor.example/kohsaku/index.html", ""));


                // The board labels give the length in a traditional unit rather than 1820mm. The Z
                // size stays at 1.82f, as in the other block.
                list.Add(new DiyMaterialInfo("diyMatWaveBoard1", Properties.Resources.grpdiyMatWaveBoard,
                   "ポリカ波板\n655mm 6尺",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.0007f,
                    new Color4(0.8f, 0.8f, 1.0f, 0.8f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 1200.0f, 1000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatWaveBoard2", Properties.Resources.grpdiyMatWaveBoard,
                   "トタン波板\n655mm 6尺",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00019f,
                    new Color4(0.1f, 0.4f, 0.1f, 1.0f), 0.2f,
                    new Vector3(1.0f, 0.0f, 1.0f), 2330.0f, 800.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatWaveBoard3", Properties.Resources.grpdiyMatWaveBoard,
                    "ガルバリウム波板\n655mm 6尺",
                    DiyMaterialType.diyMatTypeWaveBoard1,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00027f,
                    new Color4(0.4f, 0.4f, 0.4f, 1.0f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 3240.0f, 1000.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatWaveBoard4", Properties.Resources.grpdiyMatWaveBoard,
                   "トタン角波\n655mm 6尺",
                    DiyMaterialType.diyMatTypeWaveBoard2,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00019f,
                    new Color4(0.96f, 0.87f, 0.79f, 1.0f), 0.2f,
                    new Vector3(1.0f, 0.0f, 1.0f), 2110.0f, 1000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatWaveBoard5", Properties.Resources.grpdiyMatWaveBoard,
                    "ガルバリウム角波\n655mm 6尺",
                    DiyMaterialType.diyMatTypeWaveBoard2,
                    new Vector3(0.655f, 0.009f, 1.82f), 0.00027f,
                    new Color4(0.4f, 0.4f, 0.4f, 1.0f), 0.5f,
                    new Vector3(1.0f, 0.0f, 1.0f), 3230.0f, 1500.0f, 0.0f, "", "", ""));

                // The steel section rows up to the H group repeat the other block's numbers
                // unchanged, so the cross-section arithmetic traced there applies here too.
                list.Add(new DiyMaterialInfo("diyMatSteelAngle1", Properties.Resources.grpdiyMatSteelAngle,
                    "Lアングル\n20mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 865.8f, 300.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelAngle2", Properties.Resources.grpdiyMatSteelAngle,
                    "Lアングル\n30mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1333.8f, 400.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelAngle3", Properties.Resources.grpdiyMatSteelAngle,
                    "Lアングル\n40mm 4mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.040f, 0.04f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1801.8f, 500.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelAngle4", Properties.Resources.grpdiyMatSteelAngle,
                    "Lアングル\n50mm 4mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial1,
                    new Vector3(0.050f, 0.05f, 1.0f), 0.004f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 2995.2f, 600.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar1", Properties.Resources.grpdiyMatSteelFlatbar,
                    "フラットバー\n19mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.019f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 444.6f, 250.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar2", Properties.Resources.grpdiyMatSteelFlatbar,
                    "フラットバー\n25mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.025f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 585.0f, 250.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar3", Properties.Resources.grpdiyMatSteelFlatbar,
                    "フラットバー\n32mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.032f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 748.8f, 250.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelFlatbar4", Properties.Resources.grpdiyMatSteelFlatbar,
                    "フラットバー\n50mm 3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial2,
                    new Vector3(0.050f, 0.003f, 1.0f), 0.003f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1170.0f, 300.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatSteelPipe1", Properties.Resources.grpdiyMatSteelPipe,
                    "角パイプ\n19mm 1.6mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.019f, 0.019f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 868.6f, 450.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelPipe2", Properties.Resources.grpdiyMatSteelPipe,
                    "角パイプ\n21mm 1.6mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.021f, 0.021f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 968.4f, 550.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelPipe3", Properties.Resources.grpdiyMatSteelPipe,
                    "角パイプ\n25mm 1.6mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.025f, 0.025f, 1.0f), 0.0016f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1168.1f, 650.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatSteelPipe4", Properties.Resources.grpdiyMatSteelPipe,
                    "角パイプ\n30mm 2.3mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial3,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 1987.7f, 750.0f, 0.0f, "", "", ""));



                // The same four H entries as above, except that diyMathSteel3 and diyMathSteel4
                // carry 43000.0f and 69000.0f after 186751.0f and 299226.0f.
                grpName = Properties.Resources.grpdiyMatSteel_h;
                list.Add(new DiyMaterialInfo("diyMathSteel1", grpName,
                     grpName + "\n100mm 6mm（8mm）厚",
                     DiyMaterialType.diyMatTypeSteelMaterial5,
                     new Vector3(0.1f, 0.1000f, 1.0f), 0.008f,
                     new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                     new Vector3(0.0f, 0.0f, 1.0f), 16900.0f, 3200.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMathSteel2", grpName,
                    grpName + "\n100mm 6mm（8mm）厚",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.1f, 0.1000f, 6.0f), 0.008f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 101688.0f, 14000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMathSteel3", grpName,
                    grpName + "\n150mm 7mm（10mm）厚",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.15f, 0.1500f, 6.0f), 0.010f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 186751.0f, 43000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMathSteel4", grpName,
                    grpName + "\n200mm 8mm（12mm）厚",
                    DiyMaterialType.diyMatTypeSteelMaterial5,
                    new Vector3(0.2f, 0.2000f, 6.0f), 0.012f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 299226.0f, 69000.0f, 0.0f, "", "", ""));

                // The channel entries match the other block exactly, including 702, 1014 and 1296.
                grpName = Properties.Resources.grpdiyMatSteel_c;
                list.Add(new DiyMaterialInfo("diyMatChannel_c1", grpName,
                    grpName + "\n60mm 2.3厚",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.0600f, 0.03f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 2250.0f, 702.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatChannel_c2", grpName,
                    grpName + "\n75mm 2.3厚",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.0750f, 0.045f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 3250.0f, 1014.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatChannel_c3", grpName,
                    grpName + "\n100mm 2.3厚",
                    DiyMaterialType.diyMatTypeSteelMaterial6,
                    new Vector3(0.1000f, 0.05f, 1.0f), 0.0023f,
                    new Color4(0.1f, 0.1f, 0.2f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 4060.0f, 1296.0f, 0.0f, "", "", ""));

                grpName = Properties.Resources.grpdiyMatSteel_t;
                // The T-section prices differ from the other branch, even though the dimensions
                // and ids are the same.
                list.Add(new DiyMaterialInfo("diyMattSteel1", grpName,
                    grpName + "\n50mm 5.0mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.05f, 0.0500f, 4.0f), 0.005f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 14900.0f, 12000.0f, 0.0f, "", "", ""));
                // Per id, the T numbers here are 12000, 19500, 36500 and 40000, against 14000,
                // 25000, 34000 and 38000 above. The gap is not a fixed ratio: these are lower for
                // the first two ids and higher for the last two.
                list.Add(new DiyMaterialInfo("diyMattSteel2", grpName,
                    grpName + "\n75mm 6.0mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.05f, 0.0750f, 4.0f), 0.006f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 22419.0f, 19500.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMattSteel3", grpName,
                    grpName + "\n100mm 8.0mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.075f, 0.1000f, 4.0f), 0.008f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 41950.0f, 36500.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMattSteel4", grpName,
                    grpName + "\n125mm 6.0mm厚",
                    DiyMaterialType.diyMatTypeSteelMaterial7,
                    new Vector3(0.125f, 0.1250f, 4.0f), 0.006f,
                    new Color4(0.54f, 0.0f, 0.0f, 1.0f), 0.0f,
                    new Vector3(0.0f, 0.0f, 1.0f), 45969.0f, 40000.0f, 0.0f, "", "", ""));


                // The aluminium groups copy the other block apart from labels, which here start
                // with a literal material word.
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle1", Properties.Resources.grpdiyMatAlumiAngle,
                    "アルミ Lアングル\n15mm 1.5mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.0015f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 115.4f, 310.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle2", Properties.Resources.grpdiyMatAlumiAngle,
                    "アルミ Lアングル\n20mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 205.2f, 520.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle3", Properties.Resources.grpdiyMatAlumiAngle,
                    "アルミ Lアングル\n30mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 313.2f, 800.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiAngle4", Properties.Resources.grpdiyMatAlumiAngle,
                    "アルミ Lアングル\n40mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial1,
                    new Vector3(0.040f, 0.040f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 421.2f, 1000.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar1", Properties.Resources.grpdiyMatAlumiFlatbar,
                    "アルミ フラットバー\n10mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.010f, 0.002f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 54.0f, 200.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar2", Properties.Resources.grpdiyMatAlumiFlatbar,
                    "アルミ フラットバー\n20mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.020f, 0.002f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 108.0f, 300.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar3", Properties.Resources.grpdiyMatAlumiFlatbar,
                    "アルミ フラットバー\n20mm 3mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.020f, 0.0030f, 1.0f), 0.003f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 162.0f, 450.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiFlatbar4", Properties.Resources.grpdiyMatAlumiFlatbar,
                    "アルミ フラットバー\n30mm 3mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial2,
                    new Vector3(0.030f, 0.0030f, 1.0f), 0.003f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 243.0f, 650.0f, 0.0f, "", "", ""));

                list.Add(new DiyMaterialInfo("diyMatAlumiPipe1", Properties.Resources.grpdiyMatAlumiPipe,
                    "アルミ 角パイプ\n15mm 1.5mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.0015f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 218.7f, 600.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe2", Properties.Resources.grpdiyMatAlumiPipe,
                    "アルミ 角パイプ\n20mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 388.8f, 1000.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe3", Properties.Resources.grpdiyMatAlumiPipe,
                    "アルミ 角パイプ\n30mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 604.8f, 1400.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiPipe4", Properties.Resources.grpdiyMatAlumiPipe,
                    "アルミ 角パイプ\n40mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial3,
                    new Vector3(0.040f, 0.04f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 820.8f, 1900.0f, 0.0f, "", "", ""));

                // The last aluminium group. After it, both culture paths continue into the shared
                // tube code.
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel1", Properties.Resources.grpdiyMatAlumiChannel,
                    "アルミ チャンネル\n10mm 1.6mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.010f, 0.01f, 1.0f), 0.0016f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 115.7f, 350.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel2", Properties.Resources.grpdiyMatAlumiChannel,
                    "アルミ チャンネル\n15mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.015f, 0.015f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 221.4f, 600.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel3", Properties.Resources.grpdiyMatAlumiChannel,
                    "アルミ チャンネル\n20mm 2mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.020f, 0.02f, 1.0f), 0.002f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 302.4f, 700.0f, 0.0f, "", "", ""));
                list.Add(new DiyMaterialInfo("diyMatAlumiChannel4", Properties.Resources.grpdiyMatAlumiChannel,
                    "アルミ チャンネル\n30mm 2.4mm厚",
                    DiyMaterialType.diyMatTypeAlumiMaterial4,
                    new Vector3(0.030f, 0.03f, 1.0f), 0.0024f,
                    new Color4(0.8f, 0.8f, 0.8f, 1.0f), 0.6f,
                    new Vector3(0.0f, 0.0f, 1.0f), 552.1f, 1400.0f, 0.0f, "", "", ""));
            }
            // Tube groups are appended after either culture block. Their group names come from
            // resources, and their final names come from the helper inside AddDiyTubeMaterial
            // rather than from the culture branch.
            grpName = Properties.Resources.grpdiyMatTubePVCPipe;
            // type is reused across all four calls. Each call passes one group's display text with
            // its type, and the helper chooses its entries by type.
            var type = DiyMaterialType.diyTubeMaterial1;
            // AddRange copies the returned entries into list. The helper's own list is not kept.
            list.AddRange(AddDiyTubeMaterial(grpName, type));

            // The second tube type yields three entries that differ only in length.
            grpName = Properties.Resources.grpdiyMatTubeSinglePipe;
            type = DiyMaterialType.diyTubeMaterial2;
            list.AddRange(AddDiyTubeMaterial(grpName, type));

            // The third tube type has thin 0.0008f walls.
            grpName = Properties.Resources.grpdiyMatTubeResincoatedpipe;
            type = DiyMaterialType.diyTubeMaterial3;
            list.AddRange(AddDiyTubeMaterial(grpName, type));

            // The fourth and last tube group. After this call, list holds its full 60 entries.
            grpName = Properties.Resources.grpdiyMatTubePlatedPipe;
            type = DiyMaterialType.diyTubeMaterial4;
            list.AddRange(AddDiyTubeMaterial(grpName, type));


        }

        //Type:Diy Material Tube Table
        private static List<DiyMaterialInfo> AddDiyTubeMaterial(string strMatName, DiyMaterialType pipeType)
        {
            // A new list is created on each call, so entries from different calls never share a
            // list. The caller merges them into the table.
            List<DiyMaterialInfo> materialInfoArrlist = new List<DiyMaterialInfo>();

            // Every tube entry gets this single resource as its group, whatever the caller passed.
            // strMatName only becomes the first line of each label.
            string grpName = Properties.Resources.grpdiyMatTube;
            // These are only starting values. The loop below replaces Color and Speculer on every
            // entry.
            Color4 color = new Color4(0.8f, 0.8f, 0.8f, 1.0f);
            var spcular = 0.6f;
            // The same (0,0,1) vector the steel and aluminium sections pass, shared unchanged by
            // all twelve tube entries.
            var velocity = new Vector3(0.0f, 0.0f, 1.0f);

            // There is no default case. A type other than the four tube values adds nothing, so an
            // empty list is returned, and AddRange then adds nothing.
            switch (pipeType)
            {
                // The first tube type pairs wall thickness with diameter (5, 6, 8mm), and all
                // three entries are 1.0f long.
                case DiyMaterialType.diyTubeMaterial1:
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial1_1", grpName,
                        strMatName + "\nΦ18mm 5mm厚",
                        pipeType,
                        new Vector3(0.0180f, 0.0180f, 1.0f), 0.005f,
                        color, spcular, velocity, 214413.7f, 550.0f, 0.0f, "", "", ""));

                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial1_2", grpName,
                        strMatName + "\nΦ26mm 6mm厚",
                        pipeType,
                        new Vector3(0.0260f, 0.0260f, 1.0f), 0.006f,
                        color, spcular, velocity, 312431.4f, 1000.0f, 0.0f, "", "", ""));

                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial1_3", grpName,
                        strMatName + "\nΦ38mm 8mm厚",
                        pipeType,
                        new Vector3(0.0380f, 0.0380f, 1.0f), 0.008f,
                        color, spcular, velocity, 459457.9f, 1800.0f, 0.0f, "", "", ""));
                    break;
                // Only the length changes across these three entries (1.0f, 2.0f, 3.0f), and the
                // number after velocity scales with it: 589331.4 × 2 ≈ 1178663, and × 3 ≈ 1767994.
                case DiyMaterialType.diyTubeMaterial2:
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial2_1", grpName,
                        strMatName + "\nΦ48.6mm 1.8mm厚",
                        pipeType,
                        new Vector3(0.0486f, 0.0486f, 1.0f), 0.0018f,
                        color, spcular, velocity, 589331.4f, 500.0f, 0.0f, "", "", ""));
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial2_2", grpName,
                        strMatName + "\nΦ48.6mm 1.8mm厚",
                        pipeType,
                        new Vector3(0.0486f, 0.0486f, 2.0f), 0.0018f,
                        color, spcular, velocity, 1178663.0f, 1100.0f, 0.0f, "", "", ""));
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial2_3", grpName,
                        strMatName + "\nΦ48.6mm 1.8mm厚",
                        pipeType,
                        new Vector3(0.0486f, 0.0486f, 3.0f), 0.0018f,
                        color, spcular, velocity, 1767994.0f, 1600.0f, 0.0f, "", "", ""));
                    break;
                case DiyMaterialType.diyTubeMaterial3:
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial3_1", grpName,
                        strMatName + "\nΦ28mm 0.8mm厚",
                        pipeType,
                        new Vector3(0.0280f, 0.0280f, 2.0f), 0.0008f,
                        color, spcular, velocity, 673871.7f, 1000.0f, 0.0f, "", "", ""));
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial3_2", grpName,
                        strMatName + "\nΦ32mm 0.8mm厚",
                        pipeType,
                        new Vector3(0.0320f, 0.0320f, 2.0f), 0.0008f,
                        color, spcular, velocity, 771889.3f, 1200.0f, 0.0f, "", "", ""));
                    // Unlike the two 2.0f entries before it, this one is 2.7f long.
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial3_3", grpName,
                        strMatName + "\nΦ42mm 0.8mm厚",
                        pipeType,
                        new Vector3(0.0420f, 0.0420f, 2.7f), 0.0008f,
                        color, spcular, velocity, 1372860.0f, 2600.0f, 0.0f, "", "", ""));
                    break;
                // The label diameters 19.1, 25.4 and 31.8mm map to 0.0191f, 0.0254f and 0.0318f.
                // All three entries are 2.0f long, and the wall steps from 1.2mm to 1.6mm on the
                // last one.
                case DiyMaterialType.diyTubeMaterial4:
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial4_1", grpName,
                        strMatName + "\nΦ19.1mm 1.2mm厚",
                        pipeType,
                        new Vector3(0.0191f, 0.0191f, 2.0f), 0.0012f,
                        color, spcular, velocity, 455782.3f, 500.0f, 0.0f, "", "", ""));
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial4_2", grpName,
                        strMatName + "\nΦ25.4mm 1.2mm厚",
                        pipeType,
                        new Vector3(0.0254f, 0.0254f, 2.0f), 0.0012f,
                        color, spcular, velocity, 610160.1f, 600.0f, 0.0f, "", "", ""));
                    materialInfoArrlist.Add(new DiyMaterialInfo("diyTubeMaterial4_3", grpName,
                        strMatName + "\nΦ31.8mm 1.6mm厚",
                        pipeType,
                        new Vector3(0.0318f, 0.0318f, 2.0f), 0.0016f,
                        color, spcular, velocity, 766988.5f, 800.0f, 0.0f, "", "", ""));
                    break;
            }


            //material color
            foreach (var material in materialInfoArrlist)
            {
                // This runs after the switch, so each entry already has its final Type, Thickness
                // and Size. The colour is recomputed from the entry and replaces the shared grey.
                material.Color = _2xUtility.GetDiyTubeMaterialColor(material);
                // Weight comes from the density for the entry's Type combined with its Thickness
                // and Size. Changing a tube's size or thickness above therefore changes its weight
                // through this call.
                material.Weight = _2xUtility.GetWeightDiyTubeMaterial(_2xUtility.GetDiyTubeMaterialDensity(material.Type), material.Thickness, material.Size);
                // Name is replaced with the helper's result. When the helper is called, the entry
                // still holds the label built from strMatName in the switch.
                material.Name = CsvDealingLanguage.GetDiyMatNameMultilanguage(material);
                // Replaces the shared 0.6f starting value with one computed for this entry.
                material.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(material);
            }

            // Holds three entries for each of the four tube types, and none for any other type.
            return materialInfoArrlist;
        }
    }
}
