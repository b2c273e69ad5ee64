namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((MainWindow)(target)).Closed += new System.EventHandler(this.RibbonWindow_Closed);
                    ((MainWindow)(target)).Loaded += new System.Windows.RoutedEventHandler(this.RibbonWindow_Loaded);
                    ((MainWindow)(target)).ContentRendered += new System.EventHandler(this.Window_ContentRendered);
                    ((MainWindow)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.RibbonWindow_Closing);
                    ((MainWindow)(target)).DragOver += new System.Windows.DragEventHandler(this.MainWindow_DragOver);
                    ((MainWindow)(target)).Drop += new System.Windows.DragEventHandler(this.MainWindow_Drop);
                    ((MainWindow)(target)).LocationChanged += new System.EventHandler(this.MetroWindow_LocationChanged);
                    return;
                case 2:
                    this.mainMenuCadiy = ((System.Windows.Controls.Menu)(target));
                    return;
                case 3:
                    this.MenuNewDrawing = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuNewDrawing.Click += new System.Windows.RoutedEventHandler(this.MenuNewDrawing_Click);
                    return;
                case 4:
                    this.MenuOpenFile = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuOpenFile.SubmenuOpened += new System.Windows.RoutedEventHandler(this.MenuOpenFile_SubmenuOpened);
                    return;
                case 5:
                    this.MenuOpenModel = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuOpenModel.Click += new System.Windows.RoutedEventHandler(this.MenuOpenModel_Click);
                    return;
                case 6:
                    this.MenuOnlineModel = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuOnlineModel.Click += new System.Windows.RoutedEventHandler(this.MenuOnlineModel_Click);
                    return;
                case 7:
                    this.MenuFileHistory = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuFileHistory.SubmenuOpened += new System.Windows.RoutedEventHandler(this.MenuOpenFile_SubmenuOpened);
                    return;
                case 8:
                    this.MenuSave = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuSave.Click += new System.Windows.RoutedEventHandler(this.FileSave_Click);
                    return;
                case 9:
                    this.MenuSaveAs = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuSaveAs.Click += new System.Windows.RoutedEventHandler(this.MenuSaveAs_Click);
                    return;
                case 10:
                    this.MenuExport = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuExport.Click += new System.Windows.RoutedEventHandler(this.ExportWindow_Click);
                    return;
                case 11:
                    this.MenuPrint = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuPrint.Click += new System.Windows.RoutedEventHandler(this.PrinterWindow_Click);
                    return;
                case 12:
                    this.MenuExit = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuExit.Click += new System.Windows.RoutedEventHandler(this.MenuItem_Click);
                    return;
                case 13:
                    this.MenuEdit = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 14:
                    this.MenuEditUndo = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditUndo.Click += new System.Windows.RoutedEventHandler(this.EditUndo_Click);
                    return;
                case 15:
                    this.MenuEditRedo = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditRedo.Click += new System.Windows.RoutedEventHandler(this.EditRedo_Click);
                    return;
                case 16:
                    this.MenuEditContentCut = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditContentCut.Click += new System.Windows.RoutedEventHandler(this.EditContentCut_Click);
                    return;
                case 17:
                    this.MenuEditCopy = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditCopy.Click += new System.Windows.RoutedEventHandler(this.EditCopy_Click);
                    return;
                case 18:
                    this.MenuEditContentPaste = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditContentPaste.Click += new System.Windows.RoutedEventHandler(this.EditPaste_Click);
                    return;
                case 19:
                    this.MenuEditDelete = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditDelete.Click += new System.Windows.RoutedEventHandler(this.EditDelete_Click);
                    return;
                case 20:
                    this.MenuEditSelectAll = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditSelectAll.Click += new System.Windows.RoutedEventHandler(this.MenuEditSelectAll_Click);
                    return;
                case 21:
                    this.MenuEditGrouping = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditGrouping.Click += new System.Windows.RoutedEventHandler(this.MenuEditGrouping_Click);
                    return;
                case 22:
                    this.MenuEditUnGrouping = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditUnGrouping.Click += new System.Windows.RoutedEventHandler(this.MenuEditUnGrouping_Click);
                    return;
                case 23:
                    this.MenuOperation = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 24:
                    this.MenuEditMove = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditMove.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditMove_Checked);
                    return;
                case 25:
                    this.MenuEditFreeRot = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditFreeRot.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditRot_Checked);
                    return;
                case 26:
                    this.MenuEditSize = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditSize.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditSize_Checked);
                    return;
                case 27:
                    this.MenuEditCut = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditCut.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditCut_Checked);
                    return;
                case 28:
                    this.MenuEditRound = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditRound.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditRound_Checked);
                    return;
                case 29:
                    this.MenuEditPutFloor = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditPutFloor.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutFloor_Click);
                    return;
                case 30:
                    this.MenuEditPutDrop = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditPutDrop.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutDrop_Click);
                    return;
                case 31:
                    this.MenuEditPutFloorAll = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditPutFloorAll.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutFloorAll_Click);
                    return;
                case 32:
                    this.MenuEdtiCheckOverlap = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEdtiCheckOverlap.Click += new System.Windows.RoutedEventHandler(this.MenuEdtiCheckOverlap_Click);
                    return;
                case 33:
                    this.MenuEditAlignLength = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditAlignLength.Click += new System.Windows.RoutedEventHandler(this.MenuEditAlignLength_Click);
                    return;
                case 34:
                    this.MenuEditBoolean = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 35:
                    this.MenuEditBooleanUnit = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditBooleanUnit.Click += new System.Windows.RoutedEventHandler(this.MenuBoolean_Click);
                    this.MenuEditBooleanUnit.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 36:
                    this.MenuEditBooleanDifference = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditBooleanDifference.Click += new System.Windows.RoutedEventHandler(this.MenuBoolean_Click);
                    this.MenuEditBooleanDifference.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 37:
                    this.MenuEditBooleanIntersection = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditBooleanIntersection.Click += new System.Windows.RoutedEventHandler(this.MenuBoolean_Click);
                    this.MenuEditBooleanIntersection.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 38:
                    this.MenuEditLayoutFB = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 39:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 40:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 41:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 42:
                    this.MenuLayoutFBPitch = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuLayoutFBPitch.Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 43:
                    this.MenuEditLayoutLR = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 44:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 45:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 46:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 47:
                    this.MenuLayoutLRPitch = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuLayoutLRPitch.Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 48:
                    this.MenuEditLayoutTB = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 49:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 50:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 51:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 52:
                    this.MenuLayoutTBPitch = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuLayoutTBPitch.Click += new System.Windows.RoutedEventHandler(this.LayoutArrange_Click);
                    return;
                case 53:
                    this.MenuObject = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 54:
                    this.MenuObjectAdd = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuObjectAdd.Click += new System.Windows.RoutedEventHandler(this.tbButtonObjectAdd_Click);
                    return;
                case 55:
                    this.MenuObjectReplace = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuObjectReplace.Click += new System.Windows.RoutedEventHandler(this.MenuObjectReplace_Click);
                    return;
                case 56:
                    this.menuItemHistory = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 57:
                    this.MenuDrawingPartsAdd = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuDrawingPartsAdd.Click += new System.Windows.RoutedEventHandler(this.tbButtonDrawingPartsAdd_Click);
                    this.MenuDrawingPartsAdd.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 58:
                    this.MenuObjectPutFigCopy = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuObjectPutFigCopy.Click += new System.Windows.RoutedEventHandler(this.MenuObjectPutFigCopy_Click);
                    return;
                case 59:
                    this.MenuView = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 60:
                    this.MenuEditHide = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditHide.Click += new System.Windows.RoutedEventHandler(this.EditHide_Click);
                    return;
                case 61:
                    this.MenuEditShow = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditShow.Click += new System.Windows.RoutedEventHandler(this.MenuEditShow_Click);
                    return;
                case 62:
                    this.MenuViewEdgeOnly = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewEdgeOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewEdgeOnly_Checked);
                    return;
                case 63:
                    this.MenuViewFaceOnly = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewFaceOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceOnly_Checked);
                    return;
                case 64:
                    this.MenuViewFaceEdge = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewFaceEdge.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdge_Checked);
                    return;
                case 65:
                    this.MenuViewFaceEdgeAll = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewFaceEdgeAll.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdgeAll_Checked);
                    return;
                case 66:
                    this.MenuEditCapture = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuEditCapture.Click += new System.Windows.RoutedEventHandler(this.ButtonCapture_Click);
                    return;
                case 67:
                    this.MenuShadowEnable = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuShadowEnable.Click += new System.Windows.RoutedEventHandler(this.ButtonShadowEnable_Clicked);
                    return;
                case 68:
                    this.MenuFloor = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuFloor.Click += new System.Windows.RoutedEventHandler(this.ButtonFloor_Clicked);
                    return;
                case 69:
                    this.MenuOutlineStrong = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuOutlineStrong.Click += new System.Windows.RoutedEventHandler(this.ButtonOutlineStrong_Clicked);
                    return;
                case 70:
                    this.MenuPartsName = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 71:
                    this.MenuPartsNameOnly = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuPartsNameOnly.Click += new System.Windows.RoutedEventHandler(this.checkBoxPartsName_Click);
                    return;
                case 72:
                    this.MenuPartsNameIDOnly = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuPartsNameIDOnly.Click += new System.Windows.RoutedEventHandler(this.checkBoxPartsName_Click);
                    return;
                case 73:
                    this.MenuPartsNameAndID = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuPartsNameAndID.Click += new System.Windows.RoutedEventHandler(this.checkBoxPartsName_Click);
                    return;
                case 74:
                    this.MenuPartsNameNotDisplay = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuPartsNameNotDisplay.Click += new System.Windows.RoutedEventHandler(this.checkBoxPartsName_Click);
                    return;
                case 75:
                    this.MenuViewActualsize = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewActualsize.Click += new System.Windows.RoutedEventHandler(this.MenuViewPers_Click);
                    return;
                case 76:
                    this.MenuViewPersWeak = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewPersWeak.Click += new System.Windows.RoutedEventHandler(this.MenuViewPers_Click);
                    return;
                case 77:
                    this.MenuViewPersMedium = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewPersMedium.Click += new System.Windows.RoutedEventHandler(this.MenuViewPers_Click);
                    return;
                case 78:
                    this.MenuViewPersStrong = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewPersStrong.Click += new System.Windows.RoutedEventHandler(this.MenuViewPers_Click);
                    return;
                case 79:
                    this.MenuViewAxisWorld = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewAxisWorld.Click += new System.Windows.RoutedEventHandler(this.MenuViewAxis_Click);
                    return;
                case 80:
                    this.MenuViewAxisLocal = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewAxisLocal.Click += new System.Windows.RoutedEventHandler(this.MenuViewAxis_Click);
                    return;
                case 81:
                    this.MenuViewTop = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewTop.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 82:
                    this.MenuViewLeft = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewLeft.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 83:
                    this.MenuViewFront = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewFront.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 84:
                    this.MenuViewBottom = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewBottom.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 85:
                    this.MenuViewRight = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewRight.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 86:
                    this.MenuViewBack = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewBack.Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 87:
                    this.MenuViewEye = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewEye.Click += new System.Windows.RoutedEventHandler(this.MenuViewEye_Click);
                    return;
                case 88:
                    this.MenuViewRotCCW = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewRotCCW.Click += new System.Windows.RoutedEventHandler(this.MenuViewRotCCW_Click);
                    return;
                case 89:
                    this.MenuViewRotCW = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuViewRotCW.Click += new System.Windows.RoutedEventHandler(this.MenuViewRotCW_Click);
                    return;
                case 90:
                    this.MenuToolSettings = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolSettings.Click += new System.Windows.RoutedEventHandler(this.MenuToolSettings_Click);
                    return;
                case 91:
                    this.MenuToolTutorial = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolTutorial.Click += new System.Windows.RoutedEventHandler(this.MenuToolTutorial_Click);
                    return;
                case 92:
                    this.MenuToolCalculater = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolCalculater.Click += new System.Windows.RoutedEventHandler(this.MenuToolCalculater_Click);
                    return;
                case 93:
                    this.MenuToolHelp = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolHelp.Click += new System.Windows.RoutedEventHandler(this.MenuToolHelp_Click);
                    return;
                case 94:
                    this.MenuToolManual = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolManual.Click += new System.Windows.RoutedEventHandler(this.MenuToolManual_Click);
                    return;
                case 95:
                    this.MenuToolOfficialSite = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolOfficialSite.Click += new System.Windows.RoutedEventHandler(this.MenuToolSite_Click);
                    return;
                case 96:
                    this.MenuToolSimpleDeflection = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolSimpleDeflection.Click += new System.Windows.RoutedEventHandler(this.MenuToolSimpleDeflection_Click);
                    return;
                case 97:
                    this.MenuToolProductInfo = ((System.Windows.Controls.MenuItem)(target));
                    this.MenuToolProductInfo.Click += new System.Windows.RoutedEventHandler(this.MenuToolProductInfo_Click);
                    return;
                case 98:
                    this.progressBar_Installer = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 99:
                    this.tbInstaller = ((System.Windows.Controls.Button)(target));
                    this.tbInstaller.Click += new System.Windows.RoutedEventHandler(this.tbInstaller_click);
                    return;
                case 100:
                    this.stackInstallTooltip = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 101:
                    this.stackPanelArticlesAndTwitter = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 102:
                    this.CountingBadge_NewArticles = ((MaterialDesignThemes.Wpf.Badged)(target));
                    return;
                case 103:
                    this.buttonDisplayNews = ((System.Windows.Controls.Button)(target));
                    this.buttonDisplayNews.Click += new System.Windows.RoutedEventHandler(this.CountingNewArticlesButton_OnClick);
                    return;
                case 104:
                    this.ButtonPostingCaptureToTwitter = ((System.Windows.Controls.Button)(target));
                    this.ButtonPostingCaptureToTwitter.Click += new System.Windows.RoutedEventHandler(this.ButtonClick_PostingCaptureToTwitter);
                    return;
                case 105:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonUserAccount_Click);
                    return;
                case 106:
                    this.labelUserAccount = ((System.Windows.Controls.Label)(target));
                    return;
                case 107:
                    this.ToolBarSelection = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 108:
                    this.tbMenuHome = ((System.Windows.Controls.ComboBoxItem)(target));
                    this.tbMenuHome.Selected += new System.Windows.RoutedEventHandler(this.ChangeToolBar_Click);
                    return;
                case 109:
                    this.tbMenuView = ((System.Windows.Controls.ComboBoxItem)(target));
                    this.tbMenuView.Selected += new System.Windows.RoutedEventHandler(this.ChangeToolBar_Click);
                    return;
                case 110:
                    this.tbMenuMaterial = ((System.Windows.Controls.ComboBoxItem)(target));
                    this.tbMenuMaterial.Selected += new System.Windows.RoutedEventHandler(this.ChangeToolBar_Click);
                    return;
                case 111:
                    this.tbMenuCutList = ((System.Windows.Controls.ComboBoxItem)(target));
                    this.tbMenuCutList.Selected += new System.Windows.RoutedEventHandler(this.ChangeToolBar_Click);
                    return;
                case 112:
                    this.tbMenuWalkthrough = ((System.Windows.Controls.ComboBoxItem)(target));
                    this.tbMenuWalkthrough.Selected += new System.Windows.RoutedEventHandler(this.ChangeToolBar_Click);
                    return;
                case 113:
                    this.tbMenuObjectAdd = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 114:
                    this.tbMenuObjectReplace = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 115:
                    this.ToolBarHome = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarHome.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBar_IsVisibleChanged);
                    return;
                case 116:
                    this.ToolBar_Home = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 117:
                    this.tbButtonSave = ((System.Windows.Controls.Button)(target));
                    this.tbButtonSave.Click += new System.Windows.RoutedEventHandler(this.FileSave_Click);
                    return;
                case 118:
                    this.ButtonPrint = ((System.Windows.Controls.Button)(target));
                    this.ButtonPrint.Click += new System.Windows.RoutedEventHandler(this.PrinterWindow_Click);
                    return;
                case 119:
                    this.tbButtonUndo = ((System.Windows.Controls.Button)(target));
                    this.tbButtonUndo.Click += new System.Windows.RoutedEventHandler(this.EditUndo_Click);
                    return;
                case 120:
                    this.tbButtonRedo = ((System.Windows.Controls.Button)(target));
                    this.tbButtonRedo.Click += new System.Windows.RoutedEventHandler(this.EditRedo_Click);
                    return;
                case 121:
                    this.tbButtonEditContentCut = ((System.Windows.Controls.Button)(target));
                    this.tbButtonEditContentCut.Click += new System.Windows.RoutedEventHandler(this.EditContentCut_Click);
                    return;
                case 122:
                    this.tbButtonEditCopy = ((System.Windows.Controls.Button)(target));
                    this.tbButtonEditCopy.Click += new System.Windows.RoutedEventHandler(this.EditCopy_Click);
                    return;
                case 123:
                    this.tbButtonEditPaste = ((System.Windows.Controls.Button)(target));
                    this.tbButtonEditPaste.Click += new System.Windows.RoutedEventHandler(this.EditPaste_Click);
                    return;
                case 124:
                    ((MaterialDesignThemes.Wpf.PopupBox)(target)).Opened += new System.Windows.RoutedEventHandler(this.GruopingPopupBox_Opened);
                    return;
                case 125:
                    this.ListView_Grouping = ((System.Windows.Controls.ListView)(target));
                    this.ListView_Grouping.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.GroupingListView_SelectionChanged);
                    return;
                case 126:
                    this.toolBarHome_ListViewItem_Grouping = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 127:
                    this.tbButtonGrouping = ((System.Windows.Controls.Button)(target));
                    this.tbButtonGrouping.Click += new System.Windows.RoutedEventHandler(this.MenuEditGrouping_Click);
                    return;
                case 128:
                    this.toolBarHome_ListViewItem_UnGrouping = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 129:
                    this.tbButtonUngrouping = ((System.Windows.Controls.Button)(target));
                    this.tbButtonUngrouping.Click += new System.Windows.RoutedEventHandler(this.MenuEditUnGrouping_Click);
                    return;
                case 130:
                    ((MaterialDesignThemes.Wpf.PopupBox)(target)).Opened += new System.Windows.RoutedEventHandler(this.ShowOrHidePopupBox_Opened);
                    return;
                case 131:
                    this.ListView_ShowOrHide = ((System.Windows.Controls.ListView)(target));
                    this.ListView_ShowOrHide.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ShowOrHideListView_SelectionChanged);
                    return;
                case 132:
                    this.toolBarHome_ListViewItem_SelectedHide = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 133:
                    this.tbButtonSelectedHide = ((System.Windows.Controls.Button)(target));
                    this.tbButtonSelectedHide.Click += new System.Windows.RoutedEventHandler(this.EditHide_Click);
                    return;
                case 134:
                    this.toolBarHome_ListViewItem_ShowAll = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 135:
                    this.tbButtonSelectedShowAll = ((System.Windows.Controls.Button)(target));
                    this.tbButtonSelectedShowAll.Click += new System.Windows.RoutedEventHandler(this.MenuEditShow_Click);
                    return;
                case 136:
                    this.tbButtonObjectAdd = ((System.Windows.Controls.Button)(target));
                    this.tbButtonObjectAdd.Click += new System.Windows.RoutedEventHandler(this.tbButtonObjectAdd_Click);
                    return;
                case 137:
                    this.tbButtonEditMove = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditMove.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditMove_Checked);
                    return;
                case 138:
                    this.tbButtonEditFreeRot = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditFreeRot.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditRot_Checked);
                    return;
                case 139:
                    this.tbButtonEditSize = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditSize.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditSize_Checked);
                    return;
                case 140:
                    this.tbButtonEditCut = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditCut.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditCut_Checked);
                    return;
                case 141:
                    this.tbButtonEditRound = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditRound.Click += new System.Windows.RoutedEventHandler(this.tbButtonEditRound_Checked);
                    return;
                case 142:
                    this.tbButtonEditDrawingParts = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonEditDrawingParts.Checked += new System.Windows.RoutedEventHandler(this.ToggleButtonDrawingParts_Checked);
                    this.tbButtonEditDrawingParts.Unchecked += new System.Windows.RoutedEventHandler(this.ToggleButtonDrawingParts_Unchecked);
                    this.tbButtonEditDrawingParts.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 143:
                    this.ToggoleButtonDistanceCommand = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggoleButtonDistanceCommand.Checked += new System.Windows.RoutedEventHandler(this.ToggleButtonDistanceCommand_Checked);
                    this.ToggoleButtonDistanceCommand.Unchecked += new System.Windows.RoutedEventHandler(this.ToggleButtonDistanceCommand_Unchecked);
                    this.ToggoleButtonDistanceCommand.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.LmitModeControl_IsEnabledChanged);
                    return;
                case 144:
                    ((MaterialDesignThemes.Wpf.PopupBox)(target)).Opened += new System.Windows.RoutedEventHandler(this.SpecialMovePopupBox_Opened);
                    return;
                case 145:
                    this.ListView_SpecialMove = ((System.Windows.Controls.ListView)(target));
                    this.ListView_SpecialMove.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SpecialMoveListView_SelectionChanged);
                    return;
                case 146:
                    this.toolBarHome_ListViewItem_PutFloor = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 147:
                    this.tbButtonPutFloor = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPutFloor.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutFloor_Click);
                    return;
                case 148:
                    this.toolBarHome_ListViewItem_PutDrop = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 149:
                    this.tbButtonPutDrop = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPutDrop.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutDrop_Click);
                    return;
                case 150:
                    this.toolBarHome_ListViewItem_PutFloorAll = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 151:
                    this.tbButtonPutFloorAll = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPutFloorAll.Click += new System.Windows.RoutedEventHandler(this.tbButtonPutFloorAll_Click);
                    return;
                case 152:
                    this.HomeGroupProcess_PopupBox = ((MaterialDesignThemes.Wpf.PopupBox)(target));
                    this.HomeGroupProcess_PopupBox.Opened += new System.Windows.RoutedEventHandler(this.BooleanPopupBox_Opened);
                    return;
                case 153:
                    this.ListView_Boolean = ((System.Windows.Controls.ListView)(target));
                    this.ListView_Boolean.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.BooleanListView_SelectionChanged);
                    return;
                case 154:
                    this.toolBarHome_ListViewItem_ProcessUnion = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 155:
                    this.tbButtonObjectProcessUnion = ((System.Windows.Controls.Button)(target));
                    this.tbButtonObjectProcessUnion.Click += new System.Windows.RoutedEventHandler(this.tbButtonBoolean_Click);
                    return;
                case 156:
                    this.toolBarHome_ListViewItem_ProcessDifference = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 157:
                    this.tbButtonProcessDifference = ((System.Windows.Controls.Button)(target));
                    this.tbButtonProcessDifference.Click += new System.Windows.RoutedEventHandler(this.tbButtonBoolean_Click);
                    return;
                case 158:
                    this.toolBarHome_ListViewItem_ProcessIntersection = ((System.Windows.Controls.ListViewItem)(target));
                    return;
                case 159:
                    this.tbButtonObjectProcessIntersection = ((System.Windows.Controls.Button)(target));
                    this.tbButtonObjectProcessIntersection.Click += new System.Windows.RoutedEventHandler(this.tbButtonBoolean_Click);
                    return;
                case 160:
                    this.ToggleButtonLayout = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ToggleButtonLayout.Checked += new System.Windows.RoutedEventHandler(this.ToggleButtonLayout_Checked);
                    this.ToggleButtonLayout.Unchecked += new System.Windows.RoutedEventHandler(this.ToggleButtonLayout_Unchecked);
                    return;
                case 161:
                    this.ButtonCutList = ((System.Windows.Controls.Button)(target));
                    this.ButtonCutList.Click += new System.Windows.RoutedEventHandler(this.ButtonCutList_Click);
                    return;
                case 162:
                    this.ToolBarView = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarView.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBar_IsVisibleChanged);
                    return;
                case 163:
                    this.ToolBar_View = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 164:
                    this.spanelViewObj = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 165:
                    this.tbRadioViewEdgeOnly = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioViewEdgeOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewEdgeOnly_Checked);
                    return;
                case 166:
                    this.tbRadioViewFaceOnly = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioViewFaceOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceOnly_Checked);
                    return;
                case 167:
                    this.tbRadioViewFaceEdge = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioViewFaceEdge.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdge_Checked);
                    return;
                case 168:
                    this.tbRadioViewFaceEdgeAll = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioViewFaceEdgeAll.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdgeAll_Checked);
                    return;
                case 169:
                    this.spanelAxis = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 170:
                    this.tbRadioAxisWorld = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioAxisWorld.Click += new System.Windows.RoutedEventHandler(this.tbRadioAxis_Checked);
                    return;
                case 171:
                    this.tbRadioAxisLocal = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioAxisLocal.Click += new System.Windows.RoutedEventHandler(this.tbRadioAxis_Checked);
                    return;
                case 172:
                    this.spanelViewText = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 173:
                    this.tbComboBoxTextSize = ((System.Windows.Controls.ComboBox)(target));
                    this.tbComboBoxTextSize.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tbComboBoxTextSize_SelectionChanged);
                    return;
                case 174:
                    this.tbCheckBoxTextBillboard = ((System.Windows.Controls.CheckBox)(target));
                    this.tbCheckBoxTextBillboard.Checked += new System.Windows.RoutedEventHandler(this.tbCheckBoxTextBillboard_Checked);
                    this.tbCheckBoxTextBillboard.Unchecked += new System.Windows.RoutedEventHandler(this.tbCheckBoxTextBillboard_Checked);
                    return;
                case 175:
                    this.spanelViewCapture = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 176:
                    this.ButtonCapture = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ButtonCapture.Click += new System.Windows.RoutedEventHandler(this.ButtonCapture_Click);
                    return;
                case 177:
                    this.spanelView360 = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 178:
                    this.ButtonCameraAround = ((System.Windows.Controls.Button)(target));
                    this.ButtonCameraAround.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCameraAround_Click);
                    return;
                case 179:
                    this.tbButtonPlayAuto = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.tbButtonPlayAuto.Click += new System.Windows.RoutedEventHandler(this.tbButtonPlayAuto_Click);
                    return;
                case 180:
                    this.comboPlay_StopTime = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 181:
                    this.tbButtonViewReturnHome = ((System.Windows.Controls.Button)(target));
                    this.tbButtonViewReturnHome.Click += new System.Windows.RoutedEventHandler(this.tbButtonReturnHome_Click);
                    return;
                case 182:
                    this.ToolBarMaterial = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarMaterial.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBar_IsVisibleChanged);
                    return;
                case 183:
                    this.ToolBar_Material = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 184:
                    this.tbRadioPaintMode = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioPaintMode.Checked += new System.Windows.RoutedEventHandler(this.PaintStyle_Checked);
                    return;
                case 185:
                    this.tbRadioEraceMode = ((System.Windows.Controls.RadioButton)(target));
                    this.tbRadioEraceMode.Checked += new System.Windows.RoutedEventHandler(this.PaintStyle_Checked);
                    return;
                case 186:
                    this.tbButtonPaintAllNonPaint = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintAllNonPaint.Click += new System.Windows.RoutedEventHandler(this.tbButtonPaintAllNonPaint_Click);
                    return;
                case 187:
                    this.tbButtonPaintSelectObj = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintSelectObj.Click += new System.Windows.RoutedEventHandler(this.tbButtonPaintSelectObj_Click);
                    return;
                case 188:
                    this.tbButtonPaintSetSave = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintSetSave.Click += new System.Windows.RoutedEventHandler(this.tbButtonPaintSetSave_Click);
                    return;
                case 189:
                    this.tbButtonPaintListExport = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintListExport.Click += new System.Windows.RoutedEventHandler(this.tbButtonPaintListExport_Click);
                    return;
                case 190:
                    this.tbButtonPaintListImport = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintListImport.Click += new System.Windows.RoutedEventHandler(this.tbButtonPaintListImport_Click);
                    return;
                case 191:
                    this.tbButtonPaintReturnHome = ((System.Windows.Controls.Button)(target));
                    this.tbButtonPaintReturnHome.Click += new System.Windows.RoutedEventHandler(this.tbButtonReturnHome_Click);
                    return;
                case 192:
                    this.ToolBarCutList = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarCutList.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBarCutList_IsVisibleChanged);
                    return;
                case 193:
                    this.ToolBar_CutList = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 194:
                    this.LabelCutListCutOffset = ((System.Windows.Controls.Label)(target));
                    return;
                case 195:
                    this.spinnerCutOffset = ((System.Windows.Controls.Slider)(target));
                    this.spinnerCutOffset.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.spinnerCutOffset_ValueChanged);
                    return;
                case 196:
                    this.sliderCutListZoom = ((System.Windows.Controls.Slider)(target));
                    this.sliderCutListZoom.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Slider_ValueChanged);
                    return;
                case 197:
                    this.tbButtonCutListReset = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListReset.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCutListRemake_Click);
                    return;
                case 198:
                    this.tbButtonCutListPartsTB = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListPartsTB.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCutListPartsReverseTB_Click);
                    return;
                case 199:
                    this.tbButtonCutListPartsLR = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListPartsLR.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCutListPartsReverseLR_Click);
                    return;
                case 200:
                    this.tbButtonCutListPartsRot = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListPartsRot.Click += new System.Windows.RoutedEventHandler(this.tbButtonCutListPartsRot_Click);
                    return;
                case 201:
                    this.tbButtonCutListBasePartsUp = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListBasePartsUp.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListExchgUpper_Click);
                    return;
                case 202:
                    this.tbButtonCutListBasePartsDown = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListBasePartsDown.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListExchangeLower_Click);
                    return;
                case 203:
                    this.tbButtonCutListPartsText = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListPartsText.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCutListPartsText_Click);
                    return;
                case 204:
                    this.tbButtonCutListNewPage = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListNewPage.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCutListNewPage_Click);
                    return;
                case 205:
                    this.tbButtonCutListFolderColor = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.tbButtonCutListFolderColor.Click += new System.Windows.RoutedEventHandler(this.tbButtonCutListFolderColor_Click);
                    return;
                case 206:
                    this.tbButtonCutListPrint = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListPrint.Click += new System.Windows.RoutedEventHandler(this.tbButtonCutListPrintPreview_Click);
                    return;
                case 207:
                    this.stackPanelKicoribin = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 208:
                    this.tbButtonEPreCutService = ((System.Windows.Controls.Button)(target));
                    this.tbButtonEPreCutService.Click += new System.Windows.RoutedEventHandler(this.tbButtonEPreCutService_Click);
                    return;
                case 209:
                    this.tbButtonCutListReturnHome = ((System.Windows.Controls.Button)(target));
                    this.tbButtonCutListReturnHome.Click += new System.Windows.RoutedEventHandler(this.tbButtonReturnHome_Click);
                    return;
                case 210:
                    this.ToolBarObjectAdd = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarObjectAdd.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBar_IsVisibleChanged);
                    return;
                case 211:
                    this.ToolBar_ObjectAdd = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 212:
                    this.gridStandardAdd = ((System.Windows.Controls.Grid)(target));
                    return;
                case 213:
                    this.textBoxStandardSearch = ((System.Windows.Controls.TextBox)(target));
                    this.textBoxStandardSearch.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.textBoxStandardSearch_TextChanged);
                    return;
                case 214:
                    this.spanelStandardAddButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 215:
                    this.buttonStandardAddContinuous = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardAddContinuous.Click += new System.Windows.RoutedEventHandler(this.buttonStandardAdd_Click);
                    return;
                case 216:
                    this.buttonStandardAdd = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardAdd.Click += new System.Windows.RoutedEventHandler(this.buttonStandardAdd_Click);
                    return;
                case 217:
                    this.spanelReplaxeButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 218:
                    this.chkboxPreserveWidth = ((System.Windows.Controls.CheckBox)(target));
                    this.chkboxPreserveWidth.Click += new System.Windows.RoutedEventHandler(this.PreserverCheckBox_Clicked);
                    return;
                case 219:
                    this.chkboxPreserveLength = ((System.Windows.Controls.CheckBox)(target));
                    this.chkboxPreserveLength.Click += new System.Windows.RoutedEventHandler(this.PreserverCheckBox_Clicked);
                    return;
                case 220:
                    this.buttonStandardReplace = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardReplace.Click += new System.Windows.RoutedEventHandler(this.buttonStandardReplace_Click);
                    return;
                case 221:
                    this.wpanelStandardEdit = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 222:
                    this.wpanelStandardOnlyEdit = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 223:
                    this.spanelStdEditTypeAdd = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 224:
                    this.buttonStdEditTypeAdd = ((System.Windows.Controls.Button)(target));
                    this.buttonStdEditTypeAdd.Click += new System.Windows.RoutedEventHandler(this.buttonStdEditTypeAdd_Click);
                    return;
                case 225:
                    this.TextBlockStdEditTypeAdd = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 226:
                    this.StackPanelStandardAddButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 227:
                    this.buttonStdEditStdAdd = ((System.Windows.Controls.Button)(target));
                    this.buttonStdEditStdAdd.Click += new System.Windows.RoutedEventHandler(this.buttonStdEditStdAdd_Click);
                    return;
                case 228:
                    this.TextBlockStdEditStdAdd = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 229:
                    this.StackPanelStandardEditButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 230:
                    this.buttonStandardValueEdit = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardValueEdit.Click += new System.Windows.RoutedEventHandler(this.buttonStandardValueEdit_Click);
                    return;
                case 231:
                    this.StackPanelStandardDelButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 232:
                    this.buttonStndardDel = ((System.Windows.Controls.Button)(target));
                    this.buttonStndardDel.Click += new System.Windows.RoutedEventHandler(this.buttonStandardDelete_Click);
                    return;
                case 233:
                    this.StackPanelStdUpDownButtons = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 234:
                    this.buttonStndardUp = ((System.Windows.Controls.Button)(target));
                    this.buttonStndardUp.Click += new System.Windows.RoutedEventHandler(this.buttonStandardMoveUp_Click);
                    return;
                case 235:
                    this.buttonStndardDown = ((System.Windows.Controls.Button)(target));
                    this.buttonStndardDown.Click += new System.Windows.RoutedEventHandler(this.buttonStandardMoveDown_Click);
                    return;
                case 236:
                    this.wpanelModelListMove = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 237:
                    this.StackPanelNewGenreButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 238:
                    this.buttonNewGenre = ((System.Windows.Controls.Button)(target));
                    this.buttonNewGenre.Click += new System.Windows.RoutedEventHandler(this.buttonNewGenre_Click);
                    return;
                case 239:
                    this.TextBlockNewGenre = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 240:
                    this.StackPanelPolygonInportButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 241:
                    this.buttonPolygonInport = ((System.Windows.Controls.Button)(target));
                    this.buttonPolygonInport.Click += new System.Windows.RoutedEventHandler(this.buttonPolygonInport_Click);
                    return;
                case 242:
                    this.TextBlockPolygonInport = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 243:
                    this.StackPanelPolygonEditButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 244:
                    this.buttonPolygonEdit = ((System.Windows.Controls.Button)(target));
                    this.buttonPolygonEdit.Click += new System.Windows.RoutedEventHandler(this.buttonPolygonEdit_Click);
                    return;
                case 245:
                    this.StackPanelPartsModelDelButton = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 246:
                    this.ButtonPolygonDelete = ((System.Windows.Controls.Button)(target));
                    this.ButtonPolygonDelete.Click += new System.Windows.RoutedEventHandler(this.buttonStandardDelete_Click);
                    return;
                case 247:
                    this.StackPanelModelGroupUpDown = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 248:
                    this.buttonModelGroupUp = ((System.Windows.Controls.Button)(target));
                    this.buttonModelGroupUp.Click += new System.Windows.RoutedEventHandler(this.buttonModelGroupUp_Click);
                    return;
                case 249:
                    this.buttonModelGroupDown = ((System.Windows.Controls.Button)(target));
                    this.buttonModelGroupDown.Click += new System.Windows.RoutedEventHandler(this.buttonModelGroupDown_Click);
                    return;
                case 250:
                    this.buttonOnlineParts = ((System.Windows.Controls.Button)(target));
                    this.buttonOnlineParts.Click += new System.Windows.RoutedEventHandler(this.buttonOnlineParts_Click);
                    return;
                case 251:
                    this.TextBlockOnlineParts = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 252:
                    this.stackPanelStandardShape = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 253:
                    this.buttonStandardShape = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardShape.Click += new System.Windows.RoutedEventHandler(this.buttonStandardShape_Click);
                    return;
                case 254:
                    this.TextBlockStandardShape = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 255:
                    this.groupStandardEdit = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 256:
                    this.ToggleButtonStandardEditMode = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ToggleButtonStandardEditMode.Click += new System.Windows.RoutedEventHandler(this.ToggleButtonStandardEditMode_Click);
                    return;
                case 257:
                    this.buttonStandardSave = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardSave.Click += new System.Windows.RoutedEventHandler(this.buttonStandardSave_Click);
                    return;
                case 258:
                    this.buttonStandardExportDatFile = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardExportDatFile.Click += new System.Windows.RoutedEventHandler(this.buttonStandardExport_Click);
                    return;
                case 259:
                    this.buttonStandardImportDatFile = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardImportDatFile.Click += new System.Windows.RoutedEventHandler(this.buttonStandardImport_Click);
                    return;
                case 260:
                    this.buttonStandardExport = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardExport.Click += new System.Windows.RoutedEventHandler(this.buttonStandardExport_Click);
                    return;
                case 261:
                    this.buttonStandardImport = ((System.Windows.Controls.Button)(target));
                    this.buttonStandardImport.Click += new System.Windows.RoutedEventHandler(this.buttonStandardImport_Click);
                    return;
                case 262:
                    this.StackPanelResetStandard = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 263:
                    this.ButtonResetStandard = ((System.Windows.Controls.Button)(target));
                    this.ButtonResetStandard.Click += new System.Windows.RoutedEventHandler(this.ButtonResetStandard_Click);
                    return;
                case 264:
                    this.separatorStandardHome = ((System.Windows.Controls.Separator)(target));
                    return;
                case 265:
                    this.tbButtonObjectReturnHome = ((System.Windows.Controls.Button)(target));
                    this.tbButtonObjectReturnHome.Click += new System.Windows.RoutedEventHandler(this.tbButtonReturnHome_Click);
                    return;
                case 266:
                    this.ToolBarWalkthrough = ((System.Windows.Controls.ToolBarTray)(target));
                    this.ToolBarWalkthrough.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.ToolBar_IsVisibleChanged);
                    return;
                case 267:
                    this.ToolBar_Walkthrough = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 268:
                    this.spanelWalkthroughObj = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 269:
                    this.tbButtonWalkthroughEdgeOnly = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonWalkthroughEdgeOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewEdgeOnly_Checked);
                    return;
                case 270:
                    this.tbButtonWalkthroughFaceOnly = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonWalkthroughFaceOnly.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceOnly_Checked);
                    return;
                case 271:
                    this.tbButtonWalkthroughFaceEdge = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonWalkthroughFaceEdge.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdge_Checked);
                    return;
                case 272:
                    this.tbButtonWalkthroughFaceEdgeAll = ((System.Windows.Controls.RadioButton)(target));
                    this.tbButtonWalkthroughFaceEdgeAll.Click += new System.Windows.RoutedEventHandler(this.tbButtonViewFaceEdgeAll_Checked);
                    return;
                case 273:
                    this.spanelWalkthroughCapture = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 274:
                    this.ButtonWalkthroughCapture = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.ButtonWalkthroughCapture.Click += new System.Windows.RoutedEventHandler(this.ButtonCapture_Click);
                    return;
                case 275:
                    this.spanelWalkthrough360 = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 276:
                    this.ButtonWalkthroughCameraAround = ((System.Windows.Controls.Button)(target));
                    this.ButtonWalkthroughCameraAround.Click += new System.Windows.RoutedEventHandler(this.rbnButtonCameraAround_Click);
                    return;
                case 277:
                    this.tbButtonWalkthroughPlayAuto = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.tbButtonWalkthroughPlayAuto.Click += new System.Windows.RoutedEventHandler(this.tbButtonPlayAuto_Click);
                    return;
                case 278:
                    this.comboPlay_WalkthroughStopTime = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 279:
                    this.spanelViewWalkthrough = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 280:
                    this.LabelWalkthroughEye = ((System.Windows.Controls.Label)(target));
                    return;
                case 281:
                    this.sliderWalkthroughEye = ((System.Windows.Controls.Slider)(target));
                    this.sliderWalkthroughEye.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.scrollBarWalkthroughEye_ValueChanged);
                    return;
                case 282:
                    this.comboWalkthroughLevel = ((System.Windows.Controls.ComboBox)(target));
                    this.comboWalkthroughLevel.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboWalkthroughLevel_SelectionChanged);
                    return;
                case 283:
                    this.toggleButtonWTFloorCheck = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    return;
                case 284:
                    this.tbButtonWalkthroughReturnHome = ((System.Windows.Controls.Button)(target));
                    this.tbButtonWalkthroughReturnHome.Click += new System.Windows.RoutedEventHandler(this.tbButtonReturnHome_Click);
                    return;
                case 285:
                    this.MainGrid = ((System.Windows.Controls.Grid)(target));
                    return;
                case 286:
                    this.gridModeSelectionSidePanel = ((System.Windows.Controls.Grid)(target));
                    return;
                case 287:
                    this.SidePanel_ButtonSelect = ((System.Windows.Controls.RadioButton)(target));
                    this.SidePanel_ButtonSelect.Checked += new System.Windows.RoutedEventHandler(this.SidePanel_ModeButtonChecked);
                    return;
                case 288:
                    this.SidePanel_ButtonMultipleSelection = ((System.Windows.Controls.RadioButton)(target));
                    this.SidePanel_ButtonMultipleSelection.Checked += new System.Windows.RoutedEventHandler(this.SidePanel_ModeButtonChecked);
                    return;
                case 289:
                    this.SidePanel_ButtonZoom = ((System.Windows.Controls.RadioButton)(target));
                    this.SidePanel_ButtonZoom.Checked += new System.Windows.RoutedEventHandler(this.SidePanel_ModeButtonChecked);
                    return;
                case 290:
                    this.SidePanel_ButtonPan = ((System.Windows.Controls.RadioButton)(target));
                    this.SidePanel_ButtonPan.Checked += new System.Windows.RoutedEventHandler(this.SidePanel_ModeButtonChecked);
                    return;
                case 291:
                    this.SidePanel_ButtonCameraRotate = ((System.Windows.Controls.RadioButton)(target));
                    this.SidePanel_ButtonCameraRotate.Checked += new System.Windows.RoutedEventHandler(this.SidePanel_ModeButtonChecked);
                    return;
                case 292:
                    this.gridSplitterModeSelectionPanel = ((System.Windows.Controls.GridSplitter)(target));
                    return;
                case 293:
                    this.gridCutListSidePanel = ((System.Windows.Controls.Grid)(target));
                    this.gridCutListSidePanel.SizeChanged += new System.Windows.SizeChangedEventHandler(this.GridCutListSidePanel_SizeChanged);
                    return;
                case 294:
                    this.stackPanelCutListMain = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 295:
                    this.gridCutList = ((System.Windows.Controls.Grid)(target));
                    return;
                case 296:
                    this.stackPanelCutList = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 297:
                    this.canvasCutList = ((System.Windows.Controls.Canvas)(target));
                    this.canvasCutList.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.canvasCutList_PreviewMouseLeftButtonDown);
                    this.canvasCutList.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.canvasCutList_PreviewMouseMove);
                    this.canvasCutList.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.canvasCutList_PreviewMouseLeftButtonUp);
                    this.canvasCutList.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.canvasCutList_PreviewMouseRightButtonDown);
                    this.canvasCutList.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.canvasCutList_ContextMenuOpening);
                    this.canvasCutList.ContextMenuClosing += new System.Windows.Controls.ContextMenuEventHandler(this.CanvasCutList_ContextMenuClosing);
                    return;
                case 298:
                    this.contextMenuCutList = ((System.Windows.Controls.ContextMenu)(target));
                    return;
                case 299:
                    this.contextMenuCutListSizeChange = ((System.Windows.Controls.MenuItem)(target));
                    return;
                case 300:
                    this.contextMenuCutListSizeFit = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListSizeFit.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListSizeFit_Click);
                    return;
                case 301:
                    this.contextMenuCutListExchgUpper = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListExchgUpper.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListExchgUpper_Click);
                    return;
                case 302:
                    this.contextMenuCutListExchgLower = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListExchgLower.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListExchangeLower_Click);
                    return;
                case 303:
                    this.contextMenuCutListSizeArrange = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListSizeArrange.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListSizeArrange_Click);
                    return;
                case 304:
                    this.contextMenuCutListDelete = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListDelete.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListDelete_Click);
                    return;
                case 305:
                    this.contextMenuCutListPartsSeparate = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListPartsSeparate.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListPartsSeparate_Click);
                    return;
                case 306:
                    this.contextMenuCutListPartsRemove = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListPartsRemove.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListPartsRemove_Click);
                    return;
                case 307:
                    this.contextMenuCutListPartsNameEdit = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuCutListPartsNameEdit.Click += new System.Windows.RoutedEventHandler(this.contextMenuCutListPartsNameEdit_Click);
                    return;
                case 308:
                    this.gridAgregateList = ((System.Windows.Controls.Grid)(target));
                    return;
                case 309:
                    this.cutAggregateList = ((CutAggregateList)(target));
                    return;
                case 310:
                    this.gridPaintAgregateList = ((System.Windows.Controls.Grid)(target));
                    return;
                case 311:
                    this.paintAggregateList = ((PaintAggregateList)(target));
                    return;
                case 312:
                    this.gridSplitterCutListPanel = ((System.Windows.Controls.GridSplitter)(target));
                    return;
                case 313:
                    this.gridStandardPanel = ((System.Windows.Controls.Grid)(target));
                    this.gridStandardPanel.SizeChanged += new System.Windows.SizeChangedEventHandler(this.GridStandardPanel_SizeChanged);
                    return;
                case 314:
                    this.GridStandardSet = ((System.Windows.Controls.Grid)(target));
                    return;
                case 315:
                    this.ComboBoxStandardSet = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBoxStandardSet.DropDownClosed += new System.EventHandler(this.ComboBoxStandardSet_DropDownClosed);
                    this.ComboBoxStandardSet.DropDownOpened += new System.EventHandler(this.ComboBoxStandardSet_DropDownOpened);
                    return;
                case 316:
                    this.StackPanelStdEditButtons = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 317:
                    this.ButtonStandardSetEdit = ((System.Windows.Controls.Button)(target));
                    this.ButtonStandardSetEdit.Click += new System.Windows.RoutedEventHandler(this.ButtonStandardSetEdit_Click);
                    return;
                case 318:
                    this.ButtonStandardSetDelete = ((System.Windows.Controls.Button)(target));
                    this.ButtonStandardSetDelete.Click += new System.Windows.RoutedEventHandler(this.ButtonStandardSetDelete_Click);
                    return;
                case 319:
                    this.ButtonStandardSetCopy = ((System.Windows.Controls.Button)(target));
                    this.ButtonStandardSetCopy.Click += new System.Windows.RoutedEventHandler(this.ButtonStandardSetCopy_Click);
                    return;
                case 320:
                    this.GridContainerStdButton = ((System.Windows.Controls.Grid)(target));
                    return;
                case 321:
                    this.StackPanelButtonLumber = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 322:
                    this.ToggleButtonLumber = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonLumber.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 323:
                    this.StackPanelButtonPineBoard = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 324:
                    this.ToggleButtonPineBoard = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonPineBoard.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 325:
                    this.StackPanelButtonPlywood = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 326:
                    this.ToggleButtonPlywood = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonPlywood.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 327:
                    this.StackPanelButtonCylinder = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 328:
                    this.ToggleButtonCylinder = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonCylinder.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 329:
                    this.StackPanelButtonRoundBoard = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 330:
                    this.ToggleButtonRoundBoard = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonRoundBoard.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 331:
                    this.StackPanelButtonDiyMaterial = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 332:
                    this.ToggleButtonDiyMaterial = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonDiyMaterial.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 333:
                    this.StackPanelButtonPolygon = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 334:
                    this.ToggleButtonPolygon = ((System.Windows.Controls.RadioButton)(target));
                    this.ToggleButtonPolygon.Click += new System.Windows.RoutedEventHandler(this.StandardTypeButton_Click);
                    return;
                case 335:
                    this.tabStandardList = ((System.Windows.Controls.TabControl)(target));
                    return;
                case 336:
                    this.treeView_Lumber = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_Lumber.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 338:
                    this.treeView_PineBoard = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_PineBoard.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 340:
                    this.treeView_Plywood = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_Plywood.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 342:
                    this.treeView_Cylinder = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_Cylinder.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 344:
                    this.treeView_RoundBoard = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_RoundBoard.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 346:
                    this.spanelDiyMaterialList = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 347:
                    this.spanelPolygonList = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 348:
                    this.gridSplitterStandardPanel = ((System.Windows.Controls.GridSplitter)(target));
                    return;
                case 349:
                    this.gridPaintsPanel = ((System.Windows.Controls.Grid)(target));
                    this.gridPaintsPanel.SizeChanged += new System.Windows.SizeChangedEventHandler(this.GridPaintsPanel_SizeChanged);
                    return;
                case 350:
                    this.comboBoxPaintSet = ((System.Windows.Controls.ComboBox)(target));
                    this.comboBoxPaintSet.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxPaintSet_SelectionChanged);
                    return;
                case 351:
                    this.buttonPaintSetEdit = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintSetEdit.Click += new System.Windows.RoutedEventHandler(this.buttonPaintSetEdit_Click);
                    return;
                case 352:
                    this.buttonPaintSetDelete = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintSetDelete.Click += new System.Windows.RoutedEventHandler(this.buttonPaintSetDelete_Click);
                    return;
                case 353:
                    this.textBoxPaintSearch = ((System.Windows.Controls.TextBox)(target));
                    this.textBoxPaintSearch.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.textBoxPaintSearch_TextChanged);
                    return;
                case 354:
                    this.wpanelPaintsOnlyEdit = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 355:
                    this.buttonPaintsAdd = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintsAdd.Click += new System.Windows.RoutedEventHandler(this.buttonPaintAdd_Clicked);
                    return;
                case 356:
                    this.buttonPaintsAddItem = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintsAddItem.Click += new System.Windows.RoutedEventHandler(this.buttonPaintInfoAdd_Clicked);
                    return;
                case 357:
                    this.buttonPaintsValueEdit = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintsValueEdit.Click += new System.Windows.RoutedEventHandler(this.buttonPaintEdit_Clicked);
                    return;
                case 358:
                    this.buttonPaintsDel = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintsDel.Click += new System.Windows.RoutedEventHandler(this.buttonPaintsDel_Click);
                    return;
                case 359:
                    this.buttonPaintUp = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintUp.Click += new System.Windows.RoutedEventHandler(this.buttonPaintUp_Click);
                    return;
                case 360:
                    this.buttonPaintDown = ((System.Windows.Controls.Button)(target));
                    this.buttonPaintDown.Click += new System.Windows.RoutedEventHandler(this.buttonPaintDown_Click);
                    return;
                case 361:
                    this.treeView_Paint = ((System.Windows.Controls.TreeView)(target));
                    this.treeView_Paint.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.TreeView_SelectedItemChanged);
                    return;
                case 363:
                    this.gridSplitterPaintsPanel = ((System.Windows.Controls.GridSplitter)(target));
                    return;
                case 364:
                    this.WinFormsHost = ((System.Windows.Forms.Integration.WindowsFormsHost)(target));
                    return;
                case 365:
                    this.gridSplitterSidePanel = ((System.Windows.Controls.GridSplitter)(target));
                    this.gridSplitterSidePanel.LayoutUpdated += new System.EventHandler(this.gridSplitterSidePanel_LayoutUpdated);
                    return;
                case 366:
                    this.SideDockPanel = ((System.Windows.Controls.Grid)(target));
                    this.SideDockPanel.SizeChanged += new System.Windows.SizeChangedEventHandler(this.SideDockPanel_SizeChanged);
                    return;
                case 367:
                    this.ExpanderSidePanel = ((System.Windows.Controls.Expander)(target));
                    this.ExpanderSidePanel.Collapsed += new System.Windows.RoutedEventHandler(this.ExpanderSidePanal_Collapsed);
                    this.ExpanderSidePanel.Expanded += new System.Windows.RoutedEventHandler(this.ExpanderSidePanal_Expanded);
                    return;
                case 368:
                    this.gridSidePanel = ((System.Windows.Controls.Grid)(target));
                    return;
                case 369:
                    this.expanderCommon = ((System.Windows.Controls.Grid)(target));
                    return;
                case 370:
                    this.labelPartsNameIDNumber = ((System.Windows.Controls.Label)(target));
                    return;
                case 371:
                    this.lblContentInSidePanel = ((System.Windows.Controls.Label)(target));
                    return;
                case 372:
                    this.textboxPartsName = ((System.Windows.Controls.TextBox)(target));
                    this.textboxPartsName.KeyDown += new System.Windows.Input.KeyEventHandler(this.textboxPartsName_KeyDown);
                    this.textboxPartsName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.textboxPartsName_TextChanged);
                    this.textboxPartsName.MouseEnter += new System.Windows.Input.MouseEventHandler(this.textBox_MouseEnter);
                    this.textboxPartsName.MouseLeave += new System.Windows.Input.MouseEventHandler(this.textBox_MouseLeave);
                    return;
                case 373:
                    this.comboBoxLayer = ((System.Windows.Controls.ComboBox)(target));
                    this.comboBoxLayer.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxLayer_SelectionChanged);
                    return;
                case 374:
                    this.comboBoxObjectStyle = ((System.Windows.Controls.ComboBox)(target));
                    this.comboBoxObjectStyle.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxObjectStyle_SelectionChanged);
                    return;
                case 375:
                    this.cmbMainTexture = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbMainTexture.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbMainTexture_SelectionChanged);
                    return;
                case 376:
                    this.checkBoxNoAggregate = ((System.Windows.Controls.CheckBox)(target));
                    this.checkBoxNoAggregate.Click += new System.Windows.RoutedEventHandler(this.checkBoxNoAggregate_Click);
                    return;
                case 377:
                    this.checkBoxDummyModel = ((System.Windows.Controls.CheckBox)(target));
                    this.checkBoxDummyModel.Click += new System.Windows.RoutedEventHandler(this.checkBoxDummyModel_Click);
                    return;
                case 378:
                    this.checkBoxCriteria = ((System.Windows.Controls.CheckBox)(target));
                    this.checkBoxCriteria.Click += new System.Windows.RoutedEventHandler(this.checkBoxCriteria_Click);
                    return;
                case 379:
                    this.rbLineStyle = ((System.Windows.Controls.Button)(target));
                    this.rbLineStyle.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 380:
                    this.rbScrewStyle = ((System.Windows.Controls.Button)(target));
                    this.rbScrewStyle.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 381:
                    this.rbPictureStyle = ((System.Windows.Controls.Button)(target));
                    this.rbPictureStyle.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 382:
                    this.buttonCameraRec = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.buttonCameraRec.Click += new System.Windows.RoutedEventHandler(this.buttonCameraRec_Click);
                    return;
                case 383:
                    this.buttonAddLayer = ((System.Windows.Controls.Button)(target));
                    this.buttonAddLayer.Click += new System.Windows.RoutedEventHandler(this.buttonAddLayer_Click);
                    return;
                case 384:
                    this.buttonDeleteLayer = ((System.Windows.Controls.Button)(target));
                    this.buttonDeleteLayer.Click += new System.Windows.RoutedEventHandler(this.buttonDeleteLayer_Click);
                    return;
                case 385:
                    this.buttonUpLayer = ((System.Windows.Controls.Button)(target));
                    this.buttonUpLayer.Click += new System.Windows.RoutedEventHandler(this.buttonUpLayer_Click);
                    return;
                case 386:
                    this.buttonDownLayer = ((System.Windows.Controls.Button)(target));
                    this.buttonDownLayer.Click += new System.Windows.RoutedEventHandler(this.buttonDownLayer_Click);
                    return;
                case 387:
                    this.buttonLayerColorSwich = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.buttonLayerColorSwich.Click += new System.Windows.RoutedEventHandler(this.buttonLayerColorSwich_Click);
                    return;
                case 388:
                    this.listBoxLayer = ((System.Windows.Controls.ListBox)(target));
                    this.listBoxLayer.PreviewDrop += new System.Windows.DragEventHandler(this.listBoxLayer_PreviewDrop);
                    this.listBoxLayer.PreviewDragOver += new System.Windows.DragEventHandler(this.listBoxLayer_PreviewDragOver);
                    this.listBoxLayer.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.listBoxLayer_ContextMenuOpening);
                    return;
                case 389:
                    this.contextMenuFolderCameraRec = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderCameraRec.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderCameraRec_Click);
                    return;
                case 390:
                    this.contextMenuFolderCameraErase = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderCameraErase.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderCameraErase_Click);
                    return;
                case 391:
                    this.contextMenuFolderVisibleAllTrue = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderVisibleAllTrue.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderVisibleAllTrue_Click);
                    return;
                case 392:
                    this.contextMenuFolderVisibleAllFalse = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderVisibleAllFalse.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderVisibleAllFalse_Click);
                    return;
                case 393:
                    this.contextMenuFolderColorEnable = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderColorEnable.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderColorEnable_Click);
                    return;
                case 394:
                    this.contextMenuFolderAddUp = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderAddUp.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderAddUp_Click);
                    return;
                case 395:
                    this.contextMenuFolderAddDown = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderAddDown.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderAddDown_Click);
                    return;
                case 396:
                    this.ContextMenuFolderEdit = ((System.Windows.Controls.MenuItem)(target));
                    this.ContextMenuFolderEdit.Click += new System.Windows.RoutedEventHandler(this.ContextMenuFolderEdit_Click);
                    return;
                case 397:
                    this.contextMenuFolderDelete = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderDelete.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderDelete_Click);
                    return;
                case 398:
                    this.contextMenuFolderCopy = ((System.Windows.Controls.MenuItem)(target));
                    this.contextMenuFolderCopy.Click += new System.Windows.RoutedEventHandler(this.contextMenuFolderCopy_Click);
                    return;
                case 400:
                    this.btnDrawerClose = ((System.Windows.Controls.Button)(target));
                    return;
                case 401:
                    this.rbLineStyleOnDrawer = ((System.Windows.Controls.Button)(target));
                    this.rbLineStyleOnDrawer.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 402:
                    this.rbScrewStyleOnDrawer = ((System.Windows.Controls.Button)(target));
                    this.rbScrewStyleOnDrawer.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 403:
                    this.rbPictureStyleOnDrawer = ((System.Windows.Controls.Button)(target));
                    this.rbPictureStyleOnDrawer.Click += new System.Windows.RoutedEventHandler(this.rbPartsProperty_Clicked);
                    return;
                case 404:
                    this.tabItemLineStyle = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 405:
                    this.wpanelDimSidePanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 406:
                    this.iconLineColor = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 407:
                    this.buttonLineColor = ((System.Windows.Controls.Button)(target));
                    this.buttonLineColor.Click += new System.Windows.RoutedEventHandler(this.menuItemLineColorGallary_Click);
                    return;
                case 408:
                    this.CheckBoxDimTextVisibled = ((System.Windows.Controls.CheckBox)(target));
                    this.CheckBoxDimTextVisibled.Click += new System.Windows.RoutedEventHandler(this.CheckBoxDimTextVisibled_Click);
                    return;
                case 409:
                    this.comboLineType = ((System.Windows.Controls.ComboBox)(target));
                    this.comboLineType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboLineType_SelectionChanged);
                    return;
                case 410:
                    this.comboLineType2 = ((System.Windows.Controls.ComboBox)(target));
                    this.comboLineType2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboLineType2_SelectionChanged);
                    return;
                case 411:
                    this.comboLineWidth = ((System.Windows.Controls.ComboBox)(target));
                    this.comboLineWidth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboLineWidth_SelectionChanged);
                    return;
                case 412:
                    this.comboLineEndType = ((System.Windows.Controls.ComboBox)(target));
                    this.comboLineEndType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboLineEndType_SelectionChanged);
                    return;
                case 413:
                    this.LineEndTypeNon = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 414:
                    this.LineEndTypeQube = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 415:
                    this.LineEndTypeArrowInside = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 416:
                    this.LineEndTypeArrowOutside = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 417:
                    this.comboDimensionValuePosition = ((System.Windows.Controls.ComboBox)(target));
                    this.comboDimensionValuePosition.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboDimensionValuePosition_SelectionChanged);
                    return;
                case 418:
                    this.DimPositionTop = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 419:
                    this.DimPositionBottom = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 420:
                    this.DimPositionTopMid = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 421:
                    this.DimPositionBottomMid = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 422:
                    this.comboDimensionSymbol = ((System.Windows.Controls.ComboBox)(target));
                    this.comboDimensionSymbol.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboDimensionSymbol_SelectionChanged);
                    return;
                case 423:
                    this.DimSymbolNo = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 424:
                    this.DimSymbolSquare = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 425:
                    this.DimSymbolPhi = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 426:
                    this.tabItemScrewStyle = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 427:
                    this.wpanelScrewSidePanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 428:
                    this.CheckBoxScrewDispDimension = ((System.Windows.Controls.CheckBox)(target));
                    this.CheckBoxScrewDispDimension.Click += new System.Windows.RoutedEventHandler(this.CheckBoxScrewDispDimension_Click);
                    return;
                case 429:
                    this.iconScrewPropertyColor = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 430:
                    this.buttonScrewPropertyColor = ((System.Windows.Controls.Button)(target));
                    this.buttonScrewPropertyColor.Click += new System.Windows.RoutedEventHandler(this.menuItemLineColorGallary_Click);
                    return;
                case 431:
                    this.iconScrewColor = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 432:
                    this.buttonScrewColor = ((System.Windows.Controls.Button)(target));
                    this.buttonScrewColor.Click += new System.Windows.RoutedEventHandler(this.buttonScrewColor_Click);
                    return;
                case 433:
                    this.comboScrewLineType2 = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewLineType2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewLineType2_SelectionChanged);
                    return;
                case 434:
                    this.comboScrewLineType = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewLineType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewLineType_SelectionChanged);
                    return;
                case 435:
                    this.comboScrewLineWidth = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewLineWidth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewLineWidth_SelectionChanged);
                    return;
                case 436:
                    this.comboScrewLayout = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewLayout.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewLayout_SelectionChanged);
                    return;
                case 437:
                    this.ScrewLayout1 = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 438:
                    this.ScrewLayout2 = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 439:
                    this.ScrewLayout2B = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 440:
                    this.ScrewLayout3A = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 441:
                    this.ScrewLayout3B = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 442:
                    this.ScrewLayout4 = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 443:
                    this.ScrewLayout5 = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 444:
                    this.WrapPanelScrewDiameter = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 445:
                    this.ComboBoxScrewDiameter = ((System.Windows.Controls.ComboBox)(target));
                    this.ComboBoxScrewDiameter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxScrewDiameter_SelectionChanged);
                    return;
                case 446:
                    this.comboScrewLength = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewLength.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewLength_SelectionChanged);
                    return;
                case 447:
                    this.textBoxScrewPosition = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 448:
                    this.scrollScrewPosition = ((System.Windows.Controls.Primitives.ScrollBar)(target));
                    this.scrollScrewPosition.Scroll += new System.Windows.Controls.Primitives.ScrollEventHandler(this.ScrollBar_Scroll);
                    this.scrollScrewPosition.LostMouseCapture += new System.Windows.Input.MouseEventHandler(this.scrollScrewPosition_LostMouseCapture);
                    return;
                case 449:
                    this.comboScrewType = ((System.Windows.Controls.ComboBox)(target));
                    this.comboScrewType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboScrewType_SelectionChanged);
                    return;
                case 450:
                    this.TypeScrew = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 451:
                    this.TypeNail = ((System.Windows.Controls.ComboBoxItem)(target));
                    return;
                case 452:
                    this.tabItemPictureStyle = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 453:
                    this.CheckBoxPictureFrameVisibled = ((System.Windows.Controls.CheckBox)(target));
                    this.CheckBoxPictureFrameVisibled.Click += new System.Windows.RoutedEventHandler(this.CheckBoxPictureFrameVisibled_Click);
                    return;
                case 454:
                    this.radioButtonPictureImage = ((System.Windows.Controls.RadioButton)(target));
                    this.radioButtonPictureImage.Click += new System.Windows.RoutedEventHandler(this.radioButtonPicture_Checked);
                    return;
                case 455:
                    this.radioButtonPictureText = ((System.Windows.Controls.RadioButton)(target));
                    this.radioButtonPictureText.Click += new System.Windows.RoutedEventHandler(this.radioButtonPicture_Checked);
                    return;
                case 456:
                    this.tabPictureMode = ((System.Windows.Controls.TabControl)(target));
                    this.tabPictureMode.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tabPictureMode_SelectionChanged);
                    return;
                case 457:
                    this.tabItemPictureImage = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 458:
                    this.textPictureFileName = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 459:
                    this.btnPictureFileLoad = ((System.Windows.Controls.Button)(target));
                    this.btnPictureFileLoad.Click += new System.Windows.RoutedEventHandler(this.btnPictureFileLoad_Click);
                    return;
                case 460:
                    this.CheckBoxPictureAspectRatioFixed = ((System.Windows.Controls.CheckBox)(target));
                    this.CheckBoxPictureAspectRatioFixed.Click += new System.Windows.RoutedEventHandler(this.CheckBoxPictureAspectRatioFixed_Click);
                    return;
                case 461:
                    this.btnPictureInitialize = ((System.Windows.Controls.Button)(target));
                    this.btnPictureInitialize.Click += new System.Windows.RoutedEventHandler(this.btnPictureInitialize_Click);
                    return;
                case 462:
                    this.tabItemPictureText = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 463:
                    this.textPictureFontSize = ((System.Windows.Controls.TextBox)(target));
                    this.textPictureFontSize.KeyDown += new System.Windows.Input.KeyEventHandler(this.textPictureFontSize_KeyDown);
                    this.textPictureFontSize.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.textPictureFontSize_PreviewKeyDown);
                    this.textPictureFontSize.MouseEnter += new System.Windows.Input.MouseEventHandler(this.textBox_MouseEnter);
                    this.textPictureFontSize.MouseLeave += new System.Windows.Input.MouseEventHandler(this.textBox_MouseLeave);
                    this.textPictureFontSize.GotFocus += new System.Windows.RoutedEventHandler(this.textbox_GotFocus);
                    this.textPictureFontSize.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.textPictureFontSize_MouseWheel);
                    return;
                case 464:
                    this.iconPictureForeColor = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 465:
                    this.buttonPictureForeColor = ((System.Windows.Controls.Button)(target));
                    this.buttonPictureForeColor.Click += new System.Windows.RoutedEventHandler(this.menuItemLineColorGallary_Click);
                    return;
                case 466:
                    this.ckPictureFontStyleBold = ((System.Windows.Controls.CheckBox)(target));
                    this.ckPictureFontStyleBold.Click += new System.Windows.RoutedEventHandler(this.ckPictureFontStyleBold_Click);
                    return;
                case 467:
                    this.ckPictureFontStyleItalic = ((System.Windows.Controls.CheckBox)(target));
                    this.ckPictureFontStyleItalic.Click += new System.Windows.RoutedEventHandler(this.ckPictureFontStyleItalic_Click);
                    return;
                case 468:
                    this.comboPictureFontFamily = ((System.Windows.Controls.ComboBox)(target));
                    this.comboPictureFontFamily.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboPictureFontFamily_SelectionChanged);
                    return;
                case 469:
                    this.ckPictureBackColorMode = ((System.Windows.Controls.CheckBox)(target));
                    this.ckPictureBackColorMode.Click += new System.Windows.RoutedEventHandler(this.ckPictureBackColorMode_Click);
                    return;
                case 470:
                    this.MainStatusBar = ((System.Windows.Controls.Primitives.StatusBar)(target));
                    return;
                case 471:
                    this.StatusBarText2 = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 472:
                    this.StatusBarToggleAxis = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleAxis.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleAxis_Click);
                    return;
                case 473:
                    this.StatusBarToggleAxisTtip = ((System.Windows.Controls.ToolTip)(target));
                    return;
                case 474:
                    this.cmbStatusBarPers = ((System.Windows.Controls.ComboBox)(target));
                    this.cmbStatusBarPers.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbStatusBarPers_SelectionChanged);
                    return;
                case 475:
                    this.StatusBarToggleShadow = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleShadow.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleShadow_Click);
                    return;
                case 476:
                    this.StatusBarToggleFloor = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleFloor.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleFloor_Click);
                    return;
                case 477:
                    this.StatusBarToggleOutline = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleOutline.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleOutline_Click);
                    return;
                case 478:
                    this.StatusBarToggleLightFollow = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleLightFollow.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleLightFollow_Click);
                    return;
                case 479:
                    this.StatusBarToggleAutoSnap = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleAutoSnap.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleAutoSnap_Click);
                    return;
                case 480:
                    this.StatusBarToggleBalloon = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleBalloon.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleBalloon_Click);
                    return;
                case 481:
                    this.StatusBarToggleStumpMenu = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleStumpMenu.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleStumpMenu_Click);
                    return;
                case 482:
                    this.StatusBarToggleSoundEffect = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleSoundEffect.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleSoundEffect_Click);
                    return;
                case 483:
                    this.StatusBarToggleAnimationOnOff = ((System.Windows.Controls.Primitives.ToggleButton)(target));
                    this.StatusBarToggleAnimationOnOff.Click += new System.Windows.RoutedEventHandler(this.StatusBarToggleAnimationOnOff_Click);
                    return;
                case 484:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 485:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 486:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 487:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 488:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 489:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuView_Click);
                    return;
                case 490:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuViewEye_Click);
                    return;
                case 491:
                    this.spStatusBarLeft = ((System.Windows.Controls.Primitives.StatusBarItem)(target));
                    return;
                case 492:
                    this.progressBar_Busy = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 493:
                    this.StatusBarText1 = ((System.Windows.Controls.TextBlock)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
