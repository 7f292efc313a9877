/*
 * Wraps the blob-storage HTTP endpoints as typed async calls for the UI client. Each method builds
 * a request from a relative "api/..." path and sends it with Flurl. Reads and copies use GET with
 * query parameters. Saves, deletes and bulk operations send a JSON body by POST or DELETE. Every
 * method hands its HTTP work as a lambda to the inherited Execute, together with a new response
 * object whose ErrorCode is "Fail" and the request path, so the methods differ only in route,
 * payload and response type; the class keeps no fields of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class BlobStorageClientApiService : BaseClientApiService
{
    /// <summary>
    /// The typed logger is passed straight to BaseClientApiService; nothing is stored here.
    /// </summary>
    public BlobStorageClientApiService(ILogger<BlobStorageClientApiService> logger) : base(logger)
    {
    }

    /// <summary>
    /// nameof(path) makes the query key the literal "path", so a call with "x.pdf" requests
    /// api/file?path=x.pdf; renaming the parameter would also rename the key the server receives.
    /// </summary>
    public async Task<FileApiResponseDto> GetFileContent(string path)
    {
        const string requestUrl = "api/file";

        // The lambda is the work handed to Execute. The second argument is a new response object
        // with ErrorCode "Fail", created afresh on every call. requestUrl is passed by name as the
        // last argument.
        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Same GET-with-path shape as GetFileContent; only the route differs.
    /// </summary>
    public async Task<FileApiResponseDto> GetDocumentFileContent(string path)
    {
        const string requestUrl = "api/document/file";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<FileApiResponseDto> GetBuyerFileContent(string path)
    {
        const string requestUrl = "api/buyer/file";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The route differs from GetMINSDocumentFile by the "-document" segment, so check the exact
    /// path when matching server endpoints.
    /// </summary>
    public async Task<FileApiResponseDto> GetMinsUnitFileContent(string path)
    {
        const string requestUrl = "api/mins-unit/file";

        return await Execute(async () => await $"{requestUrl}"
            .SetQueryParam(nameof(path), path)
            .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<FileApiResponseDto> GetMINSDocumentFile(string path)
    {
        const string requestUrl = "api/mins-unit-document/file";

        return await Execute(async () => await $"{requestUrl}"
            .SetQueryParam(nameof(path), path)
            .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<FileApiResponseDto> GetMeasurementFileContent(string path)
    {
        const string requestUrl = "api/measurement-file";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<FileApiResponseDto> GetManualMeasurementFileContent(string path)
    {
        const string requestUrl = "api/measurement/manual/file";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The route is api/piaf/file, which the method name does not echo; search by route when
    /// tracing this call to the server.
    /// </summary>
    public async Task<FileApiResponseDto> GetInterestFileContent(string path)
    {
        const string requestUrl = "api/piaf/file";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(path), path)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The query key here is measurementId, not path: a call with "m1" requests
    /// api/scan-result-maps?measurementId=m1.
    /// </summary>
    public async Task<FileApiResponseDto> ScanResultMaps(string measurementId)
    {
        const string requestUrl = "api/scan-result-maps";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParam(nameof(measurementId), measurementId)
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<FileSnapshotApiResponseDto> SaveWithSnapshot(string path, FileStreamDto file)
    {
        const string requestUrl = "api/save-with-snapshot";

        // Two awaits are chained. The inner one sends the POST with the request DTO serialized as
        // JSON. The outer one reads the reply body as FileSnapshotApiResponseDto.
        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new SaveWithSnapshotApiRequestDto
                {
                    Path = path,
                    File = file
                }))
                .GetJsonAsync<FileSnapshotApiResponseDto>(),
            new FileSnapshotApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Same payload type and reply as SaveWithSnapshot; only the route decides which save the
    /// server performs.
    /// </summary>
    public async Task<FileSnapshotApiResponseDto> SaveWithSnapshotMinsUnit(string path, FileStreamDto file)
    {
        const string requestUrl = "api/save-with-snapshot/mins-unit";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new SaveWithSnapshotApiRequestDto
                {
                    Path = path,
                    File = file
                }))
                .GetJsonAsync<FileSnapshotApiResponseDto>(),
            new FileSnapshotApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Both file names and the file stream travel together in one JSON body, unlike
    /// CopyFilesMinsUnit, which sends its names as query parameters.
    /// </summary>
    public async Task<FilePathApiResponseDto> ReplaceFilesMinsUnit(string oldFilename, string newFilename, FileStreamDto file)
    {
        const string requestUrl = "api/mins-unit/replace-files";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new ReplaceMinsUnitFilesApiRequestDto
                {
                    OldFileName = oldFilename,
                    NewFileName = newFilename,
                    File = file
                }))
                .GetJsonAsync<FilePathApiResponseDto>(),
            new FilePathApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Each property of the anonymous object becomes a query key named after its local variable.
    /// The arguments ("a", "b", "c") therefore yield
    /// ?oldFilename=a&amp;newFilename=b&amp;contentType=c, and renaming a parameter changes the key
    /// the server sees.
    /// </summary>
    public async Task<FilePathApiResponseDto> CopyFilesMinsUnit(string oldFilename, string newFilename, string contentType)
    {
        const string requestUrl = "api/mins-unit/copy-files";

        return await Execute(async () => await $"{requestUrl}"
                .SetQueryParams(new
                {
                    oldFilename,
                    newFilename,
                    contentType
                })
                .GetJsonAsync<FilePathApiResponseDto>(),
            new FilePathApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The record list is posted in the body rather than the query string, so its length does not
    /// lengthen the URL; the reply reuses FileApiResponseDto, like the file reads.
    /// </summary>
    public async Task<FileApiResponseDto> ZipRequestedRecords(List<string> requestedRecords)
    {
        const string requestUrl = "api/zip-requested-records";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new ZipRequestedRecordsApiRequestDto
                {
                    RequestedRecords = requestedRecords
                }))
                .GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// ApiResponseDto is written with its full namespace because Shared.Responses.Base has no using
    /// directive in this file.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> RestoreSnapshots(List<BlobVersioned> snapshots)
    {
        const string requestUrl = "api/restore-snapshot";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new SnapshotsApiRequestDto
                {
                    Snapshots = snapshots
                }))
                .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>(),
            new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Same SnapshotsApiRequestDto payload as RestoreSnapshots; only the route separates restoring
    /// from deleting.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> DeleteSnapshots(List<BlobVersioned> snapshots)
    {
        const string requestUrl = "api/delete-snapshot";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new SnapshotsApiRequestDto
                {
                    Snapshots = snapshots
                }))
                .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>(),
            new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> DeleteBlobs(List<string> blobs)
    {
        const string requestUrl = "api/delete-blobs";

        // SendJsonAsync with HttpMethod.Delete is used because this DELETE must carry a JSON body,
        // and the generic send is the Flurl call that attaches one; the list goes out as Blobs.
        return await Execute(async () => await (await $"{requestUrl}"
                .SendJsonAsync(System.Net.Http.HttpMethod.Delete, new BlobsApiRequestDto
                {
                    Blobs = blobs
                }))
                .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>(),
            new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The list is posted as ActualFiles, and the reply is read as the base ApiResponseDto.
    /// </summary>
    public async Task<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto> RemoveExcessive(List<string> actualFiles)
    {
        const string requestUrl = "api/remove-excessive";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new RemoveExcessiveApiRequestDto
                {
                    ActualFiles = actualFiles
                }))
                .GetJsonAsync<Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto>(),
            new Zaldetor.Web.UI.Shared.Responses.Base.ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// The four ids go in the JSON body. This response object also sets Files to an empty
    /// dictionary, so a caller iterating Files on it gets no entries rather than a null.
    /// </summary>
    public async Task<CopyPinPdrpApiResponseDto> CopyPinToPdrp(
        string projectId,
        string projectPeriodId,
        string pdrpId,
        string pinId)
    {
        const string requestUrl = "api/copy-pin-to-pdrp";

        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new CopyPinPdrpApiRequestDto
                {
                    ProjectId = projectId,
                    ProjectPeriodId = projectPeriodId,
                    PdrpId = pdrpId,
                    PinId = pinId
                }))
                .GetJsonAsync<CopyPinPdrpApiResponseDto>(),
            new CopyPinPdrpApiResponseDto
            {
                ErrorCode = "Fail",
                Files = new Dictionary<string, string>()
            },
            requestUrl: requestUrl
        );
    }

    /// <summary>
    /// Reuses CopyPinPdrpApiResponseDto as its response type. newPdrpId comes before oldPdrpId in
    /// the parameter list, so positional callers must keep that order or the copy direction flips.
    /// </summary>
    public async Task<CopyPinPdrpApiResponseDto> CopyOldPdrpToNewPdrp(
        string projectId,
        string projectPeriodId,
        string newPdrpId,
        string oldPdrpId)
    {
        const string requestUrl = "api/copy-old-pdrp-to-new-pdrp";

        // The same empty Files dictionary is set on this method's response object as in
        // CopyPinToPdrp, keeping the two methods' results alike for callers.
        return await Execute(async () => await (await $"{requestUrl}"
                .PostJsonAsync(new CopyOldPdrpToNewPdrpApiRequestDto
                {
                    ProjectId = projectId,
                    ProjectPeriodId = projectPeriodId,
                    NewPdrpId = newPdrpId,
                    OldPdrpId = oldPdrpId
                }))
                .GetJsonAsync<CopyPinPdrpApiResponseDto>(),
            new CopyPinPdrpApiResponseDto
            {
                ErrorCode = "Fail",
                Files = new Dictionary<string, string>()
            },
            requestUrl: requestUrl
        );
    }
}
