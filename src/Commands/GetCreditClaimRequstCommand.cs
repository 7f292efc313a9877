/*
 * Loads a credit claim by project period. The handler sends ProjectPeriodId to
 * CreditClaimClientApiService.Get and wraps the reply in a DataCommandClientResponse. On a null
 * reply the failure DTO carries ErrorCode "Fail" and a new, empty CreditClaim, so code that reads
 * Data.CreditClaim does not meet null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetCreditClaimByProjectPeriodRequstCommand : IRequest<DataCommandClientResponse<CreditClaimApiResponseDto>>
{
    public required string ProjectPeriodId { get; set; }
}

public class GetCreditClaimByProjectPeriodRequstCommandHandler : IRequestHandler<GetCreditClaimByProjectPeriodRequstCommand, DataCommandClientResponse<CreditClaimApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public GetCreditClaimByProjectPeriodRequstCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CreditClaimApiResponseDto>> Handle(GetCreditClaimByProjectPeriodRequstCommand req, CancellationToken cancellationToken)
    {
        var creditClaimApiResponseDto = await creditClaimClientApiService.Get(req.ProjectPeriodId);

        // Unlike the communication handlers, the failure DTO here also fills CreditClaim with a
        // default instance.
        if (creditClaimApiResponseDto is null) {
            return new DataCommandClientResponse<CreditClaimApiResponseDto>() {
                Data = new CreditClaimApiResponseDto() { ErrorCode = "Fail", CreditClaim = new CreditClaim() }
            };
        }

        return new DataCommandClientResponse<CreditClaimApiResponseDto>() { Data = creditClaimApiResponseDto };
    }
}

/// <summary>
/// Carries both a claim Id and a ProjectPeriodId, and both must be set when the object is created.
/// </summary>
public class GetCreditClaimRequstCommand : IRequest<DataCommandClientResponse<CreditClaimApiResponseDto>>
{
    public required string Id { get; set; }
    public required string ProjectPeriodId { get; set; }
}
