/*
 * Starts two kinds of checks for a buyer interest application by posting selected fields to admin
 * endpoints. InitiateKYC sends the contact person's details, and InitiateKYB sends company
 * details. Both run through the inherited Execute with a prebuilt response whose ErrorCode is
 * "Fail", and both include the application's Id as the buyer interest id.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Requests.KYX;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class KYXClientApiService : BaseClientApiService
{
	public KYXClientApiService(ILogger<KYXClientApiService> logger) : base(logger)
	{
	}

	/// <summary>
	/// Maps contact email, phone, first name and last name onto the lower-case fields of
	/// CreateApplicantRequest. The application must be non-null, because its properties are read
	/// inside the request lambda.
	/// </summary>
	public async Task<ApiResponseDto> InitiateKYC(BuyerInterestApplication buyerInterestApplication)
	{
		string requestUrl = "api/admin/kyx/kyc";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new CreateApplicantRequest
				{
					email = buyerInterestApplication.ContactEmail,
					phone = buyerInterestApplication.ContactPhone,
					nameFirst = buyerInterestApplication.ContactFirstName,
					nameLast = buyerInterestApplication.ContactLastName,
					buyerInterestId = buyerInterestApplication.Id
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}

	/// <summary>
	/// Reads Address.Country, so an application with a null Address fails inside the request lambda
	/// before anything is posted; CompanyRegistration becomes RegistrationNumber.
	/// </summary>
	public async Task<ApiResponseDto> InitiateKYB(BuyerInterestApplication buyerInterestApplication)
	{
		string requestUrl = "api/admin/kyx/kyb";

		return await Execute(async () =>
		{
			var response = await RequestUrl
				.AppendPathSegment(requestUrl)
				.PostJsonAsync(new CreateEntityRequest
				{
					CompanyName = buyerInterestApplication.CompanyName,
					Email = buyerInterestApplication.ContactEmail,
					RegistrationNumber = buyerInterestApplication.CompanyRegistration,
					Country = buyerInterestApplication.Address.Country,
					FlowName = buyerInterestApplication.ContactLastName,
					BuyerInterestId = buyerInterestApplication.Id
				});

			return await response.GetJsonAsync<ApiResponseDto>();
		}, new ApiResponseDto
		{
			ErrorCode = "Fail",
		}, null, requestUrl);
	}
}
