/*
 * Sends an edited buyer interest application to BuyerClientApiService for update and returns the
 * service's answer to MediatR callers inside a DataCommandClientResponse.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.BuyerOnboarding;

public class UpdateBuyerInterestApplicationRequestCommand : IRequest<DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>>
{
    /// <summary>
    /// Passed as it is to UpdateBuyerApplication; this handler does no checking of its own, so a
    /// null value reaches the service unchanged.
    /// </summary>
    public BuyerInterestApplication buyerInterestApplication { get; set; }
}

public class UpdateBuyerInterestApplicationRequestCommandHandler : IRequestHandler<UpdateBuyerInterestApplicationRequestCommand, DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>>
{
    private readonly BuyerClientApiService buyerClientApiService;

    public UpdateBuyerInterestApplicationRequestCommandHandler(BuyerClientApiService buyerClientApiService)
    {
        this.buyerClientApiService = buyerClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>> Handle(UpdateBuyerInterestApplicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponse = await buyerClientApiService.UpdateBuyerApplication(req.buyerInterestApplication);
        // Null from the service becomes a DTO with ErrorCode "Fail". Otherwise the service's DTO
        // becomes Data without its result being inspected.
        if (apiResponse == null)
        {
            return new DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>()
            {
                Data = new BuyerInterestApplicationApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>()
        {
            Data = apiResponse,
        };
    }
}
