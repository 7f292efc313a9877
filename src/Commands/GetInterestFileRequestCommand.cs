/*
 * Declares a MediatR request that carries one required Path and expects a FileApiResponseDto
 * inside a DataCommandClientResponse.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetInterestFileRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string Path { get; set; }
}
