/*
 * Sends an edited user, with an optional address and contractor-office id, to
 * UserClientApiService.EditUser and wraps the UserEditApiResponseDto, replacing a null result with
 * one whose ErrorCode is "Fail".
 */
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request; unlike the create command it carries no host URL.
    /// </summary>
    public class EditUserRequestCommand : IRequest<DataCommandClientResponse<UserEditApiResponseDto>>
    {
        public required Model.Users.User User { get; set; }
        /// <summary>
        /// Optional; null is forwarded to EditUser unchanged.
        /// </summary>
        public Model.Misc.Address? Address { get; set; }
        public string? ContractOfficeId { get; set; }
    }

    /// <summary>
    /// EditUserRequestCommand Handler
    /// </summary>
    public class EditUserRequestCommandHandler : IRequestHandler<EditUserRequestCommand, DataCommandClientResponse<UserEditApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public EditUserRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<UserEditApiResponseDto>> Handle(EditUserRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments are passed in the order User, Address, ContractOfficeId with no checks in
            // the handler.
            var response = await this.userClientApiService.EditUser(req.User, req.Address, req.ContractOfficeId);

            // A null result yields a DTO with ErrorCode "Fail", so Data is never null on return.
            if (response == null)
            {
                return new DataCommandClientResponse<UserEditApiResponseDto>
                {
                    Data = new UserEditApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<UserEditApiResponseDto>
            {
                Data = response
            };
        }
    }
}
