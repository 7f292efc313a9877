/*
 * Sends an edited GammaDetector, its MinsUnitId and an optional DetectorMaintenanceRecord through
 * MediatR to a handler that calls EditDetectorAsync on MinsUnitClientApiService with all three.
 * The reply is wrapped in a DataCommandClientResponse, and a null reply becomes an ApiResponseDto
 * carrying ErrorCode "Fail".
 */
using Zaldetor.Model.MinsUnit.Detectors;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Commons.Client.Commands;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class EditDetectorRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required GammaDetector Detector { get; set; }
        public required string MinsUnitId { get; set; }

        /// <summary>
        /// Not marked required, so a sender may omit it; it then stays null and is still forwarded
        /// to EditDetectorAsync as the third argument.
        /// </summary>
        public DetectorMaintenanceRecord DetectorMaintenance { get; set; }
    }

    public class EditDetectorRequestCommandHandler : IRequestHandler<EditDetectorRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly MinsUnitClientApiService minsUnitClientApiService;

        public EditDetectorRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
        {
            this.minsUnitClientApiService = minsUnitClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditDetectorRequestCommand req, CancellationToken cancellationToken)
        {
            var res = await minsUnitClientApiService.EditDetectorAsync(req.Detector, req.MinsUnitId,req.DetectorMaintenance);
            // Only null counts as failure here; a non-null DTO is returned as-is, including any
            // error fields the service set.
            if (res == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = res
            };
        }
    }
}
