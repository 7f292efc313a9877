/*
 * Returns the program manager list for a GetProgramManagersRequestCommand by calling
 * UserClientApiService.GetProgramManagers and wrapping the reply. A null reply becomes a Data DTO
 * with ErrorCode "Fail", so Data is never null on return.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProgramManagersRequestCommandHandler : IRequestHandler<GetProgramManagersRequestCommand, DataCommandClientResponse<UsersApiResponseDto<Model.Users.ProgramManager>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetProgramManagersRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UsersApiResponseDto<Model.Users.ProgramManager>>> Handle(GetProgramManagersRequestCommand req, CancellationToken cancellationToken)
        {
            // The command carries no fields, so this service call is the same for every command
            // instance.
            var result = await userClientApiService.GetProgramManagers();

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
