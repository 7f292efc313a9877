/*
 * Lists contractors for a GetContractorsRequestCommand by passing its office id and role to
 * UserClientApiService.GetContractors and wrapping the reply in a DataCommandClientResponse.
 * Nothing is validated first. A null reply is turned into a Data DTO with ErrorCode "Fail", so
 * Data is never null on return.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetContractorsRequestCommandHandler : IRequestHandler<GetContractorsRequestCommand, DataCommandClientResponse<UsersApiResponseDto<Model.Users.Contractor>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetContractorsRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Contractor>>> Handle(GetContractorsRequestCommand req, CancellationToken cancellationToken)
        {
            // Office id goes first and role second; both are strings, so swapping them would still
            // compile.
            var result = await userClientApiService.GetContractors(req.ContractorOfficeId, req.Role);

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
