/*
 * Request message that names the project period to delete by Id and ProjectId, both required, and
 * expects a DataCommandClientResponse wrapping an ApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Deletes a project period")]
public class DeleteProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required string Id { get; set; }
    public required string ProjectId { get; set; }
}
