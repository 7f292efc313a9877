/*
 * Fetches one MinsUnit through MediatR: GetMinsUnitRequetCommandHandler passes MinsUnitId to
 * MinsUnitClientApiService.Get and returns the MinsUnitApiResponseDto in
 * DataCommandClientResponse.Data. When Get returns null, a new MinsUnitApiResponseDto with
 * ErrorCode "Fail" is returned instead.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetMinsUnitRequetCommand : IRequest<DataCommandClientResponse<MinsUnitApiResponseDto>>
    {
        /// <summary>
        /// Forwarded unchanged as the sole argument to Get; no format or emptiness check happens
        /// here.
        /// </summary>
        public required string MinsUnitId { get; set; }
    }

    public class GetMinsUnitRequetCommandHandler : IRequestHandler<GetMinsUnitRequetCommand, DataCommandClientResponse<MinsUnitApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetMinsUnitRequetCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<MinsUnitApiResponseDto>> Handle(GetMinsUnitRequetCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.Get(req.MinsUnitId);
            // Data is non-null on both paths, so the caller reads Data.ErrorCode to tell a failed
            // lookup from a returned DTO.
            if (res == null)
            {
                return new DataCommandClientResponse<MinsUnitApiResponseDto>
                {
                    Data = new MinsUnitApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<MinsUnitApiResponseDto>
            {
                Data = res
            };
        }
    }
}
