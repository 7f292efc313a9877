/*
 * Requests a measurement data file from the measurement service for one measurement, naming a
 * field, a set of measurement parts and a manual flag, and wraps the reply for the caller. A null
 * reply is replaced by a FileApiResponseDto whose ErrorCode is "Fail". Any other reply, including
 * one that carries its own error code, is passed through unchanged.
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class DownloadMeasurementDataRequestCommandHandler : IRequestHandler<DownloadMeasurementDataRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly MeasurementClientApiService measurementClientApiService;
        public DownloadMeasurementDataRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
        {
            this.measurementClientApiService = measurementClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(DownloadMeasurementDataRequestCommand req, CancellationToken cancellationToken)
        {
            // All four command values are forwarded in this order with no checks here, so an empty
            // Parts list or an empty Id reaches the service as given.
            var result = await this.measurementClientApiService.DownloadMeasurementData(req.Id, req.FieldName, req.Parts, req.IsManual);
            if (result == null)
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
                Data = result
            };
        }
    }

    /// <summary>
    /// Every property is required, so the initializer must set Id, FieldName, Parts and IsManual;
    /// IsManual has to be given explicitly even when it is false.
    /// </summary>
    public class DownloadMeasurementDataRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required string Id { get; set; }
        public required string FieldName { get; set; }
        public required List<MeasurementPart> Parts { get; set; }
        public required bool IsManual { get; set; }
    }
}
