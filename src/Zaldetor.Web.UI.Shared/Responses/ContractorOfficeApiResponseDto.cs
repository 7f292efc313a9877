/*
 * Wraps one ContractorOffice alongside the inherited ErrorCode, Message and IsSuccess.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.ContractorOffices;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ContractorOfficeApiResponseDto : ApiResponseDto
{
    public ContractorOffice ContractorOffice { get; set; }
}
