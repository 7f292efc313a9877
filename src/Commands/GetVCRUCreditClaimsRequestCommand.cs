/*
 * Fetches one page of VCRU credit claims for a given user, with optional country and text filters,
 * and returns the reply from the credit claim service. A null reply becomes a
 * CreditClaimsApiResponseDto with ErrorCode "Fail", an empty list and a TotalCount of 0, so a
 * paging view can show an empty page and a zero total on failure.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetVCRUCreditClaimsRequestCommandHandler : IRequestHandler<GetVCRUCreditClaimsRequestCommand, DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetVCRUCreditClaimsRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<CreditClaimsApiResponseDto>> Handle(GetVCRUCreditClaimsRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments go in the order page, page size, user id, countries, search text. Nothing
            // is validated here, so an empty UserId or a zero PageSize reaches the service
            // unchanged.
            var result = await this.creditClaimClientApiService.GetVCRUs(req.Page, req.PageSize, req.UserId, req.Countries, req.SearchText);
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
    /// Page, PageSize and UserId must be set; Countries and SearchText may be left null.
    /// </summary>
    public class GetVCRUCreditClaimsRequestCommand : IRequest<DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public required string UserId { get; set; }
        public List<string>? Countries { get; set; }
        public string? SearchText { get; set; }
    }
}
