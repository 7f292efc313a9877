/*
 * Sends a complete Element through MediatR to CreateElementRequestCommandHandler, which passes it
 * to MinsUnitClientApiService.CreateElement and wraps the returned ApiResponseDto in a
 * DataCommandClientResponse. When the service returns null, the handler substitutes an
 * ApiResponseDto with ErrorCode "Fail", so the caller gets the same wrapper shape on success and
 * on failure.
 */
using Zaldetor.Model.Elements;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateElementRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required Element Element { get; set; }
    }

    public class CreateElementRequestCommandHandler : IRequestHandler<CreateElementRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public CreateElementRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateElementRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.CreateElement(req.Element);
            // Exceptions from the awaited call are not caught here and propagate to whoever sent
            // the request; only a null result takes this branch.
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
