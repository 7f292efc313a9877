/*
 * Gives the UI typed calls for PDRP records, their carbon intensity scores and change-history
 * entries. Each method builds a relative Flurl URL, sends a GET, POST or DELETE, and reads the
 * JSON reply into a response DTO. Reads mostly carry their keys in the query string, sometimes
 * built from a request DTO, while writes post a request DTO as the body. Every call is wrapped in
 * the inherited Execute with the request lambda, a preset response whose ErrorCode is "Fail", a
 * null and the endpoint path. The class keeps no state, so its methods can be called in any order.
 */
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi
{
    /// <summary>
    /// Adds no members beyond the endpoint wrappers; logging and Execute come from the base class.
    /// </summary>
    public class PdrpClientApiService : BaseClientApiService
    {
        /// <summary>
        /// Passes the typed logger to the base constructor and stores nothing itself.
        /// </summary>
        public PdrpClientApiService(ILogger<PdrpClientApiService> logger) : base(logger)
        {

        }

        /// <summary>
        /// Builds the query from a PdrpApiRequestDto, so its property names Id and PartitionId
        /// become the keys.
        /// </summary>
        public async Task<PdrpApiResponseDto> GetPdrp(string projectId,string partitionId)
        {
            var requestUrl = "api/pdrp";

            // Execute receives the lambda unrun, plus the "Fail" response, a null and the path.
            return await Execute
            (
                async () =>
                {
                    // NullValueHandling.Remove drops null properties, e.g. projectId "p1" with a
                    // null partitionId gives just ?Id=p1.
                    var url = "".AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new PdrpApiRequestDto
                                  {
                                      Id = projectId,
                                      PartitionId = partitionId
                                  },
                                  NullValueHandling.Remove
                              );
                    return await url.GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Fetches the scores for one pdrpId by GET; GetCISsPaged covers the paged route.
        /// </summary>
        public async Task<CarbonIntensityScoresApiResponseDto> GetCarbonIntensityScores(string pdrpId)
        {
            var requestUrl = "api/carbon-intensity-score/get";

            return await Execute
                     (
                         async () =>
                         {
                             var url = "".AppendPathSegment(requestUrl)
                                       .SetQueryParam("pdrpId", pdrpId);

                             return await url.GetJsonAsync<CarbonIntensityScoresApiResponseDto>();
                         },
                         new CarbonIntensityScoresApiResponseDto() { ErrorCode = "Fail" },
                         null,
                         requestUrl
                     );
        }

        /// <summary>
        /// Posts to the path string directly, without AppendPathSegment; for this relative path the
        /// resulting URL is the same as in the other methods.
        /// </summary>
        public async Task<CISPaginateApiResponseDto> GetCISsPaged(int page,int pageSize,string pdrpId)
        {
            var requestUrl = "api/carbon-intensity-score/get-paginate";

            return await Execute
                     (
                         async () =>
                         {
                             // Page, page size and pdrpId travel only in the JSON body, e.g. page
                             // 2 and pageSize 10 for pdrpId "d1"; no query string is added.
                             return await (await requestUrl.PostJsonAsync(new CISPaginateApiRequestDto { Page=page,PageSize=pageSize,PdrpId=pdrpId})).GetJsonAsync<CISPaginateApiResponseDto>();
                         },
                         new CISPaginateApiResponseDto() { ErrorCode = "Fail" },
                         null,
                         requestUrl
                     );
        }

        /// <summary>
        /// Sends a GET to the delete path, with all four values as query parameters rather than in
        /// a body.
        /// </summary>
        public async Task<ApiResponseDto> RemoveCarbonIntensityScores(string id, string pdrpId,string productName,string certificate)
        {
            var requestUrl = "api/carbon-intensity-score/delete";

            return await Execute
                     (
                         async () =>
                         {
                             // Each SetQueryParam returns the updated Url, so the chain adds the
                             // keys pdrpId, id, productName and certificate in that order, with
                             // the key names written out literally here.
                             var url = "".AppendPathSegment(requestUrl)
                                       .SetQueryParam("pdrpId", pdrpId)
                                       .SetQueryParam("id",id)
                                       .SetQueryParam("productName",productName)
                                       .SetQueryParam("certificate",certificate);

                             return await url.GetJsonAsync<ApiResponseDto>();
                         },
                         new ApiResponseDto() { ErrorCode = "Fail" },
                         null,
                         requestUrl
                     );
        }

        /// <summary>
        /// Looks up a record by its own id, whereas GetPdrp keys on project and partition and
        /// GetLatest on the project alone.
        /// </summary>
        public async Task<PdrpApiResponseDto> GetPdrpById(string pdrpId)
        {
            var requestUrl = "api/pdrp/id";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParam("pdrpId", pdrpId);

                    return await url.GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Passes only projectId; the reply has the same PdrpApiResponseDto shape as GetPdrp.
        /// </summary>
        public async Task<PdrpApiResponseDto> GetLatest(string projectId)
        {
            var requestUrl = "api/pdrp/latest";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParam("projectId", projectId);

                    return await url.GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Sends one field change rather than a whole plan: data pairs a key with its new value,
        /// section names where it goes, and index, null by default, goes into the body as given,
        /// e.g. data ("Name", "X") with section "S" and no index.
        /// </summary>
        public async Task<ApiResponseDto> EditPdrp(string id,string partitionId,KeyValuePair<string,object> data,string section,int? index= null)
        {
            // Same path as GetPdrp and Delete; only the POST verb marks this as the edit call.
            var requestUrl = "api/pdrp";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl);

                    // Id and PartitionId are the same pair of keys GetPdrp sends in its query.
                    return await (await url.PostJsonAsync(new EditPdrpApiRequestDto
                    {
                        Id=id,
                        PartitionId = partitionId,
                        Data=data,
                        Section = section,
                        Index=index
                    })).GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Posts the whole CarbonIntensityScore inside EditCISApiRequestDto, with no separate id
        /// argument.
        /// </summary>
        public async Task<ApiResponseDto> EditCIS(CarbonIntensityScore carbonIntensityScore)
        {
            var requestUrl = "api/carbon-intensity-score/edit";

            return await Execute
                                (
                                    async () =>
                                    {
                                        var url = "".AppendPathSegment(requestUrl);

                                        // The trailing comma in the initializer is allowed by C#
                                        // and adds no member.
                                        return await (await url.PostJsonAsync(new EditCISApiRequestDto
                                        {
                                            CarbonIntensityScore = carbonIntensityScore,
                                        })).GetJsonAsync<ApiResponseDto>();
                                    },
                                    new ApiResponseDto() { ErrorCode = "Fail" },
                                    null,
                                    requestUrl
                                );
        }


        /// <summary>
        /// Posts a complete ProjectDesignReviewPlan and reads the reply as PdrpApiResponseDto
        /// rather than the plain ApiResponseDto.
        /// </summary>
        public async Task<PdrpApiResponseDto> CreatePdrp(ProjectDesignReviewPlan pdrp)
        {
            var requestUrl = "api/pdrp/create";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl);

                    return await (await url.PostJsonAsync(new CreatePdrpApiRequestDto
                    {
                        Pdrp = pdrp
                    })).GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Takes only the id of the source record; the reply is read as PdrpApiResponseDto.
        /// </summary>
        public async Task<PdrpApiResponseDto> CopyPdrp(string oldPdrpId)
        {
            var requestUrl = "api/pdrp/copy";

            return await Execute
            (
                async () =>
                {
                    // oldPdrpId is sent twice, as a query value here and again in the body below;
                    // both carry the same string.
                    var url = "".AppendPathSegment(requestUrl)
                              .SetQueryParam("oldPdrpId", oldPdrpId);

                    return await (await url.PostJsonAsync(new CopyPdrpApiRequestDto
                    {
                        OldPdrpId = oldPdrpId
                    })).GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// The parameter is named pdrp but is a PDRPChangeRecord, and it is placed under
        /// ChangeHistory in the body.
        /// </summary>
        public async Task<ApiResponseDto> CreatePDRPChangeHistory(PDRPChangeRecord pdrp)
        {
            var requestUrl = "api/pdrp/createChangeHistory";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl);

                    return await (await url.PostJsonAsync(new CreatePDRPChangeHistoryApiRequestDto
                    {
                        ChangeHistory = pdrp
                    })).GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }
        /// <summary>
        /// Issues an HTTP DELETE to api/pdrp, with id and projectPeriodId as query keys taken from
        /// the anonymous object's property names.
        /// </summary>
        public async Task<ApiResponseDto> Delete(string id, string projectPeriodId)
        {
            var requestUrl = "api/pdrp";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                             .SetQueryParams
                             (
                                 new
                                 {
                                     id,
                                     projectPeriodId
                                 }
                             );
                    // SendAsync returns the raw response, whose body the outer await reads as
                    // ApiResponseDto.
                    return await (await url.SendAsync(HttpMethod.Delete)).GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }
        /// <summary>
        /// Keys come from PdrpForProjectApiRequestDto as ProjectId and ProjectPeriodId; a null
        /// projectPeriodId is dropped, leaving e.g. ?ProjectId=p1.
        /// </summary>
        public async Task<PdrpApiResponseDto> GetPdrpForProject(string projectId,string projectPeriodId)
        {
            var requestUrl = "api/pdrp/project";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new PdrpForProjectApiRequestDto
                                  {
                                      ProjectId = projectId,
                                      ProjectPeriodId = projectPeriodId
                                  },
                                  NullValueHandling.Remove
                              );
                    return await url.GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Adds PDRPId to the project and period keys; any of the three that is null is left out of
        /// the query by NullValueHandling.Remove.
        /// </summary>
        public async Task<PdrpApiResponseDto> GetPdrpForProjectPeriod(string projectId, string projectPeriodId, string pdrpId)
        {
            var requestUrl = "api/pdrp/projectperiod";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new PdrpForProjectPeriodApiRequestDto
                                  {
                                      ProjectId = projectId,
                                      ProjectPeriodId = projectPeriodId,
                                      PDRPId = pdrpId
                                  },
                                  NullValueHandling.Remove
                              );
                    return await url.GetJsonAsync<PdrpApiResponseDto>();
                },
                new PdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Builds the same query from the same DTO as GetPdrpForProjectPeriod but sends it to the
        /// public path and reads the reply as PublicPdrpApiResponseDto, so the two routes share one
        /// query shape.
        /// </summary>
        public async Task<PublicPdrpApiResponseDto> GetPdrpForPublicProjectPeriod(string projectId, string projectPeriodId,string pdrpId)
        {
            var requestUrl = "api/pdrp/public/projectperiod";

            return await Execute
            (
                async () =>
                {
                    // Null values are removed here too, so a call with only projectId sends
                    // ?ProjectId= followed by that value alone.
                    var url = "".AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new PdrpForProjectPeriodApiRequestDto
                                  {
                                      ProjectId = projectId,
                                      ProjectPeriodId = projectPeriodId,
                                      PDRPId = pdrpId
                                  },
                                  NullValueHandling.Remove
                              );
                    return await url.GetJsonAsync<PublicPdrpApiResponseDto>();
                },
                new PublicPdrpApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }
    }
}
