/*
 * Renders a drag-and-drop upload panel: a MudFileUpload whose transparent input is stretched over
 * a bordered paper, so a click or drop anywhere on the panel reaches the input. Picked files are
 * kept in the private files list, and their names are appended to FileNames, which is drawn as
 * removable chips inside the panel. A chip's close button calls Closed, which drops the name and
 * its matching file and reports what remains. Clear removes names and files without any callback,
 * and the drag handlers swap DragClass to highlight the border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Input;

public class MudCustomFileUpload : ComponentBase
{
    [Inject] private ISnackbar Snackbar { get; set; } = default!;

    /// <summary>
    /// <para> <remarks> This will provide the status of user's ability on EditPage form for enabling fileUpload comp.</remarks></para> 
    /// </summary>
    [Parameter]
    public bool ReadOnly { get; set; } = false;

    [Parameter]
    public bool Required { get; set; } = false;

    [Parameter]
    public EventCallback<List<IBrowserFile>> OnFilesChanged { get; set; }

    [Parameter]
    public EventCallback<List<IBrowserFile>> OnFilesRemoveChanged { get; set; }

    /// <summary>
    /// The component's "zaldetor-id" attribute is used to identify each of component on UPF forms, and used
    /// to easily locate the those components that were used on those UPF forms.
    /// </summary>
    [Parameter] public string ZaldetorId { get; set; } = string.Empty;

    [Parameter] public string Text { get; set; } = "Drag and Drop files here or click to add a file.";

    [Parameter] public string SubText { get; set; } = string.Empty;

    [Parameter] public string RequiredError { get; set; } = string.Empty;

    /// <summary>
    /// The FileType property for the Upload button, default value is ".pdf"
    /// </summary>
    [Parameter] public string FileType { get; set; } = ".pdf";

    /// <summary>
    /// The FileNames is string array for uploaded files, default value is empty list
    /// </summary>
    [Parameter] public List<string> FileNames { get; set; } = new List<string>();

    /// <summary>
    /// The static string value of DefaultDragClass for MudFileupload
    /// </summary>
    private static string DefaultDragClass = "label-wrapper bg-default relative rounded-lg border-2 border-dashed pa-4 mt-4 mud-width-full mud-height-full";

    /// <summary>
    /// Browser files picked through this instance, matched to chips only by Name. Names supplied
    /// from outside in FileNames have no entry here.
    /// </summary>
    private List<IBrowserFile> files = new List<IBrowserFile>();

    /// <summary>
    /// Read when ActivatorContent renders. The drag handlers' callbacks use this component as
    /// receiver, so a change shows on the re-render after each event.
    /// </summary>
    private string DragClass = DefaultDragClass;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, "Style", "width: 100%");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stackBuilder =>
        {
            stackBuilder.OpenComponent<MudFileUpload<IReadOnlyList<IBrowserFile>>>(3);
            stackBuilder.AddAttribute(4, "zaldetor-id", ZaldetorId);
            stackBuilder.AddAttribute(5, "Accept", FileType);
            stackBuilder.AddAttribute(6, "Required", Required);
            stackBuilder.AddAttribute(7, "RequiredError", RequiredError);
            stackBuilder.AddAttribute(8, "OnFilesChanged", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChanged));
            // When ReadOnly is true the upload control is hidden, and Closed also refuses
            // removals.
            stackBuilder.AddAttribute(9, "Hidden", ReadOnly);
            stackBuilder.AddAttribute(10, "MaximumFileCount", 25);
            stackBuilder.AddAttribute(11, "Class", "clickable flex-1");
            // Together with InputStyle's opacity 0, this places the invisible input over the whole
            // panel, above it, so it receives the clicks and drops aimed at the panel.
            stackBuilder.AddAttribute(12, "InputClass", "absolute mud-width-full mud-height-full overflow-hidden z-20");
            stackBuilder.AddAttribute(13, "InputStyle", "opacity:0");
            // dragenter adds the primary border, dragleave and dragend restore the default, and a
            // finished pick restores it again in OnInputFileChanged.
            stackBuilder.AddAttribute(14, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, SetDragClass));
            stackBuilder.AddAttribute(15, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, ClearDragClass));
            stackBuilder.AddAttribute(16, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, ClearDragClass));
            stackBuilder.AddAttribute(17, "ActivatorContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<MudPaper>(18);
                buttonBuilder.AddAttribute(19, "Height", "150px");
                buttonBuilder.AddAttribute(20, "Outlined", true);
                buttonBuilder.AddAttribute(21, "Class", DragClass);
                buttonBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(paperBuilder =>
                {
                    paperBuilder.OpenComponent<MudText>(23);
                    paperBuilder.AddAttribute(24, "Class", "");
                    paperBuilder.AddAttribute(25, "Typo", Typo.subtitle1);
                    paperBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        // With a SubText the main Text is bold, and without one it is plain. The
                        // SubText line below is rendered either way, even when empty.
                        if (!string.IsNullOrEmpty(SubText))
                        {
                            textBuilder.OpenElement(27, "b");
                            textBuilder.AddContent(28, Text);
                            textBuilder.CloseElement();
                        }
                        else
                        {
                            textBuilder.AddContent(29, Text);
                        }
                    }));
                    paperBuilder.CloseComponent();

                    paperBuilder.OpenComponent<MudText>(31);
                    paperBuilder.AddAttribute(32, "Typo", Typo.subtitle2);
                    paperBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(subTextBuilder =>
                    {
                        subTextBuilder.AddContent(34, SubText);
                    }));
                    paperBuilder.CloseComponent();

                    // One chip is drawn per name in FileNames, including names the parent supplied
                    // that have no picked file. Each close button passes its own name to Closed.
                    foreach (var file in FileNames)
                    {
                        paperBuilder.OpenElement(35, "div");
                        paperBuilder.AddAttribute(36, "tabindex", "0");
                        paperBuilder.AddAttribute(37, "de");
                        paperBuilder.AddAttribute(38, "class", "z-36 mud-chip-custom mud-chip mud-chip-filled mud-chip-size-medium mud-chip-color-default child");
                        paperBuilder.OpenElement(39, "span");
                        paperBuilder.AddAttribute(40, "class", "mud-chip-content");
                        paperBuilder.AddContent(41, file);
                        paperBuilder.AddMarkupContent(42, " ");
                        paperBuilder.OpenElement(43, "button");
                        paperBuilder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Closed(file)));
                        paperBuilder.AddAttribute(45, "type", "button");
                        paperBuilder.AddAttribute(46, "class", "enable-child mud-button-root mud-icon-button mud-ripple mud-ripple-icon mud-icon-button-size-small mud-chip-close-button");
                        paperBuilder.AddMarkupContent(47, "<span class=\"mud-icon-button-label\"><svg class=\"mud-icon-root mud-svg-icon mud-dark-text mud-icon-size-medium\" focusable=\"false\" viewBox=\"0 0 24 24\" aria-hidden=\"true\"><path d=\"M0 0h24v24H0z\" fill=\"none\"></path><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"></path></svg></span>");
                        paperBuilder.CloseElement();
                        paperBuilder.CloseElement();
                        paperBuilder.CloseElement();
                    }
                }));
                buttonBuilder.CloseComponent();
            }));
            stackBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Handles one pick or drop. The batch is appended to files and each name to FileNames, so
    /// repeated picks accumulate, but OnFilesChanged receives only the new batch. For example, if
    /// a.pdf is picked and then b.pdf, the second call reports [b.pdf] while FileNames holds both
    /// names.
    /// </summary>
    private async Task OnInputFileChanged(InputFileChangeEventArgs e)
    {
        ClearDragClass();
        var newFiles = e.GetMultipleFiles(25).ToList();
        files.AddRange(newFiles);
        foreach (var file in newFiles)
        {
            FileNames.Add(file.Name);
        }

        await OnFilesChanged.InvokeAsync(newFiles);
    }

    /// <summary>
    /// Does nothing when ReadOnly. List.Remove drops only the first matching name, and the first
    /// file with that Name is removed too. OnFilesRemoveChanged then gets the remaining files, not
    /// the removed one: with a.pdf and b.pdf picked, closing a.pdf reports [b.pdf]. A name with no
    /// picked file leaves the chips without any callback.
    /// </summary>
    public async Task Closed(string file)
    {
        if (!ReadOnly)
        {
            FileNames.Remove(file);
            var fileToRemove = files.Where(f => f.Name == file).FirstOrDefault();
            if (fileToRemove != null)
            {
                files.Remove(fileToRemove);
                await OnFilesRemoveChanged.InvokeAsync(files);
            }
        }
    }

    /// <summary>
    /// Removes one occurrence of each given file's name from FileNames, then every entry of the
    /// field that the given list contains. The parameter shadows the field, hence this.files. No
    /// callback is raised.
    /// </summary>
    public void Clear(List<IBrowserFile> files)
    {
        foreach (var file in files)
        {
            FileNames.Remove(file.Name);
        }
        this.files.RemoveAll(f => files.Contains(f));
    }

    /// <summary>
    /// Empties both the chip names and the picked files without raising any callback.
    /// </summary>
    public void Clear()
    {
        // Iterates over a copy, because removing from FileNames while enumerating it would throw.
        // Removing in place, rather than assigning a new list, also empties the list object the
        // parent passed in.
        var fileNames = new List<string>(FileNames);
        foreach (var file in fileNames)
        {
            FileNames.Remove(file);
        }
        files.Clear();
    }

    /// <summary>
    /// The MudFileUpload DragClass HighLight will be apply when the user drag the cursor on the options
    /// </summary>
    private void SetDragClass()
    {
        DragClass = DefaultDragClass + " mud-border-primary";
    }

    /// <summary>
    /// The MudFileUpload DragClass Defaut will be apply when the user releases the cursor from the options
    /// </summary>
    private void ClearDragClass()
    {
        DragClass = DefaultDragClass;
    }

    /// <summary>
    /// Has the same effect as ClearDragClass and also returns the restored class string.
    /// </summary>
    private string SetClass()
    {
        DragClass = DefaultDragClass;
        return DragClass;
    }
}
