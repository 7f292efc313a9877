/*
 * Fetches one page of FCRU credit claims for a given user, with optional country and text filters,
 * and wraps the reply. A null reply becomes a CreditClaimsApiResponseDto with ErrorCode "Fail", an
 * empty list and a TotalCount of 0. A paging UI can therefore render an empty page with a zero
 * total without extra null handling.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetFCRUCreditClaimsRequestCommandHandler : IRequestHandler<GetFCRUCreditClaimsRequestCommand, DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetFCRUCreditClaimsRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<CreditClaimsApiResponseDto>> Handle(GetFCRUCreditClaimsRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments go in the order page, page size, user id, countries, search text. None of
            // them is validated here, so an empty UserId or a zero PageSize reaches the service as
            // given.
            var result = await this.creditClaimClientApiService.GetFCRUs(req.Page, req.PageSize, req.UserId, req.Countries, req.SeachText);
            if (result == null)
            {
                return new DataCommandClientResponse<CreditClaimsApiResponseDto>()
                {
                    Data = new CreditClaimsApiResponseDto()
                    {
                        ErrorCode = "Fail",
                        CreditClaims = new List<CreditClaim>(),
                        TotalCount = 0
                    }
                };
            }

            return new DataCommandClientResponse<CreditClaimsApiResponseDto>()
            {
                Data = result
            };
        }
    }
    /// <summary>
    /// Page, PageSize and UserId must be set; Countries and SeachText may stay null.
    /// </summary>
    public class GetFCRUCreditClaimsRequestCommand : IRequest<DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public required string UserId { get; set; }
        public List<string>? Countries { get; set; }
        public string? SeachText { get; set; }
    }
}
