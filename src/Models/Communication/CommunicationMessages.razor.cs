/*
 * Renders an auditor communication's messages as expansion panels, walking the list from last to
 * first so the last message appears at the top. BuildRenderTree opens the panel container and
 * hands off to RenderPanels, which calls RenderPanel for each message. Each panel gets its title
 * from RenderTitle and its body from RenderMessage, which adds an attachment table through
 * RenderAttachments. The isPanelExpanded dictionary, keyed by panel position, is shared by
 * RenderPanel, RenderTitle and ExpandedChanged to keep each panel's open state and its icon in
 * step. Download buttons call DownloadFile, which fetches content through the mediator and passes
 * it to the browser download service.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using BlazorDownloadFile;

namespace Zaldetor.Web.UI.Commons.Client.Models.Communication;

public class CommunicationMessages: ComponentBase
{
    /// <summary>
    /// SVG inner markup for the title icon: RenderTitle shows ExpandedIcon while a panel is open
    /// and CollapsedIcon while it is closed.
    /// </summary>
    private const string ExpandedIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";
    private const string CollapsedIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";
    private const string LabelStyle = "font-weight: 600; font-size: 16px; min-width: 130px;";

    [Inject]
    private IMediator Mediatr { get; set; }

    [Inject]
    private ISnackbar Toaster { get; set; }

    [Inject]
    private IBlazorDownloadFileService DownloadFileService {  get; set; }

    [Parameter]
    public AuditorCommunication AuditorCommunication { get; set; } = new AuditorCommunication();

    /// <summary>
    /// When false, panels are rendered disabled so they cannot be toggled, and the expand/collapse
    /// icon is left out of the title.
    /// </summary>
    [Parameter]
    public bool ShowCollapseButton { get; set; } = true;

    /// <summary>
    /// Open state per panel, keyed by panel position (0 is the top panel), not by message index;
    /// RenderPanel adds each entry as true on the panel's first render.
    /// </summary>
    protected Dictionary<int, bool> isPanelExpanded = new Dictionary<int, bool>();
    /// <summary>
    /// Called from each panel's ExpandedChanged callback; the stored value is passed back as
    /// Expanded on the next render and also picks the title icon.
    /// </summary>
    protected void ExpandedChanged(bool newVal, int index)
    {
        isPanelExpanded[index] = newVal;
    }
    protected async Task DownloadFile(string path)
    {
        // The download name is the last segment after '/', e.g. 'claims/42/report.pdf' gives
        // 'report.pdf', while a path ending in '/' gives an empty name.
        string fileName = path.Split("/").LastOrDefault();    
        if (string.IsNullOrEmpty(fileName))
        {
            // Without a file name there is nothing to save under, so the error is shown and no
            // request is sent.
            Toaster.Add("Failed to download file. Please, try again later.", Severity.Error);
            return;
        }
        // Fetches the file bytes through the mediator; only a successful response is handed on to
        // the browser download.
        DataCommandClientResponse<FileApiResponseDto> response = await Mediatr.Send(new GetFileContentRequestCommand() {Path = path});
        if (response.Data.IsSuccess)
        {
            // Saves the content under the derived name as a generic binary type, passing
            // FileMaxSizes.MB80 as the size cap.
            await DownloadFileService.DownloadFile(fileName, response.Data.Content, FileMaxSizes.MB80, "application/octet-stream");
        } else
        {
            Toaster.Add("Failed to download file. Please, try again later.", Severity.Error);
        }
    }

    protected override void OnInitialized()
    {
        // Starts each component instance with no stored panel state, so every panel defaults to
        // expanded on its first render.
        isPanelExpanded = new Dictionary<int, bool>();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudExpansionPanels>(0);
        // MultiExpansion lets several message panels stay open at once instead of one closing when
        // another opens.
        builder.AddAttribute(1, "MultiExpansion", true);
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderPanels);
        builder.CloseComponent();
    }

    private void RenderPanels(RenderTreeBuilder builder)
    {
        int panelIndex = 0;
        // Message indexes count down while panel positions count up: with 3 messages, panel 0
        // shows message index 2, panel 1 shows index 1 and panel 2 shows index 0.
        for (int messageIndex = AuditorCommunication.Messages.Count - 1; messageIndex >= 0; messageIndex--, panelIndex++)
        {
            RenderPanel(builder, messageIndex, panelIndex);
        }
    }

    private void RenderPanel(RenderTreeBuilder builder, int messageIndex, int panelIndex)
    {
        // New panels start expanded; an entry that already exists keeps the state the user last
        // set.
        if (!isPanelExpanded.ContainsKey(panelIndex))
        {
            isPanelExpanded.Add(panelIndex, true);
        }

        builder.OpenComponent<MudExpansionPanel>(0);
        builder.AddAttribute(1, "Expanded", isPanelExpanded.ToList()[panelIndex].Value);
        builder.AddAttribute(2, "Disabled", !ShowCollapseButton);
        // The lambda captures panelIndex so a toggle updates the entry of the panel that raised
        // it.
        builder.AddAttribute(3, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanded => ExpandedChanged(expanded, panelIndex)));
        // The built-in panel icon is hidden because RenderTitle draws its own expand/collapse
        // icon.
        builder.AddAttribute(4, "HideIcon", true);
        builder.AddAttribute(5, "TitleContent", (RenderFragment)(title => RenderTitle(title, messageIndex, panelIndex)));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(body => RenderMessage(body, messageIndex)));
        builder.CloseComponent();
    }

    private void RenderTitle(RenderTreeBuilder builder, int messageIndex, int panelIndex)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "lg", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenElement(0, "div");
            item.AddAttribute(1, "class", "d-flex");

            item.OpenComponent<MudText>(2);
            item.AddAttribute(3, "Typo", Typo.h6);
            item.AddAttribute(4, "Style", "color: #3d5265ff;");
            item.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
            {
                var message = AuditorCommunication.Messages[messageIndex];
                text.OpenElement(0, "b");
                text.AddContent(1, "Message #");
                // Messages are numbered by their one-based list position, so with three messages
                // the top panel reads 'Message #3'.
                text.AddContent(2, messageIndex + 1);
                text.AddContent(3, " - ");
                // The sender shows as the auditor's name when FromId matches the auditor id; any
                // other sender is shown with the program manager's name.
                text.AddContent(4, message.FromId == AuditorCommunication.Auditor.Id ? AuditorCommunication.Auditor.Name : AuditorCommunication.ProgramManager.Name);
                text.CloseElement();
            }));
            item.CloseComponent();

            // The icon only reflects the panel state, so it is drawn only when the panel can
            // actually be toggled.
            if (ShowCollapseButton)
            {
                item.OpenComponent<MudIcon>(6);
                item.AddAttribute(7, "Icon", isPanelExpanded.ElementAt(panelIndex).Value ? ExpandedIcon : CollapsedIcon);
                item.AddAttribute(8, "class", "ml-auto");
                item.CloseComponent();
            }

            item.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void RenderMessage(RenderTreeBuilder builder, int messageIndex)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(paper =>
        {
            // Each message body shows a 'Sent At' row, then the message text, then the attachment
            // table when the message has at least one attachment.
            var message = AuditorCommunication.Messages[messageIndex];

            paper.OpenElement(0, "div");
            paper.AddAttribute(1, "class", "d-flex flex-row ml-2 mb-8 w-75");
            paper.AddAttribute(2, "style", "gap: 40px;");
            paper.OpenComponent<MudText>(3);
            paper.AddAttribute(4, "Typo", Typo.body1);
            paper.AddAttribute(5, "Style", LabelStyle);
            paper.AddAttribute(6, "ChildContent", (RenderFragment)(label => label.AddMarkupContent(0, "<b>Sent At</b>")));
            paper.CloseComponent();
            paper.OpenComponent<MudText>(7);
            paper.AddAttribute(8, "Typo", Typo.body1);
            paper.AddAttribute(9, "ChildContent", (RenderFragment)(value => value.AddContent(0, message.SentAt.ToDateString())));
            paper.CloseComponent();
            paper.CloseElement();

            paper.OpenElement(10, "div");
            paper.AddAttribute(11, "class", "d-flex flex-row ml-2 mb-8 w-100 mt-5");
            paper.AddAttribute(12, "style", "gap: 40px;");
            paper.OpenComponent<MudText>(13);
            paper.AddAttribute(14, "Typo", Typo.body1);
            paper.AddAttribute(15, "ChildContent", (RenderFragment)(value => value.AddContent(0, message.Text)));
            paper.CloseComponent();
            paper.CloseElement();

            if (message.Attachements.Count > 0)
            {
                RenderAttachments(paper, message.Attachements);
            }
        }));
        builder.CloseComponent();
    }

    private void RenderAttachments(RenderTreeBuilder builder, IEnumerable<string> attachements)
    {
        // Sequence numbers start at 20 so they stay clear of the 0 to 15 that RenderMessage uses
        // in the same paper fragment.
        builder.OpenComponent<MudTable<string>>(20);
        builder.AddAttribute(21, "Elevation", 0);
        builder.AddAttribute(22, "Class", "mt-5 table-text-align-left");
        builder.AddAttribute(23, "Items", attachements);
        builder.AddAttribute(24, "Hover", false);
        builder.AddAttribute(25, "Striped", false);
        // Column widths split the table 45/55 between the attachment name and the download button
        // column.
        builder.AddAttribute(26, "ColGroup", (RenderFragment)(columns => columns.AddMarkupContent(0, "<col class=\"w-45\"><col class=\"w-55\">")));
        builder.AddAttribute(27, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenComponent<MudTh>(0);
            header.AddAttribute(1, "Style", "font-family: Open Sans; font-size: 16px;");
            header.AddAttribute(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, "Attachement")));
            header.CloseComponent();
            // Empty header cell over the download button column.
            header.OpenComponent<MudTh>(3);
            header.CloseComponent();
        }));
        builder.AddAttribute(28, "RowTemplate", (RenderFragment<string>)(path => row =>
        {
            row.OpenComponent<MudTd>(0);
            // Rows show only the last path segment as the attachment name, while the full path is
            // kept for the download.
            row.AddAttribute(1, "ChildContent", (RenderFragment)(cell => cell.AddContent(0, path.Split("/").LastOrDefault())));
            row.CloseComponent();

            row.OpenComponent<MudTd>(2);
            row.AddAttribute(3, "Style", "text-align: end;");
            row.AddAttribute(4, "ChildContent", (RenderFragment)(cell =>
            {
                // A row with an empty or null path still gets its name cell but no download
                // button.
                if (!string.IsNullOrEmpty(path))
                {
                    cell.OpenComponent<LoadingButton>(0);
                    cell.AddAttribute(1, "ButtonType", ButtonType.Button);
                    cell.AddAttribute(2, "Variant", Variant.Filled);
                    cell.AddAttribute(3, "Color", Color.Success);
                    // Each row's button is wired to DownloadFile with that row's full path.
                    cell.AddAttribute(4, "OnClickFunc", new Func<Task>(() => DownloadFile(path)));
                    cell.AddAttribute(5, "Text", "DOWNLOAD");
                    cell.AddAttribute(6, "LoadingText", "DOWNLOADING");
                    cell.CloseComponent();
                }
            }));
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
