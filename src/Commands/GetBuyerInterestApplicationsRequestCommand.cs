/*
 * Mediator request for one page of buyer interest applications, optionally narrowed by search text
 * and country.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerInterestApplicationsRequestCommand : IRequest<DataCommandClientResponse<BuyerInterestApplicationsApiResponseDto>>
{
    public required int Page { get; set; }
    public required int PageSize { get; set; }
    /// <summary>
    /// Both filters are optional and are passed to the service as given, including null.
    /// </summary>
    public string? SearchText { get; set; }
    public string? Country { get; set; }
}
