/*
 * Renders a MudBlazor grid form for a project's monitoring timeline: headings, three date pickers
 * and a review-frequency select, each bound to a field of ProjectTimelineInput. Every input shows
 * the model's current value and writes user changes straight back into that same model object
 * through its change callback, so whoever supplied the model sees the edits in place. Choosing a
 * frequency also runs OnMonitoringFrequencyChange, which derives the first review date from the
 * commencement date. IsEditable switches the inputs between interactive and disabled or read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public class ProjectTimelineMonitoringForm : ComponentBase
{
    [Parameter]
    public string Status { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to true, so a parent that omits it gets an editable form; it drives the Clearable,
    /// Disabled, ReadOnly and Editable attributes below.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Defaults to a fresh model so the bindings in BuildRenderTree have an object to read and
    /// write when no parent value is given.
    /// </summary>
    [Parameter]
    public ProjectTimelineFormModel ProjectTimelineInput { get; set; } = new();

    /// <summary>
    /// Sets FirstMonitoringDate to CommencementDate plus MonitoringFrequency months, read from the
    /// model rather than from the select's callback argument, so it uses whatever frequency
    /// ValueChanged has stored by then. Example: commencement 31 January with frequency 3 gives 30
    /// April, because DateTime.AddMonths clamps to the last day of the target month. Without a
    /// commencement date nothing changes and any earlier first monitoring date stays.
    /// </summary>
    void OnMonitoringFrequencyChange()
    {
        // Both conditions must hold; reading .Value on an empty nullable would throw.
        if (ProjectTimelineInput is not null && ProjectTimelineInput.CommencementDate.HasValue)
        {
            ProjectTimelineInput.FirstMonitoringDate = ProjectTimelineInput.CommencementDate.Value.AddMonths(ProjectTimelineInput.MonitoringFrequency);
        }
    }

    /// <summary>
    /// Builds the render tree by hand; each nested RenderFragment lambda runs on every render, so
    /// the displayed values always come from the current state of ProjectTimelineInput.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals that the renderer uses to match frames between
        // renders; a new element needs its own unused literal, not a computed one.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            grid.AddAttribute(3, "lg", 12);
            grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(5);
                item.AddAttribute(6, "Typo", Typo.h5);
                item.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(8, "<b>Project Timeline - Monitoring Timeline</b>")));
                item.CloseComponent();

                item.OpenComponent<MudText>(10);
                item.AddAttribute(11, "Typo", Typo.subtitle1);
                item.AddAttribute(12, "Class", "mb-8");
                // Added as raw markup, so the embedded line breaks and indentation are passed
                // through unchanged rather than escaped as text.
                item.AddAttribute(13, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(14, "\r\n            The Project Monitoring Timeline is the time range in which ZALDETOR will\r\n            review your practices changes on a periodic basis.\r\n        ")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(16);
            grid.AddAttribute(17, "lg", 12);
            grid.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(19);
                item.AddAttribute(20, "Typo", Typo.subtitle1);
                item.AddAttribute(21, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(22, "<b>Projected MINS measurement date</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(24);
            grid.AddAttribute(25, "lg", 12);
            grid.AddAttribute(26, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(27);
                item.AddAttribute(28, "Typo", Typo.subtitle1);
                item.AddAttribute(29, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(30, "Estimated Date of the Baseline Measurement")));
                item.CloseComponent();

                // Two-way binding pattern used by every picker here: Date supplies the current
                // value and DateChanged stores the picked value back into the model.
                item.OpenComponent<MudDatePicker>(32);
                item.AddAttribute(33, "zaldetor-id", "baseline_measurement_date_date");
                item.AddAttribute(34, "Placeholder", "Select estimated date of the baseline measurement");
                item.AddAttribute(35, "Clearable", IsEditable);
                item.AddAttribute(36, "Disabled", !IsEditable);
                // For names the bound model property as an expression, which MudBlazor uses to
                // link the input to that field for validation.
                item.AddAttribute(37, "For", (Expression<Func<DateTime?>>)(() => ProjectTimelineInput.BaselineMeasurementDate));
                item.AddAttribute(38, "Variant", Variant.Text);
                item.AddAttribute(39, "TitleDateFormat", "MMMM dd, yyyy");
                // With Editable false the user cannot type a date and must choose one from the
                // calendar.
                item.AddAttribute(40, "Editable", false);
                item.AddAttribute(41, "Date", ProjectTimelineInput.BaselineMeasurementDate);
                // Creating the callback with this as receiver makes the component re-render after
                // the assignment, so the picker shows the stored value.
                item.AddAttribute(42, "DateChanged", EventCallback.Factory.Create<DateTime?>(this,
                    value => ProjectTimelineInput.BaselineMeasurementDate = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(44);
            grid.AddAttribute(45, "lg", 12);
            grid.AddAttribute(46, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(47);
                item.AddAttribute(48, "Typo", Typo.subtitle1);
                item.AddAttribute(49, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(50, "Estimated Date of the First Measurement")));
                item.CloseComponent();

                item.OpenComponent<MudDatePicker>(52);
                item.AddAttribute(53, "zaldetor-id", "first_period_measurement_date_date");
                item.AddAttribute(54, "Placeholder", "Estimated date of the 1st period's measurement");
                item.AddAttribute(55, "Clearable", IsEditable);
                item.AddAttribute(56, "Disabled", !IsEditable);
                item.AddAttribute(57, "For", (Expression<Func<DateTime?>>)(() => ProjectTimelineInput.FirstPeriodMeasurementDate));
                item.AddAttribute(58, "Variant", Variant.Text);
                item.AddAttribute(59, "TitleDateFormat", "MMMM dd, yyyy");
                item.AddAttribute(60, "Editable", !IsEditable);
                item.AddAttribute(61, "Date", ProjectTimelineInput.FirstPeriodMeasurementDate);
                item.AddAttribute(62, "DateChanged", EventCallback.Factory.Create<DateTime?>(this,
                    value => ProjectTimelineInput.FirstPeriodMeasurementDate = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(64);
            grid.AddAttribute(65, "lg", 12);
            grid.AddAttribute(66, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(67);
                item.AddAttribute(68, "Typo", Typo.subtitle1);
                item.AddAttribute(69, "ChildContent", (RenderFragment)(text =>
                    text.AddMarkupContent(70, "<b>GHG Project Review Plan</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(72);
            grid.AddAttribute(73, "lg", 12);
            grid.AddAttribute(74, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(75);
                item.AddAttribute(76, "Typo", Typo.subtitle1);
                item.AddAttribute(77, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(78, "Project Review frequency")));
                item.CloseComponent();

                // Single-value select of a month count; Value and ValueChanged bind
                // MonitoringFrequency the same way the pickers bind their dates.
                item.OpenComponent<MudSelect<int>>(80);
                item.AddAttribute(81, "zaldetor-id", "monitoring_frequency_select");
                item.AddAttribute(82, "ReadOnly", !IsEditable);
                // This callback uses the parameterless overload, so the selected values passed in
                // are ignored and OnMonitoringFrequencyChange works only from the model; since
                // this component is the receiver, the derived first monitoring date appears on the
                // re-render that follows.
                item.AddAttribute(83, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<int>>(this, OnMonitoringFrequencyChange));
                item.AddAttribute(84, "Placeholder", "Choose from the list");
                item.AddAttribute(85, "SelectAll", true);
                item.AddAttribute(86, "Variant", Variant.Text);
                item.AddAttribute(87, "For", (Expression<Func<int>>)(() => ProjectTimelineInput.MonitoringFrequency));
                item.AddAttribute(88, "AnchorOrigin", Origin.BottomCenter);
                // The select shows the model's current frequency; only the values offered below
                // can be picked.
                item.AddAttribute(89, "Value", ProjectTimelineInput.MonitoringFrequency);
                item.AddAttribute(90, "ValueChanged", EventCallback.Factory.Create<int>(this,
                    value => ProjectTimelineInput.MonitoringFrequency = value));
                // The offered frequencies are 3, 6 and 12 months; picking 12 with a 1 March
                // commencement date yields a first review on 1 March of the next year.
                item.AddAttribute(91, "ChildContent", (RenderFragment)(options =>
                {
                    options.OpenComponent<MudSelectItem<int>>(92);
                    options.AddAttribute(93, "Value", 3);
                    options.AddAttribute(94, "ChildContent", (RenderFragment)(label => label.AddContent(95, "3 months")));
                    options.CloseComponent();

                    options.OpenComponent<MudSelectItem<int>>(97);
                    options.AddAttribute(98, "Value", 6);
                    options.AddAttribute(99, "ChildContent", (RenderFragment)(label => label.AddContent(100, "6 months")));
                    options.CloseComponent();

                    options.OpenComponent<MudSelectItem<int>>(102);
                    options.AddAttribute(103, "Value", 12);
                    options.AddAttribute(104, "ChildContent", (RenderFragment)(label => label.AddContent(105, "12 months")));
                    options.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(107);
            grid.AddAttribute(108, "lg", 12);
            grid.AddAttribute(109, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(110);
                item.AddAttribute(111, "Typo", Typo.subtitle1);
                item.AddAttribute(112, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(113, "Estimated Date of first Project Review")));
                item.CloseComponent();

                // Unlike the other pickers this one sets no Clearable attribute; its value can be
                // picked by hand, but a later frequency change with a commencement date present
                // overwrites it.
                item.OpenComponent<MudDatePicker>(115);
                item.AddAttribute(116, "zaldetor-id", "first_monitoring_date_date");
                item.AddAttribute(117, "Placeholder", "Select date of first project review");
                item.AddAttribute(118, "Disabled", !IsEditable);
                item.AddAttribute(119, "For", (Expression<Func<DateTime?>>)(() => ProjectTimelineInput.FirstMonitoringDate));
                item.AddAttribute(120, "Variant", Variant.Text);
                item.AddAttribute(121, "TitleDateFormat", "MMMM dd, yyyy");
                item.AddAttribute(122, "Editable", !IsEditable);
                // Reads FirstMonitoringDate on each render, so a value derived by
                // OnMonitoringFrequencyChange shows here without any extra wiring.
                item.AddAttribute(123, "Date", ProjectTimelineInput.FirstMonitoringDate);
                item.AddAttribute(124, "DateChanged", EventCallback.Factory.Create<DateTime?>(this,
                    value => ProjectTimelineInput.FirstMonitoringDate = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        // Closes the MudGrid opened first; every Open call in this method is paired with a Close
        // on the same builder, and the tree breaks if one is dropped.
        builder.CloseComponent();
    }
}
