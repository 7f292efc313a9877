/*
 * Turns the PIN endpoints into typed async calls. Each method builds a relative URL with Flurl,
 * sends its arguments either as a JSON body (POST) or as query parameters (GET), and deserializes
 * the JSON reply into a response DTO. The request runs inside a lambda handed to the inherited
 * Execute, along with a new response object preset with ErrorCode "Fail" and the request path. No
 * method stores anything on the instance, so calls can come in any order.
 */
namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;

public class PINClientApiService : BaseClientApiService
{
    public PINClientApiService(ILogger<PINClientApiService> logger) : base(logger) { }
    /// <summary>
    /// Posts to api/pin; the projectOwnerId argument goes into the request's ProjectId property and
    /// id into Id, so the parameter and request names differ.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto> GetProjectInterestNote(string projectOwnerId, string id)
    {
        var requestUrl = "api/pin";
        // Nothing is sent until Execute invokes the lambda. The preset "Fail" response object is
        // built anew on every call, even when the request succeeds.
        return await Execute(
             async () =>
            {
                // Appending to an empty string yields the relative URL api/pin, and no host is set
                // in this class. By Flurl's default, a non-success status throws inside the
                // lambda.
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.PINApiRequestDto()
                { ProjectId = projectOwnerId, Id = id }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto() { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Sends one key/value pair in Data together with section, isResetProjectContract (false unless
    /// given) and index (null unless given), all set unchanged. Nothing is validated before the
    /// POST.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> EditPin(string id, string partitionId, KeyValuePair<string, object> data, string section, bool isResetProjectContract = false, int? index = null)
    {
        var requestUrl = "api/pin/edit";
        return await Execute(
             async () =>
             {
                 return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.EditPinApiRequestDto()
                 {
                     Id = id,
                     PartitionId = partitionId,
                     Data = data,
                     Section = section,
                     IsResetProjectContract = isResetProjectContract,
                     Index = index
                 }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>();
             },
             new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto() { ErrorCode = "Fail" },
             requestUrl: requestUrl);
    }
    /// <summary>
    /// Both lists go out as given, with no filtering or deduplication. The reply is read as
    /// FileApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.FileApiResponseDto> GetAreaBoundaries(List<string> boundaries, List<string> excluded)
    {
        var requestUrl = "api/pin/project-area-boundaries";
        return await Execute(
             async () =>
             {
                 return await "".AppendPathSegment(requestUrl)
                     .PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.AreaBoundariesApiRequestDto() { Boundaries = boundaries, Excluded = excluded }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.FileApiResponseDto>();
             },
             new Zaldetor.Web.UI.Shared.Responses.FileApiResponseDto() { ErrorCode = "Fail" },
             requestUrl: requestUrl);
    }

    /// <summary>
    /// Reads with GET, so the ids travel in the query string instead of a body.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto> GetPINForProject(string projectId, string partId)
    {
        var requestUrl = "api/pin/project";
    
        return await Execute(
                async () =>
                {
                    // SetQueryParams makes each DTO property a query parameter under its property
                    // name, and NullValueHandling.Remove drops null values. For example, projectId
                    // "p1" with partId null sends ProjectId=p1 and no PartitionId.
                    var url = "".AppendPathSegment(requestUrl)
                        .SetQueryParams(new Zaldetor.Web.UI.Shared.Requests.PINForProjectApiRequestDto()
                        {
                            ProjectId = projectId,
                            PartitionId = partId

                        }, Flurl.NullValueHandling.Remove);
            
                    return await url.GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.PINApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Builds the query the same way as GetPINForProject, but calls api/pin/public/project and
    /// reads the reply as PublicPINApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.PublicPINApiResponseDto> GetPINForPublicProject(string projectId, string partId)
    {
        var requestUrl = "api/pin/public/project";
    
        return await Execute(
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                        .SetQueryParams(new Zaldetor.Web.UI.Shared.Requests.PINForProjectApiRequestDto()
                        {
                            ProjectId = projectId,
                            PartitionId = partId

                        }, Flurl.NullValueHandling.Remove);
            
                    return await url.GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.PublicPINApiResponseDto>();
                },
                new Zaldetor.Web.UI.Shared.Responses.PublicPINApiResponseDto() { ErrorCode = "Fail" },
                requestUrl: requestUrl);
    }

    /// <summary>
    /// Posts only the owner id, in ProjectOwnerPINApiRequestDto, and reads the reply as a
    /// PINsApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.PINsApiResponseDto> GetPINsProjectOwner(string projectOwnerId)
    {
        var requestUrl = "api/pin/project-owner";
        return await Execute(
            async () =>
            {
                return await "".AppendPathSegment(requestUrl).PostJsonAsync(new Zaldetor.Web.UI.Shared.Requests.ProjectOwnerPINApiRequestDto()
                { ProjectOwnerId = projectOwnerId }).ReceiveJson<Zaldetor.Web.UI.Shared.Responses.PINsApiResponseDto>();
            },
            new Zaldetor.Web.UI.Shared.Responses.PINsApiResponseDto() { ErrorCode = "Fail" }, requestUrl: requestUrl);
    }
}
