/*
 * Request message holding a ProjectOwnerId, not required, whose reply is a PINsApiResponseDto for
 * that owner.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Retrieves a Project Interest Note for a Project on the PIN")]
public class GetPINsProjectOwnerRequestCommand : IRequest<DataCommandClientResponse<PINsApiResponseDto>>
{
    public string ProjectOwnerId { get; set; }
}
