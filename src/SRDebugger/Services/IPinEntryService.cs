/*
 * Shows a keypad for a required PIN, reports the outcome through a callback, and tells whether the
 * keypad is showing.
 */
namespace SRDebugger.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public interface IPinEntryService
    {
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool allowCancel = true);
        /// <summary>
        /// Calls to this overload still compile, with a warning rather than an error, because the
        /// Obsolete flag is false.
        /// </summary>
        [Obsolete("blockInput param is deprecated (and ignored), please use overload without it.", false)]
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool blockInput, bool allowCancel);

        bool IsShowingKeypad { get; }
    }
}
