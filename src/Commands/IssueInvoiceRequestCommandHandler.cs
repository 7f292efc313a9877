/*
 * Issues an invoice by passing the request's BuyerOrder and HostUrl to the cart API service's
 * IssueInvoiceAsync and wrapping the reply. A null reply is replaced by an ApiResponseDto with
 * ErrorCode "Fail", so Data is never null. Any non-null reply, successful or not, is passed
 * through unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class IssueInvoiceRequestCommandHandler : IRequestHandler<IssueInvoiceRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly BuyerCartClientApiService buyerCartClientApiService;

    public IssueInvoiceRequestCommandHandler(BuyerCartClientApiService buyerCartClientApiService)
    {
        this.buyerCartClientApiService = buyerCartClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(IssueInvoiceRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerCartClientApiService.IssueInvoiceAsync(req.BuyerOrder, req.HostUrl);

        if (response == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = response };
    }
}
