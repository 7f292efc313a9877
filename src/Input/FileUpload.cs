/*
 * Wraps the custom file upload component, renders it only while IsFileUploadVisible is true, and
 * passes every parameter and both callbacks straight through. FileNames is handed over as the same
 * list object, so names the child adds or removes also change the parent's list. Each render
 * captures the live child into customFileUpload, and the public Clear methods delegate to it. A
 * parent holding a reference to this wrapper can therefore reset the rendered uploader.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Input;

public class FileUpload : ComponentBase
{
    [Inject] private ISnackbar Snackbar { get; set; } = default!;

    [Parameter]
    public bool IsFileUploadVisible { get; set; } = true;
    /// <summary>
    /// The component's "zaldetor-id" attribute is used to identify each of component on UPF forms, and used
    /// to easily locate the those components that were used on those UPF forms.
    /// </summary>
    [Parameter] public string ZaldetorId { get; set; } = string.Empty;

    [Parameter] public bool ReadOnly { get; set; } = false;

    [Parameter] public bool Required { get; set; } = false;

    [Parameter] public string Text { get; set; } = "Drag and Drop files here or click to add a file.";

    [Parameter] public string SubText { get; set; } = string.Empty;

    [Parameter] public string RequiredError { get; set; } = string.Empty;

    [Parameter] public string FileType { get; set; } = string.Empty;

    [Parameter] public List<string> FileNames { get; set; } = new List<string>();

    [Parameter] public EventCallback<List<IBrowserFile>> OnFilesChanged { get; set; }

    [Parameter] public EventCallback<List<IBrowserFile>> OnFilesRemoveChanged { get; set; }

    private MudCustomFileUpload customFileUpload = new MudCustomFileUpload();

    /// <summary>
    /// Copied from IsFileUploadVisible on every parameter set. When it is false nothing is
    /// rendered, and customFileUpload keeps whichever instance it last held.
    /// </summary>
    private bool IsVisible = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (IsVisible)
        {
            builder.OpenComponent<MudCustomFileUpload>(0);
            builder.AddAttribute(1, "ZaldetorId", ZaldetorId);
            builder.AddAttribute(2, "ReadOnly", ReadOnly);
            builder.AddAttribute(3, "Text", Text);
            builder.AddAttribute(4, "Required", Required);
            builder.AddAttribute(5, "RequiredError", RequiredError);
            builder.AddAttribute(6, "SubText", SubText);
            builder.AddAttribute(7, "FileType", FileType);
            builder.AddAttribute(8, "FileNames", FileNames);
            // The parent's callbacks are forwarded as they are. Added files reach OnFilesChanged
            // as the newly picked batch, and removals reach OnFilesRemoveChanged as the remaining
            // list.
            builder.AddAttribute(9, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnFilesChanged));
            builder.AddAttribute(10, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnFilesRemoveChanged));
            // Swaps the initial, never-rendered instance for the live child once it renders. Clear
            // calls made before the first render act on that unrendered instance.
            builder.AddComponentReferenceCapture(11, value => customFileUpload = (MudCustomFileUpload)value);
            builder.CloseComponent();
        }
    }

    protected override void OnInitialized()
    {
        IsVisible = IsFileUploadVisible;
    }

    protected override void OnParametersSet()
    {
        IsVisible = IsFileUploadVisible;
    }

    private async Task Closed(string file)
    {
        await customFileUpload.Closed(file);
    }

    public void Clear(List<IBrowserFile> files)
    {
        customFileUpload.Clear(files);
    }

    public void Clear()
    {
        customFileUpload.Clear();
    }
}
