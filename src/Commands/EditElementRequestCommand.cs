/*
 * Carries an Element and an ElementMaintenanceRecord through MediatR to a handler that passes both
 * to MinsUnitClientApiService.EditElement. It returns the resulting ApiResponseDto in
 * DataCommandClientResponse.Data or, if the service returns null, a new ApiResponseDto with
 * ErrorCode "Fail".
 */
using Zaldetor.Model.Elements;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class EditElementRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required Element Element { get; set; }
        /// <summary>
        /// Unlike the maintenance record on the detector, formula and MinsUnit edit commands, this
        /// one is required and must be set in the object initializer.
        /// </summary>
        public required ElementMaintenanceRecord ElementMaintenance { get; set; }
    }

    public class EditElementRequestCommandHandler : IRequestHandler<EditElementRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public EditElementRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditElementRequestCommand req, CancellationToken cancellationToken)
        {
            // The edited element and its maintenance record go out together in this single call.
            var res = await minsUnitClientApiService.EditElement(req.Element, req.ElementMaintenance);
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
