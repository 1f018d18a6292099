namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class ClientEditorData
    {
    }
}
