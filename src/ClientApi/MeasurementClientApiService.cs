/*
 * Wraps the measurement endpoints of a web API as typed async calls for the UI. Each public method
 * builds a relative request URL and sends its parameters through Flurl, either as query values on
 * a GET or as a JSON request DTO on a POST. It then deserializes the JSON reply into a response
 * DTO. The request runs as a delegate inside the inherited Execute, which also receives a fallback
 * response with ErrorCode "Fail", a null argument and the URL. Only GetMeasurementsByIds reshapes
 * the reply, turning raw polygon coordinates into Boundaries objects before returning it.
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Requests.Measurement;
using Zaldetor.Web.UI.Shared.Responses;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class MeasurementClientApiService : BaseClientApiService
{
    /// <summary>
    /// The typed logger is passed straight to the base constructor, and this class declares no
    /// state of its own.
    /// </summary>
    public MeasurementClientApiService(ILogger<MeasurementClientApiService> logger) : base(logger) { }

    /// <summary>
    /// The filter values are copied unchanged into the request body, so a null isActive or
    /// isBlocked is sent as null rather than being replaced with a default.
    /// </summary>
    public async Task<MeasurementsApiResponseDto?> GetMeasurements(string userId, string contractorOfficeId, string projectId, string[] statuses, bool? isActive, bool? isBlocked, string search)
    {
        var requestUrl = "api/measurement-list";
        // Execute is handed the request as a delegate rather than its result, so the HTTP call
        // starts only when Execute invokes it. The second argument is a fallback DTO marked with
        // ErrorCode "Fail".
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new MeasurementsApiRequestDto
            {
                UserId = userId,
                ContractorOfficeId = contractorOfficeId,
                ProjectId = projectId,
                Statuses = statuses,
                IsActive = isActive,
                IsBlocked = isBlocked,
                Search = search
            }).ReceiveJson<MeasurementsApiResponseDto>();

            return response;
        }, new MeasurementsApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// Unlike the list call, this one post-processes the reply, because the geometry arrives as
    /// coordinate data and is turned into polygon objects here.
    /// </summary>
    public async Task<MeasurementsApiResponseDto?> GetMeasurementsByIds(string[] ids)
    {
        var requestUrl = "api/measurements";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new MeasurementsByIdsApiRequestDto
            {
                Ids = ids
            }).ReceiveJson<MeasurementsApiResponseDto>();

            // A null reply, a null list or an empty list skips the conversion, and the reply is
            // returned as it came.
            if (response?.Measurements is not null && response.Measurements.Any())
            {
                foreach (var measurement in response.Measurements)
                {
                    foreach (var cell in measurement.Zone.Cells)
                    {
                        // MapToPolygon may return null. In that case the cell keeps whatever
                        // Boundaries it was deserialized with instead of being cleared.
                        var polygon = PolygonUtils.MapToPolygon(cell.BoundariesPolygon.Coordinates);
                        if (polygon is not null)
                        {
                            cell.Boundaries = polygon;
                        }
                    }

                    foreach (var excluded in measurement.Zone.ExcludedArea)
                    {
                        var polygon = PolygonUtils.MapToPolygon(excluded.BoundariesPolygon.Coordinates);
                        if (polygon is not null)
                        {
                            excluded.Boundaries = polygon;
                        }
                    }

                    // The zone's own outline is converted with the same rule as its cells and
                    // excluded areas: it is only overwritten when a polygon comes back.
                    var zonePolygon = PolygonUtils.MapToPolygon(measurement.Zone.BoundariesPolygon.Coordinates);
                    if (zonePolygon is not null)
                    {
                        measurement.Zone.Boundaries = zonePolygon;
                    }
                }
            }
            return response;
        }, new MeasurementsApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    public async Task<ManualMeasurementsApiResponseDto?> GetManualMeasurements(string[] statuses, string[] countries, string search)
    {
        var requestUrl = "api/measurement/manual/list";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new ManualMeasurementsApiRequestDto
            {
                Countries = countries,
                Search = search,
                Statuses = statuses
            }).ReceiveJson<ManualMeasurementsApiResponseDto>();

            return response;
        }, new ManualMeasurementsApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    public async Task<ManualMeasurementApiResponseDto?> GetManualMeasurement(string id, string operatorId)
    {
        var requestUrl = "api/measurement/manual/get";
        // Flurl turns the anonymous object's property names into query keys, so this requests
        // api/measurement/manual/get?id=...&operatorId=... with the two values.
        return await Execute(
            async () => await requestUrl.SetQueryParams(new { id, operatorId }).GetJsonAsync<ManualMeasurementApiResponseDto>(),
            new ManualMeasurementApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// This shares its path with CreateMeasurement. The HTTP verb, GET here and POST there, is what
    /// tells the two apart.
    /// </summary>
    public async Task<MeasurementApiResponseDto?> GetMeasurement(string id, string partId)
    {
        var requestUrl = "api/measurement";
        return await Execute(
            async () => await requestUrl.SetQueryParams(new { id, partId }).GetJsonAsync<MeasurementApiResponseDto>(),
            new MeasurementApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    public async Task<MeasurementApiResponseDto?> CreateMeasurement(Measurement measurement)
    {
        var requestUrl = "api/measurement";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new MeasurementApiRequestDto
            {
                Measurement = measurement
            }).ReceiveJson<MeasurementApiResponseDto>();

            return response;
        }, new MeasurementApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// Although the export yields a file, the reply is read as JSON and deserialized into a
    /// FileApiResponseDto rather than read as raw bytes.
    /// </summary>
    public async Task<FileApiResponseDto?> ExportAsKml(string id, string partId)
    {
        var requestUrl = "api/measurement-export";
        return await Execute(
            async () => await requestUrl.SetQueryParams(new { id, partId }).GetJsonAsync<FileApiResponseDto>(),
            new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// The whole Zone object is sent as the JSON body instead of an id, so the request carries the
    /// geometry itself.
    /// </summary>
    public async Task<KmlZoneApiResponseDto?> ExportZone(Zone zone)
    {
        var requestUrl = "api/measurement/manual/export-zone";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new ExportZoneApiRequestDto
            {
                Zone = zone
            }).ReceiveJson<KmlZoneApiResponseDto>();

            return response;
        }, new KmlZoneApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    public async Task<FileApiResponseDto?> DownloadMeasurementData(string id, string fieldName, List<MeasurementPart> parts, bool isManual)
    {
        // A null or empty name falls back to "Field". For example, "" becomes "Field", while a
        // single space is kept, since only IsNullOrEmpty is checked.
        if (string.IsNullOrEmpty(fieldName))
        {
            fieldName = "Field";
        }

        var requestUrl = "api/measurement-download-all";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new DownloadMeasurementDataApiRequestDto
            {
                Id = id,
                FieldName = fieldName,
                Parts = parts,
                IsManual = isManual
            }).ReceiveJson<FileApiResponseDto>();

            return response;
        }, new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// This uses the same ExportAllApiRequestDto as DownloadAllResultsMaps, and only the endpoint
    /// differs, so a change to that DTO affects both calls.
    /// </summary>
    public async Task<FileApiResponseDto?> ExportAllAsKml(List<string> ids)
    {
        var requestUrl = "api/measurement-export-all";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new ExportAllApiRequestDto
            {
                Ids = ids
            }).ReceiveJson<FileApiResponseDto>();

            return response;
        }, new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }

    /// <summary>
    /// The list of ids is forwarded unchanged. The reply arrives as a FileApiResponseDto
    /// deserialized from JSON, like the other download and export calls.
    /// </summary>
    public async Task<FileApiResponseDto?> DownloadAllResultsMaps(List<string> ids)
    {
        var requestUrl = "api/measurement-download-all-results-maps";
        return await Execute(async () =>
        {
            var response = await requestUrl.PostJsonAsync(new ExportAllApiRequestDto
            {
                Ids = ids
            }).ReceiveJson<FileApiResponseDto>();

            return response;
        }, new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
    }
}
