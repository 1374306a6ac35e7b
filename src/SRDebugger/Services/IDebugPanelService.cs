/*
 * Debug panel contract covering settable visibility with a change event, load state, the active
 * tab if any, opening a tab, and unloading.
 */
namespace SRDebugger.Services
{
    using System;

    public interface IDebugPanelService
    {
        event Action<IDebugPanelService, bool> VisibilityChanged;

        SRDebugger.DefaultTabs? ActiveTab { get; }
        bool IsLoaded { get; }
        bool IsVisible { get; set; }

        void OpenTab(SRDebugger.DefaultTabs tab);
        void Unload();
    }
}
