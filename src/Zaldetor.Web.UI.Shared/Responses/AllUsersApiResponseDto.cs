/*
 * Holds several user lists, one per user type, a TotalCount, and the inherited ErrorCode, Message
 * and IsSuccess.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Users;

namespace Zaldetor.Web.UI.Shared.Responses;

public class AllUsersApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Starts as an empty list, unlike the other lists here, which stay null until assigned.
    /// </summary>
    public List<UserContractAddress> Users { get; set; } = new();
    public List<ProjectOwner> ProjectOwners { get; set; }
    public List<ProgramManager> ProgramManagers { get; set; }
    public List<Zaldetor.Model.Users.Auditor> Auditors { get; set; }
    public List<Operator> Operators { get; set; }
    public List<Contractor> Contractors { get; set; }
    public int TotalCount { get; set; }
}
