/*
 * A parameterless MediatR request whose handler calls GetAllAsync on MinsUnitClientApiService and
 * returns the MinsUnitsApiResponseDto in DataCommandClientResponse.Data. A null result becomes a
 * new MinsUnitsApiResponseDto with ErrorCode "Fail", matching the failure shape used by the
 * single-unit lookup.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// The empty body means the request carries no filter, so every send makes the same GetAllAsync
    /// call.
    /// </summary>
    public class GetMinsUnitsRequestCommand : IRequest<DataCommandClientResponse<MinsUnitsApiResponseDto>> { }

    public class GetMinsUnitsRequestCommandHandler : IRequestHandler<GetMinsUnitsRequestCommand, DataCommandClientResponse<MinsUnitsApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetMinsUnitsRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<MinsUnitsApiResponseDto>> Handle(GetMinsUnitsRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetAllAsync();
            // Only a null result maps to "Fail"; a non-null DTO from the service is returned
            // unchanged.
            if (res == null)
            {
                return new DataCommandClientResponse<MinsUnitsApiResponseDto>
                {
                    Data = new MinsUnitsApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<MinsUnitsApiResponseDto>
            {
                Data = res
            };
        }
    }
}
