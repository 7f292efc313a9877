/*
 * Carries an element id and a boolean Activate flag through MediatR to a handler that passes both
 * to MinsUnitClientApiService.ActivateElement. The handler wraps the reply in a
 * DataCommandClientResponse, and a null reply becomes an ApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class ActivateElementRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string ElementId { get; set; }
        /// <summary>
        /// Passed unchanged as the second argument to ActivateElement; the handler does not
        /// interpret true or false itself.
        /// </summary>
        public required bool Activate { get; set; }
    }

    public class ActivateElementRequestCommandHandler : IRequestHandler<ActivateElementRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public ActivateElementRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(ActivateElementRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.ActivateElement(req.ElementId, req.Activate);
            // The null reply is replaced, so Data is non-null on both paths and callers check
            // Data.ErrorCode rather than Data itself.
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
