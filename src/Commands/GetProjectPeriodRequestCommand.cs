/*
 * Request message holding only a ProjectId, not required, answered with a
 * ProjectPeriodApiResponseDto inside a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Retrieves the periods for a project")]
public class GetProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<ProjectPeriodApiResponseDto>>
{
    public string ProjectId { get; set; }
}
