/*
 * Handles GetPINForPublicProjectRequestCommand by forwarding ProjectId and PartitionId to
 * PINClientApiService.GetPINForPublicProject, and wrapping the PublicPINApiResponseDto it returns
 * in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetPINForPublicProjectRequestCommandHandler(PINClientApiService pinClientApiService) : IRequestHandler<GetPINForPublicProjectRequestCommand, DataCommandClientResponse<PublicPINApiResponseDto>>
{
    private readonly PINClientApiService pinClientApiService = pinClientApiService;

    public async Task<DataCommandClientResponse<PublicPINApiResponseDto>> Handle(GetPINForPublicProjectRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.pinClientApiService.GetPINForPublicProject(req.ProjectId, req.PartitionId);

        // A null result is swapped for a PublicPINApiResponseDto whose ErrorCode is "Fail".
        // Otherwise the service's DTO is returned untouched.
        if (result == null)
        {
            return new DataCommandClientResponse<PublicPINApiResponseDto>
            {
                Data = new PublicPINApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<PublicPINApiResponseDto>
        {
            Data = result
        };
    }
}
