/*
 * Forwards a new user, a host URL and an optional address and contractor-office id to
 * UserClientApiService.CreateUser and wraps the UserCreateApiResponseDto, substituting one with
 * ErrorCode "Fail" on a null result.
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
    /// MediatR request; its handler below returns a wrapped UserCreateApiResponseDto.
    /// </summary>
    public class CreateUserRequestCommand : IRequest<DataCommandClientResponse<UserCreateApiResponseDto>>
    {
        public required Model.Users.User User { get; set; }
        public required string HostUrl { get; set; }
        /// <summary>
        /// Optional; null is passed on to CreateUser as is, with no default address filled in.
        /// </summary>
        public Model.Misc.Address? Address { get; set; }
        /// <summary>
        /// Optional and nullable, forwarded unchanged as the last CreateUser argument.
        /// </summary>
        public string? ContractOfficeId { get; set; }
    }

    /// <summary>
    /// CreateUserRequestCommand Handler
    /// </summary>
    public class CreateUserRequestCommandHandler : IRequestHandler<CreateUserRequestCommand, DataCommandClientResponse<UserCreateApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public CreateUserRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<UserCreateApiResponseDto>> Handle(CreateUserRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments go in the order User, HostUrl, Address, ContractOfficeId; reordering them
            // here would change what the client receives.
            var reqApi = await this.userClientApiService.CreateUser(req.User, req.HostUrl, req.Address, req.ContractOfficeId);

            // A null client result is turned into a DTO with ErrorCode "Fail", so Data is always
            // set when Handle returns.
            if (reqApi == null)
            {
                return new DataCommandClientResponse<UserCreateApiResponseDto>
                {
                    Data = new UserCreateApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<UserCreateApiResponseDto>
            {
                Data = reqApi
            };
        }
    }
}
