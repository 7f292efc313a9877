/*
 * Runs a filtered, paged contractor office search for a GetContractorOfficesRequestCommand by
 * forwarding its six fields to UserClientApiService.GetContractorOffices. A null reply becomes a
 * Data DTO with ErrorCode "Fail"; any other reply is returned as Data unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetContractorOfficesRequestCommandHandler : IRequestHandler<GetContractorOfficesRequestCommand, DataCommandClientResponse<ContractorOfficesApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetContractorOfficesRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<ContractorOfficesApiResponseDto>> Handle(GetContractorOfficesRequestCommand req, CancellationToken cancellationToken)
        {
            // Arguments are positional, so their order must match the service signature; Page and
            // PageSize are both int and would still compile if swapped. When the caller leaves
            // them unset they arrive as 0.
            var result = await userClientApiService.GetContractorOffices(req.Role, req.Page, req.PageSize, req.SearchText, req.Country, req.IsActive);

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
