/*
 * Packs a buyer interest application and an optional host URL into a
 * CreateBuyerApplicationApiRequestDto, sends it through UserClientApiService and wraps the
 * BuyerApiResponseDto, substituting one with ErrorCode "Fail" on a null result.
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
    /// MediatR request whose handler below yields a wrapped BuyerApiResponseDto.
    /// </summary>
    public class CreateBuyerUserRequestCommand : IRequest<DataCommandClientResponse<BuyerApiResponseDto>>
    {
        /// <summary>
        /// Required, so initializers must set it; it is copied as is into the
        /// BuyerInterestApplication field of the outgoing DTO.
        /// </summary>
        public required Model.Applications.Interest.BuyerInterestApplication Buyer { get; set; }
        /// <summary>
        /// Optional and nullable; a null value is copied into the request DTO without a default
        /// being filled in.
        /// </summary>
        public string? HostUrl { get; set; }
    }

    /// <summary>
    /// CreateBuyerUserRequestCommand Handler
    /// </summary>
    public class CreateBuyerUserRequestCommandHandler : IRequestHandler<CreateBuyerUserRequestCommand, DataCommandClientResponse<BuyerApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public CreateBuyerUserRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<BuyerApiResponseDto>> Handle(CreateBuyerUserRequestCommand req, CancellationToken cancellationToken)
        {
            // The command is not sent itself; a new request DTO is built from its two fields for
            // each call.
            var response = await this.userClientApiService.CreateBuyerUser(new CreateBuyerApplicationApiRequestDto
            {
                BuyerInterestApplication = req.Buyer,
                HostUrl = req.HostUrl
            });

            // Null from the client is mapped to a "Fail" DTO, so Data is never null when Handle
            // returns.
            if (response == null)
            {
                return new DataCommandClientResponse<BuyerApiResponseDto>
                {
                    Data = new BuyerApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<BuyerApiResponseDto>
            {
                Data = response
            };
        }
    }
}
