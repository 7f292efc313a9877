/*
 * Fetches one page of project periods through ProjectPeriodClientApiService, filtered by country,
 * status, period status, SDGs and search text. The paged DTO comes back to MediatR callers inside
 * a DataCommandClientResponse.
 */
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.ProjectResPeriod;

namespace Zaldetor.Web.UI.Commons.Client.Commands.ProjectPeriodCommand;

public class GetProjectPeriodsRequestCommand : IRequest<DataCommandClientResponse<ProjectPeriodsShortPaginateApiResponseDto>>
{
    /// <summary>
    /// Each filter list and SearchText may be null and is forwarded as it is; only Page and
    /// PageSize must be set in object initializers.
    /// </summary>
    public List<string>? Countries { get; set; }

    public List<string>? Statuses { get; set; }

    public List<string>? PeriodStatuses { get; set; }

    public List<string>? SDGs { get; set; }

    public string? SearchText { get; set; }

    public required int Page { get; set; }

    public required int PageSize { get; set; }
}

public class GetProjectPeriodsRequestCommandHandler : IRequestHandler<GetProjectPeriodsRequestCommand, DataCommandClientResponse<ProjectPeriodsShortPaginateApiResponseDto>>
{
    private readonly ProjectPeriodClientApiService projectPeriodClientApiService;

    public GetProjectPeriodsRequestCommandHandler(ProjectPeriodClientApiService projectPeriodClientApiService)
    {
        this.projectPeriodClientApiService = projectPeriodClientApiService;
    }

    public async Task<DataCommandClientResponse<ProjectPeriodsShortPaginateApiResponseDto>> Handle(GetProjectPeriodsRequestCommand req, CancellationToken cancellationToken)
    {
        // The "Fail" response is built before the call and is used only when the service returns
        // null; a non-null result is wrapped in a new response instead.
        var resp = new DataCommandClientResponse<ProjectPeriodsShortPaginateApiResponseDto>()
        {
            Data = new ProjectPeriodsShortPaginateApiResponseDto() { ErrorCode = "Fail" },
        };

        // Page and PageSize are passed on without range checks, so values such as 0 or negatives
        // reach the service unchanged.
        var apiResponse = await projectPeriodClientApiService.GetProjectPeriods(req.Countries, req.Statuses, req.PeriodStatuses, req.SDGs, req.SearchText, req.Page, req.PageSize);
        if (apiResponse == null)
        {
            return resp;
        }

        return new DataCommandClientResponse<ProjectPeriodsShortPaginateApiResponseDto>()
        {
            Data = apiResponse,
        };
    }
}
