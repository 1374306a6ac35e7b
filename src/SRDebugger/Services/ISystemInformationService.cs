/*
 * Lists categories and their info entries. CreateReport returns a two-level string-keyed
 * dictionary, and includePrivate is false unless it is passed.
 */
namespace SRDebugger.Services
{
    using System.Collections.Generic;

    public interface ISystemInformationService
    {
        Dictionary<string, Dictionary<string, object>> CreateReport(bool includePrivate = false);
        IEnumerable<string> GetCategories();
        IList<ISystemInfo> GetInfo(string category);
    }
}
