using System;

namespace ScanToPDF.Plugin
{
    public enum UIElement
    {
        AppIcon,
        CapturedPagesPanelSize,
        CodeParser,
        DocumentViewPage,
        FileMenu,
        Form,
        ICON,
        Icon,
        Main,
        MainFrame,
        MainMenuBar,
        OptionsPreferenceFormType,
        StatusAreaPanel,
        SyntaxHighlighterParser,
        ToolBar,
        ToolBarImages,
        ViewMenu,
        WindowManagerHandle,
        /// <summary>The main window as the owner of a plug-in's dialog: <see cref="Form"/> under another name.</summary>
        ParentScanToPDFForm = Form,
        MainForm = Form,
        ToolbarIcon = Icon,
        /// <summary>The program's icon: <see cref="Icon"/> under another name.</summary>
        ApplicationIcon = Icon,
        /// <summary>The size of the document profile frame above the captured pages: <see cref="CapturedPagesPanelSize"/> under another name.</summary>
        DocumentProfileFrameSize = CapturedPagesPanelSize,
    }
}
