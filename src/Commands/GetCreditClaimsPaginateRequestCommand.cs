/*
 * Pages through credit claims of a given type, optionally narrowed by countries and search text,
 * and returns one page from the credit claim service. The failure response is built first and
 * returned only when the service replies with null; a non-null reply takes its place.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetCreditClaimsPaginateRequestCommandHandler : IRequestHandler<GetCreditClaimsPaginateRequestCommand, DataCommandClientResponse<CreditClaimPaginateApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetCreditClaimsPaginateRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<CreditClaimPaginateApiResponseDto>> Handle(GetCreditClaimsPaginateRequestCommand req, CancellationToken cancellationToken)
        {
            // Prepared before the call so the null branch can return it directly; it carries only
            // ErrorCode "Fail" and no claim list.
            var resp = new DataCommandClientResponse<CreditClaimPaginateApiResponseDto>()
            {
                Data = new CreditClaimPaginateApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
            // Paging values are passed through as given, so this handler sets no bounds on Page or
            // PageSize, and null Countries or SearchText are forwarded as null.
            var result = await this.creditClaimClientApiService.GetCreditClaims(req.Type, req.Page, req.PageSize, req.Countries, req.SearchText);
            if (result == null) { return resp; }
            return new DataCommandClientResponse<CreditClaimPaginateApiResponseDto>()
            {
                Data = result
            };
        }
    }
    /// <summary>
    /// Type, Page and PageSize must be set; Countries and SearchText are optional.
    /// </summary>
    public class GetCreditClaimsPaginateRequestCommand : IRequest<DataCommandClientResponse<CreditClaimPaginateApiResponseDto>>
    {
        public required string Type { get; set; }
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public List<string>? Countries { get; set; }
        public string? SearchText { get; set; }
    }
}
