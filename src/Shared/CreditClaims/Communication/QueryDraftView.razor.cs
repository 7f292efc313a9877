using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using OneOf.Types;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication;
    public partial class QueryDraftView : AuditorCommunicationBase
    {   
    }
