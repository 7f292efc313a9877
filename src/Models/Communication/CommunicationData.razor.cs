/*
 * Component parameter carrying the auditor communication to render, which starts as a new empty
 * instance until a parent sets it.
 */
using Microsoft.AspNetCore.Components;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims.Communication;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication
{
    public partial class CommunicationData
    {
        [Parameter] public AuditorCommunication AuditorCommunication { get; set; } = new();
    }
}
