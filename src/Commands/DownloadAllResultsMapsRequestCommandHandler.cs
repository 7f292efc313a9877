/*
 * Asks the measurement service for the results maps of several measurements at once and wraps the
 * file reply in a DataCommandClientResponse. A null reply is turned into a new FileApiResponseDto
 * with ErrorCode "Fail", so callers get non-null Data on both paths and can branch on ErrorCode.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class DownloadAllResultsMapsRequestCommandHandler : IRequestHandler<DownloadAllResultsMapsRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
    {
        private readonly MeasurementClientApiService measurementClientApiService;
        public DownloadAllResultsMapsRequestCommandHandler(MeasurementClientApiService measurementClientApiService)
        {
            this.measurementClientApiService = measurementClientApiService;
        }

        public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(DownloadAllResultsMapsRequestCommand req, CancellationToken cancellationToken)
        {
            // The whole Ids list goes in a single call, and this handler does not check it for
            // empty or duplicate entries.
            var result = await this.measurementClientApiService.DownloadAllResultsMaps(req.Ids);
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
    /// Ids is required and must be set when the command is built.
    /// </summary>
    public class DownloadAllResultsMapsRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
    {
        public required List<string> Ids { get; set; }
    }
}
