/*
 * Wraps the server endpoints for interest applications and the email-verification step in typed
 * calls. Each method builds a relative URL with Flurl, sends either a JSON body by POST or query
 * values by GET, and reads the JSON reply into a response DTO. Every request is wrapped in a
 * lambda that is passed to the inherited Execute, together with a preset response whose ErrorCode
 * is "Fail", a null argument and the endpoint path. The class holds no state of its own, so its
 * methods can be called in any order.
 */
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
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
    /// Gets its logger and Execute from the base class; each method here follows the same
    /// build-send-deserialize pattern.
    /// </summary>
    public class PIAFClientApiService : BaseClientApiService
    {
        /// <summary>
        /// The typed logger goes straight to the base constructor; nothing is stored in this class.
        /// </summary>
        public PIAFClientApiService(ILogger<PIAFClientApiService> logger) : base(logger)
        {

        }

        /// <summary>
        /// The application and the area file travel together in one JSON body, so the file DTO is
        /// serialized along with the application rather than sent as a separate upload.
        /// </summary>
        public async Task<ApiResponseDto> CreatePIAF(ProjectOwnerInterestApplication projectInterestNote, FileStreamDto projectAreaFile)
        {
            // Held in a local so the same path feeds both the URL and the last argument to
            // Execute.
            var requestUrl = "api/piaf";

            // The lambda is only created here; Execute is what runs it, alongside the "Fail"
            // response, a null and the path.
            return await Execute
            (
                async () =>
                {
                    // Appending to an empty string gives the relative path "api/piaf"; no host or
                    // scheme is added in this class.
                    var url = "".AppendPathSegment(requestUrl);

                    // The inner await sends the POST and returns the raw response; the outer await
                    // reads that response's body as ApiResponseDto.
                    return await (await url.PostJsonAsync(new CreatePIAFApiRequestDto
                    {
                        ProjectInterestApp=projectInterestNote,
                        ProjectAreaFile=projectAreaFile,
                    })).GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Sends the application with the main program manager, the co-program manager list and
        /// hostUrl in one body, and reads the reply as PIAFSubmitApiResponseDto instead of the
        /// plain ApiResponseDto.
        /// </summary>
        public async Task<PIAFSubmitApiResponseDto> SubmitPIAF(ProjectOwnerInterestApplication projectInterestNote, ProjectPMAccess programManager, List<ProjectPMAccess> coProgramManager,string hostUrl)
        {
            var requestUrl = "api/piaf/submit";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl);

                    // A null coProgramManager list is placed in the body as-is; nothing here
                    // checks the inputs.
                    return await (await url.PostJsonAsync(new SubmitPIAFApiRequestDto
                    {
                        ProjectInterestApp = projectInterestNote,
                        ProgramManager = programManager,
                        CoProgramManager = coProgramManager,
                        HostUrl = hostUrl
                    })).GetJsonAsync<PIAFSubmitApiResponseDto>();
                },
                new PIAFSubmitApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Uses GET with both values in the query string, so the rejection reason is URL-encoded
        /// rather than sent in a body.
        /// </summary>
        public async Task<ApiResponseDto> RejectPIAF(string applicationId, string rejectionReason)
        {
            var requestUrl = "api/piaf/reject";

            return await Execute
            (
                async () =>
                {
                    // The anonymous object's property names become the query keys, e.g.
                    // applicationId "A1" and reason "late" give
                    // ?applicationId=A1&rejectionReason=late; renaming the parameters renames the
                    // keys.
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new
                                  {
                                      applicationId,
                                      rejectionReason
                                  }
                              );
                    return await url.GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Paging and the two filters go in a POST body instead of the query string; page and
        /// pageSize are passed on unchecked.
        /// </summary>
        public async Task<PIAFsSeparatedApiResponseDto> GetPIAFs(int page,int pageSize,string search, string country)
        {
            var requestUrl = "api/piaf/list";

            return await Execute
            (
                async () =>
                {
                    var url = "".AppendPathSegment(requestUrl);

                    // search is stored under SearchText, so the body key differs from the
                    // parameter name.
                    return await (await url.PostJsonAsync(new PIAFsSeparatedApiRequestDto
                    {
                        Page = page,
                        PageSize = pageSize,
                        SearchText = search,
                        Country = country
                    })).GetJsonAsync<PIAFsSeparatedApiResponseDto>();
                },
                new PIAFsSeparatedApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Shares the path api/piaf with CreatePIAF; the verb (GET here, POST there) and the
        /// applicationId query value set the two calls apart.
        /// </summary>
        public async Task<PIAFApiResponseDto> GetPIAF(string applicationId)
        {
            var requestUrl = "api/piaf";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParam("applicationId",applicationId);
                    return await url.GetJsonAsync<PIAFApiResponseDto>();
                },
                new PIAFApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Sends poName and poEmail as query keys by GET, with no body.
        /// </summary>
        public async Task<ApiResponseDto> SendVerificationCode(string poName,string poEmail)
        {
            var requestUrl = "api/verificationCode";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new
                                  {
                                      poName,
                                      poEmail
                                  }
                              );
                    return await url.GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// Differs from SendVerificationCode only in its path; the query keys and reply type are
        /// the same.
        /// </summary>
        public async Task<ApiResponseDto> ReSendVerificationCode(string poName, string poEmail)
        {
            var requestUrl = "api/resend-verificationCode";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new
                                  {
                                      poName,
                                      poEmail
                                  }
                              );
                    return await url.GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }

        /// <summary>
        /// The code and the email are both sent as query values, and the result comes back as a
        /// plain ApiResponseDto.
        /// </summary>
        public async Task<ApiResponseDto> EmailVerification(string code, string poEmail)
        {
            var requestUrl = "api/emailVerification";

            return await Execute
            (
                async () =>
                {
                    var url = ""
                              .AppendPathSegment(requestUrl)
                              .SetQueryParams
                              (
                                  new
                                  {
                                      code,
                                      poEmail
                                  }
                              );
                    return await url.GetJsonAsync<ApiResponseDto>();
                },
                new ApiResponseDto() { ErrorCode = "Fail" },
                null,
                requestUrl
            );
        }


    }
}
