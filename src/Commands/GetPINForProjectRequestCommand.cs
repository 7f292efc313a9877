/*
 * Request message holding a ProjectId and a PartitionId, neither required, which its handler
 * passes to the PIN service; the reply is a PINApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Retrieves a Project Interest Note for a Project on the PIN")]
public class GetPINForProjectRequestCommand : IRequest<DataCommandClientResponse<PINApiResponseDto>>
{
    public string ProjectId { get; set; }
    public string PartitionId { get; set; }
}
