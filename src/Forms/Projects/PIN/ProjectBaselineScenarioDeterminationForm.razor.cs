/*
 * Builds a MudBlazor form by hand for a baseline scenario determination model, as a grid of
 * full-width items that each pair explanatory text with a bound control. Every control reads its
 * value from the bound model at render time and writes user changes back through a ValueChanged
 * callback. IsEditable switches every control to read-only at once. Two items appear only on
 * condition: the activity confirmation needs NeedsToConfirmBaselineScenario, and the deviation
 * text field shows only while ConfirmsBusinessAsUsual is false. Each relevant-information entry
 * gets its own MudForm, and all of them are checked by one shared validator.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;


namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public class ProjectBaselineScenarioDeterminationForm : ComponentBase
{

    [Parameter] public bool NeedsToConfirmBaselineScenario { get; set; } = false;


    [Parameter] public bool ShowEditInfoText { get; set; } = false;

    /// <summary>
    /// Passed negated as ReadOnly to every checkbox, radio group and text field, so false locks all
    /// inputs without hiding them.
    /// </summary>
    [Parameter] public bool IsEditable { get; set; } = true;

    [Parameter] public string Class { get; set; } = string.Empty;

    [Parameter] public string Status { get; set; } = string.Empty;

    /// <summary>
    /// Every control reads from and writes back into the properties of this instance, so the parent
    /// must supply the model whose state it wants edited.
    /// </summary>
    [Parameter] public ProjectBaselineScenarioDeterminationFormModel ProjectBaselineScenarioDeterminationInput { get; set; } =
        new();

    /// <summary>
    /// Set by the reference capture of each relevant-information MudForm in turn; with several
    /// entries each capture overwrites the last, so it ends up holding the form rendered last.
    /// </summary>
    MudForm form = new();

    /// <summary>
    /// One validator instance serves every relevant-information form; its ValidateValue method is
    /// handed to each as the Validation function.
    /// </summary>
    SelectModel.SelectModelValidator selectModelFluentValidator = new();

    /// <summary>
    /// Sequence numbers are fixed literals, so Blazor's diff can match frames between renders. The
    /// conditional items keep their own numbers (6 and 9), so showing or hiding them does not shift
    /// the items after them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        // The grid content is a fragment run when MudGrid renders, so the conditions and values
        // inside it reflect the model at that moment.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddItem(grid, 2, null, item =>
                AddText(item, 0, Typo.h5, null, "<b>Baseline Scenario Determination</b>"));

            AddItem(grid, 3, "mb-1", item =>
                AddText(item, 0, Typo.subtitle2, null,
                    "<b>Project Owner or Project Proponent (you) to demonstrate attendance with: </b>"));

            AddItem(grid, 4, "pb-0", item =>
            {
                AddText(item, 0, Typo.subtitle2, "mb-2",
                    "<b>Changes in land use practices and carbon stocks in the pools within the project boundary measured by MINS, from the most likely land use at the time the project starts.</b>");
                AddConfirmCheckBox(item, 1, "confirms_changes_check",
                    () => ProjectBaselineScenarioDeterminationInput.ConfirmsChanges,
                    ProjectBaselineScenarioDeterminationInput.ConfirmsChanges,
                    value => ProjectBaselineScenarioDeterminationInput.ConfirmsChanges = value);
            });

            AddItem(grid, 5, "pb-0 pt-0", item =>
            {
                AddText(item, 0, Typo.subtitle2, "mb-2",
                    "<b>The Project Owner or Project Proponent considers that the Baseline Scenario is the current Project Owner’s activity for the previous 3 years of operations.</b>");
                AddConfirmCheckBox(item, 1, "confirms_baseline_scenario_check",
                    () => ProjectBaselineScenarioDeterminationInput.ConfirmsBaselineScenario,
                    ProjectBaselineScenarioDeterminationInput.ConfirmsBaselineScenario,
                    value => ProjectBaselineScenarioDeterminationInput.ConfirmsBaselineScenario = value);
            });

            // Read on each render, so a parent that changes this parameter adds or removes the
            // activity confirmation on the next render.
            if (NeedsToConfirmBaselineScenario)
            {
                AddItem(grid, 6, "pb-0 pt-0", item =>
                {
                    AddText(item, 0, Typo.subtitle2, "mb-2",
                        "Existing and alternative project types, activities and technologies providing equivalent type and level of activity of products or services to the project.");
                    AddText(item, 1, Typo.subtitle2, "mb-2",
                        "The ZALDETOR SCM  considers that the Baseline Scenario is the current Project Owner’s activity, which should be described and controlled, attending all items listed on 6.4 of the ISO14064-2:2019 standard.");
                    AddConfirmCheckBox(item, 2, "confirms_activity_check",
                        () => ProjectBaselineScenarioDeterminationInput.ConfirmsActivity,
                        ProjectBaselineScenarioDeterminationInput.ConfirmsActivity,
                        value => ProjectBaselineScenarioDeterminationInput.ConfirmsActivity = value);
                });
            }

            AddItem(grid, 7, "pb-0 pt-0", item =>
            {
                AddText(item, 0, Typo.subtitle2, "mb-2", "<b>Data availability, reliability, and limitations</b>");
                AddText(item, 1, Typo.subtitle2, "mb-2",
                    "Data input follows process from Project Owner/Project Proponent (you), ensuring that all information of the project are controlled and reliable.");
                AddConfirmCheckBox(item, 2, "confirms_data_check",
                    () => ProjectBaselineScenarioDeterminationInput.ConfirmsData,
                    ProjectBaselineScenarioDeterminationInput.ConfirmsData,
                    value => ProjectBaselineScenarioDeterminationInput.ConfirmsData = value);
            });

            AddItem(grid, 8, "pb-0 pt-0", item =>
            {
                AddText(item, 0, Typo.subtitle2, "mb-2", "<b>Confirmation of Business-as-Usual Baseline Scenario.</b>");
                AddText(item, 1, Typo.subtitle2, "mb-2",
                    "The Project Owner/Project Proponent (you) warrants that in the absence of the Project that business as usual on the proposed Project Area will be the continuation of the Baseline Period activities.");

                // Built inline rather than through a helper because it is a two-option bool radio
                // group, not a checkbox or text field.
                item.OpenComponent<MudRadioGroup<bool>>(2);
                item.AddAttribute(3, "zaldetor-id", "confirms_business_as_usual_radio");
                item.AddAttribute(4, "ReadOnly", !IsEditable);
                // The For expression tells MudBlazor which model property this control is bound
                // to, for validation and error display.
                item.AddAttribute(5, "For", (Expression<Func<bool>>)(() => ProjectBaselineScenarioDeterminationInput.ConfirmsBusinessAsUsual));
                item.AddAttribute(6, "Value", ProjectBaselineScenarioDeterminationInput.ConfirmsBusinessAsUsual);
                // Creating the callback with this as receiver makes the component re-render after
                // the value changes, which is what shows or hides the justification field below.
                item.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool>(this,
                    value => ProjectBaselineScenarioDeterminationInput.ConfirmsBusinessAsUsual = value));
                item.AddAttribute(8, "ChildContent", (RenderFragment)(radios =>
                {
                    radios.OpenComponent<MudRadio<bool>>(0);
                    radios.AddAttribute(1, "Value", true);
                    radios.AddAttribute(2, "Color", Color.Secondary);
                    radios.AddAttribute(3, "ChildContent", (RenderFragment)(label => label.AddContent(0, "Yes")));
                    radios.CloseComponent();

                    radios.OpenComponent<MudRadio<bool>>(4);
                    radios.AddAttribute(5, "Value", false);
                    radios.AddAttribute(6, "Color", Color.Secondary);
                    radios.AddAttribute(7, "ChildContent", (RenderFragment)(label => label.AddContent(0, "No")));
                    radios.CloseComponent();
                }));
                item.CloseComponent();
            });

            // Choosing "No" (false) shows the justification field. Choosing "Yes" hides it, but
            // any text already entered stays in the model.
            if (!ProjectBaselineScenarioDeterminationInput.ConfirmsBusinessAsUsual)
            {
                AddItem(grid, 9, "pb-0 pt-0", item =>
                {
                    AddText(item, 0, Typo.subtitle2, "mb-3",
                        "Please provide details of likely deviation from Baseline Period activities.");
                    AddTextField(item, 1, "business_as_usual_justification_input",
                        () => ProjectBaselineScenarioDeterminationInput.BusinessAsUsualJustification, 4,
                        ProjectBaselineScenarioDeterminationInput.BusinessAsUsualJustification,
                        value => ProjectBaselineScenarioDeterminationInput.BusinessAsUsualJustification = value);
                });
            }

            AddItem(grid, 10, "pb-0", item =>
            {
                AddText(item, 0, Typo.subtitle2, "mb-2",
                    "<b>Other relevant information concerning present or future conditions, such as legislative, technical, economic, socio-cultural, environmental, geographic, site-specific and temporal assumptions or projections.</b>");

                // The loop counter gives each entry its position, which becomes part of its
                // control ids.
                var count = 0;
                foreach (var relevantInformation in ProjectBaselineScenarioDeterminationInput.RelevantInformation)
                {
                    // Copying into a fresh local gives each lambda its own value. Without it,
                    // every fragment would capture count itself and see its final value. With
                    // three entries, the ids would all use 3 instead of 0, 1 and 2.
                    var index = count;
                    item.OpenComponent<MudForm>(1);
                    // Each entry becomes the Model of its own MudForm, so validation runs per
                    // entry rather than over the whole model.
                    item.AddAttribute(2, "Model", relevantInformation);
                    item.AddAttribute(3, "Validation", selectModelFluentValidator.ValidateValue);
                    item.AddAttribute(4, "ChildContent", (RenderFragment)(formContent =>
                        AddRelevantInformation(formContent, relevantInformation, index)));
                    item.AddComponentReferenceCapture(5, reference => form = (MudForm)reference);
                    item.CloseComponent();
                    count++;
                }
            });
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one relevant-information entry as a checkbox labelled with its Content. Only while
    /// the box is ticked, it adds a six-line text field for that entry's Input. The count argument
    /// only shapes the control ids, e.g. is_selected_0_check and input_0_input for the first entry.
    /// </summary>
    private void AddRelevantInformation(RenderTreeBuilder builder, SelectModel relevantInformation, int count)
    {
        builder.OpenComponent<MudCheckBox<bool>>(0);
        builder.AddAttribute(1, "zaldetor-id", $"is_selected_{count}_check");
        builder.AddAttribute(2, "Class", "mb-checkbox-0 zaldetor-mud-checkbox");
        builder.AddAttribute(3, "Color", Color.Secondary);
        builder.AddAttribute(4, "ReadOnly", !IsEditable);
        builder.AddAttribute(5, "Value", relevantInformation.IsSelected);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<bool>(this,
            value => relevantInformation.IsSelected = value));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(label => label.AddContent(0, relevantInformation.Content)));
        builder.CloseComponent();

        // Unticking hides the field but keeps whatever Input text was typed.
        if (relevantInformation.IsSelected)
        {
            AddTextField(builder, 8, $"input_{count}_input", () => relevantInformation.Input, 6,
                relevantInformation.Input, value => relevantInformation.Input = value);
        }
    }

    /// <summary>
    /// Wraps content in a MudItem with lg set to 12, so each item spans the full grid row on large
    /// screens. The region makes the inner sequence numbers local, so callers can number their own
    /// frames from 0.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, string? cssClass, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "lg", 12);
        // When cssClass is null, sequence 2 is simply skipped. Sequence numbers only need to stay
        // in order, not be consecutive.
        if (cssClass != null)
        {
            builder.AddAttribute(2, "Class", cssClass);
        }
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Adds the text as raw markup, not escaped text, so the &lt;b&gt; tags in the callers' strings
    /// render as bold. For that reason only fixed strings should be passed here.
    /// </summary>
    private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string? cssClass, string markup)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", typo);
        if (cssClass != null)
        {
            builder.AddAttribute(2, "Class", cssClass);
        }
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, markup)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void AddConfirmCheckBox(RenderTreeBuilder builder, int sequence, string zaldetorId,
        Expression<Func<bool>> @for, bool value, Action<bool> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row align-center");
        builder.OpenComponent<MudCheckBox<bool>>(2);
        builder.AddAttribute(3, "zaldetor-id", zaldetorId);
        builder.AddAttribute(4, "Class", "zaldetor-mud-checkbox");
        builder.AddAttribute(5, "Color", Color.Secondary);
        builder.AddAttribute(6, "For", @for);
        builder.AddAttribute(7, "ReadOnly", !IsEditable);
        builder.AddAttribute(8, "Value", value);
        // Wrapping the Action in an EventCallback bound to this makes the component re-render
        // after each change.
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, valueChanged));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(label => label.AddContent(0, "Confirm")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Draws a multi-line text field. The lines argument sets its height: callers use 4 for the
    /// deviation justification and 6 for relevant-information input.
    /// </summary>
    private void AddTextField(RenderTreeBuilder builder, int sequence, string zaldetorId,
        Expression<Func<string>> @for, int lines, string value, Action<string> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddAttribute(1, "zaldetor-id", zaldetorId);
        builder.AddAttribute(2, "Placeholder", "Enter text");
        builder.AddAttribute(3, "Variant", Variant.Text);
        builder.AddAttribute(4, "For", @for);
        builder.AddAttribute(5, "Lines", lines);
        builder.AddAttribute(6, "Class", "mt-2 mb-2 texarea-resize");
        builder.AddAttribute(7, "ReadOnly", !IsEditable);
        builder.AddAttribute(8, "Value", value);
        // As with the checkboxes, the callback is bound to this, so each edit triggers a re-render
        // of the form.
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
