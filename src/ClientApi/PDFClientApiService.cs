/*
 * Asks a remote API to produce PDF reports and hands the reply back to the web UI. Every method
 * follows one pattern: it fills a request DTO with its arguments, sends it as a JSON POST to a
 * fixed relative path, and reads the response body into a response DTO. Each call runs inside the
 * inherited Execute helper. Execute also receives a pre-built response whose ErrorCode is "Fail",
 * a null argument and the request path. The class declares no fields, so the methods can be called
 * in any order.
 */
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Requests.PDF;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi
{
    /// <summary>
    /// Declares no state of its own; every method depends only on its arguments and on the
    /// inherited Execute.
    /// </summary>
    public class PDFClientApiService : BaseClientApiService
    {
        /// <summary>
        /// The typed logger is handed straight to the base class; the constructor does nothing
        /// else.
        /// </summary>
        public PDFClientApiService(ILogger<PDFClientApiService> logger) : base(logger)
        {
        }

        /// <summary>
        /// Sends a maintenance record along with the unit name and host URL. baseUri travels in the
        /// body as HostUrl; it is not the address the request goes to. isEnable defaults to false
        /// and is forwarded unchanged.
        /// </summary>
        public async Task<FileApiResponseDto> GetMinsUnitMaintenanceRecord(
            MinsUnitMaintenanceRecord minsUnitRecord, string minsUnitName, string baseUri, bool isEnable = false)
        {
            // The interpolated string has no placeholders, so the path is constant; the same value
            // is also passed to Execute as its last argument.
            var requestUrl = $"api/mins-unit/maintenance-record";

            // Two awaits are nested: the inner one waits for PostJsonAsync to return the response,
            // and the outer one waits for GetJsonAsync to read its body as FileApiResponseDto.
            // Because the chain starts from an empty string, the URL holds only the relative path.
            // The lambda is not run here; it is handed to Execute with a response preset to
            // ErrorCode "Fail" and a null third argument.
            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new MinsUnitMaintenanceRecordApiRequestDto
            {
                MinsUnitRecord = minsUnitRecord,
                MinsUnitName = minsUnitName,
                HostUrl = baseUri,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Same flow as GetMinsUnitMaintenanceRecord; only the path and the record, sent as
        /// AreaCalculationMaintenance, differ.
        /// </summary>
        public async Task<FileApiResponseDto> GetAreaCalculationMaintenanceRecord(
            AreaCalculationMaintenanceRecord areaCalculationMaintenance, string minsUnitName, string baseUri, bool isEnable = false)
        {
            var requestUrl = $"api/mins-unit/area-calculation/maintenance-record";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new AreaCalculationMaintenanceRecordApiRequestDto
            {
                AreaCalculationMaintenance = areaCalculationMaintenance,
                MinsUnitName = minsUnitName,
                HostUrl = baseUri,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Same flow again, with the record sent as GpsMaintenance under the gps segment of the
        /// path.
        /// </summary>
        public async Task<FileApiResponseDto> GetGPSMaintenanceRecord(
            GPSMaintenanceRecord gpsMaintenance, string minsUnitName, string baseUri, bool isEnable = false)
        {
            var requestUrl = $"api/mins-unit/gps/maintenance-record";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new GPSMaintenanceRecordApiRequestDto
            {
                GpsMaintenance = gpsMaintenance,
                MinsUnitName = minsUnitName,
                HostUrl = baseUri,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// 便攜式中子探測器 - Report PDF File
        /// </summary>
        public async Task<FileApiResponseDto> GetNeutronDetectorMaintenanceRecord(
            NeutronDetectorMaintenanceRecord neutronDetectorMaintenance, string minsUnitName, string baseUri, bool isEnable = false)
        {
            // These maintenance-record routes all sit under api/mins-unit and end in
            // maintenance-record; the segment before the end picks the device type.
            var requestUrl = $"api/mins-unit/neutron-detector/maintenance-record";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new NeutronDetectorMaintenanceRecordApiRequestDto
            {
                NeutronDetectorMaintenance = neutronDetectorMaintenance,
                MinsUnitName = minsUnitName,
                HostUrl = baseUri,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// 中子發生器 - Report PDF File
        /// </summary>
        public async Task<FileApiResponseDto> GetNeutronGeneratorMaintenanceRecord(
            NeutronGeneratorMaintenanceRecord neutronGeneratorMaintenance, string minsUnitName, string baseUri, bool isEnable = false)
        {
            var requestUrl = $"api/mins-unit/neutron-generator/maintenance-record";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new NeutronGeneratorMaintenanceRecordApiRequestDto
            {
                NeutronGeneratorMaintenance = neutronGeneratorMaintenance,
                MinsUnitName = minsUnitName,
                HostUrl = baseUri,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Returns FilePinApiResponseDto rather than FileApiResponseDto, so the typed read and the
        /// preset failure value both use that type. id may be null, and signatureBase64 defaults to
        /// null and is set on SignatureBase64 as given.
        /// </summary>
        public async Task<FilePinApiResponseDto> ApplicationPDF(
            string? id, string projectId, string hostUrl, bool isEnable = false, string? signatureBase64 = null)
        {
            string requestUrl = $"api/project-application";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new ProjectApplicationApiRequestDto
            {
                Id = id,
                ProjectId = projectId,
                HostUrl = hostUrl,
                IsEnable = isEnable,
                SignatureBase64 = signatureBase64
            })).GetJsonAsync<FilePinApiResponseDto>(),
                new FilePinApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// This is the only method that reads a FilesApiResponseDto and the only one that sends
        /// SaveFileToPdrp. isDraft has no default and must be given, while isEnable and
        /// saveFileToPdrp default to false.
        /// </summary>
        public async Task<FilesApiResponseDto> PdrpPlan(string? id,
            string projectPeriodId, string hostUrl, bool isDraft, bool isEnable = false, bool saveFileToPdrp = false)
        {
            string requestUrl = $"api/pdrp-plan";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new PdrpPlanApiRequestDto
            {
                Id = id,
                ProjectPeriodId = projectPeriodId,
                HostUrl = hostUrl,
                IsDraft = isDraft,
                IsEnable = isEnable,
                SaveFileToPdrp = saveFileToPdrp
            })).GetJsonAsync<FilesApiResponseDto>(),
                new FilesApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Takes the same inputs as PdrpPlan except saveFileToPdrp, posts to a different path, and
        /// reads a single FileApiResponseDto. The trailing comma after IsEnable is legal
        /// initializer syntax.
        /// </summary>
        public async Task<FileApiResponseDto> PdrpPlanByClaim(string? id,
            string projectPeriodId, string hostUrl, bool isDraft, bool isEnable = false)
        {
            string requestUrl = $"api/pdrp-plan-by-claim";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new PdrpPlanByClaimApiRequestDto
            {
                Id = id,
                ProjectPeriodId = projectPeriodId,
                HostUrl = hostUrl,
                IsDraft = isDraft,
                IsEnable = isEnable,
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Reuses ProjectApplicationApiRequestDto, so its body has the same fields as the body
        /// ApplicationPDF sends. It differs in posting to api/mrv-pdf and reading a
        /// FileApiResponseDto.
        /// </summary>
        public async Task<FileApiResponseDto> MrvPDF(string? id, string projectId, string hostUrl, bool isEnable = false, string? signatureBase64 = null)
        {
            string requestUrl = $"api/mrv-pdf";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new ProjectApplicationApiRequestDto
            {
                Id = id,
                ProjectId = projectId,
                HostUrl = hostUrl,
                IsEnable = isEnable,
                SignatureBase64 = signatureBase64
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Here id is a non-nullable string; it goes into the body together with buyerId and
        /// hostUrl.
        /// </summary>
        public async Task<FileApiResponseDto> BuyerInvoicePdf(string id, string buyerId, string hostUrl, bool isEnable = false)
        {
            string requestUrl = $"api/buyer-invoice-pdf";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new BuyerInvoiceApiRequestDto
            {
                Id = id,
                BuyerId = buyerId,
                HostUrl = hostUrl,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// isEnable and isCrop have no defaults here, so every caller must pass them. pdrpId and
        /// productQuantity are nullable and are set on the request as given.
        /// </summary>
        public async Task<FileApiResponseDto> CISPdf(string projectId, string projectPeriodId, string? pdrpId, string productName, string hostUrl, bool isEnable, bool isCrop, double? productQuantity)
        {
            string requestUrl = $"api/cis-pdf";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new CisPdfApiRequestDto
            {
                ProjectId = projectId,
                ProjectPeriodId = projectPeriodId,
                PdrpId = pdrpId,
                ProductName = productName,
                HostUrl = hostUrl,
                IsEnable = isEnable,
                IsCrop = isCrop,
                ProductQuantity = productQuantity
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// Sends only HostUrl and IsEnable; nothing in this request body names a record or id.
        /// </summary>
        public async Task<FileApiResponseDto> IndependentReviewReport(string hostUrl, bool isEnable = false)
        {
            var requestUrl = $"api/independent-review";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new IndependentReviewRequestDto
            {
                HostUrl = hostUrl,
                IsEnable = isEnable
            })).GetJsonAsync<FileApiResponseDto>(),
                new FileApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }

        /// <summary>
        /// hostUrl is nullable here, and the parameter CreditClaim shares its type's name. Inside
        /// the initializer, CreditClaim = CreditClaim assigns that parameter to the DTO property.
        /// The body is read as ValidationReportApiResponseDto, the same type as the preset failure
        /// value.
        /// </summary>
        public async Task<ValidationReportApiResponseDto> ValidationReport(string? hostUrl, CreditClaim CreditClaim, bool isEnable = false)
        {
            var requestUrl = $"api/validation-report";

            return await Execute(async () => await (await "".AppendPathSegment(requestUrl).PostJsonAsync(new ValidationReportRequestDto
            {
                HostUrl = hostUrl,
                CreditClaim = CreditClaim,
                IsEnable = isEnable
            })).GetJsonAsync<ValidationReportApiResponseDto>(),
                new ValidationReportApiResponseDto { ErrorCode = "Fail" }, null, requestUrl);
        }
    }
}
