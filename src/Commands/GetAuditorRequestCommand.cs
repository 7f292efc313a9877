/*
 * Fetches one auditor by object id through UserClientApiService and wraps the result, using a DTO
 * with ErrorCode "Fail" when the client returns null.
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
    /// MediatR request whose result wraps UserApiResponseDto typed to Model.Users.Auditor.
    /// </summary>
    public class GetAuditorRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.Auditor>>>
    {
        /// <summary>
        /// Required, so initializers must set it; the handler does not test it for empty text
        /// before calling the client.
        /// </summary>
        public required string ObjectId { get; set; }
    }

    /// <summary>
    /// GetAuditorRequestCommand Handler
    /// </summary>
    public class GetAuditorRequestCommandHandler : IRequestHandler<GetAuditorRequestCommand, DataCommandClientResponse<UserApiResponseDto<Model.Users.Auditor>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetAuditorRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<UserApiResponseDto<Model.Users.Auditor>>> Handle(GetAuditorRequestCommand req, CancellationToken cancellationToken)
        {
            // The id is passed as is, so an empty string reaches the client.
            var response = await this.userClientApiService.GetAuditor(req.ObjectId);

            // Null becomes a "Fail" DTO, so Data is never null on return.
            if (response == null)
            {
                return new DataCommandClientResponse<UserApiResponseDto<Model.Users.Auditor>>
                {
                    Data = new UserApiResponseDto<Model.Users.Auditor>
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<UserApiResponseDto<Model.Users.Auditor>>
            {
                Data = response
            };
        }
    }
}
