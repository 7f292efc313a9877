/*
 * Shows a temporary side drawer where the user ticks the project-area fields that one PDF
 * ownership document should apply to, then uploads it. Prepare must run first: it rebuilds the
 * deduplicated checkbox rows from the form model's fields, keeps the base URI and passes the
 * upload path to ChangeUrl. Picking or removing a file and ticking or unticking a row both write
 * the chosen file, or null, onto OwnershipDocumentsFile of each model field whose Id matches a
 * ticked row. The upload button checks for a selection and a file, hands the mutated model to
 * OnUpload, then closes the drawer.
 */
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    /// <summary>
    /// Open, IsLoading, BackTitle and the fileUpload reference are not declared here and come from
    /// FileUploadBaseComponent; the markup is built by hand in BuildRenderTree.
    /// </summary>
    public class ProjectAreaOwnershipFileUploadDrawer : FileUploadBaseComponent
    {
        /// <summary>
        /// Receives the same model instance given to Prepare, already carrying the file on the
        /// selected fields; it is invoked only after both upload checks pass.
        /// </summary>
        [Parameter]
        public EventCallback<ProjectAreaFormModel> OnUpload { get; set; }

        /// <summary>
        /// Drives both the visibility and the read-only state of the file input; it defaults to
        /// editable.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// One row per distinct field Id, each tracking IsSelected for its checkbox; Prepare
        /// replaces the whole list.
        /// </summary>
        List<ProjectAreaBulkFileUpload> ownershipFileUpload = new List<ProjectAreaBulkFileUpload>();
        /// <summary>
        /// Not a parameter: Prepare assigns the caller's model and this component changes its
        /// fields in place, so the caller sees the changes without any copy.
        /// </summary>
        public ProjectAreaFormModel ProjectAreaFormModelInput { get; set; } = new ProjectAreaFormModel();

        /// <summary>
        /// Kept from Prepare and passed to OnCloseDrawer on every close path.
        /// </summary>
        private string baseURI = string.Empty;
        /// <summary>
        /// Holds the last file that passed validation, or null after removal, so SetField can apply
        /// it to rows ticked after the file was chosen.
        /// </summary>
        private IBrowserFile? selectedOwnershipDocument;
        /// <summary>
        /// Appended to baseURI in Prepare.
        /// </summary>
        private const string path = "/fileupload/ownershipdocuments";

        /// <summary>
        /// Sequence numbers are constant literals per source position, as Blazor's diffing expects;
        /// reusing a number for a different element would confuse updates.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Width", "900px");
            builder.AddAttribute(2, "Style", "background: #FAFAFA;");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            // State changes raised by the drawer itself go through OnCloseDrawer with the new
            // value, while the back and close buttons always pass false.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (bool e) => OnCloseDrawer(e, baseURI)));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawer =>
            {
                drawer.OpenComponent<BackDrawerComponent>(9);
                drawer.AddAttribute(10, "Title", BackTitle);
                drawer.AddAttribute(11, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, baseURI)));
                drawer.AddAttribute(12, "OnClose", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, baseURI)));
                drawer.CloseComponent();

                drawer.OpenComponent<MudText>(13);
                drawer.AddAttribute(14, "Class", "pa-6");
                drawer.AddAttribute(15, "Typo", Typo.h5);
                drawer.AddAttribute(16, "ChildContent", (RenderFragment)(title =>
                {
                    title.AddMarkupContent(17, "<b>Bulk Upload Ownership Documents</b>");
                }));
                drawer.CloseComponent();

                // While loading, only a skeleton card is rendered and the return leaves the child
                // content early, so the form below is skipped.
                if (IsLoading)
                {
                    drawer.OpenComponent<MudCard>(18);
                    drawer.AddAttribute(19, "ChildContent", (RenderFragment)(card =>
                    {
                        card.OpenComponent<MudCardActions>(20);
                        card.AddAttribute(21, "ChildContent", (RenderFragment)(actions =>
                        {
                            actions.OpenComponent<MudSkeleton>(22);
                            actions.AddAttribute(23, "Width", "10%");
                            actions.AddAttribute(24, "Class", "mr-4");
                            actions.AddAttribute(25, "Height", "40px");
                            actions.CloseComponent();

                            actions.OpenComponent<MudSkeleton>(26);
                            actions.AddAttribute(27, "Width", "40%");
                            actions.AddAttribute(28, "Class", "mr-4");
                            actions.AddAttribute(29, "Height", "40px");
                            actions.CloseComponent();

                            actions.OpenComponent<MudSkeleton>(30);
                            actions.AddAttribute(31, "Width", "10%");
                            actions.AddAttribute(32, "Class", "mr-4");
                            actions.AddAttribute(33, "Height", "40px");
                            actions.CloseComponent();

                            actions.OpenComponent<MudSkeleton>(34);
                            actions.AddAttribute(35, "Width", "20%");
                            actions.AddAttribute(36, "Class", "mr-4");
                            actions.AddAttribute(37, "Height", "40px");
                            actions.CloseComponent();

                            actions.OpenComponent<MudSkeleton>(38);
                            actions.AddAttribute(39, "Width", "10%");
                            actions.AddAttribute(40, "Height", "60px");
                            actions.CloseComponent();
                        }));
                        card.CloseComponent();

                        card.OpenComponent<MudDivider>(41);
                        card.CloseComponent();
                    }));
                    drawer.CloseComponent();
                    return;
                }

                drawer.OpenComponent<MudPaper>(42);
                drawer.AddAttribute(43, "Class", "pa-6");
                drawer.AddAttribute(44, "Elevation", 0);
                drawer.AddAttribute(45, "ChildContent", (RenderFragment)(paper =>
                {
                    paper.OpenComponent<MudGrid>(46);
                    paper.AddAttribute(47, "Class", "pa-6");
                    paper.AddAttribute(48, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<MudItem>(49);
                        grid.AddAttribute(50, "lg", 12);
                        grid.AddAttribute(51, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudText>(52);
                            item.AddAttribute(53, "Typo", Typo.body1);
                            item.AddAttribute(54, "ChildContent", (RenderFragment)(text =>
                            {
                                text.AddContent(55, "Please, select the fields that you would like this Ownership Document to apply to.");
                            }));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(56);
                        grid.AddAttribute(57, "lg", 12);
                        grid.AddAttribute(58, "ChildContent", (RenderFragment)(item =>
                        {
                            // The running index gives each checkbox a distinct id, such as
                            // is_selected_0_check for the first row and is_selected_1_check for
                            // the second.
                            int index = 0;
                            foreach (var field in ownershipFileUpload)
                            {
                                int current = index;
                                item.OpenElement(59, "div");
                                item.AddAttribute(60, "class", "d-flex flex-row align-center");

                                item.OpenComponent<MudCheckBox<bool>>(61);
                                item.AddAttribute(62, "id", $"is_selected_{current}_check");
                                // Value is bound one way from the row; the change goes back
                                // through SetField, which updates IsSelected.
                                item.AddAttribute(63, "Value", field.IsSelected);
                                // The lambda captures this row object, so toggling updates exactly
                                // this row and its matching model fields.
                                item.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => SetField(value, field)));
                                item.AddAttribute(65, "Color", Color.Primary);
                                item.CloseComponent();

                                item.OpenComponent<MudText>(66);
                                item.AddAttribute(67, "ChildContent", (RenderFragment)(text =>
                                {
                                    text.AddContent(68, field.FieldName);
                                }));
                                item.CloseComponent();

                                item.CloseElement();
                                index++;
                            }
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(69);
                        grid.AddAttribute(70, "lg", 12);
                        grid.AddAttribute(71, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<FileUpload>(72);
                            item.AddAttribute(73, "ZaldetorId", "ownership_documents_file_input");
                            item.AddAttribute(74, "IsFileUploadVisible", IsEditable);
                            item.AddAttribute(75, "ReadOnly", !IsEditable);
                            item.AddAttribute(76, "SubText", "not exceeding 10MB");
                            item.AddAttribute(77, "Text", "Upload Ownership Document (.pdf)");
                            // Removal and selection share one handler, which treats an empty list
                            // as no file.
                            item.AddAttribute(78, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedOwnershipDocument));
                            item.AddAttribute(79, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedOwnershipDocument));
                            // The captured reference lets the handler clear rejected files and
                            // lets OnUploadClick read FileNames.
                            item.AddComponentReferenceCapture(80, value => fileUpload = (FileUpload)value);
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(81);
                        grid.AddAttribute(82, "lg", 12);
                        grid.AddAttribute(83, "Class", "mt-3");
                        grid.AddAttribute(84, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<LoadingButton>(85);
                            item.AddAttribute(86, "ButtonType", ButtonType.Button);
                            item.AddAttribute(87, "Variant", Variant.Filled);
                            item.AddAttribute(88, "Color", Color.Primary);
                            item.AddAttribute(89, "OnClick", EventCallback.Factory.Create<string>(this, OnUploadClick));
                            item.AddAttribute(90, "Text", "Upload");
                            item.AddAttribute(91, "LoadingText", "Uploading");
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                drawer.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// ToggleLoading is called before and after the rebuild, bracketing the work in which the
        /// rows and model are replaced.
        /// </summary>
        public void Prepare(ProjectAreaFormModel projectAreaForm, string uri)
        {
            BackTitle = "Project Area Ownership / Bulk Upload Project Area Ownership Documents";
            ToggleLoading();

            // A fresh list means no row starts ticked when the drawer is prepared again.
            ownershipFileUpload = new List<ProjectAreaBulkFileUpload>();

            ProjectAreaFormModelInput = projectAreaForm;

            foreach (var field in ProjectAreaFormModelInput.Fields)
            {
                // Duplicate Ids collapse to one row: fields with Ids 5, 7, 5 give rows 5 and 7,
                // and row 5 takes the first field's name.
                if (ownershipFileUpload.Where(f => f.Id == field.Id).FirstOrDefault() == null)
                    ownershipFileUpload.Add(new ProjectAreaBulkFileUpload() { Id = field.Id, FieldName = field.FieldName });
            }

            baseURI = uri;
            ChangeUrl(baseURI + path);

            ToggleLoading();
        }

        /// <summary>
        /// Keeps the chosen file and the selected fields' OwnershipDocumentsFile in step with the
        /// file input.
        /// </summary>
        private void OnInputFileChangedOwnershipDocument(List<IBrowserFile> files)
        {
            // A non-empty list is a new pick; an empty one means the file was removed.
            if (files.Count() > 0)
            {
                try
                {
                    // Accepts one file of type application/pdf no larger than 10, which the toast
                    // message calls 10MB; any exception counts as rejection.
                    FileValidator.Validate((IReadOnlyList<IBrowserFile>)files,
                       fileCount: 1,
                       fileTypes: new string[] { "application/pdf" },
                       maxFileSize: 10);
                }
                catch
                {
                    Toaster.Add("For the ownership documents file, please upload a single .pdf file that does not exceed 10MB.", MudBlazor.Severity.Normal);
                    // Clears the rejected file from the input and returns before any state
                    // changes, so the previous selectedOwnershipDocument and field files stay as
                    // they were.
                    fileUpload.Clear(files);

                    return;
                }

                // Only the first file is used, which validation limits to a single file.
                selectedOwnershipDocument = files[0];

                // Each ticked row writes the file to every model field with its Id, so duplicate
                // Ids all receive it.
                foreach (var field in ownershipFileUpload)
                {
                    if (field.IsSelected)
                        ProjectAreaFormModelInput.Fields.Where(w => w.Id == field.Id).ToList().ForEach(w => w.OwnershipDocumentsFile = files[0]);
                }
            }
            else
            {
                // Removal nulls the file only on ticked fields; unticked fields keep whatever they
                // held.
                selectedOwnershipDocument = null;
                foreach (var field in ownershipFileUpload)
                {
                    if (field.IsSelected)
                        ProjectAreaFormModelInput.Fields.Where(w => w.Id == field.Id).ToList().ForEach(w => w.OwnershipDocumentsFile = null);
                }
            }
        }

        /// <summary>
        /// Checks the selection before the file, so with neither only the selection error is shown.
        /// </summary>
        private async Task OnUploadClick()
        {
            if (ownershipFileUpload.Any(x => x.IsSelected) == false)
            {
                Toaster.Add("At least one field must be selected", Severity.Error);
                return;
            }

            // Tests the FileUpload component's FileNames rather than selectedOwnershipDocument.
            if (fileUpload.FileNames.Any() == false)
            {
                Toaster.Add("An Ownership Document is required", Severity.Error);
                return;
            }

            // The drawer closes only after the consumer's callback finishes; if the callback
            // throws, the close is skipped.
            await OnUpload.InvokeAsync(ProjectAreaFormModelInput);
            await OnCloseDrawer(false, baseURI);
        }

        /// <summary>
        /// The parameter shares its name with the list field, so inside this method
        /// ownershipFileUpload is the single row, not the list.
        /// </summary>
        private void SetField(bool value, ProjectAreaBulkFileUpload ownershipFileUpload)
        {
            ownershipFileUpload.IsSelected = value;
            // With no file chosen only the tick changes. With a file chosen, ticking row 7 gives
            // every model field with Id 7 that file, and unticking sets them back to null.
            if (selectedOwnershipDocument != null)
                ProjectAreaFormModelInput.Fields.Where(w => w.Id == ownershipFileUpload.Id).ToList().ForEach(w => w.OwnershipDocumentsFile = value ? selectedOwnershipDocument : null);
        }
    }
}
