using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// Declares a MediatR request that pairs a target path with an uploaded browser file and is
    /// answered with a DataCommandClientResponse wrapping a FileSnapshotApiResponseDto.
    /// </summary>
    public class SaveWithSnapshotRequestCommand : IRequest<DataCommandClientResponse<FileSnapshotApiResponseDto>>
    {

        public required string Path { get; set; }

        public required IBrowserFile File { get; set; }


    }
}
