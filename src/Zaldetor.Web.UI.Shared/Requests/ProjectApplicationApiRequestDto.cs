/*
 * Holds Id, ProjectId, a base64 signature string, a host URL and an IsEnable flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ProjectApplicationApiRequestDto
{
    public string Id { get; set; }
    public string ProjectId { get; set; }
    public string SignatureBase64 { get; set; }
    public string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}
