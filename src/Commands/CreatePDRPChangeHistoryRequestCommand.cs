/*
 * Records one PDRP change-history entry through the PDRP client service, dispatched by MediatR.
 * The handler reports only the outcome. A null service result yields ErrorCode "Fail". Any
 * non-null result is replaced by an empty ApiResponseDto, so nothing the service returned reaches
 * the caller.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class CreatePDRPChangeHistoryRequestCommand : IRequest<ApiResponseDto>
{
    /// <summary>
    /// Required; the whole record is handed to the service as it is.
    /// </summary>
    public required PDRPChangeRecord ChangeHistory { get; set; }
}

public class CreatePDRPChangeHistoryRequestCommandHandler : IRequestHandler<CreatePDRPChangeHistoryRequestCommand, ApiResponseDto>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public CreatePDRPChangeHistoryRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<ApiResponseDto> Handle(CreatePDRPChangeHistoryRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.CreatePDRPChangeHistory(req.ChangeHistory);

        if (response == null)
        {
            return new ApiResponseDto()
            {
                ErrorCode = "Fail"
            };
        }

        return new ApiResponseDto()
        {
        };
    }
}
