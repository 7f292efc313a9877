/*
 * Handles GetProjectPeriodByPeriodIdRequestCommand by calling
 * ProjectPeriodClientApiService.GetProjectPeriodByPeriodIds. It wraps the
 * ProjectPeriodApiResponseDto it returns in a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class GetProjectPeriodByPeriodIdRequestCommandHandler(ProjectPeriodClientApiService projectPeriodClientApiService) : IRequestHandler<GetProjectPeriodByPeriodIdRequestCommand, DataCommandClientResponse<ProjectPeriodApiResponseDto>>
{
    private readonly ProjectPeriodClientApiService projectPeriodClientApiService = projectPeriodClientApiService;

    public async Task<DataCommandClientResponse<ProjectPeriodApiResponseDto>> Handle(GetProjectPeriodByPeriodIdRequestCommand req, CancellationToken cancellationToken)
    {
        // The period id is passed first and the project id second.
        var result = await this.projectPeriodClientApiService.GetProjectPeriodByPeriodIds(req.ProjectPeriodId, req.ProjectId);

        // On a null result, a ProjectPeriodApiResponseDto with ErrorCode "Fail" is returned, so
        // Data is always present for the caller.
        if (result == null)
        {
            return new DataCommandClientResponse<ProjectPeriodApiResponseDto>
            {
                Data = new ProjectPeriodApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<ProjectPeriodApiResponseDto>
        {
            Data = result
        };
    }
}
