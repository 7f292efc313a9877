/*
 * Fetches, through MediatR, a DetectorMaintenancesApiResponseDto for one detector. The handler
 * passes DetectorId and MinsUnitId to GetDetectorMaintenances on MinsUnitClientApiService and
 * returns what it gets inside DataCommandClientResponse.Data. If that call yields null, a new DTO
 * of the same type with ErrorCode "Fail" is returned instead, so Data is non-null on both paths.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetDetectorMaintenancesRequestCommand : IRequest<DataCommandClientResponse<DetectorMaintenancesApiResponseDto>>
    {
        public required string DetectorId { get; set; }
        /// <summary>
        /// Forwarded as the second argument, after DetectorId, and not checked for emptiness before
        /// the call.
        /// </summary>
        public required string MinsUnitId { get; set; }
    }

    public class GetDetectorMaintenancesRequestCommandHandler : IRequestHandler<GetDetectorMaintenancesRequestCommand, DataCommandClientResponse<DetectorMaintenancesApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetDetectorMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<DetectorMaintenancesApiResponseDto>> Handle(GetDetectorMaintenancesRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetDetectorMaintenances(req.DetectorId, req.MinsUnitId);
            // The response type here is DetectorMaintenancesApiResponseDto rather than
            // ApiResponseDto, but failure is signalled the same way, through ErrorCode.
            if (res == null)
            {
                return new DataCommandClientResponse<DetectorMaintenancesApiResponseDto>
                {
                    Data = new DetectorMaintenancesApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<DetectorMaintenancesApiResponseDto>
            {
                Data = res
            };
        }
    }
}
