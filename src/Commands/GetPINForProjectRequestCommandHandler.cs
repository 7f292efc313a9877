/*
 * Handles GetPINForProjectRequestCommand by calling PINClientApiService.GetPINForProject with
 * ProjectId then PartitionId, and wrapping the PINApiResponseDto in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetPINForProjectRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<GetPINForProjectRequestCommand, DataCommandClientResponse<PINApiResponseDto>>
{
    private readonly PINClientApiService pinClientApiService = pinClientApiService;

    public async Task<DataCommandClientResponse<PINApiResponseDto>> Handle(GetPINForProjectRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.pinClientApiService.GetPINForProject(req.ProjectId, req.PartitionId);

        // Unlike GetPINRequestCommandHandler, no boundary conversion happens here. A null result
        // simply becomes a PINApiResponseDto with ErrorCode "Fail".
        if (result == null)
        {
            return new DataCommandClientResponse<PINApiResponseDto>
            {
                Data = new PINApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<PINApiResponseDto>
        {
            Data = result
        };
    }
}
