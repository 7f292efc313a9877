/*
 * Declares a MediatR request that carries one required PdrpId and expects a
 * DataCommandClientResponse of PdrpApiResponseDto.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
public class GetPdrpByIdRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
{
    public required string PdrpId { get; set; }
}
