/*
 * Requests, through MediatR, a MinsUnitMaintenancesApiResponseDto for one MinsUnitId. The handler
 * forwards the id to GetMinsUnitMaintenances on MinsUnitClientApiService and wraps the result in a
 * DataCommandClientResponse. A null result is replaced by a new MinsUnitMaintenancesApiResponseDto
 * whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetMinsUnitMaintenancesRequestCommand : IRequest<DataCommandClientResponse<MinsUnitMaintenancesApiResponseDto>>
    {
        /// <summary>
        /// This is the only input; required forces callers to set it in the initializer, but an
        /// empty string still passes through.
        /// </summary>
        public required string MinsUnitId { get; set; }
    }

    public class GetMinsUnitMaintenancesRequestCommandHandler : IRequestHandler<GetMinsUnitMaintenancesRequestCommand, DataCommandClientResponse<MinsUnitMaintenancesApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetMinsUnitMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<MinsUnitMaintenancesApiResponseDto>> Handle(GetMinsUnitMaintenancesRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetMinsUnitMaintenances(req.MinsUnitId);
            // Exceptions from the awaited call propagate out of Handle; only a null reply is
            // turned into the "Fail" DTO.
            if (res == null)
            {
                return new DataCommandClientResponse<MinsUnitMaintenancesApiResponseDto>
                {
                    Data = new MinsUnitMaintenancesApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<MinsUnitMaintenancesApiResponseDto>
            {
                Data = res
            };
        }
    }
}
