/*
 * Handles CreateProjectPeriodRequestCommand by passing its ProjectPeriod to
 * ProjectPeriodClientApiService.CreateProjectPeriod and wrapping what comes back in a
 * DataCommandClientResponse. The caller gets the same response shape whether the call succeeds or
 * fails.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using MediatR;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

public class CreateProjectPeriodRequestCommandHandler(ProjectPeriodClientApiService projectPeriodClientApiService) : IRequestHandler<CreateProjectPeriodRequestCommand, DataCommandClientResponse<ProjectPeriodApiResponseDto>>
{
    private readonly ProjectPeriodClientApiService projectPeriodClientApiService = projectPeriodClientApiService;

    public async Task<DataCommandClientResponse<ProjectPeriodApiResponseDto>> Handle(CreateProjectPeriodRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await this.projectPeriodClientApiService.CreateProjectPeriod(req.ProjectPeriod);

        // A null result is turned into a DTO with ErrorCode "Fail", so Data is never null for the
        // caller.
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

        // Otherwise the service's DTO is passed on unchanged, including any ErrorCode it already
        // carries.
        return new DataCommandClientResponse<ProjectPeriodApiResponseDto>
        {
            Data = result
        };
    }
}
