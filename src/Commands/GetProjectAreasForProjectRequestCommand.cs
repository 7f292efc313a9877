/*
 * Request message holding a ProjectId and a PartId, both optional, answered with a
 * ProjectAreaPartsApiResponseDto inside a DataCommandClientResponse.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Queries the Project data to update project areas for a Project")]
public class GetProjectAreasForProjectRequestCommand : IRequest<DataCommandClientResponse<ProjectAreaPartsApiResponseDto>>
{
    public string ProjectId { get; set; }

    public string PartId { get; set; }
}
