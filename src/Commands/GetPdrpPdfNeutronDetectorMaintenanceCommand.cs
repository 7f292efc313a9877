/*
 * Requests a file for a neutron detector maintenance record from the PDF client service through a
 * MediatR handler. The command bundles the record with MinsUnitName, BaseUri and IsEnable, none of
 * them required. Whatever is set, or left at its default, is passed unchanged to
 * GetNeutronDetectorMaintenanceRecord. When that call returns null, the handler substitutes a
 * FileApiResponseDto with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class NeutronDetectorMaintenanceRecordRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>, IBaseRequest 
{
    public NeutronDetectorMaintenanceRecord NeutronDetectorMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string BaseUri { get; set; }
    /// <summary>
    /// Defaults to false if the sender does not set it.
    /// </summary>
    public bool IsEnable { get; set; }
}

public class NeutronDetectorMaintenanceRecordRequestCommandHandler : IRequestHandler<NeutronDetectorMaintenanceRecordRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfClientApiService;

    public NeutronDetectorMaintenanceRecordRequestCommandHandler(PDFClientApiService pdfClientApiService)
    {
        this.pdfClientApiService = pdfClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(NeutronDetectorMaintenanceRecordRequestCommand req, CancellationToken cancellationToken)
    {
        // The record goes first and the flag last, matching the order of the command's properties.
        var response = await pdfClientApiService.GetNeutronDetectorMaintenanceRecord(req.NeutronDetectorMaintenance, req.MinsUnitName, req.BaseUri, req.IsEnable);

        if (response == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = new FileApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>()
        {
            Data = response
        };
    }
}
