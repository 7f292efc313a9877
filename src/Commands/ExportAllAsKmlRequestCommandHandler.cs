/*
 * Requests a KML export covering several measurements from the measurement service and returns it
 * as a file response. The handler only maps a null reply to a FileApiResponseDto with ErrorCode
 * "Fail". It does not look at the file content or at any error code a non-null reply carries.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class ExportAllAsKmlRequestCommandHandler : IRequestHandler<ExportAllAsKmlRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly MeasurementClientApiService measurementClientApiService;
        public ExportAllAsKmlRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
        {
            this.measurementClientApiService = measurementClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(ExportAllAsKmlRequestCommand req, CancellationToken cancellationToken)
        {
            // The Ids are forwarded as one list in a single call and are not validated.
            var result = await this.measurementClientApiService.ExportAllAsKml(req.Ids);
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
    /// Ids is required; an empty list is still accepted and sent on.
    /// </summary>
    public class ExportAllAsKmlRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required List<string> Ids { get; set; }
    }
}
