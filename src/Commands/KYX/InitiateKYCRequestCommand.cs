/*
 * Starts the KYC step for a buyer interest application through KYXClientApiService and returns the
 * outcome to MediatR callers in a DataCommandClientResponse.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.KYX
{
    public class InitiateKYCRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public BuyerInterestApplication BuyerInterestApplication { get; set; }
    }

    public class InitiateKYCRequestCommandHandler : IRequestHandler<InitiateKYCRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly KYXClientApiService kyxClientApiService;

        public InitiateKYCRequestCommandHandler(KYXClientApiService kyxClientApiService)
        {
            this.kyxClientApiService = kyxClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(InitiateKYCRequestCommand req, CancellationToken cancellationToken)
        {
            var dto = await kyxClientApiService.InitiateKYC(req.BuyerInterestApplication);
            // A null DTO or one with IsSuccess false is turned into a new ApiResponseDto that
            // keeps only the error code and message. A missing code becomes "Fail" and a missing
            // message becomes empty, so a dto with code "E1" and a null message yields "E1" and
            // "".
            if (dto == null || !dto.IsSuccess)
            {
                return new DataCommandClientResponse<ApiResponseDto>()
                {
                    Data = new ApiResponseDto() { ErrorCode = string.IsNullOrEmpty(dto?.ErrorCode) ? "Fail" : dto.ErrorCode, Message = string.IsNullOrEmpty(dto?.Message) ? string.Empty : dto.Message },
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = dto,
            };
        }
    }
}
