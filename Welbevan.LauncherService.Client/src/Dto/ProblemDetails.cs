/*
 * Nullable fields for an error description: type, title, status code, detail and instance.
 */
namespace Welbevan.LauncherService.Client.Dto
{
    public class ProblemDetails
    {
        public string? Type { get; set; }

        public string? Title { get; set; }

        public int? Status { get; set; }

        public string? Detail { get; set; }

        public string? Instance { get; set; }
    }
}
