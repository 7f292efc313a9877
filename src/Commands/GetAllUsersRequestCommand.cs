/*
 * Fetches a filtered page of users through UserClientApiService and, before returning, appends
 * every role-specific list in the response onto its Users list so callers can read one combined
 * list. A null client result becomes a DTO with ErrorCode "Fail". The lists are appended in a
 * fixed order: project owners, program managers, auditors, operators, contractors.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Model.Users;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request; Page and PageSize are plain ints with no range check here, so zero or
    /// negative values pass through to the client.
    /// </summary>
    public class GetAllUsersRequestCommand : IRequest<DataCommandClientResponse<AllUsersApiResponseDto>>
    {
        /// <summary>
        /// Optional; null is forwarded to GetAllUsers as is.
        /// </summary>
        public string? Role { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public string? SearchText { get; set; }
        public string? Country { get; set; }
    }

    /// <summary>
    /// GetAllUsersRequestCommand Handler
    /// </summary>
    public class GetAllUsersRequestCommandHandler : IRequestHandler<GetAllUsersRequestCommand, DataCommandClientResponse<AllUsersApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetAllUsersRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<AllUsersApiResponseDto>> Handle(GetAllUsersRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments go positionally as Role, Page, PageSize, SearchText, Country.
            var response = await this.userClientApiService.GetAllUsers(req.Role, req.Page, req.PageSize, req.SearchText, req.Country);

            // Null result returns a "Fail" DTO before any list merging is attempted.
            if (response == null)
            {
                return new DataCommandClientResponse<AllUsersApiResponseDto>
                {
                    Data = new AllUsersApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            // The null check keeps AddRange from receiving null, which throws
            // ArgumentNullException; an empty list is skipped as well.
            if (response.ProjectOwners is not null && response.ProjectOwners.Count > 0)
            {
                // Project owners are converted to UserContractAddress by copying each field and
                // setting ContractorOfficeId to an empty string, so they can share the Users list.
                response.Users.AddRange(response.ProjectOwners.Select(x => new UserContractAddress
                {
                    Id = x.Id,
                    PartitionId = x.PartitionId,
                    Name = x.Name,
                    CreatedAt = x.CreatedAt,
                    UpdatedAt = x.UpdatedAt,
                    IsActive = x.IsActive,
                    Role = x.Role,
                    Username = x.Username,
                    Email = x.Email,
                    Address = x.Address,
                    Phone = x.Phone,
                    ContractorOfficeId = string.Empty
                }).ToList());
            }

            // The remaining lists are appended directly with no conversion; nothing is
            // de-duplicated, so a user in two lists appears twice.
            if (response.ProgramManagers is not null && response.ProgramManagers.Count > 0)
            {
                response.Users.AddRange(response.ProgramManagers);
            }

            if (response.Auditors is not null && response.Auditors.Count > 0)
            {
                response.Users.AddRange(response.Auditors);
            }

            if (response.Operators is not null && response.Operators.Count > 0)
            {
                response.Users.AddRange(response.Operators);
            }

            // For example, Users with 1 entry plus 2 owners, 3 auditors and 1 contractor ends with
            // 7 entries, in that order.
            if (response.Contractors is not null && response.Contractors.Count > 0)
            {
                response.Users.AddRange(response.Contractors);
            }

            // The same response object, now with the merged Users list, is wrapped and returned.
            return new DataCommandClientResponse<AllUsersApiResponseDto>
            {
                Data = response
            };
        }
    }
}
