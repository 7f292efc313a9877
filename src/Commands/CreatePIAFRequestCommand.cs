/*
 * Sends a new project owner interest application, with an optional project area file, to the PIAF
 * client API through a MediatR request and its handler. The handler reads the whole browser file
 * into memory, wraps its bytes and metadata in a FileStreamDto, and passes both to CreatePIAF. A
 * null or unsuccessful API result is replaced by a response whose ErrorCode is "Fail", so the
 * returned Data is never null.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class CreatePIAFRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public ProjectOwnerInterestApplication ProjectInterestApp { get; set; }
        /// <summary>
        /// Optional; when null the application is sent to CreatePIAF with a null file.
        /// </summary>
        public IBrowserFile? ProjectAreaFile { get; set; }
    }

    public class CreatePIAFRequestCommandHandler :
        IRequestHandler<CreatePIAFRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public CreatePIAFRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreatePIAFRequestCommand req,
            CancellationToken cancellationToken)
        {
            FileStreamDto? fileDto = null;
            if (req.ProjectAreaFile != null)
            {
                await using var ms = new MemoryStream();
                // Passing the file's own Size as the maximum lifts the browser file's default read
                // limit, so a large file, for example 2 MB, is read in full instead of throwing.
                await using var fileStream = req.ProjectAreaFile.OpenReadStream(req.ProjectAreaFile.Size);
                await fileStream.CopyToAsync(ms);
                // ToArray on a MemoryStream still returns its bytes after the stream is closed.
                ms.Close();

                var fileBytes = ms.ToArray();

                fileDto = new FileStreamDto
                {
                    FileName = req.ProjectAreaFile.Name,
                    ContentType = req.ProjectAreaFile.ContentType,
                    FileSize = req.ProjectAreaFile.Size,
                    Data = fileBytes
                };
            }

            var result = await piafClientApiService.CreatePIAF(req.ProjectInterestApp, fileDto);

            // Null and IsSuccess false both become the same Fail response, and the API's own error
            // details are dropped in that case.
            if (result == null || !result.IsSuccess)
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
                Data = result
            };
        }
    }
}
