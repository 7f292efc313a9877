/*
 * Fetches one administrator by object id through UserClientApiService and wraps the result,
 * returning a DTO with ErrorCode "Fail" both when the id is null or empty and when the client
 * returns null.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request whose result wraps UserApiResponseDto typed to Model.Users.Administrator.
    /// </summary>
    public class GetAdminRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>>
    {
        /// <summary>
        /// Nullable and not required, unlike the auditor lookup, so the handler checks it before
        /// any call.
        /// </summary>
        public string? ObjectId { get; set; }
    }

    /// <summary>
    /// GetAdminRequestCommand Handler
    /// </summary>
    public class GetAdminRequestCommandHandler : IRequestHandler<GetAdminRequestCommand, DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetAdminRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>> Handle(GetAdminRequestCommand req, CancellationToken cancellationToken)
        {
            // A null or empty id returns at once without calling the client; for example, ObjectId
            // = "" gives ErrorCode "Fail" and no request is sent.
            if (string.IsNullOrEmpty(req.ObjectId))
            {
                return new DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>
                {
                    Data = new UserApiResponseDto<Model.Users.Administrator>
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            // Reached only with a non-empty id; the compiler's null-state analysis also treats
            // ObjectId as non-null here after the check.
            var response = await this.userClientApiService.GetAdmin(req.ObjectId);

            // The failure shape matches the empty-id case, so callers cannot tell a missing id
            // from a null client result.
            if (response == null)
            {
                return new DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>
                {
                    Data = new UserApiResponseDto<Model.Users.Administrator>
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            // The client's DTO is wrapped unchanged.
            return new DataCommandClientResponse<UserApiResponseDto<Model.Users.Administrator>>
            {
                Data = response
            };
        }
    }
}
