/*
 * Scan accepts any object, and Options exposes a collection of option definitions.
 */
namespace SRDebugger.Services
{
    using SRDebugger.Internal;
    using System.Collections.Generic;

    public interface IOptionsService
    {
        void Scan(object obj);

        ICollection<OptionDefinition> Options { get; }
    }
}
