/*
 * Sends a gamma detector and its unit id through MediatR to a handler that passes them to the
 * client API service's detector creation call. The reply comes back wrapped in
 * DataCommandClientResponse, and when the service yields null the handler substitutes an
 * ApiResponseDto with ErrorCode "Fail", so Data is set on both paths.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.MinsUnit.Detectors;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateDetectorRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required GammaDetector Detector { get; set; }
    public required string MinsUnitId { get; set; }
}

public class CreateDetectorRequestCommandHandler : IRequestHandler<CreateDetectorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public CreateDetectorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateDetectorRequestCommand req, CancellationToken cancellationToken)
    {
        ApiResponseDto result = await minsUnitClientApiService.CreateDetectorAsync(req.Detector, req.MinsUnitId);
        // Null is the only failure signal checked here; any non-null reply, including one that
        // carries its own error code, is passed through unchanged.
        if (result is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = result
        };
    }
}
