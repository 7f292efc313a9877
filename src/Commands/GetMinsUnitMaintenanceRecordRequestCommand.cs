/*
 * Request for a unit maintenance record file through MediatR, carrying the record, unit name, base
 * URI and enable flag.
 */
using Zaldetor.Model.MinsUnit;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetMinsUnitMaintenanceRecordRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// No member is required, so unset ones keep their defaults: null for the references, false for
    /// IsEnable.
    /// </summary>
    public MinsUnitMaintenanceRecord MinsUnitRecord { get; set; }
    public string MinsUnitName { get; set; }
    public string BaseUri { get; set; }
    public bool IsEnable { get; set; }
}
