/*
 * Request message with no properties: sending it is the whole request, and the counter value comes
 * back as a StringApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using System.ComponentModel;

using MediatR;

using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;

[Description("Creates a unique claim identifier for a claim")]
public class GenerateClaimCounterRequestCommand : IRequest<DataCommandClientResponse<StringApiResponseDto>>
{

}
