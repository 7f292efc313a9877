/*
 * Handles the GPS edit request by passing the GPS, MinsUnitId and maintenance record to
 * EditGPSAsync and wrapping the ApiResponseDto. A null from the service is replaced by an
 * ApiResponseDto with ErrorCode "Fail", so Data is set whichever branch runs.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditGpsRequestCommandHandler : IRequestHandler<EditGpsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public EditGpsRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditGpsRequestCommand req, CancellationToken cancellationToken)
    {
        // GPSMaintenance may be null here because the request does not require it.
        var result = await minsUnitClientApiService.EditGPSAsync(req.GPS, req.MinsUnitId, req.GPSMaintenance);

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
