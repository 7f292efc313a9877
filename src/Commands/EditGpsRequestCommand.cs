/*
 * Request sent through MediatR to edit a GPS entry of a unit, with an optional maintenance record.
 */
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditGpsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required GPS GPS { get; set; }
    public required string MinsUnitId { get; set; }
    /// <summary>
    /// Not required, so it can be left null and is then passed to EditGPSAsync as null.
    /// </summary>
    public GPSMaintenanceRecord GPSMaintenance { get; set; }
}
