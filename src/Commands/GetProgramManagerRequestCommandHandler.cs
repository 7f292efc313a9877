/*
 * Loads one program manager for a GetProgramManagerRequestCommand through
 * UserClientApiService.GetProgramManager. The id is tested first, then the service reply; either
 * failing gives a Data DTO with ErrorCode "Fail". A non-null reply is returned as Data unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetProgramManagerRequestCommandHandler : IRequestHandler<GetProgramManagerRequestCommand, DataCommandClientResponse<UserApiResponseDto<Model.Users.ProgramManager>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetProgramManagerRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UserApiResponseDto<Model.Users.ProgramManager>>> Handle(GetProgramManagerRequestCommand req, CancellationToken cancellationToken)
        {
            // ObjectId is nullable here, and this test both narrows it for the call and stops ""
            // from reaching the service; a whitespace id still passes.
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

            var result = await userClientApiService.GetProgramManager(req.ObjectId);

            // The same "Fail" shape as the empty-id case keeps Data non-null for callers.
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
