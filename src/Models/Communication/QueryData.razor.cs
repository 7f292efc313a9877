/*
 * Renders the summary header of an auditor communication inside a flat paper: a 'Query' title,
 * four label/value rows (readable id, classification, start and update dates) and, when the status
 * is 'closed', an error alert. BuildRenderTree wraps RenderContent, which writes the title and the
 * alert itself and delegates each label/value row to RenderField.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims.Communication;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication;

public class QueryData : ComponentBase
{
    private const string RowStyle = "gap: 40px;";
    private const string LabelStyle = "font-weight: 600; font-size: 16px; min-width: 130px;";

    [Parameter]
    public AuditorCommunication AuditorCommunication { get; set; } = new AuditorCommunication();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Class", "pa-4 mb-5");
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderContent);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row ml-2 mb-8 w-100");
        builder.AddAttribute(2, "style", RowStyle);
        builder.OpenComponent<MudText>(3);
        builder.AddAttribute(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "Style", "font-weight: 600; font-size: 20px; min-width: 130px;");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(0, "<b>Query</b>")));
        builder.CloseComponent();
        builder.CloseElement();

        // Each RenderField call uses ten sequence numbers from its base (base to base + 9), so
        // bases 10, 20, 30 and 40 never overlap each other, the title's 0 to 6 or the alert block
        // from 50.
        RenderField(builder, 10, "d-flex flex-row ml-2 mb-8 w-50 mt-5", "Id", AuditorCommunication.ReadableId);
        RenderField(builder, 20, "d-flex flex-row ml-2 mb-8 w-75", "Classification", AuditorCommunication.Classification);
        // Dates are formatted with ToDateString before being passed in, so RenderField receives
        // ready-to-show text for them.
        RenderField(builder, 30, "d-flex flex-row ml-2 mb-8 w-75", "Started At", AuditorCommunication.CreatedAt.ToDateString());
        RenderField(builder, 40, "d-flex flex-row ml-2 mb-8 w-75", "Updated At", AuditorCommunication.UpdatedAt.ToDateString());

        // The row div is always written; only its alert content depends on the status.
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "d-flex flex-row ml-2 mb-2 w-100");
        builder.AddAttribute(52, "style", RowStyle);
        // The status is compared as an exact string, so only the lowercase value 'closed' shows
        // the alert.
        if (AuditorCommunication?.Status == "closed")
        {
            builder.OpenComponent<MudAlert>(53);
            builder.AddAttribute(54, "Class", "mud-alert-bg-color");
            builder.AddAttribute(55, "Severity", Severity.Error);
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(alert =>
            {
                alert.OpenComponent<MudText>(0);
                alert.AddAttribute(1, "Class", "mb-1");
                alert.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "This query is already closed.")));
                alert.CloseComponent();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Writes one row with a bold label and its value; the label is inserted as markup inside a b
    /// element, while the value is added as plain content and so is rendered as text rather than
    /// HTML.
    /// </summary>
    private static void RenderField(RenderTreeBuilder builder, int sequence, string cssClass, string label, object value)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, "style", RowStyle);
        builder.OpenComponent<MudText>(sequence + 3);
        builder.AddAttribute(sequence + 4, "Typo", Typo.body1);
        builder.AddAttribute(sequence + 5, "Style", LabelStyle);
        builder.AddAttribute(sequence + 6, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, $"<b>{label}</b>")));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(sequence + 7);
        builder.AddAttribute(sequence + 8, "Typo", Typo.body1);
        builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
