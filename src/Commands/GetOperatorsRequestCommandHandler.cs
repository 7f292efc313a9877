/*
 * Lists operators for a GetOperatorsRequestCommand by handing its office id and role to
 * UserClientApiService.GetOperators. No input is checked first. A null reply becomes a Data DTO
 * with ErrorCode "Fail", otherwise the reply is Data, so the returned Data is never null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetOperatorsRequestCommandHandler : IRequestHandler<GetOperatorsRequestCommand, DataCommandClientResponse<UsersApiResponseDto<Model.Users.Operator>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetOperatorsRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Operator>>> Handle(GetOperatorsRequestCommand req, CancellationToken cancellationToken)
        {
            // Both arguments are strings passed by position, office id first; swapping them would
            // compile and change the query.
            var result = await userClientApiService.GetOperators(req.ContractorOfficeId, req.Role);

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
