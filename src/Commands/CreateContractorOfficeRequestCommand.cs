/*
 * Hands a ContractorOffice model to UserClientApiService for creation and wraps the resulting
 * ApiResponseDto, or a new one with ErrorCode "Fail" when the client returns null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request; sending it runs the handler below, which MediatR pairs with it through the
    /// generic arguments.
    /// </summary>
    public class CreateContractorOfficeRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        /// <summary>
        /// Required, so it must be set in the initializer; the whole model is passed to the client
        /// unchanged.
        /// </summary>
        public required Model.ContractorOffices.ContractorOffice ContractorOffice { get; set; }
    }

    /// <summary>
    /// CreateContractorOfficeRequestCommand Handler
    /// </summary>
    public class CreateContractorOfficeRequestCommandHandler : IRequestHandler<CreateContractorOfficeRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public CreateContractorOfficeRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateContractorOfficeRequestCommand req, CancellationToken cancellationToken)
        {
            // The handler adds no checks; any validation of the office happens past this call.
            var response = await this.userClientApiService.CreateContractorOffice(req.ContractorOffice);

            // Null becomes an ApiResponseDto with ErrorCode "Fail", keeping Data non-null for
            // every caller.
            if (response == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"                       

                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = response
            };
        }
    }
}
