/*
 * Fetches a data-quality-management record for one id by posting the id in a JSON body and reading
 * the JSON reply into a DataQualityManagementApiResponseDto. The call runs through the inherited
 * Execute with a prebuilt response whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Shared.Requests.Setting;
using Zaldetor.Web.UI.Shared.Responses.Setting;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class DataQualityManagementClientApiService : BaseClientApiService
{
	public DataQualityManagementClientApiService(ILogger<DataQualityManagementClientApiService> logger) : base(logger)
	{
	}

	/// <summary>
	/// Sends the id in a POST body rather than the query string.
	/// </summary>
	public async Task<DataQualityManagementApiResponseDto> GetDataQualityManagement(string id)
	{
		string requestUrl = "api/data-quality-management";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new DataQualityManagementApiRequestDto
				{
					Id = id
				});

			return await response.GetJsonAsync<DataQualityManagementApiResponseDto>();
		}, new DataQualityManagementApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}
}
