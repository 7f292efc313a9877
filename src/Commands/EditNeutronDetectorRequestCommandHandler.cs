/*
 * Handles the neutron detector edit request by handing the detector, MinsUnitId and optional
 * maintenance record to EditNeutronDetector and wrapping the result. If the service returns null,
 * the caller receives an ApiResponseDto whose ErrorCode is "Fail", so Data is never null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditNeutronDetectorRequestCommandHandler : IRequestHandler<EditNeutronDetectorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public EditNeutronDetectorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditNeutronDetectorRequestCommand req, CancellationToken cancellationToken)
    {
        // NeutronDetectorMaintenance may be null here because the request does not require it.
        var result = await minsUnitClientApiService.EditNeutronDetector(req.NeutronDetector, req.MinsUnitId, req.NeutronDetectorMaintenance);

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
