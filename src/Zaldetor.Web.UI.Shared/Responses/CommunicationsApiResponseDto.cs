/*
 * Holds an AuditorCommunication list and a separately set TotalCount, plus the inherited error
 * fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.CreditClaims.Communication;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CommunicationsApiResponseDto : ApiResponseDto
{
    public List<AuditorCommunication> Communications { get; set; }
    public int TotalCount { get; set; }
}
