/*
 * Request message carrying the edited ProjectPeriod, which is required, and expecting a
 * DataCommandClientResponse wrapping a ProjectPeriodApiResponseDto back.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Edits a project period for a project")]
public class EditProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<ProjectPeriodApiResponseDto>>
{
    public required ProjectPeriod ProjectPeriod { get; set; }
}
