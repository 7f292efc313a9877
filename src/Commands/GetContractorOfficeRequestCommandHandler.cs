/*
 * Fetches a single contractor office by the command's Id through UserClientApiService and returns
 * it as Data of a DataCommandClientResponse. If the service yields null, Data is instead a new DTO
 * whose ErrorCode is "Fail", so the response always carries a non-null Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetContractorOfficeRequestCommandHandler : IRequestHandler<GetContractorOfficeRequestCommand, DataCommandClientResponse<ContractorOfficeApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetContractorOfficeRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<ContractorOfficeApiResponseDto>> Handle(GetContractorOfficeRequestCommand req, CancellationToken cancellationToken)
        {
            // Id goes to the service as it stands; unlike the buyer and operator handlers there is
            // no empty-id test here, so "" does reach this call.
            var result = await userClientApiService.GetContractorOffice(req.Id);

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
