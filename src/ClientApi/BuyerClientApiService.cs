/*
 * Wraps the buyer interest application endpoints of an HTTP API, sending each call through the
 * inherited Execute with a response preset with ErrorCode "Fail". Four of the five calls POST a
 * request DTO and read the reply with ReceiveJson, which awaits the POST and deserializes its body
 * in one chain. Only GetInterestFormsBadges uses GET.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class BuyerClientApiService : BaseClientApiService
{
    public BuyerClientApiService(ILogger<BuyerClientApiService> logger) : base(logger)
    {
    }

    /// <summary>
    /// Both file DTOs are nullable and are passed into the request as given, null included.
    /// </summary>
    public async Task<ApiResponseDto> CreateBuyerApplication(BuyerInterestApplication buyerInterestApplication,
        FileStreamDto? authorizationDocumentDto, FileStreamDto? fileCertifiedDto)
    {
        const string requestUrl = "api/create/buyer";

        var response = await Execute(async () =>
                await "".AppendPathSegment(requestUrl).PostJsonAsync(new CreateBuyerApplicationApiRequestDto()
                {
                    BuyerInterestApplication = buyerInterestApplication,
                    AuthorizationDocumentDto = authorizationDocumentDto,
                    FileCertifiedDto = fileCertifiedDto
                }).ReceiveJson<ApiResponseDto>(),
            new ApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return response;
    }


    /// <summary>
    /// Reuses CreateBuyerApplicationApiRequestDto but sets only the application, leaving both file
    /// DTOs at their defaults. The reply is read as BuyerInterestApplicationApiResponseDto rather
    /// than a plain ApiResponseDto.
    /// </summary>
    public async Task<BuyerInterestApplicationApiResponseDto> UpdateBuyerApplication(
        BuyerInterestApplication buyerInterestApplication)
    {
        const string requestUrl = "api/update/buyer";

        var response = await Execute(async () =>
                await "".AppendPathSegment(requestUrl).PostJsonAsync(new CreateBuyerApplicationApiRequestDto()
                {
                    BuyerInterestApplication = buyerInterestApplication
                }).ReceiveJson<BuyerInterestApplicationApiResponseDto>(),
            new BuyerInterestApplicationApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return response;
    }


    /// <summary>
    /// Paging, search text and country travel in the POST body rather than in the query string. The
    /// values are copied as given, with no checks here on their ranges or on null.
    /// </summary>
    public async Task<BuyerInterestApplicationsApiResponseDto> GetBuyerApplications(int page, int pageSize,
        string search, string country)
    {
        const string requestUrl = "api/buyers";
        var response = await Execute(async () => await "".AppendPathSegment(requestUrl).PostJsonAsync(
            new BuyerInterestApplicationsApiRequestDto()
            {
                Page = page,
                PageSize = pageSize,
                SearchText = search,
                Country = country
            }).ReceiveJson<BuyerInterestApplicationsApiResponseDto>(),
            new BuyerInterestApplicationsApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Looks up one application by sending its id in a POST body to "api/get/buyer".
    /// </summary>
    public async Task<BuyerInterestApplicationApiResponseDto> GetBuyerApplication(string applicationId)
    {
        const string requestUrl = "api/get/buyer";
        var response = await Execute(async () => await "".AppendPathSegment(requestUrl).PostJsonAsync(
                new BuyerInterestApplicationApiRequestDto()
                {
                    ApplicationId = applicationId,
                })
            .ReceiveJson<BuyerInterestApplicationApiResponseDto>(),
            new BuyerInterestApplicationApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return response;
    }

    /// <summary>
    /// This is the only GET request in this class, and it sends no parameters.
    /// </summary>
    public async Task<InterestFormsBadgesApiResponseDto> GetInterestFormsBadges()
    {
        const string requestUrl = "api/buyer/interest-forms-badges";
        var response = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .GetJsonAsync<InterestFormsBadgesApiResponseDto>(),
            new InterestFormsBadgesApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return response;
    }
}
