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
    }
}
