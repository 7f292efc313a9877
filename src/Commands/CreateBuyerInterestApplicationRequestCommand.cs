/*
 * Mediator request for submitting a buyer interest application together with its uploaded files.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class CreateBuyerInterestApplicationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public BuyerInterestApplication? BuyerInterestApplication { get; set; }
    /// <summary>
    /// Required upload, which the handler always reads in full.
    /// </summary>
    public required IBrowserFile AuthorizationDocument { get; set; }
    /// <summary>
    /// Optional second upload; null means no certified file is sent.
    /// </summary>
    public IBrowserFile? Certified { get; set; }
}
