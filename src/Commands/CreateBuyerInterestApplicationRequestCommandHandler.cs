/*
 * Submits a buyer interest application. Each uploaded browser file is read fully into memory and
 * packed, with its name, content type and size, into a FileStreamDto. The application and both
 * DTOs are then passed to the buyer API service. The authorization document is always read, and
 * the certified file only when it is present. A missing or failed reply becomes an ApiResponseDto
 * that keeps the server's error code and message when the reply has them.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class CreateBuyerInterestApplicationRequestCommandHandler : IRequestHandler<CreateBuyerInterestApplicationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly BuyerClientApiService buyerClientApiService;

    public CreateBuyerInterestApplicationRequestCommandHandler(BuyerClientApiService buyerClientApiService)
    {
        this.buyerClientApiService = buyerClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateBuyerInterestApplicationRequestCommand req, CancellationToken cancellationToken)
    {
        await using var ms = new MemoryStream();
        // The file's own Size is passed as the maximum allowed size, so OpenReadStream reads the
        // whole file instead of stopping at its default limit.
        await using (var authStream = req.AuthorizationDocument.OpenReadStream(req.AuthorizationDocument.Size, cancellationToken))
        {
            await authStream.CopyToAsync(ms, cancellationToken);
        }
        // ToArray still returns the buffer's contents after Close, so the bytes survive closing
        // the stream here.
        ms.Close();

        var bytes = ms.ToArray();

        var authorizationDocumentDto = new FileStreamDto
        {
            FileName = req.AuthorizationDocument.Name,
            ContentType = req.AuthorizationDocument.ContentType,
            FileSize = req.AuthorizationDocument.Size,
            Data = bytes
        };

        // Stays null when no certified file was uploaded, and the API service then receives null.
        FileStreamDto? fileCertifiedDto = null;

        if (req.Certified != null)
        {
            await using var msCertified = new MemoryStream();
            await using (var certifiedStream = req.Certified.OpenReadStream(req.Certified.Size, cancellationToken))
            {
                await certifiedStream.CopyToAsync(msCertified, cancellationToken);
            }
            msCertified.Close();

            bytes = msCertified.ToArray();

            fileCertifiedDto = new FileStreamDto
            {
                FileName = req.Certified.Name,
                ContentType = req.Certified.ContentType,
                FileSize = req.Certified.Size,
                Data = bytes
            };
        }
        
        var response = await buyerClientApiService.CreateBuyerApplication(req.BuyerInterestApplication, authorizationDocumentDto, fileCertifiedDto);

        // A null reply and an unsuccessful one are handled alike. Example: a null reply gives
        // ErrorCode "Fail" and an empty Message, while a reply with IsSuccess false and ErrorCode
        // "X" keeps "X" and its own Message.
        if (response == null || !response.IsSuccess)
        {
            return new DataCommandClientResponse<ApiResponseDto>() { Data = new ApiResponseDto() { ErrorCode = string.IsNullOrEmpty(response?.ErrorCode) ? "Fail" : response!.ErrorCode, Message = string.IsNullOrEmpty(response?.Message) ? string.Empty : response!.Message } };
        }

        return new DataCommandClientResponse<ApiResponseDto>() { Data = response };
    }
}
