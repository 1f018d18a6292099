using System.Globalization;

namespace BrataNor.Logic.Dto;
/// <summary>
/// What to start: the tenant's version, the executables to try and their arguments.
/// </summary>
internal class ExecutionData
{
    public Guid Tenant { get; set; }
    public string Version { get; set; } = string.Empty;
    public List<string> RelRunPaths { get; set; } = new();
    public CultureInfo? Culture { get; set; }
    public string? WelbevanProtocolArg { get; set; }
}
