/*
 * Fetches one page of carbon intensity scores for a PDRP through the PDRP client service and a
 * MediatR handler. The handler makes a single GetCISsPaged call and wraps the
 * CISPaginateApiResponseDto it gets back. A null result is replaced by a DTO carrying ErrorCode
 * "Fail", so Data is never null.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class GetCarbonIntensityScoresPagedRequestCommand : IRequest<DataCommandClientResponse<CISPaginateApiResponseDto>>
{
    public required string PdrpId { get; set; }
    /// <summary>
    /// Page and PageSize are required ints and are forwarded without any range check here.
    /// </summary>
    public required int Page { get; set; }
    public required int PageSize { get; set; }
}

public class GetCarbonIntensityScoresPagedRequestCommandHandler : IRequestHandler<GetCarbonIntensityScoresPagedRequestCommand, DataCommandClientResponse<CISPaginateApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public GetCarbonIntensityScoresPagedRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<CISPaginateApiResponseDto>> Handle(GetCarbonIntensityScoresPagedRequestCommand req, CancellationToken cancellationToken)
    {
        // The service takes page, then page size, then the id, which differs from the order the
        // properties are declared in.
        var response = await pdrpClientApiService.GetCISsPaged(req.Page, req.PageSize, req.PdrpId);

        if (response == null)
        {
            return new DataCommandClientResponse<CISPaginateApiResponseDto>()
            {
                Data = new CISPaginateApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<CISPaginateApiResponseDto>()
        {
            Data = response
        };
    }
}
