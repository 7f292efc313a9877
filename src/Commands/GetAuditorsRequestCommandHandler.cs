/*
 * Answers a GetAuditorsRequestCommand sent through MediatR by asking UserClientApiService for the
 * auditor list and wrapping the reply in a DataCommandClientResponse. The command carries no
 * filters, so Handle just forwards the call. A null reply becomes a response whose Data is a fresh
 * DTO with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetAuditorsRequestCommandHandler : IRequestHandler<GetAuditorsRequestCommand, DataCommandClientResponse<UsersApiResponseDto<Model.Users.Auditor>>>
    {
        /// <summary>
        /// Injected by the container through the constructor and used by each call to Handle.
        /// </summary>
        private readonly UserClientApiService userClientApiService;

        public GetAuditorsRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Auditor>>> Handle(GetAuditorsRequestCommand req, CancellationToken cancellationToken)
        {
            var result = await userClientApiService.GetAuditors();

            // A null reply is never passed on as Data, so Data is non-null on every return path.
            if (result is null)
            {
                return new()
                {
                    Data = new()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new()
            {
                Data = result
            };
        }
    }
}
