/*
 * Uploads one browser file to blob storage with a snapshot. The file is read fully into memory and
 * packed, with its name, content type and size, into a FileStreamDto. The DTO is sent with the
 * request's Path to the blob storage API service's SaveWithSnapshot. A null reply becomes a
 * FileSnapshotApiResponseDto with ErrorCode "Fail", and any other reply is passed back unchanged.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class SaveWithSnapshotRequestCommandHandler : IRequestHandler<SaveWithSnapshotRequestCommand, DataCommandClientResponse<FileSnapshotApiResponseDto>>
{
    private readonly BlobStorageClientApiService blobStorageClientApiService;

    public SaveWithSnapshotRequestCommandHandler(BlobStorageClientApiService blobStorageClientApiService)
    {
        this.blobStorageClientApiService = blobStorageClientApiService;
    }

    public async Task<DataCommandClientResponse<FileSnapshotApiResponseDto>> Handle(SaveWithSnapshotRequestCommand req, CancellationToken cancellationToken)
    {
        await using var ms = new MemoryStream();
        // The file's own Size is used as the maximum allowed size, so the whole file is read
        // instead of stopping at OpenReadStream's default limit.
        await using (var fileStream = req.File.OpenReadStream(req.File.Size))
        {
            await fileStream.CopyToAsync(ms);
        }
        // ToArray still works on a closed MemoryStream, so closing the stream first does not lose
        // the bytes.
        ms.Close();

        var bytes = ms.ToArray();

        var fileDto = new FileStreamDto
        {
            FileName = req.File.Name,
            ContentType = req.File.ContentType,
            FileSize = req.File.Size,
            Data = bytes
        };

        var response = await blobStorageClientApiService.SaveWithSnapshot(req.Path, fileDto);

        if (response == null)
        {
            return new DataCommandClientResponse<FileSnapshotApiResponseDto>() { Data = new FileSnapshotApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<FileSnapshotApiResponseDto>() { Data = response };


    }
}
