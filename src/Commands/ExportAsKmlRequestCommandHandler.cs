/*
 * Requests a KML export of one measurement within a project period and hands the file reply back
 * through MediatR. As in the other file handlers, a null reply becomes a FileApiResponseDto with
 * ErrorCode "Fail", so the caller checks ErrorCode rather than testing for null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class ExportAsKmlRequestCommandHandler : IRequestHandler<ExportAsKmlRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly MeasurementClientApiService measurementClientApiService;
        public ExportAsKmlRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
        {
            this.measurementClientApiService = measurementClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(ExportAsKmlRequestCommand req, CancellationToken cancellationToken)
        {
            // The measurement id comes first and the project period id second; swapping them would
            // still compile, because both are strings.
            var result = await this.measurementClientApiService.ExportAsKml(req.MeasurementId, req.ProjectPeriodId);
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
    /// Both ids are required strings, but nothing here stops them from being empty.
    /// </summary>
    public class ExportAsKmlRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required string MeasurementId { get; set; }
        public required string ProjectPeriodId { get; set; }
    }
}
