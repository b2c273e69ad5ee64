/*
 * Declares the integer-backed enumerations that name the program's modes, shapes, CSV fields,
 * materials, display patterns and UI item kinds. Each enum declares int as its underlying type, so
 * values convert to and from int with a plain cast. Members take their value by counting up from
 * the previous one unless a value is given. Several enums give one value two or more names, and
 * some start at -1, 1 or 26 rather than 0. A few end with a member whose value equals the number
 * of members before it.
 */
namespace caDiy3D
{
    public enum ArrowType : int {
        eEndNon = 0,
        eEndQube,
        eEndArrowInside,
        eEndArrowOutside,
    };

    public enum AxisType : int {
        eAxisX = 0,
        eAxisY,
        eAxisZ,
    };

    public enum BackgroundMode : int {
        e_Background1 = 0,
        e_Background2,
        e_Background3,
    };

    /// <summary>
    /// Internal, like the other internal enums here, so it can be used only inside this assembly.
    /// </summary>
    internal enum BalloonEffectType : int {
        effectRightTop = 0,
        effectCenter,
    };

    /// <summary>
    /// numTypes is 12, the count of the members before it, so it can size an array indexed by them;
    /// typeNone, 13, lies past that range.
    /// </summary>
    internal enum BalloonType : int {
        typeSnap = 0,
        typeCopy,
        typeCut,
        typePaste,
        typeDelete,
        typeBump,
        typeSave,
        typeEmpty,
        typeGrouping,
        typeGoodby,
        typeHide,
        typeHi,
        numTypes,
        typeNone,
    };

    public enum CameraPosition : int {
        Normal = 0,
        Right,
        Left,
    };

    internal enum ControlIconType : int {
        ctrlTypeNone = 0,
        ctrlTypePan,
        ctrlTypeZoom,
    };

    /// <summary>
    /// TypeID is 0 and Name is 1; each CsvItemNo_Type enum starts at 2, so its numbers follow these
    /// two without overlap.
    /// </summary>
    public enum CsvItemNo_Common : int {
        TypeID = 0,
        Name,
    };

    /// <summary>
    /// Counting up from TextureNo = 2 gives Diameter 4, Length 5 and Remarks 8.
    /// </summary>
    public enum CsvItemNo_TypeCylinder : int {
        TextureNo = 2,
        Color,
        Diameter,
        Length,
        Price,
        Weight,
        Remarks,
    };

    /// <summary>
    /// Counting up from Color = 2 gives Width 5, Length 6, Price 7, Weight 8 and Remarks 9.
    /// </summary>
    public enum CsvItemNo_TypeDiyBoard : int {
        Color = 2,
        Transparency,
        Speculer,
        Width,
        Length,
        Price,
        Weight,
        Remarks,
    };

    /// <summary>
    /// Has no Weight member, so Price is 6 and Remarks is 7 here, unlike Remarks 8 or 9 in the
    /// other CsvItemNo_Type enums.
    /// </summary>
    public enum CsvItemNo_TypeDiyLength : int {
        Thickness = 2,
        Width,
        Length,
        Height,
        Price,
        Remarks,
    };

    /// <summary>
    /// Pitch sits between Thickness and Width, so Width is 5 and Remarks 9.
    /// </summary>
    public enum CsvItemNo_TypeDiyMesh : int {
        Color = 2,
        Thickness,
        Pitch,
        Width,
        Length,
        Price,
        Weight,
        Remarks,
    };

    /// <summary>
    /// Counting up from TextureNo = 2 gives Thickness 4, Width 5, Length 6 and Remarks 9.
    /// </summary>
    public enum CsvItemNo_TypeRectangular : int {
        TextureNo = 2,
        Color,
        Thickness,
        Width,
        Length,
        Price,
        Weight,
        Remarks,
    };

    /// <summary>
    /// Lumber through RoundBoard are 0 to 4, the same values as the matching names in ModelType and
    /// StandardType. The material names do not match DiyMaterialType's values: WaveBoard1 is 5 here
    /// but 0 there, so a value from one enum cannot be cast straight to the other.
    /// </summary>
    public enum CsvTypeID : int {
        Lumber = 0,
        PineBoard,
        Plywood,
        Cylinder,
        RoundBoard,
        WaveBoard1,
        WaveBoard2,
        SteelMaterial1,
        SteelMaterial2,
        SteelMaterial3,
        AlumiMaterial1,
        AlumiMaterial2,
        AlumiMaterial3,
        AlumiMaterial4,
        SteelMaterial5,
        SteelMaterial6,
        SteelMaterial7,
        WireMesh1,
        WireMesh2,
        WireMesh3,
        TubeMaterial1,
        TubeMaterial2,
        TubeMaterial3,
        TubeMaterial4,
    };

    public enum CutListPartsArrangeLR : int {
        partsArrangeLeft = 0,
        partsArrangeRight,
    };

    public enum CutListPartsArrangeTB : int {
        partsArrangeTop = 0,
        partsArrangeBottom,
    };

    public enum CutListPartsType : int {
        eCutListPartsTypeBase = 0,
        eCutListPartsTypeSeparator,
        eCutListPartsTypeComment,
        eCutListPartsTypeNewPage,
    };

    public enum CutListShapeType : int {
        bar = 0,
        board,
        other,
    };

    /// <summary>
    /// left and right are aliases of eCutPlusXZ (1) and eCutMinusXZ (3). Because they share those
    /// values, a switch cannot list both an alias and its target as separate case labels.
    /// </summary>
    public enum CutType : int {
        eCutPlusY = 0,
        eCutPlusXZ,
        eCutMinusY,
        eCutMinusXZ,
        left = eCutPlusXZ,
        right = eCutMinusXZ,
    };

    /// <summary>
    /// eCutTop shares 2 with eCutLeft and eCutBottom shares 3 with eCutRight, so a stored value
    /// cannot tell top from left.
    /// </summary>
    public enum CuttingMode : int {
        eCutFront = 0,
        eCutBack,
        eCutLeft,
        eCutRight,
        eCutTop = eCutLeft,
        eCutBottom = eCutRight,
    };

    public enum DimSnapSearchMode : int {
        e_DimSearchStart = 0,
        e_DimSearchEnd,
        e_DimSearchLayout,
        e_DimSearchNon,
        /// <summary>
        /// e_DimSearchEndCalc is 1, the same value as e_DimSearchEnd.
        /// </summary>
        e_DimSearchEndCalc = e_DimSearchEnd,
    };

    public enum DistanceDrawMode : int {
        /// <summary>
        /// Starts at -1, so SpecificDirection is 0 and XYZDirection is 1.
        /// </summary>
        NoMeasurementPoints = -1,
        SpecificDirection,
        XYZDirection,
    };

    /// <summary>
    /// eNone is 4, the last member, after the four shapes 0 to 3.
    /// </summary>
    public enum DiyMaterialShapeType : int {
        wireMexh = 0,
        waveBoard,
        squareBar,
        tube,
        eNone,
    };

    /// <summary>
    /// Members 20 to 30 follow the order of members 2 to 12, each 18 higher: SteelMaterial1 is 2
    /// and SteelMaterialC1 is 20. diyTubeMaterialCustom1 to 4 are 31 to 34, each 15 above
    /// diyTubeMaterial1 to 4 (16 to 19).
    /// </summary>
    public enum DiyMaterialType : int {
        diyMatTypeWaveBoard1 = 0,
        diyMatTypeWaveBoard2,
        diyMatTypeSteelMaterial1,
        diyMatTypeSteelMaterial2,
        diyMatTypeSteelMaterial3,
        diyMatTypeSteelMaterial4,
        diyMatTypeAlumiMaterial1,
        diyMatTypeAlumiMaterial2,
        diyMatTypeAlumiMaterial3,
        diyMatTypeAlumiMaterial4,
        diyMatTypeSteelMaterial5,
        diyMatTypeSteelMaterial6,
        diyMatTypeSteelMaterial7,
        diyMatTypeWireMesh1,
        diyMatTypeWireMesh2,
        diyMatTypeWireMesh3,
        diyTubeMaterial1,
        diyTubeMaterial2,
        diyTubeMaterial3,
        diyTubeMaterial4,
        diyMatTypeSteelMaterialC1,
        diyMatTypeSteelMaterialC2,
        diyMatTypeSteelMaterialC3,
        diyMatTypeSteelMaterialC4,
        diyMatTypeAlumiMaterialC1,
        diyMatTypeAlumiMaterialC2,
        diyMatTypeAlumiMaterialC3,
        diyMatTypeAlumiMaterialC4,
        diyMatTypeSteelMaterialC5,
        diyMatTypeSteelMaterialC6,
        diyMatTypeSteelMaterialC7,
        diyTubeMaterialCustom1,
        diyTubeMaterialCustom2,
        diyTubeMaterialCustom3,
        diyTubeMaterialCustom4,
        diyMatTypeWaveBoard3,
        diyMatTypeMaterial,
        diyMatTyepLumber,
        diyMatTypeDowel,
        diyMatTypeTwoPieceConnector,
        diyMatTypeThreePieceConnector,
        eDiyMaterialTypeStandardCustom,
        eDiyMaterialTypeStandardTop100,
    };

    /// <summary>
    /// The six faces are 0 to 5, which fits a six-element array; Non, at -1, falls outside any such
    /// index.
    /// </summary>
    public enum FaceIndex : int {
        Non = -1,
        Front,
        Back,
        Top,
        Bottom,
        Right,
        Left,
    };

    /// <summary>
    /// Both values are given outright, so the two members are 100 apart rather than consecutive.
    /// </summary>
    public enum FontSize : int {
        FW_NORMAL = 500,
        FW_SEMIBOLD = 600,
    };

    public enum HisotoryType : int {
        eHistorySTD = 0,
        eHistoryDIY,
        eHistoryPARTS,
    };

    public enum ImagePosition : int {
        eTopViewImage = 0,
        eTrihedralImage,
        eFrontViewImage,
        eRightViewImage,
    };

    public enum ImportAxis : int {
        impAxis_X = 0,
        impAxis_Y,
        impAxis_Z,
    };

    public enum ImportUnit : int {
        impUnit_mm = 0,
        impUnit_m,
        impUnit_inch,
    };

    /// <summary>
    /// The values are distinct powers of two, so keys can be combined with bitwise OR without
    /// clashing: ALT|SHIFT is 5. Without a Flags attribute, ToString on a combination such as 5
    /// gives the number rather than the names.
    /// </summary>
    public enum MOD_KEY : int {
        NON = 0,
        ALT = 1,
        CONTROL = 2,
        SHIFT = 4,
        WIN = 8,
    };

    public enum MeasureDistSearchMode : int {
        MeasureStartPoint = 0,
        MeasureEndPoint,
        /// <summary>
        /// MeasureStart is 0, the same as MeasureStartPoint.
        /// </summary>
        MeasureStart = MeasureStartPoint,
    };

    internal enum MessageType : int {
        msgTypeNormal = 0,
        msgTypeSelectInfo,
        msgTypeHotInfo,
        msgTypeAutoPlay,
    };

    public enum ModelDrawMode : int {
        eDrawFaceAndEdge = 0,
        eDrawFaceAndEdgeAll,
        eDrawFaceOnly,
        eDrawEdgeOnly,
        eDrawShadow,
        eDrawOutLine,
    };

    public enum ModelDrawOperation : int {
        eOperationDraw = 0,
        eOperationSelect,
        /// <summary>
        /// eOperationNone shares 0 with eOperationDraw, so a zero value, including
        /// default(ModelDrawOperation), reads as both.
        /// </summary>
        eOperationNone = eOperationDraw,
    };

    public enum ModelDrawStyle : int {
        eStyleNormal = 0,
        eStyleEdge,
        eStyleNone,
    };

    public enum ModelInfoType : int {
        SAMPLE_MODEL = 0,
        USER_POST,
        PARTS_MODEL,
        /// <summary>
        /// MODEL_INFO_TYPE_NUM is 3, the count of the members before it.
        /// </summary>
        MODEL_INFO_TYPE_NUM,
    };

    public enum ModelListItemType : int {
        eTypeDiyMat = 0,
        eTypeDiyMatCustom,
        eTypePolygon,
        eTypePolygonInport,
        /// <summary>
        /// eTypeOther is 0, the same value as eTypeDiyMat.
        /// </summary>
        eTypeOther = eTypeDiyMat,
    };

    /// <summary>
    /// Lumber through Polygon hold 0 to 6, the same values as the matching names in StandardType.
    /// </summary>
    public enum ModelType : int {
        eModelTypeLumber = 0,
        eModelTypePineBoard,
        eModelTypePlyWood,
        eModelTypeCylinder,
        eModelTypeRoundBoard,
        eModelTypeDiyMaterial,
        eModelTypePolygon,
        eModelTypeBoolean,
        eModelTypeConvex,
        eModelTypeTetra,
        eModelTypeTP,
        eModelTypeTEXT,
        eModelTypePictureStockShape,
        eModelTypeDrawPolyLine,
        eModelTypeDrawFreeCurve,
        eModelTypeDimension,
        eModelTypeProtractor,
        eModelTypeComment,
        eModelTypeScrew,
        eModelTypePicture,
    };

    public enum ModelingMode : int {
        /// <summary>
        /// eModelingNon and eModelingNone are -1. eModelingSelect, eModelingManipulator and
        /// eModelingMeasure all equal eModelingMove (0), so a zero value cannot tell these four
        /// apart. The last distinct mode, eModelingMeasureDist, is 14.
        /// </summary>
        eModelingNon = -1,
        eModelingMove,
        eModelingRotFix,
        eModelingSize,
        eModelingRotFree,
        eModelingCut,
        eModelingRound,
        eModelingPaint,
        eModelingDimension,
        eModelingProtractor,
        eModelingComment,
        eModelingAreaSelect,
        eModelingScrew,
        eModelingCapture,
        eModelingPicture,
        eModelingMeasureDist,
        eModelingNone = eModelingNon,
        eModelingSelect = eModelingMove,
        eModelingManipulator = eModelingMove,
        eModelingMeasure = eModelingMove,
    };

    /// <summary>
    /// Starts at 1, so moveDrop is 14 and default(MoveModeIndex), 0, matches no member.
    /// </summary>
    public enum MoveModeIndex : int {
        moveModeX = 1,
        moveModeY,
        moveModeZ,
        moveModeFreeFront,
        moveModeFreeTop,
        moveModeFreeLeft,
        moveModeFreeBack,
        moveModeFreeBottom,
        moveModeFreeRight,
        movePositionF,
        movePositionC,
        movePositionB,
        movePutFloor,
        moveDrop,
    };

    public enum PaintInfoEditWindowMode : int {
        e_PAINT_INFO_NEW = 0,
        e_PAINT_INFO_CHANGE,
        /// <summary>
        /// e_Regist is 0, the same as e_PAINT_INFO_NEW.
        /// </summary>
        e_Regist = e_PAINT_INFO_NEW,
    };

    public enum PaintSetWindowEditMode : int {
        CreatePaintSet = 0,
        EditPaintSet,
    };

    public enum PaintsEditWindowMode : int {
        e_PAINT_EDIT_NEW = 0,
        e_PAINT_EDIT_CHANGE,
    };

    public enum PartsNameDisplayType : int {
        NotDisplay = 0,
        PartsNameOnly,
        IDOnly,
        PartsNameAndID,
        /// <summary>
        /// HIDE and eNameDisplayType_DoNotDisplay are extra names for NotDisplay (0).
        /// </summary>
        HIDE = NotDisplay,
        eNameDisplayType_DoNotDisplay = NotDisplay,
    };

    public enum PersMode : int {
        e_PersNone = 0,
        e_PersWeak,
        e_PersMedium,
        e_PersStrong,
    };

    public enum PositionDimensionValue : int {
        Top = 0,
        Bottom,
        TopCenter,
        BottomCenter,
    };

    public enum PreviewPlacement : int {
        None = 0,
        UpAndDown,
        BackAndForth,
        LeftAndRight,
    };

    public enum PrintDirection : int {
        pdLandscape = 0,
        pdPortrait,
        /// <summary>
        /// pdPolatitV is 1, the same as pdPortrait.
        /// </summary>
        pdPolatitV = pdPortrait,
    };

    public enum PrintLayout : int {
        plSinglePage = 0,
        plMultiPage,
    };

    public enum PrintingOrAdjustMode : int {
        ePrintingMode = 0,
        eImageAdjustMode,
    };

    /// <summary>
    /// Starts at 1 like MoveModeIndex, so rotReset is 13 and 0 matches no member.
    /// </summary>
    public enum RotModeIndex : int {
        rotModeX = 1,
        rotModeY,
        rotModeZ,
        rotModeXR,
        rotModeYR,
        rotModeZR,
        rotModeFixX,
        rotModeFixY,
        rotModeFixZ,
        rotPositionF,
        rotPositionC,
        rotPositionB,
        rotReset,
    };

    internal enum SettingIconType : int {
        settingTypeNone = 0,
        settingTypeSound,
        settingTypeMode,
        settingTypeModeLimit,
        settingTypeModeState,
        settingTypeHome,
    };

    /// <summary>
    /// Starts at 26, so the eight corners are 26 to 33: the front ones 26 to 29 and the back ones
    /// 30 to 33, in the same order.
    /// </summary>
    public enum SnapPointName : int {
        frontTopRightCut = 26,
        frontTopLeftCut,
        frontBottomLeftCut,
        frontBottomRightCut,
        backTopRightCut,
        backTopLeftCut,
        backBottomLeftCut,
        backBottomRightCut,
    };

    internal enum SoundType : int {
        SoundTypeDrop = 0,
        SoundTypeWind,
        SoundTypeCopy,
        SoundTypeSnap,
        SoundTypeDim,
        SoundTypeJump,
        SoundTypeCamera,
        SoundTypeDelete,
        SoundTypeSave,
        SoundTypeGrouping,
        SoundTypeGoodby,
    };

    public enum StandardCategoryType : int {
        eTypeMaterial = 0,
        eTypeSize,
    };

    public enum StandardEditMode : int {
        stdEditModeTypeNew = 0,
        stdEditModeStandardNew,
        stdEditModeTypeEdit,
        stdEditModeStandardEdit,
    };

    public enum StandardSetType : int {
        PresetStandard = 0,
        CustomStandard,
    };

    public enum StandardSetWindowEditMode : int {
        CreateStandardSet = 0,
        EditStandardSet,
        CopyStandardSet,
    };

    public enum StandardType : int {
        eStandardTypeLumber = 0,
        eStandardTypePineBoard,
        eStandardTypePlywood,
        eStandardTypeCylinder,
        eStandardTypeRoundBoard,
        eStandardTypeDiyMaterial,
        eStandardTypePolygon,
        eStandardTypeSizePreset,
    };

    /// <summary>
    /// Close is 0 as in StumpItemType_Object, but PutFloor is 3 here and 18 there, so values from
    /// the two enums do not line up.
    /// </summary>
    internal enum StumpItemType_Drop : int {
        Close = 0,
        AllPut,
        Drop,
        PutFloor,
    };

    /// <summary>
    /// Close is 0 and Non is last at 29.
    /// </summary>
    public enum StumpItemType_Object : int {
        Close = 0,
        MoveMode,
        SizeMode,
        RoundMode,
        CutMode,
        RotateMode,
        Copy,
        ContentCut,
        ContentPaste,
        Delete,
        AddObject,
        AddDrawingPart,
        ReplaceObject,
        AddDimension,
        AddProtractor,
        AddComment,
        AddScrew,
        AddPicture,
        PutFloor,
        PutDrop,
        PutFloorAll,
        CheckOverlap,
        Hide,
        ShowAll,
        AlignLength,
        SelectAll,
        Grouping,
        UnGrouping,
        ChangeViewEye,
        Non,
    };

    internal enum TexIconType : int {
        texIconTypePanNormal = 0,
        texIconTypePanActive,
        texIconTypeZoomNormal,
        texIconTypeZoomActive,
        texIconTypeMoveNormal,
        texIconTypeMoveActive,
        texIconTypeSoundOn,
        texIconTypeSoundOff,
        texIconTypeModeChange,
        texIconTypeWalkthrough,
        texIconTypeFigure,
        texIconTypeHome,
        texIconTypeAddObject,
        /// <summary>
        /// numTexIconType is 13, the count of the icon members before it.
        /// </summary>
        numTexIconType,
    };

    internal enum TexNavigation : int {
        texNaviFront = 0,
        texNaviBack,
        texNaviRight,
        texNaviLeft,
        texNaviTop,
        texNaviBottom,
        /// <summary>
        /// numTexNaviText is 6, one per navigation direction before it.
        /// </summary>
        numTexNaviText,
    };

    public enum TextSize : int {
        e_TextSizeNon = 0,
        e_TextSizeLarge,
        e_TextSizeMedium,
        e_TextSizeSmall,
    };

    public enum TrialStartMode : int {
        e_TrialStarNormal = 0,
        e_TrialQuickStart,
    };

    /// <summary>
    /// The back vertices are 4 to 7, each 4 above the front vertex with the same corner: eFrontLTop
    /// 0 and eBackLTop 4.
    /// </summary>
    public enum VertexType : int {
        eFrontLTop = 0,
        eFrontRTop,
        eFrontRBtm,
        eFrontLBtm,
        eBackLTop,
        eBackRTop,
        eBackRBtm,
        eBackLBtm,
    };

    public enum ViewMode : int {
        eViewFront = 0,
        eViewBack,
        eViewLeft,
        eViewRight,
        eViewTop,
        eViewBottom,
        eViewPerspective,
        eViewOrtho,
    };

    /// <summary>
    /// eViewingFix and eViewingWalk share 0 with eViewingCamera, so only eViewingEye (1) is a
    /// separate stored value.
    /// </summary>
    public enum ViewingMode : int {
        eViewingCamera = 0,
        eViewingEye,
        eViewingFix = eViewingCamera,
        eViewingWalk = eViewingCamera,      // ウォークスルーはカメラ視点（eViewingCamera）で表す
    };

    /// <summary>
    /// Starts at 1, like the other disp-pattern enums, so eight patterns run from 1 to 8 and 0
    /// matches no member.
    /// </summary>
    public enum eCommentDispPattern : int {
        dispPattern1 = 1,
        dispPattern2,
        dispPattern3,
        dispPattern4,
        dispPattern5,
        dispPattern6,
        dispPattern7,
        dispPattern8,
    };

    /// <summary>
    /// Each _Reverse member is 4 above the plain member of the same direction: Right is 0 and
    /// Right_Reverse is 4.
    /// </summary>
    public enum eDimensionPointSelectedPattern : int {
        Right = 0,
        Top,
        Left,
        Bottom,
        Right_Reverse,
        Top_Reverse,
        Left_Reverse,
        Bottom_Reverse,
    };

    public enum eExportImportFileType : int {
        cadiy_std = 0,
        CsvFile,
    };

    public enum eExportType : int {
        ExportSelection = 0,
        ExportAll,
        /// <summary>
        /// ExportSelected is 0, the same as ExportSelection.
        /// </summary>
        ExportSelected = ExportSelection,
    };

    public enum eFaceSelectedPattern : int {
        Face_Default = 0,
        Pattern2,
        Pattern3,
        Pattern4,
        /// <summary>
        /// Pattern1 is declared last but is 0, the same as Face_Default; Pattern2 is 1.
        /// </summary>
        Pattern1 = Face_Default,
    };

    public enum eHistoryMenuItem : int {
        Pinned = 0,
        Unpinned,
        Delete,
    };

    public enum eImportType : int {
        AdditionalImport = 0,
        NewImport,
        /// <summary>
        /// AddingImport and MergeImport both equal AdditionalImport (0), so only NewImport (1) is a
        /// separate value.
        /// </summary>
        AddingImport = AdditionalImport,
        MergeImport = AdditionalImport,
    };

    /// <summary>
    /// The members count up from 0 as mType, mListItemType, mKey and PinValue (3).
    /// </summary>
    public enum eKeySeperatorPosition : int {
        mType = 0,
        mListItemType,
        mKey,
        PinValue,
    };

    public enum ePictureDispPattern : int {
        dispPattern1 = 1,
        dispPattern2,
        dispPattern3,
        dispPattern4,
    };

    /// <summary>
    /// Twelve patterns run from 1 to 12.
    /// </summary>
    public enum eProtractorDispPattern : int {
        dispPattern1 = 1,
        dispPattern2,
        dispPattern3,
        dispPattern4,
        dispPattern5,
        dispPattern6,
        dispPattern7,
        dispPattern8,
        dispPattern9,
        dispPattern10,
        dispPattern11,
        dispPattern12,
    };

    public enum eScrewDispPattern : int {
        dispPattern1 = 1,
        dispPattern2,
        dispPattern3,
        dispPattern4,
    };
}
