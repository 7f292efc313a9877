/*
 * Sends an edited ContractorOffice to UserClientApiService and wraps its UserEditApiResponseDto,
 * substituting one with ErrorCode "Fail" if the client returns null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// Its response type is UserEditApiResponseDto, the same type the user edit command returns, so
    /// both edits share one result shape.
    /// </summary>
    public class EditContractorOfficeRequestCommand : IRequest<DataCommandClientResponse<UserEditApiResponseDto>>
    {
        /// <summary>
        /// Required model handed unchanged to EditContractorOffice; the handler does no checks on
        /// it.
        /// </summary>
        public required Model.ContractorOffices.ContractorOffice ContractorOffice { get; set; }
    }

    /// <summary>
    /// EditContractorOfficeRequestCommand Handler
    /// </summary>
    public class EditContractorOfficeRequestCommandHandler : IRequestHandler<EditContractorOfficeRequestCommand, DataCommandClientResponse<UserEditApiResponseDto>>
    {
        private readonly UserClientApiService userClientApiService;

        public EditContractorOfficeRequestCommandHandler(
            UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<UserEditApiResponseDto>> Handle(EditContractorOfficeRequestCommand req, CancellationToken cancellationToken)
        {
            // One call to the client; the handler keeps no state between calls besides the
            // injected service.
            var response = await this.userClientApiService.EditContractorOffice(req.ContractorOffice);

            // Null becomes a "Fail" DTO, so callers only need to test Data.ErrorCode.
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
