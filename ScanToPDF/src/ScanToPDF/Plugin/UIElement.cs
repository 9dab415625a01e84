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
        /// <summary>The main window as the owner of a plug-in's dialog: <see cref="Form"/> under another name.</summary>
        MainDialog = Form,
        /// <summary>The menu that holds the page commands: the View menu.</summary>
        MenuPages = ViewMenu,
        /// <summary>The status area where file, image validation and barcode work is shown: <see cref="StatusAreaPanel"/> under another name.</summary>
        StatusFileImageValidationAndBCRecognitionArea = StatusAreaPanel,
        /// <summary>The main window: <see cref="Form"/> under another name.</summary>
        MainForm = Form,
        ToolbarIcon = Icon,
        /// <summary>The program's icon: <see cref="Icon"/> under another name.</summary>
        ApplicationIcon = Icon,
        /// <summary>The size of the document profile frame above the captured pages: <see cref="CapturedPagesPanelSize"/> under another name.</summary>
        DocumentProfileFrameSize = CapturedPagesPanelSize,
        /// <summary>The main window's menu bar: <see cref="MainMenuBar"/> under another name.</summary>
        MenuStrip = MainMenuBar,
        /// <summary>The main window's toolbar: <see cref="ToolBar"/> under another name.</summary>
        ToolStrip = ToolBar,
        /// <summary>The main window's menu bar: <see cref="MainMenuBar"/> under another name.</summary>
        MainMenu = MainMenuBar,
        /// <summary>The File menu, whose drop-down plug-ins add to: <see cref="FileMenu"/> under another name.</summary>
        FileMenuDropDown = FileMenu,
        /// <summary>The images of the toolbar's commands: <see cref="ToolBarImages"/> under another name.</summary>
        CommandImages = ToolBarImages,
        /// <summary>The menu bar that plug-ins add their menus to: <see cref="MainMenuBar"/> under another name.</summary>
        PlugInsMenu = MainMenuBar,
    }
}
