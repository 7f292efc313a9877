/*
 * Defines a MediatR request with no parameters whose handler asks
 * MinsUnitClientApiService.GetDetectors for a DetectorsApiResponseDto and returns it in
 * DataCommandClientResponse.Data. A null result is replaced by a new DetectorsApiResponseDto with
 * ErrorCode "Fail", so the caller recognises failure by that code rather than by a null Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// The empty body means the request carries no filter, so every send makes the same
    /// parameterless service call.
    /// </summary>
    public class GetDetectorsRequestCommand : IRequest<DataCommandClientResponse<DetectorsApiResponseDto>> { }

    public class GetDetectorsRequestCommandHandler : IRequestHandler<GetDetectorsRequestCommand, DataCommandClientResponse<DetectorsApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetDetectorsRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<DetectorsApiResponseDto>> Handle(GetDetectorsRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetDetectors();
            if (res == null)
            {
                return new DataCommandClientResponse<DetectorsApiResponseDto>
                {
                    Data = new DetectorsApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<DetectorsApiResponseDto>
            {
                Data = res
            };
        }
    }
}
