/*
 * Pairs a Formula with a MinsUnitId and, through MediatR, hands both to CreateFormulaAsync on the
 * injected MinsUnitClientApiService. The handler returns the service's ApiResponseDto inside
 * DataCommandClientResponse.Data, or, on a null result, a new ApiResponseDto with ErrorCode
 * "Fail".
 */
using Zaldetor.Model.Formulas;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateFormulaRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required Formula Formula { get; set; }
        /// <summary>
        /// Sent as the second argument to CreateFormulaAsync; required only forces callers to set
        /// it in the object initializer, and the text is not checked for emptiness here.
        /// </summary>
        public required string MinsUnitId { get; set; }
    }

    public class CreateFormulaRequestCommandHandler : IRequestHandler<CreateFormulaRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public CreateFormulaRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateFormulaRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.CreateFormulaAsync(req.Formula, req.MinsUnitId);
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
