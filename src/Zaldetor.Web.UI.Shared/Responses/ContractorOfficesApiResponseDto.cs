/*
 * Holds a ContractorOffice list and a separately set TotalCount, plus the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.ContractorOffices;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ContractorOfficesApiResponseDto : ApiResponseDto
{
    public List<ContractorOffice> ContractorOffices { get; set; }
    public int TotalCount { get; set; }
}
