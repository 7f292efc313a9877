/*
 * Drives the auditor's validation report panel from preparation to submission. A parent calls
 * PrepareAsync with a credit claim, review plan and project. That call rebuilds the shared form
 * model from the claim's stored auditor report and then overwrites the findings, opinion and
 * statement with text computed from project area and baseline figures. The render tree draws three
 * sections over that one model: a report form whose Generate button produces and downloads a PDF,
 * a certificate section that uploads and saves a PDF, and a submit section. All server work goes
 * through MediatR request commands, whose responses report success through Data.IsSuccess. Submit
 * stays disabled until both the report path and the certificate path are set, and a successful
 * submit hands the updated claim back through OnEdit before the drawer closes.
 */
using System.Linq.Expressions;
using BlazorDownloadFile;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Commons.Client.Commands.PDF;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Model;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Geometry;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims
{
    /// <summary>
    /// Renders its markup by hand in BuildRenderTree rather than from a template, so every UI
    /// change is made in C# builder calls. Drawer behaviour such as BackTitle comes from
    /// BaseDrawerComponent.
    /// </summary>
    public class ValidationReportDrawer : BaseDrawerComponent
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Every success and failure message in this component goes through this snackbar; no
        /// method here throws to its caller.
        /// </summary>
        [Inject]
        private ISnackbar Toaster { get; set; }
        /// <summary>
        /// Pushes byte content to the browser as a named file download; it is used both for a
        /// freshly generated report and for stored files fetched by path.
        /// </summary>
        [Inject]
        private IBlazorDownloadFileService DownloadFileService { get; set; }
        /// <summary>
        /// Carries every server call made here: report generation, file fetch, file save, report
        /// save and project period lookup. Each response is read through Data.
        /// </summary>
        [Inject]
        private IMediator Mediatr { get; set; }
        /// <summary>
        /// Only BaseUri is read, and it is passed to report generation as HostUrl.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// The single state object shared by both MudForms and every input. PrepareAsync and
        /// GenerateValidationReport replace it wholesale. Because the input lambdas read this field
        /// when they run, edits made after a replacement land on the new instance.
        /// </summary>
        AuditorReportFormModel auditorReportFormModel = new();
        /// <summary>
        /// Replaced by the server's returned claim after a successful generate or submit, so later
        /// saves send the server's latest version rather than the one passed to PrepareAsync.
        /// </summary>
        CreditClaim CreditClaim = new CreditClaim();
        /// <summary>
        /// Source of the project area fields and display unit used to compute the area figure in
        /// PrepareAsync.
        /// </summary>
        private ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        private Zaldetor.Model.Projects.Project Project { get; set; } = new();
        public List<AuditorCommunication> Communications { get; set; } = new List<AuditorCommunication>();

        /// <summary>
        /// Placeholder instances that the reference captures in BuildRenderTree replace with the
        /// rendered forms after the first render. Until then, Validate and IsValid run against
        /// these standalone objects.
        /// </summary>
        MudForm form = new MudForm();
        MudForm formSubmit = new MudForm();

        /// <summary>
        /// Bound two ways with OpenChanged; OnCloseDrawer writes it and then notifies the parent so
        /// both sides agree.
        /// </summary>
        [Parameter]
        public bool Open { get; set; }
        [Parameter]
        public EventCallback<bool> OpenChanged { get; set; }
        /// <summary>
        /// Raised after a successful submit with the claim returned by the server, before the
        /// drawer closes.
        /// </summary>
        [Parameter]
        public EventCallback<CreditClaim> OnEdit { get; set; }

        /// <summary>
        /// Nested validator types of the form model. The report form uses the first and the submit
        /// form uses the second, so the two forms check different rules against the same model.
        /// </summary>
        AuditorReportFormModel.AuditorReportFluentValidator reportFluentValidator = new();
        AuditorReportFormModel.AuditorReporSubmittFluentValidator submitFluentValidator = new();

        /// <summary>
        /// Three upload controls, each cleared together with its matching file reference on the
        /// model so that the control and the model never disagree about which file is selected.
        /// </summary>
        FileUpload generateFileUpload = new();
        FileUpload technicalReviewFileUpload = new();
        FileUpload validationCertificateFileUpload = new();

        /// <summary>
        /// Inline SVG markup shared as the Icon of every download-style button.
        /// </summary>
        const string DownloadIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>";

        /// <summary>
        /// Builds the drawer: a back header, then a grid of three sections. Each frame's sequence
        /// number is a fixed literal that Blazor's diff uses to match frames between renders. Any
        /// new frame needs its own unused number; renumbering existing frames would break that
        /// matching. Conditional blocks keep distinct numbers so their appearance and disappearance
        /// diffs cleanly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A temporary drawer anchored at the end edge and 650px wide; its visibility comes
            // from the Open parameter.
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "id", "drawer");
            builder.AddAttribute(2, "Width", "650px");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Style", "background: #FAFAFA;");
            builder.AddAttribute(5, "Anchor", Anchor.End);
            builder.AddAttribute(6, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(7, "Open", Open);
            // The drawer reports its own open state, for example when the user clicks outside it,
            // through OnCloseDrawer, which forwards the value to the parent.
            builder.AddAttribute(8, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(drawerContent =>
            {
                // Both Back and Close call OnCloseDrawer with false, so neither differs from the
                // other in effect.
                drawerContent.OpenComponent<BackDrawerComponent>(10);
                drawerContent.AddAttribute(11, "Title", BackTitle);
                drawerContent.AddAttribute(12, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawerContent.AddAttribute(13, "OnClose", EventCallback.Factory.Create(this, () => OnCloseDrawer(false)));
                drawerContent.CloseComponent();

                // Three MudItems follow in order: report form, certificate, submit. Only the first
                // and third are MudForms; the certificate section is plain markup.
                drawerContent.OpenComponent<MudGrid>(15);
                drawerContent.AddAttribute(16, "ChildContent", (RenderFragment)(gridContent =>
                {
                    // Validation report form
                    gridContent.OpenComponent<MudItem>(17);
                    gridContent.AddAttribute(18, "ChildContent", (RenderFragment)(reportItem =>
                    {
                        // Binds the shared model and validator to every input below; the captured
                        // reference in form is what GenerateValidationReport and OnSubmit
                        // validate.
                        reportItem.OpenComponent<MudForm>(19);
                        reportItem.AddAttribute(20, "Model", auditorReportFormModel);
                        // MudForm calls this delegate for inputs that declare a For expression and
                        // shows the returned messages under the field.
                        reportItem.AddAttribute(21, "Validation", reportFluentValidator.ValidateValue);
                        reportItem.AddAttribute(22, "ChildContent", (RenderFragment)(reportForm =>
                        {
                            reportForm.OpenElement(23, "div");
                            reportForm.AddAttribute(24, "class", "pl-4 pr-4 pb-4");

                            reportForm.OpenComponent<MudText>(25);
                            reportForm.AddAttribute(26, "Typo", Typo.subtitle1);
                            reportForm.AddAttribute(27, "Class", "mb-8");
                            reportForm.AddAttribute(28, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(29, "<b>Validation Report</b>")));
                            reportForm.CloseComponent();

                            reportForm.OpenComponent<MudPaper>(31);
                            reportForm.AddAttribute(32, "Class", "p-4");
                            reportForm.AddAttribute(33, "Elevation", 0);
                            reportForm.AddAttribute(34, "ChildContent", (RenderFragment)(reportPaper =>
                            {
                                reportPaper.OpenElement(35, "div");
                                reportPaper.AddAttribute(36, "class", "mb-5");
                                reportPaper.AddAttribute(37, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(38);
                                reportPaper.AddAttribute(39, "Typo", Typo.body2);
                                reportPaper.AddAttribute(40, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(41, "ChildContent", (RenderFragment)(label => label.AddContent(42, "Assurance Level")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(44, "div");
                                reportPaper.AddAttribute(45, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                // The select is clearable, so AssuranceLevel can return to null
                                // after a value has been chosen.
                                reportPaper.OpenComponent<MudSelect<string>>(46);
                                reportPaper.AddAttribute(47, "zaldetor-id", "assurance_level_select");
                                reportPaper.AddAttribute(48, "Variant", Variant.Text);
                                reportPaper.AddAttribute(49, "Clearable", true);
                                // The For expression tells MudBlazor which model property this
                                // input represents, so the form-level validator can address errors
                                // to it.
                                reportPaper.AddAttribute(50, "For", (Expression<Func<string>>)(() => auditorReportFormModel.AssuranceLevel));
                                reportPaper.AddAttribute(51, "Placeholder", "Assurance Level");
                                reportPaper.AddAttribute(52, "AnchorOrigin", Origin.BottomCenter);
                                reportPaper.AddAttribute(53, "Value", auditorReportFormModel.AssuranceLevel);
                                // Writes straight into the current model instance; nothing else
                                // reacts to the change.
                                reportPaper.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.AssuranceLevel = value));
                                reportPaper.AddAttribute(55, "ChildContent", (RenderFragment)(selectItems =>
                                {
                                    selectItems.OpenComponent<MudSelectItem<string>>(56);
                                    // The stored values are lowercase codes, while the visible
                                    // labels are capitalised. The stored code is the text that
                                    // PrepareAsync places into the validation statement.
                                    selectItems.AddAttribute(57, "Value", "reasonable");
                                    selectItems.AddAttribute(58, "ChildContent", (RenderFragment)(itemText => itemText.AddContent(59, "Reasonable")));
                                    selectItems.CloseComponent();
                                    selectItems.OpenComponent<MudSelectItem<string>>(61);
                                    selectItems.AddAttribute(62, "Value", "limited");
                                    selectItems.AddAttribute(63, "ChildContent", (RenderFragment)(itemText => itemText.AddContent(64, "Limited")));
                                    selectItems.CloseComponent();
                                }));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(66, "div");
                                reportPaper.AddAttribute(67, "class", "mb-5");
                                reportPaper.AddAttribute(68, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(69);
                                reportPaper.AddAttribute(70, "Typo", Typo.body2);
                                reportPaper.AddAttribute(71, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(72, "ChildContent", (RenderFragment)(label => label.AddContent(73, "Technical Reviewer")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(75, "div");
                                reportPaper.AddAttribute(76, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                reportPaper.OpenComponent<MudTextField<string>>(77);
                                reportPaper.AddAttribute(78, "zaldetor-id", "technical_reviewer_input");
                                reportPaper.AddAttribute(79, "Placeholder", "Enter technical reviewer`s name");
                                reportPaper.AddAttribute(80, "For", (Expression<Func<string>>)(() => auditorReportFormModel.TechnicalReviewer));
                                // Immediate makes the value update on each keystroke instead of on
                                // blur, so validation and the model follow typing.
                                reportPaper.AddAttribute(81, "Immediate", true);
                                reportPaper.AddAttribute(82, "Value", auditorReportFormModel.TechnicalReviewer);
                                reportPaper.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.TechnicalReviewer = value));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(85, "div");
                                reportPaper.AddAttribute(86, "class", "mb-5");
                                reportPaper.AddAttribute(87, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(88);
                                reportPaper.AddAttribute(89, "Typo", Typo.body2);
                                reportPaper.AddAttribute(90, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(91, "ChildContent", (RenderFragment)(label => label.AddContent(92, "Team Members, comma separated (Optional)")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(94, "div");
                                reportPaper.AddAttribute(95, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                // Free text; the label asks for comma-separated names, but no
                                // splitting happens in this component.
                                reportPaper.OpenComponent<MudTextField<string>>(96);
                                reportPaper.AddAttribute(97, "zaldetor-id", "team_members_input");
                                reportPaper.AddAttribute(98, "Immediate", true);
                                reportPaper.AddAttribute(99, "Variant", Variant.Text);
                                reportPaper.AddAttribute(100, "Placeholder", "Enter team members");
                                reportPaper.AddAttribute(101, "For", (Expression<Func<string>>)(() => auditorReportFormModel.TeamMembers));
                                // Lines turns the text field into a multi-line area. The findings,
                                // opinion and statement areas below use 12 lines because
                                // PrepareAsync fills them with long generated text.
                                reportPaper.AddAttribute(102, "Lines", 4);
                                reportPaper.AddAttribute(103, "Class", "textarea-text-color texarea-resize");
                                reportPaper.AddAttribute(104, "Value", auditorReportFormModel.TeamMembers);
                                reportPaper.AddAttribute(105, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.TeamMembers = value));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(107, "div");
                                reportPaper.AddAttribute(108, "class", "mb-5");
                                reportPaper.AddAttribute(109, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(110);
                                reportPaper.AddAttribute(111, "Typo", Typo.body2);
                                reportPaper.AddAttribute(112, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(113, "ChildContent", (RenderFragment)(label => label.AddContent(114, "Findings")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(116, "div");
                                reportPaper.AddAttribute(117, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                // PrepareAsync prefills this, the opinion and the statement, and
                                // the auditor may edit them before generating.
                                reportPaper.OpenComponent<MudTextField<string>>(118);
                                reportPaper.AddAttribute(119, "zaldetor-id", "findings_input");
                                reportPaper.AddAttribute(120, "Immediate", true);
                                reportPaper.AddAttribute(121, "Variant", Variant.Text);
                                reportPaper.AddAttribute(122, "Placeholder", "Enter findings");
                                reportPaper.AddAttribute(123, "For", (Expression<Func<string>>)(() => auditorReportFormModel.Findings));
                                reportPaper.AddAttribute(124, "Lines", 12);
                                reportPaper.AddAttribute(125, "Class", "textarea-text-color texarea-resize");
                                reportPaper.AddAttribute(126, "Value", auditorReportFormModel.Findings);
                                reportPaper.AddAttribute(127, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.Findings = value));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(129, "div");
                                reportPaper.AddAttribute(130, "class", "mb-5");
                                reportPaper.AddAttribute(131, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(132);
                                reportPaper.AddAttribute(133, "Typo", Typo.body2);
                                reportPaper.AddAttribute(134, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(135, "ChildContent", (RenderFragment)(label => label.AddContent(136, "Opinion")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(138, "div");
                                reportPaper.AddAttribute(139, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                reportPaper.OpenComponent<MudTextField<string>>(140);
                                reportPaper.AddAttribute(141, "zaldetor-id", "opinion_input");
                                reportPaper.AddAttribute(142, "Immediate", true);
                                reportPaper.AddAttribute(143, "Variant", Variant.Text);
                                reportPaper.AddAttribute(144, "Placeholder", "Enter opinions");
                                reportPaper.AddAttribute(145, "For", (Expression<Func<string>>)(() => auditorReportFormModel.Opinion));
                                reportPaper.AddAttribute(146, "Lines", 12);
                                reportPaper.AddAttribute(147, "Class", "textarea-text-color texarea-resize");
                                reportPaper.AddAttribute(148, "Value", auditorReportFormModel.Opinion);
                                reportPaper.AddAttribute(149, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.Opinion = value));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(151, "div");
                                reportPaper.AddAttribute(152, "class", "mb-5");
                                reportPaper.AddAttribute(153, "style", "margin: 8px");
                                reportPaper.OpenComponent<MudText>(154);
                                reportPaper.AddAttribute(155, "Typo", Typo.body2);
                                reportPaper.AddAttribute(156, "Style", "min-width: 130px;");
                                reportPaper.AddAttribute(157, "ChildContent", (RenderFragment)(label => label.AddContent(158, "Validation Statement")));
                                reportPaper.CloseComponent();
                                reportPaper.OpenElement(160, "div");
                                reportPaper.AddAttribute(161, "style", "margin-left: 8px; width: 100%; display: inline-grid;");
                                reportPaper.OpenComponent<MudTextField<string>>(162);
                                reportPaper.AddAttribute(163, "zaldetor-id", "validation_statement_input");
                                reportPaper.AddAttribute(164, "Immediate", true);
                                reportPaper.AddAttribute(165, "Variant", Variant.Text);
                                reportPaper.AddAttribute(166, "Placeholder", "Enter validation statement");
                                reportPaper.AddAttribute(167, "For", (Expression<Func<string>>)(() => auditorReportFormModel.ValidationStatement));
                                reportPaper.AddAttribute(168, "Lines", 12);
                                reportPaper.AddAttribute(169, "Class", "textarea-text-color texarea-resize");
                                reportPaper.AddAttribute(170, "Value", auditorReportFormModel.ValidationStatement);
                                reportPaper.AddAttribute(171, "ValueChanged", EventCallback.Factory.Create<string>(this, value => auditorReportFormModel.ValidationStatement = value));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                                reportPaper.CloseElement();

                                reportPaper.OpenElement(173, "div");
                                reportPaper.AddAttribute(174, "class", "mt-3 mb-5");
                                reportPaper.AddAttribute(175, "style", "margin: 8px");
                                // Triggers GenerateValidationReport. The LoadingButton receives a
                                // plain Func, so this component does not re-render on its own
                                // afterwards and the method ends with StateHasChanged.
                                reportPaper.OpenComponent<LoadingButton>(176);
                                reportPaper.AddAttribute(177, "ButtonType", ButtonType.Button);
                                reportPaper.AddAttribute(178, "Color", Color.Success);
                                reportPaper.AddAttribute(179, "ShowIcon", true);
                                reportPaper.AddAttribute(180, "Icon", DownloadIcon);
                                reportPaper.AddAttribute(181, "Text", "GENERATE VALIDATION REPORT");
                                reportPaper.AddAttribute(182, "LoadingText", "Generating...");
                                reportPaper.AddAttribute(183, "Variant", Variant.Filled);
                                reportPaper.AddAttribute(184, "OnClickFunc", (Func<Task>)GenerateValidationReport);
                                reportPaper.CloseComponent();
                                reportPaper.OpenComponent<MudText>(186);
                                reportPaper.AddAttribute(187, "Typo", Typo.body1);
                                reportPaper.AddAttribute(188, "Class", "font-italic");
                                // Informs the user that the generated PDF is also stored on the
                                // server side, which is why ValidationReportFilePath is filled
                                // after a successful generate.
                                reportPaper.AddAttribute(189, "ChildContent", (RenderFragment)(note => note.AddContent(190, "The Validation Report PDF will also be automatically uploaded to ZALDETOR MRV to be included into your submission.")));
                                reportPaper.CloseComponent();
                                reportPaper.CloseElement();
                            }));
                            reportForm.CloseComponent();
                            reportForm.CloseElement();
                        }));
                        // Swaps the placeholder form for the rendered one once this component
                        // renders.
                        reportItem.AddComponentReferenceCapture(191, value => form = (MudForm)value);
                        reportItem.CloseComponent();
                    }));
                    gridContent.CloseComponent();

                    // Validation certificate
                    gridContent.OpenComponent<MudItem>(193);
                    gridContent.AddAttribute(194, "ChildContent", (RenderFragment)(certificateItem =>
                    {
                        certificateItem.OpenElement(195, "div");
                        certificateItem.AddAttribute(196, "class", "p-4");
                        certificateItem.OpenComponent<MudPaper>(197);
                        certificateItem.AddAttribute(198, "Class", "p-4");
                        certificateItem.AddAttribute(199, "Elevation", 0);
                        certificateItem.AddAttribute(200, "ChildContent", (RenderFragment)(certificatePaper =>
                        {
                            certificatePaper.OpenComponent<MudText>(201);
                            certificatePaper.AddAttribute(202, "Typo", Typo.subtitle1);
                            certificatePaper.AddAttribute(203, "Class", "mb-5");
                            certificatePaper.AddAttribute(204, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(205, "<b>Validation Certificate</b>")));
                            certificatePaper.CloseComponent();

                            certificatePaper.OpenElement(207, "div");
                            certificatePaper.AddAttribute(208, "class", "mb-5");
                            certificatePaper.AddAttribute(209, "style", "margin: 8px");
                            certificatePaper.OpenComponent<LoadingButton>(210);
                            certificatePaper.AddAttribute(211, "ButtonType", ButtonType.Button);
                            certificatePaper.AddAttribute(212, "Color", Color.Success);
                            // Disabled while no certificate path is stored, which keeps
                            // DownloadFile from being called with an empty path from this button.
                            certificatePaper.AddAttribute(213, "IsDisabled", string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath));
                            certificatePaper.AddAttribute(214, "ShowIcon", true);
                            certificatePaper.AddAttribute(215, "Icon", DownloadIcon);
                            certificatePaper.AddAttribute(216, "Text", "Download validation certificate");
                            certificatePaper.AddAttribute(217, "LoadingText", "Downloading...");
                            certificatePaper.AddAttribute(218, "Variant", Variant.Filled);
                            // The lambda reads the path when clicked, not when rendered, so it
                            // uses whatever the model holds at that moment.
                            certificatePaper.AddAttribute(219, "OnClickFunc", (Func<Task>)(() => DownloadFile(auditorReportFormModel.ValidationCertificateFilePath)));
                            certificatePaper.CloseComponent();
                            // Shown only alongside the disabled download button, when no
                            // certificate has been stored yet.
                            if (string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath))
                            {
                                certificatePaper.OpenComponent<MudText>(220);
                                certificatePaper.AddAttribute(221, "Typo", Typo.body1);
                                certificatePaper.AddAttribute(222, "Class", "font-italic");
                                certificatePaper.AddAttribute(223, "ChildContent", (RenderFragment)(note => note.AddContent(224, "No validation certificate has been uploaded yet.")));
                                certificatePaper.CloseComponent();
                            }
                            certificatePaper.CloseElement();

                            certificatePaper.OpenElement(226, "div");
                            certificatePaper.AddAttribute(227, "class", "mb-5");
                            certificatePaper.AddAttribute(228, "style", "margin: 8px");
                            // Choosing a file only stores the IBrowserFile on the model; nothing
                            // is sent until the Upload Validation Certificate button is pressed.
                            certificatePaper.OpenComponent<FileUpload>(229);
                            certificatePaper.AddAttribute(230, "ZaldetorId", "validation_certificate_file_input");
                            certificatePaper.AddAttribute(231, "Text", "Upload validation certificate (PDF)");
                            certificatePaper.AddAttribute(232, "SubText", "not exceeding 10MB.");
                            // Removing a file in the control clears both the control and the
                            // model's certificate file reference.
                            certificatePaper.AddAttribute(233, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, FilesRemoveCertificate));
                            certificatePaper.AddAttribute(234, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, UploadFilesCertificate));
                            certificatePaper.AddComponentReferenceCapture(235, value => validationCertificateFileUpload = (FileUpload)value);
                            certificatePaper.CloseComponent();
                            certificatePaper.CloseElement();

                            certificatePaper.OpenElement(237, "div");
                            certificatePaper.AddAttribute(238, "class", "mb-5");
                            certificatePaper.AddAttribute(239, "style", "margin: 8px");
                            certificatePaper.OpenComponent<LoadingButton>(240);
                            certificatePaper.AddAttribute(241, "ButtonType", ButtonType.Button);
                            certificatePaper.AddAttribute(242, "Color", Color.Success);
                            // Enabled only after UploadFilesCertificate has accepted a file; a
                            // rejected file leaves the reference null and the button disabled.
                            certificatePaper.AddAttribute(243, "IsDisabled", auditorReportFormModel.ValidationCertificateFile == null);
                            certificatePaper.AddAttribute(244, "Text", "Upload Validation Certificate");
                            certificatePaper.AddAttribute(245, "LoadingText", "Uploading...");
                            certificatePaper.AddAttribute(246, "Variant", Variant.Filled);
                            certificatePaper.AddAttribute(247, "OnClickFunc", (Func<Task>)UploadValidationCertificate);
                            certificatePaper.CloseComponent();
                            certificatePaper.CloseElement();
                        }));
                        certificateItem.CloseComponent();
                        certificateItem.CloseElement();
                    }));
                    gridContent.CloseComponent();

                    // Submit
                    gridContent.OpenComponent<MudItem>(249);
                    gridContent.AddAttribute(250, "ChildContent", (RenderFragment)(submitItem =>
                    {
                        // A second MudForm over the same model instance but with the submit
                        // validator. Its reference is captured in formSubmit.
                        submitItem.OpenComponent<MudForm>(251);
                        submitItem.AddAttribute(252, "Model", auditorReportFormModel);
                        submitItem.AddAttribute(253, "Validation", submitFluentValidator.ValidateValue);
                        submitItem.AddAttribute(254, "ChildContent", (RenderFragment)(submitForm =>
                        {
                            submitForm.OpenElement(255, "div");
                            submitForm.AddAttribute(256, "class", "p-4");
                            submitForm.OpenComponent<MudPaper>(257);
                            submitForm.AddAttribute(258, "Class", "p-4");
                            submitForm.AddAttribute(259, "Elevation", 0);
                            submitForm.AddAttribute(260, "ChildContent", (RenderFragment)(submitPaper =>
                            {
                                submitPaper.OpenComponent<MudText>(261);
                                submitPaper.AddAttribute(262, "Typo", Typo.subtitle1);
                                submitPaper.AddAttribute(263, "Class", "mb-5");
                                submitPaper.AddAttribute(264, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(265, "<b>Submit Validation Report</b>")));
                                submitPaper.CloseComponent();

                                submitPaper.OpenElement(267, "div");
                                submitPaper.AddAttribute(268, "class", "mb-5");
                                submitPaper.AddAttribute(269, "style", "margin: 8px");
                                submitPaper.OpenComponent<LoadingButton>(270);
                                submitPaper.AddAttribute(271, "ButtonType", ButtonType.Button);
                                submitPaper.AddAttribute(272, "Color", Color.Success);
                                // Disabled until a report has been generated, since only then does
                                // the model carry ValidationReportFilePath.
                                submitPaper.AddAttribute(273, "IsDisabled", string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath));
                                submitPaper.AddAttribute(274, "ShowIcon", true);
                                submitPaper.AddAttribute(275, "Icon", DownloadIcon);
                                // Shows the model's report version inside the label, e.g. version
                                // 3 renders as "Download validation report (V3)".
                                submitPaper.AddAttribute(276, "Text", $"Download validation report (V{auditorReportFormModel.ValidationReportFileVersion})");
                                submitPaper.AddAttribute(277, "LoadingText", "Downloading...");
                                submitPaper.AddAttribute(278, "Variant", Variant.Filled);
                                submitPaper.AddAttribute(279, "OnClickFunc", (Func<Task>)(() => DownloadFile(auditorReportFormModel.ValidationReportFilePath)));
                                submitPaper.CloseComponent();
                                if (string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath))
                                {
                                    submitPaper.OpenComponent<MudText>(280);
                                    submitPaper.AddAttribute(281, "Typo", Typo.body1);
                                    submitPaper.AddAttribute(282, "Class", "font-italic");
                                    submitPaper.AddAttribute(283, "ChildContent", (RenderFragment)(note => note.AddContent(284, "No Validation Report PDF available. Please, generate a Validation Report first.")));
                                    submitPaper.CloseComponent();
                                }
                                submitPaper.CloseElement();

                                submitPaper.OpenElement(286, "div");
                                submitPaper.AddAttribute(287, "class", "mb-5");
                                submitPaper.AddAttribute(288, "style", "margin: 8px");
                                // An optional file. Its selection is held on the model and sent
                                // only as part of OnSubmit's save.
                                submitPaper.OpenComponent<FileUpload>(289);
                                submitPaper.AddAttribute(290, "ZaldetorId", "technical_review_file_input");
                                submitPaper.AddAttribute(291, "Text", "Upload technical review (PDF) (Optional)");
                                submitPaper.AddAttribute(292, "SubText", "not exceeding 10MB.");
                                submitPaper.AddAttribute(293, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, FilesRemoveTechnicalReview));
                                submitPaper.AddAttribute(294, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, UploadFilesTechnicalReview));
                                submitPaper.AddComponentReferenceCapture(295, value => technicalReviewFileUpload = (FileUpload)value);
                                submitPaper.CloseComponent();
                                submitPaper.CloseElement();

                                // Unlike the other download buttons, this one is left out entirely
                                // rather than disabled while no technical review path exists.
                                if (!string.IsNullOrEmpty(auditorReportFormModel.TechnicalReviewFilePath))
                                {
                                    submitPaper.OpenElement(296, "div");
                                    submitPaper.AddAttribute(297, "class", "mb-5");
                                    submitPaper.AddAttribute(298, "style", "margin: 8px");
                                    submitPaper.OpenComponent<LoadingButton>(299);
                                    submitPaper.AddAttribute(300, "ButtonType", ButtonType.Button);
                                    submitPaper.AddAttribute(301, "Color", Color.Success);
                                    submitPaper.AddAttribute(302, "ShowIcon", true);
                                    submitPaper.AddAttribute(303, "Icon", DownloadIcon);
                                    submitPaper.AddAttribute(304, "Text", "Download Technical Review File");
                                    submitPaper.AddAttribute(305, "LoadingText", "Downloading...");
                                    submitPaper.AddAttribute(306, "Variant", Variant.Filled);
                                    submitPaper.AddAttribute(307, "OnClickFunc", (Func<Task>)(() => DownloadFile(auditorReportFormModel.TechnicalReviewFilePath)));
                                    submitPaper.CloseComponent();
                                    submitPaper.CloseElement();
                                }

                                submitPaper.OpenElement(308, "div");
                                // The submit button and its explanatory note share this container.
                                submitPaper.AddAttribute(309, "class", "ml-2 mt-5 w-40");
                                submitPaper.OpenComponent<LoadingButton>(310);
                                // Submit needs both stored paths. With a report path but no
                                // certificate path, the expression is false || true, which is
                                // true, so the button stays disabled.
                                submitPaper.AddAttribute(311, "IsDisabled", string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath) || string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath));
                                submitPaper.AddAttribute(312, "ButtonType", ButtonType.Button);
                                submitPaper.AddAttribute(313, "Class", "mr-2");
                                submitPaper.AddAttribute(314, "Variant", Variant.Filled);
                                submitPaper.AddAttribute(315, "Color", Color.Success);
                                submitPaper.AddAttribute(316, "OnClickFunc", (Func<Task>)OnSubmit);
                                submitPaper.AddAttribute(317, "Text", "Submit");
                                submitPaper.AddAttribute(318, "LoadingText", "Submiting...");
                                submitPaper.CloseComponent();
                                // Exactly one note is chosen. Both paths empty gives the combined
                                // requirement message. Both set gives the irreversibility warning.
                                // Otherwise, only the missing one is named: a certificate path
                                // alone leads to the third branch's report message.
                                if (string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath) && string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath))
                                {
                                    submitPaper.OpenComponent<MudText>(319);
                                    submitPaper.AddAttribute(320, "Typo", Typo.body1);
                                    submitPaper.AddAttribute(321, "Class", "font-italic");
                                    submitPaper.AddAttribute(322, "ChildContent", (RenderFragment)(note => note.AddContent(323, "Validation Report and Validation Certificate are required.")));
                                    submitPaper.CloseComponent();
                                }
                                else if (!string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath) && !string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath))
                                {
                                    submitPaper.OpenComponent<MudText>(324);
                                    submitPaper.AddAttribute(325, "Typo", Typo.body1);
                                    submitPaper.AddAttribute(326, "Class", "font-italic");
                                    submitPaper.AddAttribute(327, "ChildContent", (RenderFragment)(note => note.AddContent(328, "You cannot undo this action.")));
                                    submitPaper.CloseComponent();
                                }
                                else if (string.IsNullOrEmpty(auditorReportFormModel.ValidationCertificateFilePath))
                                {
                                    submitPaper.OpenComponent<MudText>(329);
                                    submitPaper.AddAttribute(330, "Typo", Typo.body1);
                                    submitPaper.AddAttribute(331, "Class", "font-italic");
                                    submitPaper.AddAttribute(332, "ChildContent", (RenderFragment)(note => note.AddContent(333, "Validation Certificate are required.")));
                                    submitPaper.CloseComponent();
                                }
                                else if (string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath))
                                {
                                    submitPaper.OpenComponent<MudText>(334);
                                    submitPaper.AddAttribute(335, "Typo", Typo.body1);
                                    submitPaper.AddAttribute(336, "Class", "font-italic");
                                    submitPaper.AddAttribute(337, "ChildContent", (RenderFragment)(note => note.AddContent(338, "Validation Report are required.")));
                                    submitPaper.CloseComponent();
                                }
                                submitPaper.CloseElement();
                            }));
                            submitForm.CloseComponent();
                            submitForm.CloseElement();
                        }));
                        // Captures the submit form; OnSubmit itself validates form, the report
                        // form, not this one.
                        submitItem.AddComponentReferenceCapture(339, value => formSubmit = (MudForm)value);
                        submitItem.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                drawerContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets Open and raises OpenChanged with the same value so a parent using two-way binding
        /// updates its own flag. Every close path in this component passes false.
        /// </summary>
        protected virtual async Task OnCloseDrawer(bool close)
        {
            Open = close;
            await OpenChanged.InvokeAsync(Open);
        }

        /// <summary>
        /// Saves the report with its files and with e-mail sending on. On success it resets the
        /// file selections, adopts the returned claim, notifies the parent and closes the drawer.
        /// On failure it only shows a toast and keeps all state for a retry.
        /// </summary>
        async Task OnSubmit()
        {
            // This check shows a toast but does not return, so execution continues to validation
            // whether or not a report file is held.
            if (auditorReportFormModel.ValidationReportFile == null && string.IsNullOrEmpty(auditorReportFormModel.ValidationReportFilePath))
            {
                Toaster.Add($"For the validation report file, please upload file that does not exceed 10MB.", Severity.Error);
            }
            // Validate runs before IsValid is read, because IsValid reflects only the most recent
            // validation run.
            await form.Validate();
            if (form.IsValid)
            {
                // The form model is converted into the claim's stored report shape before saving,
                // so fields typed since the last save are included.
                CreditClaim.AuditorReport = auditorReportFormModel.ToDbEntity();

                // SendEmail is true here but false in UploadValidationCertificate, so only this
                // final save requests the notification.
                var response = await Mediatr.Send(new SaveAuditorReportRequestCommand()
                {
                    CreditClaim = CreditClaim,
                    ValidationReportFile = auditorReportFormModel.ValidationReportFile,
                    TechnicalReviewFile = auditorReportFormModel.TechnicalReviewFile,
                    SendEmail = true
                });
                // An unsuccessful response leaves the model, files and drawer untouched.
                if (response.Data.IsSuccess)
                {
                    Toaster.Add($"Validation report has been successfully saved.", Severity.Success);

                    // Clears the upload controls before nulling the model references so that a
                    // reopened drawer shows no stale selection.
                    generateFileUpload.Clear();
                    technicalReviewFileUpload.Clear();
                    auditorReportFormModel.TechnicalReviewFile = null;
                    auditorReportFormModel.ValidationReportFile = null;
                    // Adopting the returned claim lets later saves start from the server's version
                    // rather than the pre-submit copy.
                    CreditClaim = response.Data.CreditClaim;
                    // The parent receives the updated claim before the drawer closes, so the
                    // parent's state is current when the drawer's closed state is reported.
                    await OnEdit.InvokeAsync(CreditClaim);
                    await OnCloseDrawer(false);
                }
                else {
                    Toaster.Add($"Failed to save validation report. Please try again later.", Severity.Error);
                }
            }
        }

        /// <summary>
        /// Validates the report fields, saves them into the claim and asks the server to build the
        /// PDF. On success it adopts the returned claim and rebuilds the model from it, then
        /// downloads the PDF bytes. The rebuilt model is what fills ValidationReportFilePath and
        /// its version, which enables the submit section's download and submit buttons.
        /// </summary>
        async Task GenerateValidationReport()
        {
            await form.Validate();
            if (form.IsValid)
            {
                // The report is copied into the claim before sending so the server builds the PDF
                // from what is currently in the form.
                CreditClaim.AuditorReport = auditorReportFormModel.ToDbEntity();

                // HostUrl passes the application's base URI. The IsEnable flag is always false
                // from this drawer.
                var response = await Mediatr.Send(new ValidationReportRequestCommand()
                {
                    CreditClaim = CreditClaim,
                    HostUrl = NavigationManager.BaseUri,
                    IsEnable = false
                });

                if (response.Data.IsSuccess)
                {
                    CreditClaim = response.Data.CreditClaim;
                    // Rebuilding from the returned report replaces the whole model, so file
                    // selections held only on the old instance, such as a chosen but not yet
                    // uploaded certificate, are carried over to the new one.
                    var technicalReviewFile = auditorReportFormModel.TechnicalReviewFile;
                    var validationCertificateFile = auditorReportFormModel.ValidationCertificateFile;
                    auditorReportFormModel = new(CreditClaim.AuditorReport);
                    auditorReportFormModel.TechnicalReviewFile = technicalReviewFile;
                    auditorReportFormModel.ValidationCertificateFile = validationCertificateFile;

                    // The file is always named ValidationReport.pdf regardless of version, and it
                    // is sent with the PDF content type and the 10 MB constant.
                    await DownloadFileService.DownloadFile("ValidationReport.pdf", response.Data.Content, FileMaxSizes.MB10, "application/pdf");
                }
                else {
                    Toaster.Add($"Failed to generate validation report. Please try again later.", Severity.Error);
                }
            }
            else {
                // Reached only when validation fails; no request is sent in that case.
                Toaster.Add($"Please, enter all of the required fields before generating the Validation Report", Severity.Error);
            }
            // Needed because this runs from a child button's Func, so Blazor does not re-render
            // this component automatically after it.
            StateHasChanged();
        }

        /// <summary>
        /// Fetches stored content by path and hands it to the browser. Every file here is offered
        /// as PDF under the 10 MB constant.
        /// </summary>
        async Task DownloadFile(string path)
        {
            var response = await Mediatr.Send(new GetFileContentRequestCommand()
            {
                Path = path
            });

            if (response.Data.IsSuccess)
            {
                // The download name is the last path segment, e.g. "claims/p1/certificate.pdf"
                // downloads as "certificate.pdf". A path with no slash is used whole.
                await DownloadFileService.DownloadFile(path.Split("/").Last(), response.Data.Content, FileMaxSizes.MB10, "application/pdf");
            }
            else {
                Toaster.Add($"Failed to download file. Please try again later.", Severity.Error);
            }
        }

        /// <summary>
        /// Stores the selected certificate and then records its location on the report. The file is
        /// saved first; only when that succeeds are the returned URI and an upload timestamp put on
        /// the model and written into the claim's report through a save that sends no e-mail.
        /// </summary>
        async Task UploadValidationCertificate()
        {
            // Returns early without a request; the button is also disabled in this state, so this
            // mainly guards direct calls.
            if (auditorReportFormModel.ValidationCertificateFile == null)
            {
                Toaster.Add($"For the validation certificate file, please upload file that does not exceed 10MB.", Severity.Error);
                return;
            }

            // The storage path is built from the claim's project id, project period id and the
            // claim's PDRP id, so all three must be present on CreditClaim before uploading.
            var response = await Mediatr.Send(new SaveWithSnapshotRequestCommand()
            {
                Path = FilePathConstructor.GetValidationCertificatePath(
                    CreditClaim.Project.Id,
                    CreditClaim.ProjectPeriodId,
                    CreditClaim.FcruClaim.PdrpId),
                File = auditorReportFormModel.ValidationCertificateFile
            });

            if (response.Data.IsSuccess)
            {
                // The stored URI becomes the certificate path that enables the certificate
                // download button and, together with the report path, the submit button.
                auditorReportFormModel.ValidationCertificateFilePath = response.Data.File.Uri;
                // The upload time is recorded as a UTC Unix timestamp, not a local time.
                auditorReportFormModel.ValidationCertificateUploadedAt = DateTime.UtcNow.ToUnixTimestamp();

                // The claim is refreshed from the model so the saved report carries the new path
                // and timestamp. The success toast follows only when that save succeeds.
                CreditClaim.AuditorReport = auditorReportFormModel.ToDbEntity();
                var saveResponse = await Mediatr.Send(new SaveAuditorReportRequestCommand()
                {
                    CreditClaim = CreditClaim,
                    SendEmail = false
                });
                if (saveResponse.Data.IsSuccess)
                {
                    Toaster.Add($"The validation certificate has been successfully uploaded.", Severity.Success);
                }
                else {
                    Toaster.Add($"Failed to save validation report. Please try again later.", Severity.Error);
                }
            }
            else {
                Toaster.Add($"Failed to upload file. Please try again later.", Severity.Error);
            }
            // Re-renders so the certificate buttons and submit notes reflect the new path.
            StateHasChanged();
        }

        /// <summary>
        /// Runs on every parameter update, such as the parent toggling Open, and revalidates the
        /// report form so required-field errors are shown when the drawer opens.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            await form.Validate();
        }

        /// <summary>
        /// Must be called by the parent before showing the drawer; it resets all state for the
        /// given claim. The form model is first rebuilt from the claim's stored report, and then
        /// the three long text fields are always overwritten with generated text, replacing any
        /// stored values. The project period lookup provides the emission figure. The method ends
        /// with StateHasChanged because it is invoked from code, not from a Blazor event.
        /// </summary>
        public async Task PrepareAsync(CreditClaim creditClaim, ProjectDesignReviewPlan projectDesignReviewPlan, Zaldetor.Model.Projects.Project project, List<AuditorCommunication> communications, string backTitle)
        {
            BackTitle = backTitle;
            CreditClaim = creditClaim;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            Project = project;
            // Built before the text fields are assigned so that the generated text, not the stored
            // text, ends up in the form.
            auditorReportFormModel = new(CreditClaim.AuditorReport);
            Communications = communications;

            // The period is looked up by the review plan's project and period ids; a failed or
            // empty response is tolerated below through null-conditional access.
            var response = await Mediatr.Send(new GetProjectPeriodByPeriodIdRequestCommand()
            {
                ProjectId = projectDesignReviewPlan.ProjectId,
                ProjectPeriodId = projectDesignReviewPlan.ProjectPeriodId
            });

            // The net area is the sum of all field boundary areas minus the sum of all exclusion
            // areas. E.g. boundaries of 20000 and 30000 with one 5000 exclusion give 45000 before
            // unit conversion.
            var excludedArea = ProjectDesignReviewPlan.ProjectArea.Fields.Sum(c => c.Excluded.Sum(a => a.Area));
            var actualAreaSize = ProjectDesignReviewPlan.ProjectArea.Fields.Sum(c => c.Boundaries.Sum(a => a.Area)) - excludedArea;

            // Only the exact string "acre" selects acres; any other DisplayUnit value, including
            // null, converts to hectares.
            if (ProjectDesignReviewPlan.ProjectArea.DisplayUnit == "acre")
            {
                actualAreaSize = AreaUnitConverter.SqmToAcre(actualAreaSize);
            }
            else {
                actualAreaSize = AreaUnitConverter.SqmToHectare(actualAreaSize);
            }

            // When the response, its Data or its ProjectPeriod is null, the chain yields null, and
            // both figures below become 0.
            double? tonCo2Annually = response?.Data?.ProjectPeriod?.BaselineResults.NetAbatement;
            // The annual figure is the net abatement divided by 3 and rounded down, e.g. 1000.7
            // gives floor(333.57) = 333.
            var AnnualAverageEmissionReductions = (int)Math.Floor((tonCo2Annually ?? 0) / 3);
            // The total is the same value rounded down to a whole number, e.g. 1000.7 becomes
            // 1000. It stays a nullable double, so it prints without decimals.
            tonCo2Annually = (int)Math.Floor(tonCo2Annually ?? 0);

            // Inserts the field count, the net area and the project's entity and location into
            // fixed wording. The area is printed with default number formatting.
            auditorReportFormModel.Findings = $"The validation activities confirmed that the project area (including {projectDesignReviewPlan.ProjectArea.Fields.Count} fields with total area {actualAreaSize} ) where planned project activity is a segment of a larger property which project owner owns " +
                "full fee title. Evidence of land ownership of the property has been reviewed and there are no restrictions of uncertainty regarding ownership and right to use.\nThe responsible party has the right to claim emissions as provided for under the Project Participation Agreement." +
                "\nRecords of land ownership are retained in the ZALDETOR portal." +
                $"The project is located in {project.TitleComponents.Entity}, {project.TitleComponents.Location}. " +
                $"The location of each eligible land is determined based on Standard Operating Procedures Revision Jan 2023 using KML files to create field boundaries and exclusion boundaries. KML files are accessible for each field through the ZALDETOR portal. KML files are used to make path plans for the MINS unit.";
            // Fixed wording with the two computed emission figures inserted: the annual average
            // and the rounded total.
            auditorReportFormModel.Opinion = $"PELSARA was requested to conduct a validation assessment of a project under the ZALDETOR-SCM. PELSARA confirms all validation activities, including objectives, scope and criteria, level of assurance, and the project documentation adherence to the Northwind Soil Carbon Methodology v1.1, as documented in this report are complete. Standard auditing techniques have been used for the validation process.\n\n" +
                "The validation has been performed following the requirements of the Northwind Soil Carbon Methodology v1.1 and ISO 14064 - 3:2019.The review of the project design documentation, subsequent follow - up interviews, and further verification and validation of references and records have provided PELSARA with sufficient evidence to determine the validity of the project and to confirm that the estimated emission reductions are in line with the applied methodology." +
                $"\n\nConsidering that the project is implemented as designed, the project is likely to achieve the estimated amount of annual emission reductions of {AnnualAverageEmissionReductions} tCO2e " +
                $"and a total estimated of {tonCo2Annually} tCO2e as specified within the final PDRP version." +
                $"The findings raised during this validation have been closed satisfactorily." +
                $"\n\nBased on our assessment described in this report, nothing has come to our attention that causes us to believe that any project component or issue has not been covered by the validation process.";
            // Uses the assurance level stored on the claim when this method runs, not the form's
            // current selection, so changing the select afterwards does not rewrite this
            // statement.
            auditorReportFormModel.ValidationStatement = $"PELSARA concludes without any material issues or limiting conditions that Soil Carbon {project.TitleComponents.Practices} " +
                $"in {project.TitleComponents.Entity}, {project.TitleComponents.Location} meets the requirements of the Northwind Soil Carbon Methodology " +
                $"v1.1 to a {creditClaim.AuditorReport.AssuranceLevel} level of assurance.";

            StateHasChanged();
        }

        /// <summary>
        /// Accepts at most one validated file as the report file. FileValidator.Validate is called
        /// with a limit of 1, the PDF content type and 10, and any exception counts as rejection: a
        /// toast is shown, the control is cleared and the model reference is left unchanged.
        /// </summary>
        protected async void UploadFilesValidationReport(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1, new[] { "application/pdf" }, 10);
                }
                catch {
                    Toaster.Add($"For the validation report file, please upload a single .pdf file that does not exceed 10MB.", Severity.Normal);
                    generateFileUpload.Clear();
                    return;
                }
                // Only the first file is kept; validation has already limited the list to one.
                auditorReportFormModel.ValidationReportFile = files.ElementAt(0);
            }
            else {
                // An empty list means the selection was emptied, so the reference is cleared too.
                auditorReportFormModel.ValidationReportFile = null;
            }
        }

        /// <summary>
        /// The removed-file list is ignored; removal always clears the whole selection.
        /// </summary>
        protected void FilesRemoveValidationReport(List<IBrowserFile> files)
        {
            generateFileUpload.Clear();
            auditorReportFormModel.ValidationReportFile = null;
        }

        /// <summary>
        /// Same acceptance rules as the report handler, applied to the optional technical review
        /// file that OnSubmit sends.
        /// </summary>
        protected async void UploadFilesTechnicalReview(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1, new[] { "application/pdf" }, 10);
                }
                catch {
                    Toaster.Add($"For the technical review file, please upload a single .pdf file that does not exceed 10MB.", Severity.Normal);
                    technicalReviewFileUpload.Clear();
                    return;
                }
                auditorReportFormModel.TechnicalReviewFile = files.ElementAt(0);
            }
            else {
                auditorReportFormModel.TechnicalReviewFile = null;
            }
        }

        /// <summary>
        /// Same acceptance rules, for the certificate file. Holding a file here is what enables the
        /// certificate upload button.
        /// </summary>
        protected async void UploadFilesCertificate(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1, new[] { "application/pdf" }, 10);
                }
                catch {
                    Toaster.Add($"For the validation certificate file, please upload a single .pdf file that does not exceed 10MB.", Severity.Normal);
                    validationCertificateFileUpload.Clear();
                    return;
                }
                auditorReportFormModel.ValidationCertificateFile = files.ElementAt(0);
            }
            else {
                auditorReportFormModel.ValidationCertificateFile = null;
            }
        }

        /// <summary>
        /// Clears both the control and the model reference, which disables the certificate upload
        /// button again.
        /// </summary>
        protected void FilesRemoveCertificate(List<IBrowserFile> files)
        {
            validationCertificateFileUpload.Clear();
            auditorReportFormModel.ValidationCertificateFile = null;
        }

        /// <summary>
        /// Clears the technical review selection so OnSubmit sends no technical review file.
        /// </summary>
        protected void FilesRemoveTechnicalReview(List<IBrowserFile> files)
        {
            technicalReviewFileUpload.Clear();
            auditorReportFormModel.TechnicalReviewFile = null;
        }
    }
}
