using MediatR;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helpers;

namespace Zaldetor.Web.UI.Commons.Client.Example;

/// <summary>
/// The host's part for a file a form hands it: stores it through the library's file request under the folder and answers
/// its stored path, or tells the user and answers null.
/// </summary>
public static class FileStorage
{
    public static async Task<string> StoreFile(this IMediator mediator, ISnackbar snackbar, string folder, IBrowserFile file)
    {
        var saved = await mediator.Send(new SaveWithSnapshotFileStreamDtoRequestCommand
        {
            Path = $"{folder}/{Guid.NewGuid()}/{file.Name}",
            FileDto = new() { FileName = file.Name, ContentType = file.ContentType, FileSize = file.Size, Data = await file.GetFileBytes() }
        });
        if (saved.Data.IsSuccess)
            return saved.Data.Path;
        snackbar.Add($"{file.Name} could not be stored: {saved.Data.ErrorCode}", Severity.Error);
        return null;
    }
}
