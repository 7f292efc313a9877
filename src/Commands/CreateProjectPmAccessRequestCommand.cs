/*
 * Request message carrying a ProjectPMAccess and the Project it belongs to, both required at
 * construction, answered with a DataCommandClientResponse wrapping a
 * ProjectPmAccessApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Updates the ProjectPmAccess for a Project")]
public class CreateProjectPmAccessRequestCommand : IRequest<DataCommandClientResponse<ProjectPmAccessApiResponseDto>>
{
    public required ProjectPMAccess ProjectPmAccess { get; set; }
    public required Project Project { get; set; }
}
