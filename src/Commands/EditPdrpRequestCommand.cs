/*
 * Sends a PDRP edit to the PDRP client service through MediatR. The command declares nothing of
 * its own: it inherits its fields from EditPdrpApiRequestDto, and the handler unpacks Id,
 * PartitionId, Data, Section and Index into a single EditPdrp call. A null result is reported as
 * ErrorCode "Fail"; any other result is passed through as Data.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class EditPdrpRequestCommand : EditPdrpApiRequestDto, IRequest<DataCommandClientResponse<ApiResponseDto>>
{
}
public class EditPdrpRequestCommandHandler : IRequestHandler<EditPdrpRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public EditPdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditPdrpRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.EditPdrp(req.Id, req.PartitionId, req.Data, req.Section, req.Index);

        if (response == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = response
        };
    }
}
