/*
 * Callback that receives the entered numbers as a list and whether entry was cancelled.
 */
namespace SRDebugger.UI.Controls
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public delegate void PinEntryControlCallback(IList<int> result, bool didCancel);
}
