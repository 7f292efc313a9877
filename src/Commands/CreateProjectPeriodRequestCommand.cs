/*
 * Request message for creating a project period: it carries the required ProjectPeriod and is
 * answered with a DataCommandClientResponse wrapping a ProjectPeriodApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Creates a project period for a project")]
public class CreateProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<ProjectPeriodApiResponseDto>>
{
    public required ProjectPeriod ProjectPeriod { get; set; }
}
