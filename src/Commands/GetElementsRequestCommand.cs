/*
 * A parameterless MediatR request whose handler calls MinsUnitClientApiService.GetElements and
 * wraps the returned ElementsApiResponseDto in a DataCommandClientResponse. When GetElements
 * returns null, the handler builds an ElementsApiResponseDto with ErrorCode "Fail" instead, so
 * Data is non-null on every path that returns.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetElementsRequestCommand : IRequest<DataCommandClientResponse<ElementsApiResponseDto>> { }

    public class GetElementsRequestCommandHandler : IRequestHandler<GetElementsRequestCommand, DataCommandClientResponse<ElementsApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public GetElementsRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ElementsApiResponseDto>> Handle(GetElementsRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.GetElements();
            // This is the same null-to-"Fail" mapping as the single-element handler, but the
            // substitute is an ElementsApiResponseDto.
            if (res == null)
            {
                return new DataCommandClientResponse<ElementsApiResponseDto>
                {
                    Data = new ElementsApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ElementsApiResponseDto>
            {
                Data = res
            };
        }
    }
}
