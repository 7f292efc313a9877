/*
 * Exports a zone by sending it through MediatR to a handler that calls the measurement client API
 * service's ExportZone and returns the reply in a DataCommandClientResponse wrapper. A null reply
 * becomes a KmlZoneApiResponseDto with ErrorCode "Fail", so the caller always gets a Data object
 * to inspect.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class ExportZoneRequestCommand : IRequest<DataCommandClientResponse<KmlZoneApiResponseDto>>
{
    /// <summary>
    /// The zone is required and handed to the service as it is, without the polygon mapping that
    /// the measurement query handlers apply.
    /// </summary>
    public required Zone Zone { get; set; }
}

public class ExportZoneRequestCommandHandler : IRequestHandler<ExportZoneRequestCommand, DataCommandClientResponse<KmlZoneApiResponseDto>>
{
    private readonly MeasurementClientApiService measurementClientApiService;

    public ExportZoneRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
    {
        this.measurementClientApiService = measurementClientApiService;
    }

    public async Task<DataCommandClientResponse<KmlZoneApiResponseDto>> Handle(ExportZoneRequestCommand req, CancellationToken cancellationToken)
    {
        KmlZoneApiResponseDto result = await measurementClientApiService.ExportZone(req.Zone);
        if (result is null)
        {
            return new DataCommandClientResponse<KmlZoneApiResponseDto>()
            {
                Data = new KmlZoneApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<KmlZoneApiResponseDto>()
        {
            Data = result
        };
    }
}
