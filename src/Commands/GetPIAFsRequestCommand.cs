/*
 * Requests one page of interest applications, optionally narrowed by search text and country, from
 * PIAFClientApiService via a MediatR request and handler. The handler forwards the four fields
 * unchanged and replaces a null or unsuccessful result with a PIAFsSeparatedApiResponseDto
 * carrying ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetPIAFsRequestCommand : IRequest<DataCommandClientResponse<PIAFsSeparatedApiResponseDto>>
    {
        /// <summary>
        /// Page and PageSize are required but not range-checked here; they reach GetPIAFs exactly
        /// as given.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        /// <summary>
        /// SearchText and Country may be null and are passed on as null, not replaced with empty
        /// strings.
        /// </summary>
        public string? SearchText { get; set; }
        public string? Country { get; set; }
    }

    public class GetPIAFsRequestCommandHandler :
        IRequestHandler<GetPIAFsRequestCommand, DataCommandClientResponse<PIAFsSeparatedApiResponseDto>>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public GetPIAFsRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<DataCommandClientResponse<PIAFsSeparatedApiResponseDto>> Handle(GetPIAFsRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.GetPIAFs(req.Page, req.PageSize, req.SearchText, req.Country);

            if (result == null || !result.IsSuccess)
            {
                return new DataCommandClientResponse<PIAFsSeparatedApiResponseDto>
                {
                    Data = new PIAFsSeparatedApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<PIAFsSeparatedApiResponseDto>
            {
                Data = result
            };
        }
    }
}
