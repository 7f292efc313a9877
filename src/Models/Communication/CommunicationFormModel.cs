/*
 * Holds the drawer's editable fields, with Type, Classification and Message each required by data
 * annotations. The second constructor copies id, type and classification from a communication,
 * turning a null classification into an empty one.
 */
using Zaldetor.Model.CreditClaims.Communication;
using FluentValidation;
using System.ComponentModel.DataAnnotations;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication;

public class CommunicationFormModel
{
    public CommunicationFormModel()
    {
    }

    public CommunicationFormModel(AuditorCommunication auditorCommunication)
    {
        Id = auditorCommunication.Id;
        Type = auditorCommunication.Type;
        Classification = auditorCommunication.Classification ?? string.Empty;
                                 
        // If both drafts have text, the program manager's draft wins because it is checked last.
        // If neither has text, Message stays null.
        if (!string.IsNullOrEmpty(auditorCommunication.AuditorDraft.Message))
        { 
            Message = auditorCommunication.AuditorDraft.Message;
        }

        if (!string.IsNullOrEmpty(auditorCommunication.PmDraft.Message))
        {
            Message = auditorCommunication.PmDraft.Message;
        }
    }

    public string Id { get; set; }

    [Required(ErrorMessage = "The type is required.")]
    public string Type { get; set; }


    [Required(ErrorMessage = "The classification is required.")]
    public string Classification { get; set; }

    [Required(ErrorMessage = "The message is required.")]
    public string Message { get; set; }
}
