/*
 * Saves an auditor report for a credit claim, together with up to two optional browser-uploaded
 * files. The handler reads each present IBrowserFile fully into a byte array and wraps it in a
 * FileStreamDto with its name, content type and size. It then passes the claim, both DTOs (null
 * for an absent file) and the SendEmail flag to SaveAuditorReport. A null reply becomes a
 * CreditClaimApiResponseDto with ErrorCode "Fail" and an empty CreditClaim.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class SaveAuditorReportRequestCommand : IRequest<DataCommandClientResponse<CreditClaimApiResponseDto>>
{
    public required CreditClaim CreditClaim { get; set; }
    /// <summary>
    /// Either file may be null. A null file reaches the service as a null FileStreamDto.
    /// </summary>
    public IBrowserFile? ValidationReportFile { get; set; }
    public IBrowserFile? TechnicalReviewFile { get; set; }

    public bool SendEmail { get; set; } = false;
}

public class SaveAuditorReportRequestCommandHandler : IRequestHandler<SaveAuditorReportRequestCommand, DataCommandClientResponse<CreditClaimApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public SaveAuditorReportRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CreditClaimApiResponseDto>> Handle(SaveAuditorReportRequestCommand req, CancellationToken cancellationToken)
    {
        FileStreamDto? validationReportDto = null;
        FileStreamDto? technicalReviewDto = null;
        // Passing the file's own Size as the maximum allowed size lifts the default read limit of
        // OpenReadStream, which otherwise throws for files above 512,000 bytes.
        if(req.ValidationReportFile is not null) {
            await using (MemoryStream msValidation = new()) {
                await using (var rsValidation = req.ValidationReportFile.OpenReadStream(req.ValidationReportFile.Size)) {
                    await rsValidation.CopyToAsync(msValidation);
                }
                // The read stream has already been disposed at this point. ToArray still returns
                // the buffered bytes after the MemoryStream is closed, so calling Close first
                // loses no data.
                msValidation.Close();
                var data = msValidation.ToArray();

                validationReportDto = new FileStreamDto {
                    FileName = req.ValidationReportFile.Name,
                    ContentType = req.ValidationReportFile.ContentType,
                    FileSize = req.ValidationReportFile.Size,
                    Data = data
                };
            }
        }

        // Same buffering as for the validation report, with the stream again named msValidation.
        if(req.TechnicalReviewFile is not null) {
            await using (MemoryStream msValidation = new()) {
                await using (var rsTechnical = req.TechnicalReviewFile.OpenReadStream(req.TechnicalReviewFile.Size)) {
                    await rsTechnical.CopyToAsync(msValidation);
                }
                msValidation.Close();
                var data = msValidation.ToArray();

                technicalReviewDto = new FileStreamDto {
                    FileName = req.TechnicalReviewFile.Name,
                    ContentType = req.TechnicalReviewFile.ContentType,
                    FileSize = req.TechnicalReviewFile.Size,
                    Data = data
                };
            }
        }

        // Both files are now held fully in memory as byte arrays and travel to the service in one
        // call with the claim.
        var creditClaimApiResponseDto = await creditClaimClientApiService.SaveAuditorReport(req.CreditClaim, validationReportDto, technicalReviewDto, req.SendEmail);

        if(creditClaimApiResponseDto is null)
        {
            return new DataCommandClientResponse<CreditClaimApiResponseDto>() {
                Data = new CreditClaimApiResponseDto() { ErrorCode = "Fail", CreditClaim = new CreditClaim() }
            };
        }

        return new DataCommandClientResponse<CreditClaimApiResponseDto>() { Data = creditClaimApiResponseDto };
    }
}
