/*
 * Handles GetProjectAreasForProjectRequestCommand by calling
 * ProjectAreaClientApiService.GetProjectAreasForProjectAsync with ProjectId and then PartId. It
 * wraps the ProjectAreaPartsApiResponseDto it returns in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetProjectAreasForProjectRequestCommandHandler(ProjectAreaClientApiService projectAreaClientApiService) : IRequestHandler<GetProjectAreasForProjectRequestCommand, DataCommandClientResponse<ProjectAreaPartsApiResponseDto>>
{
    private readonly ProjectAreaClientApiService projectAreaClientApiService = projectAreaClientApiService;

    public async Task<DataCommandClientResponse<ProjectAreaPartsApiResponseDto>> Handle(GetProjectAreasForProjectRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.projectAreaClientApiService.GetProjectAreasForProjectAsync(req.ProjectId, req.PartId);

        // When the service returns null, a ProjectAreaPartsApiResponseDto with ErrorCode "Fail" is
        // built instead, so Data is never null for the caller.
        if (result == null)
        {
            return new DataCommandClientResponse<ProjectAreaPartsApiResponseDto>
            {
                Data = new ProjectAreaPartsApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<ProjectAreaPartsApiResponseDto>
        {
            Data = result
        };
    }
}
