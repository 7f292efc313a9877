namespace Zaldetor.Web.UI.Commons.Client.Input;

/// <summary>Storage paths of the files uploaded for a project period's credit claim.</summary>
public static class FilePathConstructor
{
    /// <summary>An attachment of a communication message, or of a side's draft (messageId then names the draft folder).</summary>
    public static string GetAuditorCommunicationPath(string projectId, string projectPeriodId, string communicationId, string messageId, string fileName, bool isDraft) =>
        $"{PeriodFolder(projectId, projectPeriodId)}/communications/{communicationId}/{(isDraft ? "drafts" : "messages")}/{messageId}/{fileName}";

    public static string GetValidationCertificatePath(string projectId, string projectPeriodId, string pdrpId) =>
        $"{PeriodFolder(projectId, projectPeriodId)}/pdrp/{pdrpId}/validation-certificate.pdf";

    private static string PeriodFolder(string projectId, string projectPeriodId) => $"projects/{projectId}/project-periods/{projectPeriodId}";
}
