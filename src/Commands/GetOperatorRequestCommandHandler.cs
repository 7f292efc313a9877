/*
 * Loads one operator for a GetOperatorRequestCommand through UserClientApiService.GetOperator. An
 * empty or null ObjectId and a null service reply both end in a Data DTO with ErrorCode "Fail";
 * any other reply is returned as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetOperatorRequestCommandHandler : IRequestHandler<GetOperatorRequestCommand, DataCommandClientResponse<UserApiResponseDto<Model.Users.Operator>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetOperatorRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UserApiResponseDto<Model.Users.Operator>>> Handle(GetOperatorRequestCommand req, CancellationToken cancellationToken)
        {
            // ObjectId is declared required, but that only forces it to be assigned, not to be
            // non-empty; this test turns "" or null into a "Fail" response before the service is
            // called.
            if (string.IsNullOrEmpty(req.ObjectId))
            {
                return new()
                {
                    Data = new()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            var result = await userClientApiService.GetOperator(req.ObjectId);

            // A null reply gives the same "Fail" response as an empty id.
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
