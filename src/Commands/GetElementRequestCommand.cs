/*
 * Looks up a single element by id through MediatR. The handler passes ElementId to
 * MinsUnitClientApiService.GetElement and returns the ElementApiResponseDto, or a new one with
 * ErrorCode "Fail" when the service returns null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetElementRequestCommand : IRequest<DataCommandClientResponse<ElementApiResponseDto>>
    {
        /// <summary>
        /// Passed straight through; an empty or unknown id is not rejected here and reaches the
        /// service as given.
        /// </summary>
        public required string ElementId { get; set; }
    }

    public class GetElementRequestCommandHandler : IRequestHandler<GetElementRequestCommand, DataCommandClientResponse<ElementApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetElementRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ElementApiResponseDto>> Handle(GetElementRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetElement(req.ElementId);
            // Exceptions from GetElement are not caught, so only a null result maps to "Fail".
            if (res == null)
            {
                return new DataCommandClientResponse<ElementApiResponseDto>
                {
                    Data = new ElementApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ElementApiResponseDto>
            {
                Data = res
            };
        }
    }
}
