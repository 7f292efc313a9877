/*
 * Renders one barrier's assessment as a MudBlazor grid: a bold heading from the model's Barrier
 * text, then two six-line text areas that edit BaselineScenario and AlternativeScenario directly
 * on the bound model object. Each text area has a link above it that overwrites the field with the
 * model's matching default value. IsEditable switches the whole form between editing and display.
 * Index only adds a suffix to the zaldetor-id attributes so that several copies on one page get
 * distinct ids.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using MudBlazor;
using System;
using FluentValidation;
using System.ComponentModel.DataAnnotations;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public class BarrierAssessmentForm : ComponentBase
    {
        /// <summary>
        /// SVG path markup that MudIcon renders as the inner content of the icon in both restore
        /// links, so it must stay a set of SVG elements rather than an icon name or URL.
        /// </summary>
        private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

        /// <summary>
        /// Defaults to true, so a parent that omits it gets an editable form; when false, both
        /// restore links are left out, the text areas turn read-only and Immediate is switched off.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Typed text and restored defaults are assigned straight into this object, so a parent
        /// holding the same instance sees every edit without a callback; the fresh empty model is
        /// used only when the parent passes none.
        /// </summary>
        [Parameter]
        public BaselineAssessmentQuestionFormModel BaselineAssessmentQuestionFormModel { get; set; } = new BaselineAssessmentQuestionFormModel();

        [Parameter]
        public int? Index { get; set; }

        /// <summary>
        /// Appended to every zaldetor-id: Index 3 gives "baseline_scenario_3_input", while a null
        /// Index gives "baseline_scenario_input", so instances without an Index share the same ids.
        /// </summary>
        private string IndexSuffix => Index.HasValue ? $"_{Index}" : string.Empty;

        /// <summary>
        /// The numeric arguments are Blazor sequence numbers used to diff renders. Each must stay a
        /// fixed literal tied to its place in the source, including inside the IsEditable branches,
        /// so any added call needs its own unused number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(5);
                    item.AddAttribute(6, "Class", "mt-4");
                    item.AddAttribute(7, "Typo", Typo.h6);
                    item.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(9, "b");
                        // Barrier is only displayed here; nothing in this form changes it.
                        text.AddContent(10, BaselineAssessmentQuestionFormModel.Barrier);
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(12);
                grid.AddAttribute(13, "lg", 12);
                grid.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(15, "div");
                    item.AddAttribute(16, "class", "spread-content center-content-vertical mb-4");
                    item.OpenComponent<MudText>(17);
                    item.AddAttribute(18, "Typo", Typo.subtitle1);
                    item.AddAttribute(19, "Class", "color-custom mt-2 mb-2");
                    item.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, "Baseline Scenario")));
                    item.CloseComponent();
                    // In read-only mode the link is not rendered at all rather than disabled, so
                    // the header row then holds only the title.
                    if (IsEditable)
                    {
                        item.OpenComponent<MudLink>(22);
                        item.AddAttribute(23, "zaldetor-id", "restore_default_description" + IndexSuffix + "_btn");
                        item.AddAttribute(24, "Class", "set-font-size");
                        // The callback is created with this component as receiver, so Blazor
                        // re-renders after SetBaselineScenarioDefault runs and the text area shows
                        // the restored value.
                        item.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SetBaselineScenarioDefault));
                        item.AddAttribute(26, "Underline", Underline.Always);
                        item.AddAttribute(27, "ChildContent", (RenderFragment)(link =>
                        {
                            link.OpenComponent<MudIcon>(28);
                            link.AddAttribute(29, "Size", Size.Small);
                            link.AddAttribute(30, "Icon", InfoIcon);
                            link.AddAttribute(31, "Color", Color.Primary);
                            link.CloseComponent();
                            link.AddMarkupContent(33, "<u>Restore Default Description</u>");
                        }));
                        item.CloseComponent();
                    }
                    item.CloseElement();

                    item.OpenComponent<MudTextField<string>>(35);
                    item.AddAttribute(36, "zaldetor-id", "baseline_scenario" + IndexSuffix + "_input");
                    // When Immediate is true, each keystroke pushes the value to the model instead
                    // of waiting for the field to lose focus.
                    item.AddAttribute(37, "Immediate", IsEditable);
                    item.AddAttribute(38, "Variant", Variant.Text);
                    item.AddAttribute(39, "Placeholder", "Enter baseline scenario");
                    // For points MudBlazor at the model property, so an enclosing form's
                    // validation messages for BaselineScenario are shown under this field.
                    item.AddAttribute(40, "For", (Expression<Func<string>>)(() => BaselineAssessmentQuestionFormModel.BaselineScenario));
                    item.AddAttribute(41, "Lines", 6);
                    item.AddAttribute(42, "Class", "textarea-text-color texarea-resize");
                    item.AddAttribute(43, "ReadOnly", !IsEditable);
                    item.AddAttribute(44, "Value", BaselineAssessmentQuestionFormModel.BaselineScenario);
                    // Value plus ValueChanged form a hand-written two-way binding; the lambda only
                    // assigns into the shared model and does not notify the parent.
                    item.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BaselineAssessmentQuestionFormModel.BaselineScenario = value));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(47);
                grid.AddAttribute(48, "lg", 12);
                grid.AddAttribute(49, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(50, "div");
                    item.AddAttribute(51, "class", "spread-content center-content-vertical mb-4");
                    item.OpenComponent<MudText>(52);
                    item.AddAttribute(53, "Typo", Typo.subtitle1);
                    item.AddAttribute(54, "Class", "color-custom mt-2 mb-2");
                    item.AddAttribute(55, "ChildContent", (RenderFragment)(text => text.AddContent(56, "Alternative Scenario")));
                    item.CloseComponent();
                    // This block repeats the baseline block for AlternativeScenario, with its own
                    // sequence numbers and ids.
                    if (IsEditable)
                    {
                        item.OpenComponent<MudLink>(57);
                        item.AddAttribute(58, "zaldetor-id", "baseline_scenario_alternative_scenario" + IndexSuffix + "_input");
                        item.AddAttribute(59, "Class", "set-font-size");
                        item.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SetAlternativeScenarioDefault));
                        item.AddAttribute(61, "Underline", Underline.Always);
                        item.AddAttribute(62, "ChildContent", (RenderFragment)(link =>
                        {
                            link.OpenComponent<MudIcon>(63);
                            link.AddAttribute(64, "Size", Size.Small);
                            link.AddAttribute(65, "Icon", InfoIcon);
                            link.AddAttribute(66, "Color", Color.Primary);
                            link.CloseComponent();
                            link.AddMarkupContent(68, "<u>Restore Default Description</u>");
                        }));
                        item.CloseComponent();
                    }
                    item.CloseElement();

                    item.OpenComponent<MudTextField<string>>(70);
                    item.AddAttribute(71, "zaldetor-id", "alternative_scenario" + IndexSuffix + "_input");
                    item.AddAttribute(72, "Immediate", IsEditable);
                    item.AddAttribute(73, "Variant", Variant.Text);
                    item.AddAttribute(74, "Placeholder", "Enter alternative scenario");
                    item.AddAttribute(75, "For", (Expression<Func<string>>)(() => BaselineAssessmentQuestionFormModel.AlternativeScenario));
                    item.AddAttribute(76, "Lines", 6);
                    item.AddAttribute(77, "Class", "textarea-text-color texarea-resize");
                    item.AddAttribute(78, "ReadOnly", !IsEditable);
                    item.AddAttribute(79, "Value", BaselineAssessmentQuestionFormModel.AlternativeScenario);
                    item.AddAttribute(80, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BaselineAssessmentQuestionFormModel.AlternativeScenario = value));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Replaces whatever the user typed with BaselineScenarioDefault, without asking, and
        /// copies the default exactly as it is.
        /// </summary>
        private void SetBaselineScenarioDefault()
        {
            BaselineAssessmentQuestionFormModel.BaselineScenario = BaselineAssessmentQuestionFormModel.BaselineScenarioDefault;
        }

        /// <summary>
        /// Reads only AlternativeScenarioDefault, so each restore link resets only its own field.
        /// </summary>
        private void SetAlternativeScenarioDefault()
        {
            BaselineAssessmentQuestionFormModel.AlternativeScenario = BaselineAssessmentQuestionFormModel.AlternativeScenarioDefault;
        }

    }
}
