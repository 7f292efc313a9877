/*
 * Wraps the credit-claim HTTP endpoints for the web UI as typed async methods, one per endpoint.
 * Each method builds a relative path and attaches its inputs. GET and DELETE calls put them in the
 * query string, and POST calls put them in a JSON request body. The JSON reply is then read into a
 * response DTO. Every method routes its call through the inherited Execute, passing the request
 * lambda, a prebuilt response whose ErrorCode is "Fail", a null third argument and the relative
 * path. The class keeps no state of its own; the base address comes from the inherited RequestUrl.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Requests.CreditClaim.Communication;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class CreditClaimClientApiService : BaseClientApiService
{
	/// <summary>
	/// Only forwards the typed logger to the base class; no other setup happens here.
	/// </summary>
	public CreditClaimClientApiService(ILogger<CreditClaimClientApiService> logger) : base(logger)
	{
	}

	/// <summary>
	/// Fetches one claim by both its id and its project period. SetQueryParams names each parameter
	/// after the anonymous object's property, so Get("c1", "p1") requests
	/// api/credit-claim-by-id?id=c1&amp;projectPeriodId=p1 under RequestUrl.
	/// </summary>
	public async Task<CreditClaimApiResponseDto> Get(string id, string projectPeriodId)
	{
		string requestUrl = "api/credit-claim-by-id";

		// The prebuilt response holds an empty CreditClaim rather than null, so code that reads
		// CreditClaim from that object does not meet a null reference.
		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParams(new { id, projectPeriodId })
				.GetJsonAsync<CreditClaimApiResponseDto>();
		}, new CreditClaimApiResponseDto
		{
			ErrorCode = "Fail",
			CreditClaim = new CreditClaim(),
		}, null, requestUrl);
	}

	/// <summary>
	/// Lists the claims of one project period with a single query parameter; unlike the
	/// single-claim calls, its prebuilt response sets only ErrorCode.
	/// </summary>
	public async Task<CreditClaimsApiResponseDto> GetByProjectPeriod(string projectPeriodId)
	{
		string requestUrl = "api/credit-claims-by-project-period";

		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParams(new { projectPeriodId })
				.GetJsonAsync<CreditClaimsApiResponseDto>();
		}, new CreditClaimsApiResponseDto
		{
			ErrorCode = "Fail"
		}, null, requestUrl);
	}

	/// <summary>
	/// Differs from the two-argument overload in endpoint and inputs: it looks a claim up by
	/// project period alone. It names the query parameter explicitly with SetQueryParam instead of
	/// using an anonymous object.
	/// </summary>
	public async Task<CreditClaimApiResponseDto> Get(string projectPeriodId)
	{
		string requestUrl = "api/credit-claim";

		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParam("projectPeriodId", projectPeriodId)
				.GetJsonAsync<CreditClaimApiResponseDto>();
		}, new CreditClaimApiResponseDto
		{
			ErrorCode = "Fail",
			CreditClaim = new CreditClaim(),
		}, null, requestUrl);
	}

	/// <summary>
	/// Sends the filter lists in a POST body rather than the query string. The inputs map one to
	/// one onto the request DTO, with areaElementIds going to AreaElements and formulasIds to
	/// FormulaElements.
	/// </summary>
	public async Task<CalibrationHistoriesApiResponseDto> GetCalibrationHistories(string minsUnitId, List<string> areaElementIds, List<string> detectorIds, List<string> formulasIds)
	{
		string requestUrl = "api/credit-claim/calibration/histories";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new CalibrationHistoriesApiRequestDto
				{
					MinsUnitId = minsUnitId,
					AreaElements = areaElementIds,
					DetectorIds = detectorIds,
					FormulaElements = formulasIds,
				});

			// PostJsonAsync returns the raw response, and the body is read as JSON only
			// afterwards; under Flurl's default settings a non-success status throws before this
			// line runs.
			return await response.GetJsonAsync<CalibrationHistoriesApiResponseDto>();
		}, new CalibrationHistoriesApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Requests one page of claims of the given type. The optional countries and search values
	/// default to null and are set on the request DTO unchanged, search going to SearchText.
	/// </summary>
	public async Task<CreditClaimPaginateApiResponseDto> GetCreditClaims(string type, int page, int pageSize, List<string>? countries = null, string? search = null)
	{
		string requestUrl = "api/credit-claims";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new CreditClaimsPaginateApiRequestDto
				{
					Type = type,
					Page = page,
					PageSize = pageSize,
					Countries = countries,
					SearchText = search,
				});

			return await response.GetJsonAsync<CreditClaimPaginateApiResponseDto>();
		}, new CreditClaimPaginateApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Posts the whole claim together with the sendEmail flag; callers that omit the flag post
	/// SendEmail = false.
	/// </summary>
	public async Task<ApiResponseDto> Edit(CreditClaim creditClaim, bool sendEmail = false)
	{
		string requestUrl = "api/credit-claim-edit";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new EditCreditClaimApiRequestDto
				{
					CreditClaim = creditClaim,
					SendEmail = sendEmail,
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Submits by project period id alone, with no claim body, and here the caller must choose
	/// sendEmail explicitly, unlike Edit.
	/// </summary>
	public async Task<ApiResponseDto> Submit(string projectPeriodId, bool sendEmail)
	{
		string requestUrl = "api/credit-claim-create-edit";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new SubmitCreditClaimApiRequestDto
				{
					ProjectPeriodId = projectPeriodId,
					SendEmail = sendEmail,
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Uses SaveCommunicationApiRequestDto, the same request type as EditCommunication and
	/// SendCommunication; this call and EditCommunication leave IsAuditor at its default.
	/// </summary>
	public async Task<ApiResponseDto> CreateCommunication(AuditorCommunication auditorCommunication)
	{
		string requestUrl = "api/credit-claim/communication/create";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new SaveCommunicationApiRequestDto
				{
					Communication = auditorCommunication,
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Posts the claim and both report files as one JSON body, so the two FileStreamDto values are
	/// serialized into JSON rather than sent as multipart form data. The prebuilt response holds an
	/// empty CreditClaim.
	/// </summary>
	public async Task<CreditClaimApiResponseDto> SaveAuditorReport(CreditClaim creditClaim, FileStreamDto validationFile, FileStreamDto reviewFile, bool sendEmail)
	{
		string requestUrl = "api/credit-claim/auditor-report/save";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new SaveAuditorReportApiRequestDto
				{
					CreditClaim = creditClaim,
					ValidationFile = validationFile,
					ReviewFile = reviewFile,
					SendEmail = sendEmail,
				});

			return await response.GetJsonAsync<CreditClaimApiResponseDto>();
		}, new CreditClaimApiResponseDto
		{
			ErrorCode = "Fail",
			CreditClaim = new CreditClaim()
		}, null, requestUrl);
	}

	/// <summary>
	/// Differs from CreateCommunication only in the path it posts to; the request body is built the
	/// same way.
	/// </summary>
	public async Task<ApiResponseDto> EditCommunication(AuditorCommunication auditorCommunication)
	{
		string requestUrl = "api/credit-claim/communication/edit";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new SaveCommunicationApiRequestDto
				{
					Communication = auditorCommunication,
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// The only one of the three communication save calls that sets IsAuditor on the shared request
	/// type.
	/// </summary>
	public async Task<ApiResponseDto> SendCommunication(AuditorCommunication auditorCommunication, bool isAuditor)
	{
		string requestUrl = "api/credit-claim/communication/send";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new SaveCommunicationApiRequestDto
				{
					Communication = auditorCommunication,
					IsAuditor = isAuditor
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Identifies one message by three ids carried in a POST body, even though the call only reads
	/// data back.
	/// </summary>
	public async Task<CommunicationApiResponseDto> GetCommunication(string claimId, string communicationId, string messageId)
	{
		string requestUrl = "api/credit-claim/communication/get";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new GetCommunicationApiRequestDto
				{
					ClaimId = claimId,
					CommunicationId = communicationId,
					MessageId = messageId
				});

			return await response.GetJsonAsync<CommunicationApiResponseDto>();
		}, new CommunicationApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Pages through one claim's communications, sending page number, page size, claim id and the
	/// draft flag together in the body.
	/// </summary>
	public async Task<CommunicationsApiResponseDto> GetCommunications(int page, int pageSize, string claimId, bool isDraft)
	{
		string requestUrl = "api/credit-claim/communication/get-all-by-claim";

		return await Execute(async () =>
		{
			var response = await requestUrl.PostJsonAsync(new CommunicationsPaginateApiRequestDto
			{
				Page = page,
				PageSize = pageSize,
				ClaimId = claimId,
				IsDraft = isDraft
			});

			return await response.GetJsonAsync<CommunicationsApiResponseDto>();
		}, new CommunicationsApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Addresses the attachment by claim id, communication id and its path; the communication id
	/// goes into the DTO's Id field, and the reply is read as a CommunicationApiResponseDto.
	/// </summary>
	public async Task<CommunicationApiResponseDto> RemoveCommunicationAttachement(string claimId, string communicationId, string path, bool isAuditor)
	{
		string requestUrl = "api/credit-claim/communication/remove-attachement";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new RemoveCommunicationAttachementApiRequestDto
				{
					ClaimId = claimId,
					Id = communicationId,
					Path = path,
					IsAuditor = isAuditor
				});

			return await response.GetJsonAsync<CommunicationApiResponseDto>();
		}, new CommunicationApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Issues an HTTP DELETE with id and claimId in the query string, and ReceiveJson then reads
	/// the JSON body of that delete response into ApiResponseDto.
	/// </summary>
	public async Task<ApiResponseDto> DeleteCommunication(string id, string claimId)
	{
		string requestUrl = $"api/credit-claim/communication/delete";

		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParams(new { id, claimId })
				.DeleteAsync()
				.ReceiveJson<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Loads calibration maintenance data for one unit through a GET with a single minsUnitId query
	/// parameter.
	/// </summary>
	public async Task<CalibrationsMaintenanceApiResponseDto> GetCalibrationsMaintenance(string minsUnitId)
	{
		string requestUrl = "api/credit-claim/calibration-maintenance";

		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParam("minsUnitId", minsUnitId)
				.GetJsonAsync<CalibrationsMaintenanceApiResponseDto>();
		}, new CalibrationsMaintenanceApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// The three ids become the query parameters claimId, programManagerId and auditorId. The
	/// exported file comes back wrapped in a JSON FileApiResponseDto rather than as a raw stream.
	/// </summary>
	public async Task<FileApiResponseDto> ExportAllAsync(string claimId, string programManagerId, string auditorId)
	{
		var requestUrl = "api/credit-claim/communication/export-all";
		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParams(new { claimId, programManagerId, auditorId })
				.GetJsonAsync<FileApiResponseDto>();
		}, new FileApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	#region by FCRU
	/// <summary>
	/// Builds the URL first and then posts paging, user, country and search filters in a
	/// CreditClaimsApiRequestDto; GetVCRUs sends the same body shape to a different path.
	/// </summary>
	public async Task<CreditClaimsApiResponseDto> GetFCRUs(int page, int pageSize, string userId, List<string> countries, string searchText)
	{
		var requestUrl = "api/credit-claim-fcrus";

		return await Execute(async () =>
		{
			var url = RequestUrl
				.AppendPathSegment(requestUrl);

			var response = await url.PostJsonAsync(new CreditClaimsApiRequestDto
			{
				Page = page,
				PageSize = pageSize,
				UserId = userId,
				Countries = countries,
				SearchText = searchText,
			});

			return await response.GetJsonAsync<CreditClaimsApiResponseDto>();
		}, new CreditClaimsApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// The boolean includeOnlyCommunications is written into the query string next to the two ids,
	/// so all three inputs travel in the URL of a GET.
	/// </summary>
	public async Task<FCRUApiResponseDto> GetFCRU(string claimId, string projectPeriodId, bool includeOnlyCommunications)
	{
		var requestUrl = "api/credit-claim-fcru";

		return await Execute(async () =>
		{
			return await RequestUrl
				.AppendPathSegment(requestUrl)
				.SetQueryParams(new { claimId, projectPeriodId, includeOnlyCommunications })
				.GetJsonAsync<FCRUApiResponseDto>();
		}, new FCRUApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}
	#endregion by FCRU

	#region by VCRU
	/// <summary>
	/// Mirrors GetFCRUs: it uses the same request DTO, response type and prebuilt response, and
	/// only the endpoint differs.
	/// </summary>
	public async Task<CreditClaimsApiResponseDto> GetVCRUs(int page, int pageSize, string userId, List<string> countries, string searchText)
	{
		var requestUrl = "api/credit-claim-vcrus";

		return await Execute(async () =>
		{
			var url = RequestUrl
				.AppendPathSegment(requestUrl);

			var response = await url.PostJsonAsync(new CreditClaimsApiRequestDto
			{
				Page = page,
				PageSize = pageSize,
				UserId = userId,
				Countries = countries,
				SearchText = searchText,
			});

			return await response.GetJsonAsync<CreditClaimsApiResponseDto>();
		}, new CreditClaimsApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}
	#endregion by VCRU
}
