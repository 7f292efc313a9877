/*
 * Shows a side drawer where the user ticks fields of a project area form and attaches one PDF
 * permission document to every ticked field, then passes the updated form model to the parent.
 * Prepare must run first: it builds one checkbox row per distinct field Id from the supplied model
 * and records the base URI. Ticking a row runs SetField, and choosing or removing a file runs
 * OnInputFileChangedPermissionDocument. Both write the same browser file reference onto every
 * entry in ProjectAreaFormModelInput.Fields whose Id matches a ticked row. OnUploadClick checks
 * that a row is ticked and a file is present, invokes OnUpload with the model, and then closes the
 * drawer.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;
public class ProjectAreaPermissionFileUploadDrawer : FileUploadBaseComponent
{
    /// <summary>
    /// Receives the shared ProjectAreaFormModel after the selected fields have been given the
    /// chosen file. It is awaited before the drawer closes.
    /// </summary>
    [Parameter] public EventCallback<ProjectAreaFormModel> OnUpload { get; set; }
    /// <summary>
    /// When false, the file input is hidden and read-only. The checkboxes and the Upload button are
    /// still rendered.
    /// </summary>
    [Parameter] public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Set by Prepare. Used for the file upload URL and passed to every OnCloseDrawer call.
    /// </summary>
    private string baseURI = string.Empty;

    /// <summary>
    /// Holds the caller's model object, not a copy, so file assignments made here are visible to
    /// the caller before OnUpload fires.
    /// </summary>
    public ProjectAreaFormModel ProjectAreaFormModelInput { get; set; } = new();
    /// <summary>
    /// One row per distinct field Id, carrying the checkbox state. Rows are matched back to model
    /// fields by Id, never by position.
    /// </summary>
    private List<ProjectAreaBulkFileUpload> permissionFileUpload = new();
    /// <summary>
    /// The most recent file that passed validation. SetField uses it for rows ticked after the file
    /// was chosen.
    /// </summary>
    private IBrowserFile? permissionDocumentFile;

    /// <summary>
    /// Rebuilds the selection rows from the given model, discarding earlier ticks. For example,
    /// Fields with Ids 5, 5 and 7 give two rows, and row 5 takes the FieldName of the first field
    /// with Id 5. Because later updates filter by Id, ticking row 5 affects both fields with Id 5.
    /// </summary>
    public void Prepare(ProjectAreaFormModel projectAreaForm, string uri)
    {
        BackTitle = "Project Area Ownership / Bulk Upload Project Area Permission Documents";
        // Called once before and once after the rebuild, so the loading state brackets the work.
        ToggleLoading();
        permissionFileUpload = new();

        ProjectAreaFormModelInput = projectAreaForm;

        foreach (var field in ProjectAreaFormModelInput.Fields)
        {
            // Skips a field whose Id already has a row, keeping each Id to one row.
            if (permissionFileUpload.Where(f => f.Id == field.Id).FirstOrDefault() == null)
            {
                var subGroup = new ProjectAreaBulkFileUpload()
                {
                    Id = field.Id,
                    FieldName = field.FieldName
                };
                permissionFileUpload.Add(subGroup);
            }
        }


        baseURI = uri;
        // Points the browser URL at the bulk permission-document upload path under the supplied
        // base URI.
        ChangeUrl($"{baseURI}/fileupload/permissiondocuments");
        ToggleLoading();
    }

    /// <summary>
    /// Lays out the drawer. While IsLoading is set, skeleton placeholders are shown. Otherwise it
    /// shows the field checkboxes, the file input and the Upload button.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.MudDrawer>(0);
        __builder.AddAttribute(1, "Width", "900px");
        __builder.AddAttribute(2, "Style", "background: #FAFAFA;");
        __builder.AddAttribute(3, "Elevation", 1);
        __builder.AddAttribute(4, "Anchor", Anchor.End);
        __builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
        __builder.AddAttribute(6, "Open", Open);
        // Any open-state change from the drawer, such as clicking outside a temporary drawer, goes
        // through OnCloseDrawer with the new value and the stored base URI.
        __builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool e) => OnCloseDrawer(e, baseURI)));
        __builder.AddAttribute(8, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer.BackDrawerComponent>(9);
            __builder2.AddAttribute(10, "Title", BackTitle);
            // Back and close both call OnCloseDrawer with false.
            __builder2.AddAttribute(11, "OnBack", EventCallback.Factory.Create(this, (object _) => OnCloseDrawer(false, baseURI)));
            __builder2.AddAttribute(12, "OnClose", EventCallback.Factory.Create(this, (object _) => OnCloseDrawer(false, baseURI)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(13, "\r\n\r\n    ");
            __builder2.OpenComponent<MudBlazor.MudText>(14);
            __builder2.AddAttribute(15, "Class", "pa-6");
            __builder2.AddAttribute(16, "Typo", Typo.h5);
            __builder2.AddAttribute(17, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.AddMarkupContent(18, "<b>Bulk Upload Permission Documents</b>");
            }
            ));
            __builder2.CloseComponent();
            if (IsLoading)
            {
                __builder2.OpenComponent<MudBlazor.MudCard>(19);
                __builder2.AddAttribute(20, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudCardActions>(21);
                    __builder3.AddAttribute(22, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudSkeleton>(23);
                        __builder4.AddAttribute(24, "Width", "10%");
                        __builder4.AddAttribute(25, "Class", "mr-4");
                        __builder4.AddAttribute(26, "Height", "40px");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(27, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudSkeleton>(28);
                        __builder4.AddAttribute(29, "Width", "40%");
                        __builder4.AddAttribute(30, "Class", "mr-4");
                        __builder4.AddAttribute(31, "Height", "40px");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(32, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudSkeleton>(33);
                        __builder4.AddAttribute(34, "Width", "10%");
                        __builder4.AddAttribute(35, "Class", "mr-4");
                        __builder4.AddAttribute(36, "Height", "40px");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(37, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudSkeleton>(38);
                        __builder4.AddAttribute(39, "Width", "20%");
                        __builder4.AddAttribute(40, "Class", "mr-4");
                        __builder4.AddAttribute(41, "Height", "40px");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(42, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudSkeleton>(43);
                        __builder4.AddAttribute(44, "Width", "10%");
                        __builder4.AddAttribute(45, "Height", "60px");
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(46, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudDivider>(47);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            else
            {
                __builder2.OpenComponent<MudBlazor.MudPaper>(48);
                __builder2.AddAttribute(49, "Class", "pa-6");
                __builder2.AddAttribute(50, "Elevation", 0);
                __builder2.AddAttribute(51, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudGrid>(52);
                    __builder3.AddAttribute(53, "Class", "pa-6");
                    __builder3.AddAttribute(54, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudBlazor.MudItem>(55);
                        __builder4.AddAttribute(56, "lg", 12);
                        __builder4.AddAttribute(57, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<MudBlazor.MudText>(58);
                            __builder5.AddAttribute(59, "Typo", Typo.body1);
                            __builder5.AddAttribute(60, "ChildContent", (RenderFragment)((__builder6) =>
                            {
                                __builder6.AddContent(61, "Please, select the fields that you would like this Permission Document to apply to.");
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(62, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(63);
                        __builder4.AddAttribute(64, "lg", 12);
                        __builder4.AddAttribute(65, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            // The counter only builds element ids, so the first row's checkbox
                            // gets id is_selected_0_check.
                            int counter = 0;
                            foreach (var field in permissionFileUpload)
                            {
                                // Copies the counter into a per-iteration local, because the
                                // counter itself keeps changing after this iteration.
                                var index = counter;
                                __builder5.OpenElement(66, "div");
                                __builder5.AddAttribute(67, "class", "d-flex flex-row align-center");
                                __builder5.OpenComponent<MudBlazor.MudCheckBox<bool>>(68);
                                __builder5.AddAttribute(69, "id", $"is_selected_{index}_check");
                                // The checkbox shows the row's IsSelected. SetField updates that
                                // flag, so the box stays in step on the next render.
                                __builder5.AddAttribute(70, "Value", field.IsSelected);
                                // Passes the row object itself, so SetField changes the same
                                // instance held in permissionFileUpload.
                                __builder5.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => SetField(value, field)));
                                __builder5.AddAttribute(72, "Color", Color.Primary);
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(73, "\r\n                                ");
                                __builder5.OpenComponent<MudBlazor.MudText>(74);
                                __builder5.AddAttribute(75, "ChildContent", (RenderFragment)((__builder6) =>
                                {
                                    __builder6.AddContent(76, field.FieldName);
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.CloseElement();
                                counter++;
                            }
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(77, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(78);
                        __builder4.AddAttribute(79, "lg", 12);
                        __builder4.AddAttribute(80, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<Zaldetor.Web.UI.Commons.Client.Input.FileUpload>(81);
                            __builder5.AddAttribute(82, "ZaldetorId", "permission_documents_file_input");
                            __builder5.AddAttribute(83, "IsFileUploadVisible", IsEditable);
                            __builder5.AddAttribute(84, "ReadOnly", !IsEditable);
                            __builder5.AddAttribute(85, "SubText", "not exceeding 10MB");
                            __builder5.AddAttribute(86, "Text", "Upload Permission Document (.pdf)");
                            // Adding and removing files both call the same handler with the file
                            // list, so an empty list is treated as a removal.
                            __builder5.AddAttribute(87, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedPermissionDocument));
                            __builder5.AddAttribute(88, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedPermissionDocument));
                            // Stores the rendered input in fileUpload. The validation handler uses
                            // it to clear rejected files, and OnUploadClick uses it to check for a
                            // chosen file.
                            __builder5.AddComponentReferenceCapture(89, (__value) =>
                            {
                                fileUpload = (Zaldetor.Web.UI.Commons.Client.Input.FileUpload)__value;
                            }
                            );
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(90, "\r\n                ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(91);
                        __builder4.AddAttribute(92, "lg", 12);
                        __builder4.AddAttribute(93, "Class", "mt-3");
                        __builder4.AddAttribute(94, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<Zaldetor.Web.UI.Commons.Client.Shared.Misc.LoadingButton>(95);
                            __builder5.AddAttribute(96, "ButtonType", ButtonType.Button);
                            __builder5.AddAttribute(97, "Variant", Variant.Filled);
                            __builder5.AddAttribute(98, "Color", Color.Primary);
                            __builder5.AddAttribute(99, "OnClick", EventCallback.Factory.Create<string>(this, OnUploadClick));
                            __builder5.AddAttribute(100, "Text", "Upload");
                            __builder5.AddAttribute(101, "LoadingText", "Uploading");
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
        }
        ));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Keeps the model in step with the file input. With files present, it validates them and
    /// copies files[0] onto every model field whose Id matches a ticked row. With an empty list, it
    /// clears the file from those same fields.
    /// </summary>
    private void OnInputFileChangedPermissionDocument(List<IBrowserFile> files)
    {
        // File upload validation
        if (files.Count() > 0)
        {
            try
            {
                // The warning text below describes these limits as a single .pdf file of at most
                // 10MB.
                FileValidator.Validate(files, 1, new string[] { "application/pdf" }, 10);
            }
            catch
            {
                Toaster.Add($"For the permission documents file, please upload a single .pdf file that " +
                    $"does not exceed 10MB.", Severity.Normal);
                this.fileUpload.Clear(files);
                return;
            }

            // Only the first file is kept. Validation allows no more than one file, so this is the
            // only one.
            permissionDocumentFile = files[0];

            // Rows that are not ticked are skipped, so their fields keep whatever file they
            // already had.
            foreach (var field in permissionFileUpload)
            {
                if (field.IsSelected)
                {
                    ProjectAreaFormModelInput.Fields.Where(w => w.Id == field.Id).ToList().ForEach(w =>
                    {
                        w.PermissionDocumentsFile = files[0];
                    });
                }
            }
        }
        else
        {
            // Unticked rows are not touched here. SetField has already cleared a row's file when
            // it was unticked while holding this same file.
            permissionDocumentFile = null;
            foreach (var field in permissionFileUpload)
            {
                if (field.IsSelected)
                {
                    ProjectAreaFormModelInput.Fields.Where(w => w.Id == field.Id).ToList().ForEach(w =>
                    {
                        w.PermissionDocumentsFile = null;
                    });
                }
            }
        }
    }

    /// <summary>
    /// Runs the checks in order, and each failure shows an error toast and returns without calling
    /// OnUpload. First at least one row must be ticked, then the file input must list a file.
    /// </summary>
    private async Task OnUploadClick()
    {
        var isSelectedCount = permissionFileUpload.Where(x => x.IsSelected).Any();
        if(!isSelectedCount)
        {
            Toaster.Add("At least one field must be selected", Severity.Error);
            return;
        }

        // Reads the file input's own file names, not permissionDocumentFile.
        var isFileAdded = fileUpload.FileNames.Any();
        if (!isFileAdded)
        {
            Toaster.Add("A Permission Document is required", Severity.Error);
            return;
        }

        // Awaits the parent's handler before closing, so the drawer stays open while the upload
        // runs.
        await OnUpload.InvokeAsync(ProjectAreaFormModelInput);
        await OnCloseDrawer(false, baseURI);
    }

    /// <summary>
    /// Marks the row ticked or unticked and updates matching model fields. Ticking after a file is
    /// chosen copies that file onto them. Ticking before any file is chosen leaves them alone, and
    /// the later file change fills them in.
    /// </summary>
    private void SetField(bool value, ProjectAreaBulkFileUpload permissionFileUpload)
    {
        permissionFileUpload.IsSelected = value;
        ProjectAreaFormModelInput.Fields.Where(w => w.Id == permissionFileUpload.Id).ToList().ForEach(w =>
        {
            if (value && permissionDocumentFile != null)
                w.PermissionDocumentsFile = permissionDocumentFile;
            else if (!value && w.PermissionDocumentsFile == permissionDocumentFile)
                w.PermissionDocumentsFile = null;
        });
    }
}
