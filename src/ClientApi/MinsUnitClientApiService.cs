/*
 * Wraps the server's mins-unit HTTP endpoints for the web UI, with one async method per endpoint,
 * all built the same way on Flurl. Each method fixes a relative path and appends it to the base
 * address from GetZaldetorServerUrl. It then either adds query parameters and issues a GET, or
 * sends a request DTO as JSON with PostJsonAsync; in both cases the JSON reply is read into a
 * response DTO. The request is wrapped in a lambda and handed to the inherited Execute, together
 * with a prebuilt response whose ErrorCode is "Fail" and the same relative path. The class keeps
 * no state of its own beyond what the base holds.
 */
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi
{
    /// <summary>
    /// Every method has the same shape: a path string, a request lambda, a fallback DTO, and
    /// requestUrl passed by name to Execute. Keep the lambda's DTO type, the fallback's type and
    /// the method's return type the same when adding or changing an endpoint.
    /// </summary>
    public class MinsUnitClientApiService : BaseClientApiService
    {
        /// <summary>
        /// The logger is only forwarded to the base class; this class stores nothing itself.
        /// </summary>
        public MinsUnitClientApiService(ILogger<MinsUnitClientApiService> logger)
            : base(logger)
        {

        }

        /// <summary>
        /// Sends a SaveMinsUnitApiRequestDto holding only MinsUnit. EditMinsUnitAsync reuses the
        /// same DTO and also fills MinsUnitMaintenance; here that property is left unassigned.
        /// </summary>
        public async Task<ApiResponseDto> CreateMinsUnitAsync(Zaldetor.Model.MinsUnit.MinsUnit minsUnit)
        {
            // The path is relative and has no leading slash. The same string is passed to Execute
            // as requestUrl, so the two must stay in sync.
            var requestUrl = "api/mins-unit";

            return await Execute(async () =>
            {
                // The inner await yields the HTTP response from PostJsonAsync, and the outer await
                // parses its body as ApiResponseDto. fullyEncode: false stops Flurl from
                // percent-encoding the '/' characters, so the string is appended as several path
                // segments rather than as one encoded segment.
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveMinsUnitApiRequestDto
                    {
                        MinsUnit = minsUnit,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Fetches maintenance records for one mins unit, identified by minsUnitId in the query
        /// string.
        /// </summary>
        public async Task<MinsUnitMaintenancesApiResponseDto> GetMinsUnitMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/maintenances";

            return await Execute(async () =>
            {
                // The anonymous object's property names become the query keys, so renaming a
                // property changes what the server receives. With NullValueHandling.Remove, a null
                // value drops the parameter entirely: a null minsUnitId gives
                // ".../api/mins-unit/maintenances" with no query at all, rather than
                // "?minsUnitId=".
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    MinsUnitMaintenancesApiResponseDto>();
            }, new MinsUnitMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Takes an element and a mins unit id and reads area-calculation maintenance records. This
        /// path uses the plural "area-calculations" segment, while the edit and create paths use
        /// the singular "area-calculation".
        /// </summary>
        public async Task<AreaCalculationMaintenancesApiResponseDto> GetAreaCalculationMaintenances(string element, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/area-calculations/maintenances";

            return await Execute(async () =>
            {
                // Each parameter is dropped on its own when null. For example, element "Fe" with a
                // null minsUnitId produces "?element=Fe" only, and two non-null values produce
                // "?element=Fe&minsUnitId=…".
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    element = element,
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    AreaCalculationMaintenancesApiResponseDto>();
            }, new AreaCalculationMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Reads calibration maintenance records for one mins unit. The query is built the same way
        /// as in GetMinsUnitMaintenances.
        /// </summary>
        public async Task<CalibrationMaintenancesApiResponseDto> GetCalibrationMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/calibration/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    CalibrationMaintenancesApiResponseDto>();
            }, new CalibrationMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// The detector filter and the unit filter are separate query parameters, and either one
        /// may be omitted by passing null. The path sits under "detector/get-all/", next to the
        /// GetDetectors path.
        /// </summary>
        public async Task<DetectorMaintenancesApiResponseDto> GetDetectorMaintenances(string detectorId, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/detector/get-all/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    detectorId = detectorId,
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    DetectorMaintenancesApiResponseDto>();
            }, new DetectorMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Filters formula maintenance records by formulaName and minsUnitId. A name containing
        /// spaces or '&amp;' is encoded by Flurl as a query value, so it cannot split into extra
        /// parameters.
        /// </summary>
        public async Task<FormulaMaintenancesApiResponseDto> GetFormulaMaintenances(string formulaName, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/formula/get-all/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    formulaName = formulaName,
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    FormulaMaintenancesApiResponseDto>();
            }, new FormulaMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Reads GPS maintenance records filtered only by mins unit; unlike GetGPS, no GPS id is
        /// sent.
        /// </summary>
        public async Task<GpsMaintenancesApiResponseDto> GetGPSMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/gps/get-all/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    GpsMaintenancesApiResponseDto>();
            }, new GpsMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Reads neutron-detector maintenance records for one mins unit and returns the
        /// detector-specific response DTO.
        /// </summary>
        public async Task<NeutronDetectorMaintenancesApiResponseDto> GetNeutronDetectorMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/neutron-detector/get-all/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    NeutronDetectorMaintenancesApiResponseDto>();
            }, new NeutronDetectorMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Same as the neutron-detector query, but against the neutron-generator path and its own
        /// response type.
        /// </summary>
        public async Task<NeutronGeneratorMaintenancesApiResponseDto> GetNeutronGeneratorMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/neutron-generator/get-all/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    NeutronGeneratorMaintenancesApiResponseDto>();
            }, new NeutronGeneratorMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Returns a single GPS as GpsApiResponseDto. Both gpsId and minsUnitId are sent, and a
        /// null in either is simply omitted from the query.
        /// </summary>
        public async Task<GpsApiResponseDto> GetGPS(string gpsId, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/gps/get";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    gpsId = gpsId,
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<
                    GpsApiResponseDto>();
            }, new GpsApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Reads density-meter maintenance records; the path has no "get-all" segment, unlike the
        /// GPS and neutron paths.
        /// </summary>
        public async Task<DensityMeterMaintenancesApiResponseDto> GetDensityMeterMaintenances(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/density-meter/maintenances";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<DensityMeterMaintenancesApiResponseDto>();
            }, new DensityMeterMaintenancesApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Takes no arguments, so the request is a bare GET to the list path with no query string.
        /// </summary>
        public async Task<ElementsApiResponseDto> GetElements()
        {
            var requestUrl = "api/mins-unit/element/get-list";

            return await Execute(async () =>
            {
                // Because no SetQueryParams call comes before GetJsonAsync, the URL is just the
                // base address plus the three appended segments.
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).GetJsonAsync<
                    ElementsApiResponseDto>();
            }, new ElementsApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Fetches one element by elementId. A null id removes the parameter, and the request still
        /// goes out without it.
        /// </summary>
        public async Task<ElementApiResponseDto> GetElement(string elementId)
        {
            var requestUrl = "api/mins-unit/element/get";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    elementId = elementId,
                }, NullValueHandling.Remove).GetJsonAsync<ElementApiResponseDto>();
            }, new ElementApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Switches an element on or off through a GET with both values in the query string, not
        /// through a JSON body.
        /// </summary>
        public async Task<ApiResponseDto> ActivateElement(string elementId, bool activate)
        {
            var requestUrl = "api/mins-unit/element/activate";

            return await Execute(async () =>
            {
                // activate is a non-nullable bool, so NullValueHandling.Remove can never drop it;
                // only elementId can vanish from the query, when it is null.
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    elementId = elementId,
                    activate = activate
                }, NullValueHandling.Remove).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Sends SaveElementApiRequestDto with only Element set. EditElement fills the same DTO and
        /// adds ElementMaintenance.
        /// </summary>
        public async Task<ApiResponseDto> CreateElement(Zaldetor.Model.Elements.Element element)
        {
            var requestUrl = "api/mins-unit/element/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveElementApiRequestDto
                    {
                        Element = element,                    
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Posts the element together with its maintenance record in one body, so the server
        /// receives both in a single request.
        /// </summary>
        public async Task<ApiResponseDto> EditElement(Zaldetor.Model.Elements.Element element, Zaldetor.Model.Elements.ElementMaintenanceRecord elementMaintenance)
        {
            var requestUrl = "api/mins-unit/element/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveElementApiRequestDto
                    {
                        Element = element,
                        ElementMaintenance = elementMaintenance
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Lists all gamma detectors with a plain GET. The path is the prefix that
        /// GetDetectorMaintenances extends with "/maintenances".
        /// </summary>
        public async Task<DetectorsApiResponseDto> GetDetectors()
        {
            var requestUrl = "api/mins-unit/detector/get-all";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).GetJsonAsync<
                    DetectorsApiResponseDto>();
            }, new DetectorsApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Lists every mins unit with a bare GET to "api/mins-unit/all" and returns the plural
        /// response DTO.
        /// </summary>
        public async Task<MinsUnitsApiResponseDto> GetAllAsync()
        {
            var requestUrl = "api/mins-unit/all";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).GetJsonAsync<
                    MinsUnitsApiResponseDto>();
            }, new MinsUnitsApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Fetches one mins unit by id. The query is built the same way as in the maintenance
        /// queries, so a null id yields a request with no query string.
        /// </summary>
        public async Task<MinsUnitApiResponseDto> Get(string minsUnitId)
        {
            var requestUrl = "api/mins-unit/get";

            return await Execute(async () =>
            {
                return await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false)
                .SetQueryParams(new
                {
                    minsUnitId = minsUnitId,
                }, NullValueHandling.Remove).GetJsonAsync<MinsUnitApiResponseDto>();
            }, new MinsUnitApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Posts the edited unit plus a MinsUnitMaintenanceRecord in SaveMinsUnitApiRequestDto, the
        /// same DTO type CreateMinsUnitAsync sends with only MinsUnit filled.
        /// </summary>
        public async Task<ApiResponseDto> EditMinsUnitAsync(Zaldetor.Model.MinsUnit.MinsUnit minsUnit, MinsUnitMaintenanceRecord minsUnitMaintenance)
        {
            var requestUrl = "api/mins-unit/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveMinsUnitApiRequestDto
                    {
                        MinsUnit = minsUnit,
                        MinsUnitMaintenance = minsUnitMaintenance
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// The area calculation does not carry its unit here, so minsUnitId travels beside it in
        /// the body, along with the maintenance record.
        /// </summary>
        public async Task<ApiResponseDto> EditAreaCalculationAsync(AreaCalculation areaCalculation, string minsUnitId,
            AreaCalculationMaintenanceRecord areaCalculationMaintenance)
        {
            var requestUrl = "api/mins-unit/area-calculation/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveAreaCalculationApiRequestDto
                    {
                        AreaCalculation = areaCalculation,
                        MinsUnitId = minsUnitId,
                        AreaCalculationMaintenance = areaCalculationMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Posts a calibration certificate with the owning minsUnitId and a maintenance record. The
        /// record type comes from the CalibrationCertificates namespace imported above.
        /// </summary>
        public async Task<ApiResponseDto> EditCalibrationAsync(Zaldetor.Model.MinsUnit.CalibrationCertificates.CalibrationCertificate calibration, string minsUnitId, CalibrationCertificateMaintenanceRecord
            calibrationMaintenance)
        {
            var requestUrl = "api/mins-unit/calibration/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveCalibrationApiRequestDto
                    {
                        Calibration = calibration,
                        MinsUnitId = minsUnitId,
                        CalibrationMaintenance = calibrationMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Edits a neutron detector. CreateNeutronDetector uses the same
        /// SaveNeutronDetectorApiRequestDto and leaves NeutronDetectorMaintenance unassigned.
        /// </summary>
        public async Task<ApiResponseDto> EditNeutronDetector(NeutronDetector neutronDetector, string minsUnitId,
            NeutronDetectorMaintenanceRecord neutronDetectorMaintenance)
        {
            var requestUrl = "api/mins-unit/neutron-detector/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveNeutronDetectorApiRequestDto
                    {
                        NeutronDetector = neutronDetector,
                        MinsUnitId = minsUnitId,
                        NeutronDetectorMaintenance = neutronDetectorMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Edits a neutron generator, sending the generator, its unit id and a maintenance record
        /// in one SaveNeutronGeneratorApiRequestDto.
        /// </summary>
        public async Task<ApiResponseDto> EditNeutronGenerator(NeutronGenerator neutronGenerator, string minsUnitId,
            NeutronGeneratorMaintenanceRecord neutronGeneratorMaintenance)
        {
            var requestUrl = "api/mins-unit/neutron-generator/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveNeutronGeneratorApiRequestDto
                    {
                        NeutronGenerator = neutronGenerator,
                        MinsUnitId = minsUnitId,
                        NeutronGeneratorMaintenance = neutronGeneratorMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Creates a neutron generator under the given unit; only NeutronGenerator and MinsUnitId
        /// are set on the request DTO.
        /// </summary>
        public async Task<ApiResponseDto> CreateNeutronGenerator(NeutronGenerator neutronGenerator, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/neutron-generator/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveNeutronGeneratorApiRequestDto
                    {
                        NeutronGenerator = neutronGenerator,
                        MinsUnitId = minsUnitId,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Creates a neutron detector under the given unit; the body holds the detector and unit
        /// id, with no maintenance record.
        /// </summary>
        public async Task<ApiResponseDto> CreateNeutronDetector(NeutronDetector neutronDetector, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/neutron-detector/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveNeutronDetectorApiRequestDto
                    {
                        NeutronDetector = neutronDetector,
                        MinsUnitId = minsUnitId,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// The detector parameter is typed GammaDetector and goes into the Detector property of
        /// SaveDetectorApiRequestDto, alongside the unit id and a DetectorMaintenanceRecord.
        /// </summary>
        public async Task<ApiResponseDto> EditDetectorAsync(GammaDetector detector, string minsUnitId, DetectorMaintenanceRecord detectorMaintenance)
        {
            var requestUrl = "api/mins-unit/detector/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveDetectorApiRequestDto
                    {
                        Detector = detector,
                        MinsUnitId = minsUnitId,
                        DetectorMaintenance = detectorMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Edits a formula for one unit. The Formula and FormulaMaintenanceRecord types are written
        /// fully qualified because their namespace is not among the usings.
        /// </summary>
        public async Task<ApiResponseDto> EditFormulaAsync(Zaldetor.Model.Formulas.Formula formula, string minsUnitId, Zaldetor.Model.Formulas.FormulaMaintenanceRecord formulaMaintenance)
        {
            var requestUrl = "api/mins-unit/formula/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveFormulaApiRequestDto
                    {
                        Formula = formula,
                        MinsUnitId = minsUnitId,
                        FormulaMaintenance = formulaMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Edits a GPS and records its maintenance in the same POST. The GPS types are written
        /// fully qualified even though the GPSs namespace is imported.
        /// </summary>
        public async Task<ApiResponseDto> EditGPSAsync(Zaldetor.Model.MinsUnit.GPSs.GPS gps, string minsUnitId, Zaldetor.Model.MinsUnit.GPSs.GPSMaintenanceRecord gpsMaintenance)
        {
            var requestUrl = "api/mins-unit/gps/edit";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveGpsApiRequestDto
                    {
                        Gps = gps,
                        MinsUnitId = minsUnitId,
                        GpsMaintenance = gpsMaintenance,
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Creates a GPS for the unit; GpsMaintenance is left unassigned on SaveGpsApiRequestDto.
        /// </summary>
        public async Task<ApiResponseDto> CreateGPSAsync(Zaldetor.Model.MinsUnit.GPSs.GPS gps, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/gps/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveGpsApiRequestDto
                    {
                        Gps = gps,
                        MinsUnitId = minsUnitId
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Creates a formula for the unit with the same SaveFormulaApiRequestDto that
        /// EditFormulaAsync fills; here FormulaMaintenance is not set.
        /// </summary>
        public async Task<ApiResponseDto> CreateFormulaAsync(Zaldetor.Model.Formulas.Formula formula, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/formula/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveFormulaApiRequestDto
                    {
                        Formula = formula,
                        MinsUnitId = minsUnitId
                    }
                )).GetJsonAsync<ApiResponseDto>();
            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Unlike the other create methods, this one reads the reply as
        /// AreaCalculationApiResponseDto rather than plain ApiResponseDto. Its fallback uses that
        /// same type, so callers can read its type-specific members even when the fallback is what
        /// they receive.
        /// </summary>
        public async Task<AreaCalculationApiResponseDto> CreateAreaCalculationAsync(AreaCalculation areaCalculation, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/area-calculation/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveAreaCalculationApiRequestDto
                    {
                        AreaCalculation = areaCalculation,
                        MinsUnitId = minsUnitId
                    }
                )).GetJsonAsync<AreaCalculationApiResponseDto>();
            }, new AreaCalculationApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }

        /// <summary>
        /// Creates a gamma detector under the given unit with only Detector and MinsUnitId set. It
        /// is the counterpart of EditDetectorAsync, which posts to the same "detector/" prefix with
        /// a maintenance record added.
        /// </summary>
        public async Task<ApiResponseDto> CreateDetectorAsync(GammaDetector detector, string minsUnitId)
        {
            var requestUrl = "api/mins-unit/detector/create";

            return await Execute(async () =>
            {
                return await (await GetZaldetorServerUrl().AppendPathSegment(requestUrl, fullyEncode: false).PostJsonAsync(
                    new SaveDetectorApiRequestDto
                    {
                        Detector = detector,
                        MinsUnitId = minsUnitId
                    }
                )).GetJsonAsync<ApiResponseDto>();

            }, new ApiResponseDto { ErrorCode = "Fail" }, requestUrl: requestUrl);
        }
    }
}
