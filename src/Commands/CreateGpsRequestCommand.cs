/*
 * Holds a GPS object and a MinsUnitId as a MediatR request; whichever handler MediatR resolves for
 * it must return DataCommandClientResponse<ApiResponseDto>.
 */
using Zaldetor.Model.MinsUnit.GPSs;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreateGpsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required GPS GPS { get; set; }
        public required string MinsUnitId { get; set; }
    }
}
