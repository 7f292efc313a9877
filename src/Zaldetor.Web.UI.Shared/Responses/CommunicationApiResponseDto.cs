/*
 * Wraps one AuditorCommunication under the name Communication, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.CreditClaims.Communication;

namespace Zaldetor.Web.UI.Shared.Responses;

public class CommunicationApiResponseDto : ApiResponseDto
{
    public AuditorCommunication Communication { get; set; }
}
