/*
 * Handles CreateGpsRequestCommand by sending the request's GPS and MinsUnitId to CreateGPSAsync
 * and wrapping the ApiResponseDto in a DataCommandClientResponse. When the service yields null,
 * the caller instead gets an ApiResponseDto whose ErrorCode is "Fail", so Data is set on both
 * paths.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateGpsRequestCommandHandler : IRequestHandler<CreateGpsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public CreateGpsRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateGpsRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception thrown by the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.CreateGPSAsync(req.GPS, req.MinsUnitId);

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
