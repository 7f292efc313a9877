/*
 * Wraps an edited MinsUnit and an optional MinsUnitMaintenanceRecord in a MediatR request. Its
 * handler calls EditMinsUnitAsync with both and returns the ApiResponseDto in
 * DataCommandClientResponse.Data. A null service result is mapped to a new ApiResponseDto whose
 * ErrorCode is "Fail".
 */
using Zaldetor.Model.MinsUnit;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class EditMinsUnitRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required MinsUnit MinsUnit { get; set; }

        /// <summary>
        /// Not required; when omitted it is null and is still passed as the second argument of
        /// EditMinsUnitAsync.
        /// </summary>
        public MinsUnitMaintenanceRecord MinsUnitMaintenance { get; set; }
    }

    public class EditMinsUnitRequestCommandHandler : IRequestHandler<EditMinsUnitRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public EditMinsUnitRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditMinsUnitRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.EditMinsUnitAsync(req.MinsUnit, req.MinsUnitMaintenance);
            // The check is on a null reference only; an empty or error-bearing DTO from the
            // service goes back unchanged.
            if (res == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = res
            };
        }
    }
}
