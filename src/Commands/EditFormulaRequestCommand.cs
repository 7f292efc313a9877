/*
 * Bundles a Formula, a MinsUnitId and an optional FormulaMaintenanceRecord into a MediatR request
 * handled by EditFormulaRequestCommandHandler. The handler forwards the three values in that order
 * to EditFormulaAsync and wraps the result in a DataCommandClientResponse, substituting an
 * ApiResponseDto with ErrorCode "Fail" when the result is null.
 */
using Zaldetor.Model.Formulas;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class EditFormulaRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required Formula Formula { get; set; }
        public required string MinsUnitId { get; set; }

        /// <summary>
        /// Optional: if the sender leaves it unset, it is null and reaches EditFormulaAsync as
        /// null.
        /// </summary>
        public FormulaMaintenanceRecord FormulaMaintenance { get; set; }
    }

    public class EditFormulaRequestCommandHandler : IRequestHandler<EditFormulaRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public EditFormulaRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditFormulaRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.EditFormulaAsync(req.Formula, req.MinsUnitId,req.FormulaMaintenance);
            // Data ends up non-null on both paths, so callers can read Data.ErrorCode without
            // first checking Data for null.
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
