using System.Reflection;
using System.Resources;

namespace Root.Tools.Standard
{
    /// <summary>
    /// A ResourceManager that also takes the name of a generic class: the name is cut at the
    /// backtick, so "Ns.Class`1[[…]]" finds the resources of "Ns.Class".
    /// </summary>
    public class RootResourceManager : ResourceManager
    {
        public RootResourceManager(string? baseName, Assembly assembly)
            : base(baseName?.Split('`')[0] ?? string.Empty, assembly)
        {
        }
    }
}
