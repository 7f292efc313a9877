/*
 * Handles the neutron detector creation request by passing the detector and MinsUnitId to
 * CreateNeutronDetector on MinsUnitClientApiService. The returned ApiResponseDto is wrapped as
 * Data; a null return is replaced by one whose ErrorCode is "Fail", so callers test ErrorCode
 * rather than checking Data for null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateNeutronDetectorRequestCommandHandler : IRequestHandler<CreateNeutronDetectorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public CreateNeutronDetectorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateNeutronDetectorRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception from the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.CreateNeutronDetector(req.NeutronDetector, req.MinsUnitId);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<ApiResponseDto>
            {
                Data = new ApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<ApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
