/*
 * Wraps the server's user, contractor-office, buyer and password endpoints as typed async calls
 * built with Flurl. Each method builds a relative path and adds either query parameters or a JSON
 * body. It then hands the resulting request, as a deferred delegate, to the inherited Execute,
 * together with a pre-built response whose ErrorCode is "Fail" and the path itself. The class
 * keeps no fields of its own; the logger goes straight to the base constructor.
 */
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.Misc;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Users;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class UserClientApiService : BaseClientApiService
{
    /// <summary>
    /// The logger is passed to the base unchanged; this type takes no other constructor
    /// dependencies.
    /// </summary>
    public UserClientApiService(ILogger<UserClientApiService> logger)  : base(logger)
    {
    }

    /// <summary>
    /// Sends GET api/user with objectId in the query string. With NullValueHandling.Remove, a null
    /// objectId drops the parameter, so the request becomes a bare GET api/user rather than
    /// carrying an empty objectId= key. CreateUser posts to this same path, so only the HTTP verb
    /// separates the two.
    /// </summary>
    public async Task<UserApiResponseDto<User>> GetUser(string objectId)
    {
        var requestUrl = "api/user";
        
        // The lambda is only a delegate, so no request leaves until Execute invokes it. The second
        // argument is a ready-made reply marked ErrorCode "Fail", and requestUrl is passed again
        // on its own, apart from the delegate.
        var response = await Execute<UserApiResponseDto<User>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
                .GetJsonAsync<UserApiResponseDto<User>>(), new UserApiResponseDto<User>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Lists auditors with a plain GET and no parameters; the result comes in the plural
    /// UsersApiResponseDto wrapper, and Auditor is written with its full namespace throughout.
    /// </summary>
    public async Task<UsersApiResponseDto<Zaldetor.Model.Users.Auditor>> GetAuditors()
    {
        var requestUrl = "api/user/auditors";
        
        var response = await Execute<UsersApiResponseDto<Zaldetor.Model.Users.Auditor>>(async () => await requestUrl
            .GetJsonAsync<UsersApiResponseDto<Zaldetor.Model.Users.Auditor>>(), new UsersApiResponseDto<Zaldetor.Model.Users.Auditor>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Both filters go in one anonymous object whose property names become the query keys, and any
    /// that is null is left out. For example, role null with contractorOfficeId "abc" gives
    /// api/user/operators?contractorOfficeId=abc.
    /// </summary>
    public async Task<UsersApiResponseDto<Operator>> GetOperators(string contractorOfficeId, string role)
    {
        var requestUrl = "api/user/operators";

        var response = await Execute<UsersApiResponseDto<Operator>>(async () => await requestUrl
            .SetQueryParams(new { contractorOfficeId, role }, NullValueHandling.Remove)
            .GetJsonAsync<UsersApiResponseDto<Operator>>(), new UsersApiResponseDto<Operator>(){ErrorCode = "Fail"}, null, requestUrl);
        
        return response;
    }

    /// <summary>
    /// Same query shape as GetOperators against api/user/contractors; renaming a parameter here
    /// changes the key the server receives.
    /// </summary>
    public async Task<UsersApiResponseDto<Contractor>> GetContractors(string contractorOfficeId, string role)
    {
        var requestUrl = "api/user/contractors";

        var response = await Execute<UsersApiResponseDto<Contractor>>(async () => await requestUrl
            .SetQueryParams(new { contractorOfficeId, role }, NullValueHandling.Remove)
            .GetJsonAsync<UsersApiResponseDto<Contractor>>(), new UsersApiResponseDto<Contractor>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// A paged search sent as a POST body instead of a query string. It reuses
    /// AllUsersApiRequestDto, the request type GetAllUsers also sends, and of the two it is the
    /// only one to set IsActive. search, country and isActive default to null when omitted, while
    /// page and pageSize are forwarded as given with no range check here.
    /// </summary>
    public async Task<ContractorOfficesApiResponseDto> GetContractorOffices(string role, int page, int pageSize, 
        string search = null, string country = null, bool? isActive = null)
    {
        var requestUrl = "api/user/contractor-offices";

        var response = await Execute<ContractorOfficesApiResponseDto>(async () => await requestUrl
            .PostJsonAsync(new AllUsersApiRequestDto()
            {
                Role = role,
                Page = page,
                PageSize = pageSize,
                SearchText = search,
                Country = country,
                IsActive = isActive
            }).ReceiveJson<ContractorOfficesApiResponseDto>(), new ContractorOfficesApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Posts to api/users/all, with "users" plural unlike the other paths here. IsActive is never
    /// assigned, so the body carries whatever default AllUsersApiRequestDto gives it.
    /// </summary>
    public async Task<AllUsersApiResponseDto> GetAllUsers(string role, int page, int pageSize, 
        string search = null, string country = null)
    {
        var requestUrl = "api/users/all";

        var response = await Execute<AllUsersApiResponseDto>(async () => await requestUrl
            .PostJsonAsync(new AllUsersApiRequestDto()
            {
                Role = role,
                Page = page,
                PageSize = pageSize,
                SearchText = search,
                Country = country
            }).ReceiveJson<AllUsersApiResponseDto>(), new AllUsersApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Posts to api/user, wrapping the user, the optional address, the optional contractOfficeId
    /// and hostUrl in a UserApiRequestDto.
    /// </summary>
    public async Task<UserCreateApiResponseDto> CreateUser(User user, string hostUrl, 
        Address address = null, string contractOfficeId = null)
    {
        var requestUrl = "api/user";

        // Execute is called without an explicit type argument, so C# infers
        // UserCreateApiResponseDto from the delegate and the fallback; keep those two types
        // matching when changing either.
        var response = await Execute(async () => await requestUrl
            .PostJsonAsync(new UserApiRequestDto
                {
                    User = user,
                    Address = address,
                    ContractOfficeId = contractOfficeId,
                    HostUrl =  hostUrl
                })
            .ReceiveJson<UserCreateApiResponseDto>(), new UserCreateApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Builds a fresh CreateBuyerApplicationApiRequestDto rather than posting req itself, copying
    /// only BuyerInterestApplication and HostUrl, so anything else set on req is not sent. req is
    /// dereferenced inside the delegate, so a null req throws only once Execute runs it.
    /// </summary>
    public async Task<BuyerApiResponseDto> CreateBuyerUser(CreateBuyerApplicationApiRequestDto req)
    {
        var requestUrl = "api/buyer/user";

        var response = await Execute<BuyerApiResponseDto>(async () => await requestUrl
            .PostJsonAsync(new CreateBuyerApplicationApiRequestDto()
            {
                BuyerInterestApplication = req.BuyerInterestApplication,
                HostUrl = req.HostUrl
            })
            .ReceiveJson<BuyerApiResponseDto>(), new BuyerApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Posts the office, wrapped in ContractorOfficeApiRequestDto, to the create endpoint and reads
    /// the reply as the base ApiResponseDto type.
    /// </summary>
    public async Task<ApiResponseDto> CreateContractorOffice(ContractorOffice contractorOffice)
    {
        var requestUrl = "api/user/contractor-office/create";

        var response = await Execute(async () => await requestUrl
            .PostJsonAsync(new ContractorOfficeApiRequestDto()
            {
                ContractorOffice = contractorOffice
            }).ReceiveJson<ApiResponseDto>(), new ApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Reuses the create request type for edits but posts it to api/user/edit. HostUrl is set to
    /// string.Empty here, because EditUser takes no host URL parameter.
    /// </summary>
    public async Task<UserEditApiResponseDto> EditUser(User user, Address address = null, 
        string contractOfficeId = null)
    {
        var requestUrl = "api/user/edit";

        var response = await Execute(async () => await requestUrl
            .PostJsonAsync(new UserApiRequestDto
                {
                    User = user, 
                    Address = address,
                    HostUrl = string.Empty,
                    ContractOfficeId = contractOfficeId
                })
            .ReceiveJson<UserEditApiResponseDto>(), new UserEditApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// The reply is typed as UserEditApiResponseDto, the same type EditUser uses, while the body is
    /// the ContractorOfficeApiRequestDto that the create call also sends.
    /// </summary>
    public async Task<UserEditApiResponseDto> EditContractorOffice(ContractorOffice contractorOffice)
    {
        var requestUrl = "api/user/contractor-office/edit";

        var response = await Execute(async () => await requestUrl
            .PostJsonAsync(new ContractorOfficeApiRequestDto()
            {
                ContractorOffice = contractorOffice
            }).ReceiveJson<UserEditApiResponseDto>(), new UserEditApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Looks up a project owner by objectId; as in GetUser, a null objectId drops the parameter
    /// from the query.
    /// </summary>
    public async Task<UserApiResponseDto<ProjectOwner>> GetProjectOwner(string objectId)
    {
        var requestUrl = "api/user/project-owner";

        var response = await Execute<UserApiResponseDto<ProjectOwner>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<ProjectOwner>>(), new UserApiResponseDto<ProjectOwner>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// The same lookup keyed by email on the /email sub-path. Flurl URL-encodes the value, so
    /// characters such as + or @ in an address are escaped in the query.
    /// </summary>
    public async Task<UserApiResponseDto<ProjectOwner>> GetProjectOwnerByEmail(string email)
    {
        var requestUrl = "api/user/project-owner/email";

        var response = await Execute<UserApiResponseDto<ProjectOwner>>(async () => await requestUrl
            .SetQueryParam("email", email, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<ProjectOwner>>(), new UserApiResponseDto<ProjectOwner>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// The single-contractor counterpart of GetContractors, looked up by objectId.
    /// </summary>
    public async Task<UserApiResponseDto<Contractor>> GetContractor(string objectId)
    {
        var requestUrl = "api/user/contractor";

        var response = await Execute<UserApiResponseDto<Contractor>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<Contractor>>(), new UserApiResponseDto<Contractor>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Unlike the other lookups, the query key here is id rather than objectId, and the path ends
    /// in /get.
    /// </summary>
    public async Task<ContractorOfficeApiResponseDto> GetContractorOffice(string id)
    {
        var requestUrl = "api/user/contractor-office/get";

        var response = await Execute<ContractorOfficeApiResponseDto>(async () => await requestUrl
            .SetQueryParam("id", id, NullValueHandling.Remove)
                .GetJsonAsync<ContractorOfficeApiResponseDto>(), new ContractorOfficeApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Fetches one program manager by objectId, following the same GET pattern as GetUser.
    /// </summary>
    public async Task<UserApiResponseDto<ProgramManager>> GetProgramManager(string objectId)
    {
        var requestUrl = "api/user/program-manager";

        var response = await Execute<UserApiResponseDto<ProgramManager>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<ProgramManager>>(), new UserApiResponseDto<ProgramManager>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Lists program managers with no filters, mirroring GetAuditors.
    /// </summary>
    public async Task<UsersApiResponseDto<ProgramManager>> GetProgramManagers()
    {
        var requestUrl = "api/user/program-managers";

        var response = await Execute<UsersApiResponseDto<ProgramManager>>(async () => await requestUrl
            .GetJsonAsync<UsersApiResponseDto<ProgramManager>>(), new UsersApiResponseDto<ProgramManager>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Single-auditor lookup by objectId, returned in the singular UserApiResponseDto wrapper.
    /// </summary>
    public async Task<UserApiResponseDto<Zaldetor.Model.Users.Auditor>> GetAuditor(string objectId)
    {
        var requestUrl = "api/user/auditor";
        
        var response = await Execute<UserApiResponseDto<Zaldetor.Model.Users.Auditor>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<Zaldetor.Model.Users.Auditor>>(), new UserApiResponseDto<Zaldetor.Model.Users.Auditor>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Buyer lookup by objectId, following the same GET pattern as the other single-user lookups.
    /// </summary>
    public async Task<UserApiResponseDto<Buyer>> GetBuyer(string objectId)
    {
        var requestUrl = "api/user/buyer";
        
        var response = await Execute<UserApiResponseDto<Buyer>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<Buyer>>(), new UserApiResponseDto<Buyer>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Operator lookup by objectId; GetOperators is the filtered list form.
    /// </summary>
    public async Task<UserApiResponseDto<Operator>> GetOperator(string objectId)
    {
        var requestUrl = "api/user/operator";
        
        var response = await Execute<UserApiResponseDto<Operator>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<Operator>>(), new UserApiResponseDto<Operator>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Administrator lookup by objectId against api/user/admin.
    /// </summary>
    public async Task<UserApiResponseDto<Administrator>> GetAdmin(string objectId)
    {
        var requestUrl = "api/user/admin";

        var response = await Execute<UserApiResponseDto<Administrator>>(async () => await requestUrl
            .SetQueryParam("objectId", objectId, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<Administrator>>(), new UserApiResponseDto<Administrator>(){ErrorCode = "Fail"}, null, requestUrl);
        
        return response;
    }
    
    /// <summary>
    /// Uses GET with three query values. activate is a bool and is never null, so the Remove option
    /// can only drop userId or hostUrl. The reply is parsed as FileApiResponseDto.
    /// </summary>
    public async Task<FileApiResponseDto> ActivateUser(string userId, bool activate, string hostUrl)
    {
        var requestUrl = "api/user/activate";

        var response = await Execute(async () => await requestUrl
            .SetQueryParams(new { userId, activate, hostUrl }, NullValueHandling.Remove)
            .GetJsonAsync<FileApiResponseDto>(), new FileApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// GET with the user id as its only parameter; a null id yields the bare path.
    /// </summary>
    public async Task<ApiResponseDto> RevokeSessions(string userId)
    {
        var requestUrl = "api/user/revoke-sessions";

        var response = await Execute(async () => await requestUrl
            .SetQueryParam("userId", userId, NullValueHandling.Remove)
            .GetJsonAsync<ApiResponseDto>(), new ApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }
    
    /// <summary>
    /// Both keys go in one anonymous object, and activate is always present because a bool is never
    /// null.
    /// </summary>
    public async Task<ApiResponseDto> ActivateContractorOffice(string contractorOfficeId, bool activate)
    {
        var requestUrl = "api/user/contractor-office/activate";

        var response = await Execute(async () => await requestUrl
            .SetQueryParams(new
            {
                contractorOfficeId,
                activate
            }, NullValueHandling.Remove)
            .GetJsonAsync<ApiResponseDto>(), new ApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Either email or username may be null and is then omitted, so passing only one sends just
    /// that key, e.g. api/user-email?email=… with no username.
    /// </summary>
    public async Task<UserApiResponseDto<User>> GetUserByEmail(string email, string username)
    {
        var requestUrl = "api/user-email";

        var response = await Execute<UserApiResponseDto<User>>(async () => await requestUrl
            .SetQueryParams(new { email, username }, NullValueHandling.Remove)
            .GetJsonAsync<UserApiResponseDto<User>>(), new UserApiResponseDto<User>(){ErrorCode = "Fail"}, null, requestUrl);

        return response;
    }

    /// <summary>
    /// Sends the reset request as a JSON body instead of a query string, so email and username stay
    /// out of the URL; the three values are copied into ResetPasswordApiRequestDto unchanged.
    /// </summary>
    public async Task<FileApiResponseDto> ResetPassword(string email, string username, string hostUrl)
    {
        var requestUrl = "api/user-reset";

        var response = await Execute(async () => await requestUrl
            .PostJsonAsync(new ResetPasswordApiRequestDto
            {
                Email = email,
                Username = username,
                HostUrl = hostUrl
            })
            .ReceiveJson<FileApiResponseDto>(), new FileApiResponseDto(){ErrorCode = "Fail"}, null, requestUrl);


        return response;
    }
}
