/*
 * Request sent through MediatR to get an area calculation maintenance record as a PDF file
 * response, with the unit name, base URI and enable flag.
 */
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class AreaCalculationMaintenanceRecordRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// None of these properties is required, so any left unset reaches the PDF service as null or
    /// false.
    /// </summary>
    public AreaCalculationMaintenanceRecord AreaCalculationMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string BaseUri { get; set; }
    public bool IsEnable { get; set; }
}
