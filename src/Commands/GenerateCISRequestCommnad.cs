/*
 * Request sent through MediatR to produce a CIS PDF for a project, project period, Pdrp entry and
 * product.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GenerateCISRequestCommnad : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string ProjectId { get; set; }
    public required string ProjectPeriodId { get; set; }
    public required string PdrpId { get; set; }
    public required string ProductName { get; set; }
    public required string HostUrl { get; set; }
    public bool IsEnable { get; set; }
    /// <summary>
    /// IsCrop is required even though it is a bool, so every initializer must set it; IsEnable is
    /// not and defaults to false.
    /// </summary>
    public required bool IsCrop { get; set; }
    /// <summary>
    /// Nullable, so leaving it unset passes null to CISPdf.
    /// </summary>
    public double? ProductQuantity { get; set; }
}
