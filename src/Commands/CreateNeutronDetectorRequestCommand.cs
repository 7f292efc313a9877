/*
 * Request sent through MediatR to create a neutron detector under the unit named by MinsUnitId.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class CreateNeutronDetectorRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    /// <summary>
    /// Both members are required, so an initializer that omits either one does not compile.
    /// </summary>
    public required NeutronDetector NeutronDetector { get; set; }
    public required string MinsUnitId { get; set; }
}
