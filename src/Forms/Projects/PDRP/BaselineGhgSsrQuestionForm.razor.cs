/*
 * Renders one GHG SSR question as a collapsible MudBlazor card. The header shows the Description
 * on a colored background next to a toggle button. While the card is open, the body holds an
 * Included/Excluded radio pair, the full description and, in one state, a justification text area.
 * The header color and the justification's visibility come from the model's Included and Immutable
 * flags. They are recomputed in OnParametersSet when the parent passes parameters and again in
 * OnChangeRadio after the user picks a radio, and all edits go directly into the shared model
 * object.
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
    public class BaselineGhgSsrQuestionForm : ComponentBase
    {
        /// <summary>
        /// Inline SVG markup used as the toggle button's icon while the card is open.
        /// </summary>
        private const string ArrowDropDownIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>";

        /// <summary>
        /// Inline SVG markup used as the toggle button's icon while the card is closed.
        /// </summary>
        private const string ArrowRightIcon = "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>";

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public ProjectBaselineGhgSsrQuestionFormModel ProjectBaselineGhgSsrQuestion { get; set; } = new ProjectBaselineGhgSsrQuestionFormModel();

        [Parameter]
        public int? Index { get; set; }


        /// <summary>
        /// The collapsed state belongs only to this component: it starts false, so every card first
        /// renders closed, and new parameters from the parent do not reset it.
        /// </summary>
        private bool isOpen;

        /// <summary>
        /// Public, but recomputed from the model in OnParametersSet and OnChangeRadio, so any value
        /// a caller assigns is overwritten at the next parameter set.
        /// </summary>
        public string ColorBox { get; set; } = "";

        /// <summary>
        /// Derived flag with the same lifecycle as ColorBox; a caller's assignment does not survive
        /// the next parameter set.
        /// </summary>
        public bool ShowJustification { get; set; } = false;

        private string IndexSuffix => Index.HasValue ? $"_{Index}" : string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Square", true);
            builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            builder.AddAttribute(3, "Elevation", 0);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(5);
                card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
                // An empty ColorBox falls back to the theme's primary color; otherwise the hex
                // value from GetColorForBox becomes the header background.
                card.AddAttribute(7, "Style", "background-color: " + (!string.IsNullOrEmpty(ColorBox) ? ColorBox : "var(--mud-palette-primary)") + ";");
                card.AddAttribute(8, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudText>(9);
                    // The header copy of Description is cut to one line with an ellipsis; the card
                    // body repeats the full text.
                    header.AddAttribute(10, "Style", "color: white; overflow: hidden; text-overflow: ellipsis; white-space: nowrap;");
                    header.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, ProjectBaselineGhgSsrQuestion.Description)));
                    header.CloseComponent();

                    header.OpenComponent<MudIconButton>(14);
                    header.AddAttribute(15, "zaldetor-id", $"{ProjectBaselineGhgSsrQuestion.Id}_open{IndexSuffix}_btn");
                    header.AddAttribute(16, "Variant", Variant.Text);
                    header.AddAttribute(17, "Style", "color: white;");
                    header.AddAttribute(18, "Class", "mr-4");
                    header.AddAttribute(19, "Icon", isOpen ? ArrowDropDownIcon : ArrowRightIcon);
                    // Only flips isOpen; the EventCallback then re-renders this component, which
                    // swaps the icon and adds or removes the card body.
                    header.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => { isOpen = !isOpen; }));
                    header.CloseComponent();
                }));
                card.CloseComponent();

                // While the card is closed, the body is not rendered at all, so the radios and the
                // justification field are missing from the page and their zaldetor-ids cannot be
                // found.
                if (isOpen)
                {
                    card.OpenComponent<MudCardContent>(21);
                    card.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<MudGrid>(23);
                        content.AddAttribute(24, "Class", "pa-3");
                        content.AddAttribute(25, "ChildContent", (RenderFragment)(grid =>
                        {
                            grid.OpenComponent<MudItem>(26);
                            grid.AddAttribute(27, "lg", 12);
                            grid.AddAttribute(28, "ChildContent", (RenderFragment)(item =>
                            {
                                item.OpenElement(29, "div");
                                item.AddAttribute(30, "class", "spread-content center-content-vertical");
                                item.OpenComponent<MudRadioGroup<bool>>(31);
                                item.AddAttribute(32, "zaldetor-id", $"{ProjectBaselineGhgSsrQuestion.Id}_included{IndexSuffix}_radio");
                                item.AddAttribute(33, "For", (Expression<Func<bool>>)(() => ProjectBaselineGhgSsrQuestion.Included));
                                item.AddAttribute(34, "Value", ProjectBaselineGhgSsrQuestion.Included);
                                // Changes go through OnChangeRadio rather than a plain setter,
                                // because the header color and the justification's visibility
                                // depend on Included and must be recomputed with it.
                                item.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<bool>(this, OnChangeRadio));
                                item.AddAttribute(36, "ChildContent", (RenderFragment)(group =>
                                {
                                    group.OpenComponent<MudRadio<bool>>(37);
                                    // Both radios are disabled in read-only forms and for
                                    // Immutable questions, so an Immutable question keeps the
                                    // Included value the model arrived with.
                                    group.AddAttribute(38, "Disabled", !IsEditable || ProjectBaselineGhgSsrQuestion.Immutable);
                                    group.AddAttribute(39, "Color", Color.Secondary);
                                    group.AddAttribute(40, "Value", true);
                                    group.AddAttribute(41, "ChildContent", (RenderFragment)(radio => radio.AddContent(42, "Included")));
                                    group.CloseComponent();

                                    group.OpenComponent<MudRadio<bool>>(44);
                                    group.AddAttribute(45, "Disabled", !IsEditable || ProjectBaselineGhgSsrQuestion.Immutable);
                                    group.AddAttribute(46, "Color", Color.Secondary);
                                    group.AddAttribute(47, "Value", false);
                                    group.AddAttribute(48, "ChildContent", (RenderFragment)(radio => radio.AddContent(49, "Excluded")));
                                    group.CloseComponent();
                                }));
                                item.CloseComponent();
                                item.CloseElement();

                                item.OpenComponent<MudText>(51);
                                item.AddAttribute(52, "Class", "mt-3 mb-4");
                                item.AddAttribute(53, "Style", "font-size: 14px; color: #3D5265BF;");
                                item.AddAttribute(54, "Typo", Typo.body1);
                                item.AddAttribute(55, "ChildContent", (RenderFragment)(text => text.AddContent(56, ProjectBaselineGhgSsrQuestion.Description)));
                                item.CloseComponent();

                                // ShowJustification is used as last computed; a change made to the
                                // model from outside has no effect until OnParametersSet or
                                // OnChangeRadio runs.
                                if (ShowJustification)
                                {
                                    item.OpenComponent<MudText>(57);
                                    item.AddAttribute(58, "Class", "mt-4");
                                    item.AddAttribute(59, "ChildContent", (RenderFragment)(text => text.AddContent(60, "Justification")));
                                    item.CloseComponent();

                                    item.OpenComponent<MudTextField<string>>(62);
                                    item.AddAttribute(63, "zaldetor-id", $"{ProjectBaselineGhgSsrQuestion.Id}_justification{IndexSuffix}_radio");
                                    item.AddAttribute(64, "Placeholder", "Enter justification");
                                    item.AddAttribute(65, "Immediate", IsEditable);
                                    item.AddAttribute(66, "Variant", Variant.Text);
                                    item.AddAttribute(67, "Class", "textarea-text-color texarea-resize");
                                    item.AddAttribute(68, "For", (Expression<Func<string>>)(() => ProjectBaselineGhgSsrQuestion.Justification));
                                    item.AddAttribute(69, "Lines", 6);
                                    item.AddAttribute(70, "ReadOnly", !IsEditable);
                                    item.AddAttribute(71, "Value", ProjectBaselineGhgSsrQuestion.Justification);
                                    // Switching to Included hides this field but leaves
                                    // Justification untouched, so earlier text stays in the model.
                                    item.AddAttribute(72, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ProjectBaselineGhgSsrQuestion.Justification = value));
                                    item.CloseComponent();
                                }
                            }));
                            grid.CloseComponent();
                        }));
                        content.CloseComponent();
                    }));
                    card.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs before the first render and again whenever the parent re-renders with parameters,
        /// so the derived state catches up with a replaced or externally changed model only at
        /// those points.
        /// </summary>
        protected override void OnParametersSet()
        {
            ColorBox = GetColorForBox(ProjectBaselineGhgSsrQuestion);
            ShowJustification = GetShowJustificationForComponent(ProjectBaselineGhgSsrQuestion);
        }

        /// <summary>
        /// Stores the chosen value in the shared model first, because both helpers read Included,
        /// then recomputes the derived state and requests a re-render.
        /// </summary>
        private void OnChangeRadio(bool e)
        {
            ProjectBaselineGhgSsrQuestion.Included = e;
            ColorBox = GetColorForBox(ProjectBaselineGhgSsrQuestion);
            ShowJustification = GetShowJustificationForComponent(ProjectBaselineGhgSsrQuestion);
            this.StateHasChanged();
        }

        /// <summary>
        /// Included is checked first, so it wins over Immutable: Included true gives green whatever
        /// Immutable is, Included false with Immutable true gives red, and both false give yellow.
        /// </summary>
        private String GetColorForBox(ProjectBaselineGhgSsrQuestionFormModel arg)
        {
            if (arg.Included)
                return "#00A17E"; //green
            if (arg.Immutable)
                return "#C0504E"; //red

            return "#FFCB2B";     //yellow
        }

        /// <summary>
        /// Returns true only when both flags are false, which is the same case that GetColorForBox
        /// colors yellow. For example, Included false with Immutable true gives false.
        /// </summary>
        private bool GetShowJustificationForComponent(ProjectBaselineGhgSsrQuestionFormModel arg)
        {
            if (arg.Included || arg.Immutable)
                return false;

            return true;
        }

    }
}
