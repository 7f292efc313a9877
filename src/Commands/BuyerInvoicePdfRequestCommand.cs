/*
 * Request sent through MediatR to get a buyer invoice PDF as a FileApiResponseDto.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class BuyerInvoicePdfRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// Id, BuyerId and HostUrl are required, so every object initializer must set all three.
    /// </summary>
    public required string Id { get; set; }
    public required string BuyerId { get; set; }
    public required string HostUrl { get; set; }
    public bool IsEnable { get; set; }
}
