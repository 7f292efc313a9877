/*
 * Renders the water-use (irrigation) part of a greenhouse-gas form and keeps a list of per-event
 * irrigation entries in step with the parent through two-way parameters. The shared Irrigation
 * model holds the default method, water source, pumping depth, horizontal distance and power
 * source, while Irrigations holds one entry per event and is rebuilt from those defaults whenever
 * the event count changes. OnParametersSet seeds the private fields once from the first incoming
 * entry, and the change handlers then write to the private fields, raise the matching Changed
 * callbacks and decide which inputs are drawn. The private fields irrigationNotApplicable,
 * irrigationEmissionsBasedOnId and irrigationEvents control the rendering, not the bound
 * parameters. Each visible event is shown by an IrrigationView child that gets the shared
 * defaults, its own entry and a removal callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    /// <summary>
    /// Builds its markup in code rather than in a template, and calls OpenDialog from two info
    /// links, which is not declared in this class.
    /// </summary>
    public class WaterUseDetailsView : CommonDialogComponent
    {
        /// <summary>
        /// Handles the Not Applicable checkbox. It writes the private field that drives rendering,
        /// copies it into the bound parameter, and reports it through
        /// IrrigationNotApplicableChanged. When the box is checked it also drops every entry and
        /// resets the event count. Unchecking does not rebuild entries: the user must enter an
        /// event count again. The checkbox callback calls this without awaiting, so the parent
        /// notifications finish after the callback has returned.
        /// </summary>
        public async void IsApplicable(bool value)
        {
            irrigationNotApplicable = value;
            // The parameter is mirrored so that the value reported to the parent and the value
            // held here agree until the parent passes parameters again.
            IrrigationNotApplicable = irrigationNotApplicable;
            await IrrigationNotApplicableChanged.InvokeAsync(IrrigationNotApplicable);
            if (IrrigationNotApplicable)
            {
                // A new list is assigned rather than clearing the old one, so the list object the
                // parent passed in is left unchanged and the parent receives a different, empty
                // instance.
                Irrigations = new List<IrrigationFormModel>();
                // Resetting the counter makes the numeric field show 0 and keeps the per-event
                // loop in the render from drawing anything.
                irrigationEvents = 0;
                await IrrigationsChanged.InvokeAsync(Irrigations);
            }
        }

        /// <summary>
        /// Passed to every IrrigationView as its removal action. It removes the given entry from
        /// the list, reports the shorter list to the parent and lowers the visible event count by
        /// one, so the Events field and the number of rendered views both shrink together. For
        /// example, with 3 events, removing one leaves 2 entries and irrigationEvents at 2.
        /// </summary>
        public async void OnRemoveIrrigation(IrrigationFormModel irrigation)
        {
            // The guard keeps the counter from going below zero. When it is already 0, nothing is
            // removed and only a re-render happens.
            if (irrigationEvents > 0)
            {
                // List.Remove drops the first element equal to the argument. The counter below is
                // lowered whether or not an element was found.
                Irrigations.Remove(irrigation);
                await IrrigationsChanged.InvokeAsync(Irrigations);
                irrigationEvents -= 1;
            }
            // The child calls this through a plain Action, not an EventCallback, so the renderer
            // does not re-render this component by itself. Without this call the removed entry
            // would stay on screen.
            StateHasChanged();
        }

        /// <summary>
        /// Handles the Emissions based on select. A non-empty code is stored and sent to the parent
        /// as an integer. When the stored code is "1", the pumping depth and horizontal distance on
        /// the shared model are reset to 0 m, and those are the fields that only "1" shows. For
        /// example, picking "1" again after entering a 12 m depth puts the depth back to 0 m.
        /// </summary>
        private async void OnIrrigationTypeValueChanged(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                irrigationEmissionsBasedOnId = value;
                // Convert.ToInt32 on the string code throws FormatException if a code from
                // IrrigationCalculationType is not numeric.
                await OnIrrigationTypeChange.InvokeAsync(Convert.ToInt32(irrigationEmissionsBasedOnId));
            }
            // This test uses the stored code, so an empty selection keeps the earlier choice and,
            // if that was "1", still resets both distances.
            if (irrigationEmissionsBasedOnId == "1")
            {
                // Only the shared defaults are reset. Entries already in Irrigations keep their
                // own depth and distance until the event count is changed and the list is rebuilt.
                Irrigation.pumping_depth = new CommonFormModel
                {
                    Value = 0,
                    Unit = "m"
                };
                Irrigation.horizontal_distance = new CommonFormModel
                {
                    Value = 0,
                    Unit = "m"
                };
            }
        }

        /// <summary>
        /// Handles the Events field, which is limited to 0–100. A positive value throws away the
        /// current list and builds a new one with one entry per event, each a copy of the shared
        /// defaults, so any per-event edits are lost. A value of 0 changes nothing: the old entries
        /// and counter stay as they were. The field is a double, so the loop counts up to the next
        /// whole number. For example, 2.5 gives i = 0, 1, 2, which is 3 entries, while
        /// irrigationEvents stays 2.5 and the render shows only events 1 and 2.
        /// </summary>
        private async void OnEventValueChanged(double value)
        {
            if (value > 0)
            {
                Irrigations = new List<IrrigationFormModel>();
                // The raw value is kept, not the number of entries built, because the render
                // compares each event number against this counter.
                irrigationEvents = value;
                for (int i = 0; i < value; i++)
                {
                    int count = i + 1;
                    // Depth and distance are copied into new CommonFormModel objects, so editing
                    // one event's depth does not change the shared defaults or the other events.
                    // When Irrigation is null, every numeric field falls back to 0 and units fall
                    // back to an empty string.
                    Irrigations.Add(new IrrigationFormModel
                    {
                        method = Convert.ToInt32(Irrigation?.method ?? 0),
                        pumping_depth = new CommonFormModel { Value = Convert.ToDouble(Irrigation?.pumping_depth.Value ?? 0), Unit = Convert.ToString(Irrigation?.pumping_depth.Unit ?? string.Empty) },
                        horizontal_distance = new CommonFormModel { Value = Convert.ToDouble(Irrigation?.horizontal_distance.Value ?? 0), Unit = Convert.ToString(Irrigation?.horizontal_distance.Unit ?? string.Empty) },
                        power_source = Convert.ToInt32(Irrigation?.power_source ?? 0),
                        water_source = Convert.ToInt32(Irrigation?.water_source ?? 0)
                    });
                }

                // The parent is told only after the whole list is built, so it never receives a
                // partly filled list.
                await IrrigationsChanged.InvokeAsync(Irrigations);
            }
        }

        /// <summary>
        /// Lays out the section in a grid. A heading with an info link comes first, then the Not
        /// Applicable checkbox. When the section applies, it shows the emission basis, event count,
        /// method, water source, the optional pumping inputs, power source and one IrrigationView
        /// per event. The integer first argument of each builder call is a sequence number the
        /// renderer uses to diff output, and each one must stay fixed to its call site for diffing
        /// to work.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudGrid>(0);
            __builder.AddAttribute(1, "Class", "mt-8");
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudItem>(3);
                __builder2.AddAttribute(4, "lg", 12);
                __builder2.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(6, "div");
                    __builder3.AddAttribute(7, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudText>(8);
                    __builder3.AddAttribute(9, "Typo", global::MudBlazor.Typo.h5);
                    __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(11, "<b>5. Water Use</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(12, "\r\n            ");
                    __builder3.OpenComponent<MudLink>(13);
                    __builder3.AddAttribute(14, "Class", "ml-2");
                    // The info link opens a dialog with guidance on entering energy use. It asks
                    // users not to count irrigation energy in both section 4 and section 5.
                    __builder3.AddAttribute(15, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(() =>
                    {
                        OpenDialog(
@"*** Please ensure that irrigation energy is not double counted in section 4 and 5 ***
Be sure the energy use corresponds to the number of acres or hectares input in the ""growing area"". If your growing are is one hectare, input the energy per hectare per year. If your growing area is the whole farm, input the energy used on the whole farm per year.

Possible energy sources are electricity, gas, wood and fuels. This includes energy used on site for such things as irrigation, lighting, ventilation and the like but should also include energy used by contractors.

Excluded is energy used for transport off-farm. This transport energy is included in the ""Transport"" section.

If it is difficult to determine the energy used by the single product you are evaluating (relative to the other products you also grow), use the machinery emission calculator, ask an advisor or estimate the energy use of this product relative to others based on land area, volume or economic value. Please use the ""comments"" section to explain your allocation approach. For example you might write, ""My total on-farm electricity use was 1000 kWh. This crop accounted for half of my land area this year and both crops utilized energy about equally so this crop used about 500 kWh per year for the acres included in this evaluation.""");
                    }
                    )));
                    __builder3.AddAttribute(16, "Underline", global::MudBlazor.Underline.Always);
                    __builder3.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudIcon>(18);
                        __builder4.AddAttribute(19, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                        __builder4.AddAttribute(20, "Color", global::MudBlazor.Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(21, "\r\n\r\n    ");
                __builder2.OpenComponent<MudItem>(22);
                __builder2.AddAttribute(23, "lg", 12);
                __builder2.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudText>(25);
                    __builder3.AddAttribute(26, "Typo", global::MudBlazor.Typo.h6);
                    __builder3.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(28, "<b>5.1 Irrigation events</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(29, "\r\n        ");
                    __builder3.OpenComponent<MudText>(30);
                    __builder3.AddAttribute(31, "Typo", global::MudBlazor.Typo.subtitle1);
                    __builder3.AddAttribute(32, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(33, "If calculating GHG AND irrigation energy is not captured in section 4.1, use this estimator for irrigation energy. If calculating water metrics, use this to enter water quantity. You may add multiple entries with different methods of irrigation and sources of water.");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(34, "\r\n\r\n    ");
                __builder2.OpenComponent<MudItem>(35);
                __builder2.AddAttribute(36, "lg", 8);
                __builder2.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The checkbox shows the private flag, not the IrrigationNotApplicable
                    // parameter. Changes go through IsApplicable so that the list is cleared
                    // together with the flag.
                    __builder3.OpenComponent<MudCheckBox<bool>>(38);
                    __builder3.AddAttribute(39, "zaldetor-id", "irrigation_not_applicable_check");
                    // Every input in the section uses !IsEditable the same way, so one parameter
                    // switches the whole section to read-only.
                    __builder3.AddAttribute(40, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(41, "Value", irrigationNotApplicable);
                    __builder3.AddAttribute(42, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, new Action<bool>((value) =>
                    {
                        IsApplicable(value);
                    }
                    )));
                    __builder3.AddAttribute(43, "Color", global::MudBlazor.Color.Primary);
                    __builder3.AddAttribute(44, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(45, "\r\n            Not Applicable\r\n        ");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // Everything from here to the end of the grid is drawn only when the section
                // applies. While the box is checked, only the heading, the help text and the
                // checkbox are shown.
                if (irrigationNotApplicable == false)
                {
                    __builder2.OpenComponent<MudItem>(46);
                    __builder2.AddAttribute(47, "lg", 12);
                    __builder2.AddAttribute(48, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(49);
                        __builder3.AddAttribute(50, "Typo", global::MudBlazor.Typo.subtitle1);
                        __builder3.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(52, "Emissions based on");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(53, "\r\n            ");
                        // The emission-basis select offers the codes from
                        // IrrigationCalculationType. Its value is the private code, which starts
                        // empty, so the placeholder shows until a choice is made or
                        // OnParametersSet infers "1".
                        __builder3.OpenComponent<MudSelect<string>>(54);
                        __builder3.AddAttribute(55, "zaldetor-id", "irrigation_emissions_based_on_id_select");
                        __builder3.AddAttribute(56, "ReadOnly", !IsEditable);
                        __builder3.AddAttribute(57, "Value", irrigationEmissionsBasedOnId);
                        __builder3.AddAttribute(58, "Variant", global::MudBlazor.Variant.Text);
                        // For points MudBlazor at the member the field edits so validation
                        // messages can be matched to it. It does not perform the binding, which is
                        // done by Value and ValueChanged.
                        __builder3.AddAttribute(59, "For", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => irrigationEmissionsBasedOnId));
                        __builder3.AddAttribute(60, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, new Action<string>((s) =>
                        {
                            OnIrrigationTypeValueChanged(s);
                        }
                        )));
                        __builder3.AddAttribute(61, "Placeholder", "Choose emission based on");
                        __builder3.AddAttribute(62, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                        __builder3.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (var item in IrrigationSelect.IrrigationCalculationType)
                            {
                                __builder4.OpenComponent<MudSelectItem<string>>(64);
                                __builder4.AddAttribute(65, "Value", item.Code);
                                __builder4.AddAttribute(66, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(67, item.Content);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<MudItem>(68);
                    __builder2.AddAttribute(69, "lg", 12);
                    __builder2.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(71);
                        __builder3.AddAttribute(72, "Typo", global::MudBlazor.Typo.subtitle1);
                        __builder3.AddAttribute(73, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(74, "Events");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(75, "\r\n            ");
                        // Min 0 and Max 100 clamp what the field passes to OnEventValueChanged, so
                        // at most 100 entries are ever built from this input.
                        __builder3.OpenComponent<MudNumericField<double>>(76);
                        __builder3.AddAttribute(77, "zaldetor-id", "irrigation_events_input");
                        __builder3.AddAttribute(78, "Min", 0d);
                        __builder3.AddAttribute(79, "Max", 100d);
                        __builder3.AddAttribute(80, "ReadOnly", !IsEditable);
                        __builder3.AddAttribute(81, "HideSpinButtons", true);
                        __builder3.AddAttribute(82, "Placeholder", "Enter event");
                        __builder3.AddAttribute(83, "For", (System.Linq.Expressions.Expression<System.Func<System.Double>>)(() => irrigationEvents));
                        __builder3.AddAttribute(84, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, new Action<double>((s) =>
                        {
                            // The value is not written straight to irrigationEvents.
                            // OnEventValueChanged updates both the counter and the list together.
                            OnEventValueChanged(s);
                        }
                        )));
                        __builder3.AddAttribute(85, "Value", irrigationEvents);
                        __builder3.AddAttribute(86, "Variant", global::MudBlazor.Variant.Text);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<MudItem>(87);
                    __builder2.AddAttribute(88, "lg", 12);
                    __builder2.AddAttribute(89, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(90);
                        __builder3.AddAttribute(91, "Typo", global::MudBlazor.Typo.subtitle1);
                        __builder3.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(93, "Method");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(94, "\r\n            ");
                        __builder3.OpenComponent<MudSelect<int>>(95);
                        __builder3.AddAttribute(96, "zaldetor-id", "irrigation_method_select");
                        __builder3.AddAttribute(97, "ReadOnly", !IsEditable);
                        // ToStringFunc turns the stored integer code into the label shown in the
                        // closed select. Code 0 shows as empty, so the placeholder text appears
                        // instead.
                        __builder3.AddAttribute(98, "ToStringFunc", method);
                        __builder3.AddAttribute(99, "Variant", global::MudBlazor.Variant.Text);
                        __builder3.AddAttribute(100, "For", (System.Linq.Expressions.Expression<System.Func<System.Int32>>)(() => Irrigation.method));
                        __builder3.AddAttribute(101, "Placeholder", "Choose method");
                        __builder3.AddAttribute(102, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                        __builder3.AddAttribute(103, "Value", Irrigation.method);
                        // A new method is written to the shared defaults and to every existing
                        // entry, so all events follow the method chosen here. Water source, power
                        // source and the distances only change the shared defaults.
                        __builder3.AddAttribute(104, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => { Irrigation.method = __value; foreach (var e in Irrigations) e.method = __value; }, Irrigation.method)));
                        __builder3.AddAttribute(105, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (var item in IrrigationSelect.IrrigationMethod)
                            {
                                __builder4.OpenComponent<MudSelectItem<int>>(106);
                                // Option codes are kept as strings in IrrigationSelect and parsed
                                // here. int.Parse throws if any code is not an integer, which
                                // would stop the render.
                                __builder4.AddAttribute(107, "Value", int.Parse(item.Code));
                                __builder4.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(109, item.Content);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<MudItem>(110);
                    __builder2.AddAttribute(111, "lg", 12);
                    __builder2.AddAttribute(112, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(113);
                        __builder3.AddAttribute(114, "Typo", global::MudBlazor.Typo.h6);
                        __builder3.AddAttribute(115, "Class", "mt-2");
                        __builder3.AddAttribute(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(117, "Default water source and water pumping parameters.");
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<MudItem>(118);
                    __builder2.AddAttribute(119, "lg", 12);
                    __builder2.AddAttribute(120, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(121);
                        __builder3.AddAttribute(122, "Typo", global::MudBlazor.Typo.subtitle1);
                        __builder3.AddAttribute(123, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(124, "Water source");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(125, "\r\n            ");
                        __builder3.OpenComponent<MudSelect<int>>(126);
                        __builder3.AddAttribute(127, "zaldetor-id", "irrigation_water_source_select");
                        __builder3.AddAttribute(128, "ReadOnly", !IsEditable);
                        __builder3.AddAttribute(129, "ToStringFunc", water_source);
                        __builder3.AddAttribute(130, "Variant", global::MudBlazor.Variant.Text);
                        __builder3.AddAttribute(131, "For", (System.Linq.Expressions.Expression<System.Func<System.Int32>>)(() => Irrigation.water_source));
                        __builder3.AddAttribute(132, "Placeholder", "Choose water source");
                        __builder3.AddAttribute(133, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                        __builder3.AddAttribute(134, "Value", Irrigation.water_source);
                        // Only the shared default changes here. Existing entries keep their water
                        // source until the event count is entered again and the list is rebuilt
                        // from the defaults.
                        __builder3.AddAttribute(135, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.water_source = __value, Irrigation.water_source)));
                        __builder3.AddAttribute(136, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (var item in IrrigationSelect.IrrigationWaterSource)
                            {
                                __builder4.OpenComponent<MudSelectItem<int>>(137);
                                __builder4.AddAttribute(138, "Value", int.Parse(item.Code));
                                __builder4.AddAttribute(139, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(140, item.Content);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    // Pumping depth and horizontal distance are only asked for under emission
                    // basis "1". OnIrrigationTypeValueChanged and OnParametersSet both make sure
                    // the two CommonFormModel objects exist before these inputs read them.
                    if (irrigationEmissionsBasedOnId == "1")
                    {
                        __builder2.OpenComponent<MudItem>(141);
                        __builder2.AddAttribute(142, "lg", 12);
                        __builder2.AddAttribute(143, "Class", "pb-0");
                        __builder2.AddAttribute(144, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenElement(145, "div");
                            __builder3.AddAttribute(146, "class", "d-flex align-items-center");
                            __builder3.OpenComponent<MudText>(147);
                            __builder3.AddAttribute(148, "Typo", global::MudBlazor.Typo.subtitle1);
                            __builder3.AddAttribute(149, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.AddContent(150, "Pumping depth");
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(151, "\r\n                    ");
                            __builder3.OpenComponent<MudLink>(152);
                            __builder3.AddAttribute(153, "Class", "ml-2");
                            __builder3.AddAttribute(154, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(() =>
                            {
                                // Shows a short explanation that the depth means the depth of the
                                // water table.
                                OpenDialog("Depth of the water table");
                            }
                            )));
                            __builder3.AddAttribute(155, "Underline", global::MudBlazor.Underline.Always);
                            __builder3.AddAttribute(156, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudIcon>(157);
                                __builder4.AddAttribute(158, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                                __builder4.AddAttribute(159, "Color", global::MudBlazor.Color.Primary);
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(160, "\r\n            ");
                        __builder2.OpenComponent<MudItem>(161);
                        __builder2.AddAttribute(162, "lg", 6);
                        __builder2.AddAttribute(163, "Class", "pt-0");
                        __builder2.AddAttribute(164, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudNumericField<double>>(165);
                            __builder3.AddAttribute(166, "zaldetor-id", "irrigation_pumping_depth_value_input");
                            __builder3.AddAttribute(167, "ReadOnly", !IsEditable);
                            __builder3.AddAttribute(168, "HideSpinButtons", true);
                            __builder3.AddAttribute(169, "Placeholder", "Enter pumping depth value");
                            __builder3.AddAttribute(170, "Variant", global::MudBlazor.Variant.Text);
                            // Reads Irrigation.pumping_depth.Value directly, so pumping_depth must
                            // not be null whenever this block is drawn.
                            __builder3.AddAttribute(171, "Value", Irrigation.pumping_depth.Value);
                            // Edits go only to the shared model. IrrigationView children receive
                            // the same object as IrrigationCommon, so they see the change on their
                            // next render.
                            __builder3.AddAttribute(172, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.pumping_depth.Value = __value, Irrigation.pumping_depth.Value)));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(173, "\r\n            ");
                        __builder2.OpenComponent<MudItem>(174);
                        __builder2.AddAttribute(175, "lg", 6);
                        __builder2.AddAttribute(176, "Class", "pt-0");
                        __builder2.AddAttribute(177, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudSelect<string>>(178);
                            __builder3.AddAttribute(179, "zaldetor-id", "irrigation_pumping_depth_unit_select");
                            __builder3.AddAttribute(180, "ReadOnly", !IsEditable);
                            __builder3.AddAttribute(181, "Variant", global::MudBlazor.Variant.Text);
                            __builder3.AddAttribute(182, "For", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Irrigation.pumping_depth.Unit));
                            __builder3.AddAttribute(183, "Placeholder", "Choose pumping depth unit");
                            __builder3.AddAttribute(184, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                            __builder3.AddAttribute(185, "Value", Irrigation.pumping_depth.Unit);
                            __builder3.AddAttribute(186, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.pumping_depth.Unit = __value, Irrigation.pumping_depth.Unit)));
                            __builder3.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                // Unit options come from IrrigationPumpingUnit. The reset in
                                // OnIrrigationTypeValueChanged sets the unit to "m", which matches
                                // an option only if that list contains the code "m".
                                foreach (var item in IrrigationSelect.IrrigationPumpingUnit)
                                {
                                    __builder4.OpenComponent<MudSelectItem<string>>(188);
                                    __builder4.AddAttribute(189, "Value", item.Code);
                                    __builder4.AddAttribute(190, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                        __builder5.AddContent(191, item.Content);
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                }
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.OpenComponent<MudItem>(192);
                        __builder2.AddAttribute(193, "lg", 12);
                        __builder2.AddAttribute(194, "Class", "pb-0");
                        __builder2.AddAttribute(195, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudText>(196);
                            __builder3.AddAttribute(197, "Typo", global::MudBlazor.Typo.subtitle1);
                            __builder3.AddAttribute(198, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.AddContent(199, "Horizontal distance");
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(200, "\r\n            ");
                        __builder2.OpenComponent<MudItem>(201);
                        __builder2.AddAttribute(202, "lg", 6);
                        __builder2.AddAttribute(203, "Class", "pt-0");
                        __builder2.AddAttribute(204, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudNumericField<double>>(205);
                            __builder3.AddAttribute(206, "zaldetor-id", "irrigation_horizontal_distance_value_input");
                            // As with depth, this reads horizontal_distance without a null check
                            // and relies on the same setup steps.
                            __builder3.AddAttribute(207, "For", (System.Linq.Expressions.Expression<System.Func<System.Double>>)(() => Irrigation.horizontal_distance.Value));
                            __builder3.AddAttribute(208, "ReadOnly", !IsEditable);
                            __builder3.AddAttribute(209, "HideSpinButtons", true);
                            __builder3.AddAttribute(210, "Placeholder", "Enter horizontal distance value");
                            __builder3.AddAttribute(211, "Variant", global::MudBlazor.Variant.Text);
                            __builder3.AddAttribute(212, "Value", Irrigation.horizontal_distance.Value);
                            // Like the depth field, this writes only to the shared default, and
                            // existing entries are not updated.
                            __builder3.AddAttribute(213, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.horizontal_distance.Value = __value, Irrigation.horizontal_distance.Value)));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(214, "\r\n            ");
                        __builder2.OpenComponent<MudItem>(215);
                        __builder2.AddAttribute(216, "lg", 6);
                        __builder2.AddAttribute(217, "Class", "pt-0");
                        __builder2.AddAttribute(218, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudSelect<string>>(219);
                            __builder3.AddAttribute(220, "zaldetor-id", "irrigation_horizontal_distance_unit_select");
                            __builder3.AddAttribute(221, "ReadOnly", !IsEditable);
                            __builder3.AddAttribute(222, "Variant", global::MudBlazor.Variant.Text);
                            __builder3.AddAttribute(223, "For", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Irrigation.horizontal_distance.Unit));
                            __builder3.AddAttribute(224, "Placeholder", "Choose orizontal distance unit");
                            __builder3.AddAttribute(225, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                            __builder3.AddAttribute(226, "Value", Irrigation.horizontal_distance.Unit);
                            __builder3.AddAttribute(227, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.horizontal_distance.Unit = __value, Irrigation.horizontal_distance.Unit)));
                            __builder3.AddAttribute(228, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (var item in IrrigationSelect.IrrigationDistanceUnit)
                            {
                                __builder4.OpenComponent<MudSelectItem<string>>(229);
                                __builder4.AddAttribute(230, "Value", item.Code);
                                __builder4.AddAttribute(231, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(232, item.Content);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenComponent<MudItem>(233);
                    __builder2.AddAttribute(234, "lg", 12);
                    __builder2.AddAttribute(235, "Class", "pb-3");
                    __builder2.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudText>(237);
                        __builder3.AddAttribute(238, "Typo", global::MudBlazor.Typo.subtitle1);
                        __builder3.AddAttribute(239, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(240, "Power source");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(241, "\r\n            ");
                        __builder3.OpenComponent<MudSelect<int>>(242);
                        __builder3.AddAttribute(243, "zaldetor-id", "irrigation_power_source_select");
                        __builder3.AddAttribute(244, "ReadOnly", !IsEditable);
                        // Uses the power_source lookup so the closed select shows a label, or
                        // nothing for code 0.
                        __builder3.AddAttribute(245, "ToStringFunc", power_source);
                        __builder3.AddAttribute(246, "Variant", global::MudBlazor.Variant.Text);
                        __builder3.AddAttribute(247, "For", (System.Linq.Expressions.Expression<System.Func<System.Int32>>)(() => Irrigation.power_source));
                        __builder3.AddAttribute(248, "Placeholder", "Choose power source");
                        __builder3.AddAttribute(249, "AnchorOrigin", global::MudBlazor.Origin.BottomCenter);
                        __builder3.AddAttribute(250, "Value", Irrigation.power_source);
                        // Changes reach existing entries only after the list is rebuilt by
                        // OnEventValueChanged.
                        __builder3.AddAttribute(251, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.power_source = __value, Irrigation.power_source)));
                        __builder3.AddAttribute(252, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (var item in IrrigationSelect.IrrigationPowerSource)
                            {
                                __builder4.OpenComponent<MudSelectItem<int>>(253);
                                __builder4.AddAttribute(254, "Value", int.Parse(item.Code));
                                __builder4.AddAttribute(255, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(256, item.Content);
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    // Draws one IrrigationView per entry. The outer count check skips the loop
                    // when the list is empty, for example after the box has been checked.
                    if (Irrigations.Count > 0)
                    {
                        for (int i = 0; i < Irrigations.Count; i++)
                        {
                            // The child-content lambda runs after the loop has finished. Copying i
                            // into a new local gives each lambda its own index. Capturing i itself
                            // would leave every lambda seeing Irrigations.Count, which is past the
                            // end of the list.
                            var index = i;
                            var count = i + 1;
                            // The list can hold more entries than the counter allows. For example,
                            // with 2.5 events there are 3 entries but only events 1 and 2 pass
                            // this test.
                            if (count <= irrigationEvents)
                            {
                                __builder2.OpenComponent<MudItem>(257);
                                __builder2.AddAttribute(258, "lg", 12);
                                __builder2.AddAttribute(259, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.OpenComponent<IrrigationView>(260);
                                    // EventCount is the 1-based event number, so the first entry
                                    // is labelled 1.
                                    __builder3.AddAttribute(261, "EventCount", count);
                                    // Passed as a plain Action, which is why OnRemoveIrrigation
                                    // has to request its own re-render.
                                    __builder3.AddAttribute(262, "OnRemoveAction", new Action<IrrigationFormModel>(OnRemoveIrrigation));
                                    // Every child gets the same shared defaults object, plus its
                                    // own entry selected by the copied index.
                                    __builder3.AddAttribute(263, "IrrigationCommon", Irrigation);
                                    __builder3.AddAttribute(264, "Irrigation", Irrigations[index]);
                                    __builder3.CloseComponent();
                                }
                                ));
                                __builder2.CloseComponent();
                            }
                        }
                    }
                }
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Raised with the whole list after it is rebuilt, cleared or shortened, so the parent can
        /// store the new list.
        /// </summary>
        [Parameter]
        public EventCallback<List<IrrigationFormModel>> IrrigationsChanged { get; set; }

        /// <summary>
        /// Defaults to an empty list so the Count checks in rendering and in OnParametersSet work
        /// when the parent passes nothing.
        /// </summary>
        [Parameter] public List<IrrigationFormModel> Irrigations { get; set; } = new();

        /// <summary>
        /// Receives the emission-basis code as an integer each time a non-empty code is picked.
        /// </summary>
        [Parameter]
        public EventCallback<int> OnIrrigationTypeChange { get; set; }

        /// <summary>
        /// Written by IsApplicable and reported through the Changed callback below. Rendering uses
        /// the private irrigationNotApplicable instead.
        /// </summary>
        [Parameter]
        public bool IrrigationNotApplicable { get; set; }
        [Parameter]
        public EventCallback<bool> IrrigationNotApplicableChanged { get; set; }

        /// <summary>
        /// Defaults to editable. When false, every input in the section is rendered read-only.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;


        /// <summary>
        /// Shared defaults: new entries are copied from it, and every IrrigationView gets it as
        /// IrrigationCommon.
        /// </summary>
        [Parameter] public IrrigationFormModel Irrigation { get; set; } = new();

        [Parameter]
        public GHGEnums GHGType { get; set; }

        /// <summary>
        /// Empty means no basis is chosen yet. The code "1" is the only value the render and the
        /// handlers test, and it reveals the pumping depth and horizontal distance inputs.
        /// </summary>
        private string irrigationEmissionsBasedOnId = "";
        /// <summary>
        /// Stored as a double because the Events input is a double field. The render treats it as
        /// the highest event number to show.
        /// </summary>
        private double irrigationEvents;

        /// <summary>
        /// Starts true so the section is collapsed until OnParametersSet sees existing entries or
        /// the user unchecks the box.
        /// </summary>
        private bool irrigationNotApplicable = true;

        /// <summary>
        /// One-shot flag for OnParametersSet. It stays false until a non-empty list is first seen,
        /// and after that the seeding is skipped. Without it, every parameter update from the
        /// parent would overwrite the user's current choices with values from the first entry.
        /// </summary>
        private bool irrigationCount;


        /// <summary>
        /// Runs each time the parent passes parameters. The first time the list is non-empty, it
        /// opens the section, sets the event count to the number of entries and copies the first
        /// entry's values into the shared defaults. If the first non-empty list only arrives after
        /// the user has entered events, this seeding still runs once and sets irrigationEvents to
        /// the list's count, for example 3 instead of 2.5.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (Irrigations.Count() > 0 && irrigationCount == false)
            {
                irrigationNotApplicable = false;
                irrigationEvents = Irrigations.Count();
                irrigationCount = true;
                // The shared defaults are taken from the first entry only. Later entries may hold
                // different values, and those are not reflected in the default inputs.
                Irrigation.method = Convert.ToInt32(Irrigations.FirstOrDefault()?.method ?? 0);
                // New CommonFormModel objects are created so that editing the shared depth or
                // distance does not change the first entry through a shared reference.
                Irrigation.pumping_depth = new CommonFormModel { Value = Convert.ToDouble(Irrigations.FirstOrDefault()?.pumping_depth.Value ?? 0), Unit = Convert.ToString(Irrigations.FirstOrDefault()?.pumping_depth.Unit ?? string.Empty) };
                Irrigation.horizontal_distance = new CommonFormModel { Value = Convert.ToDouble(Irrigations.FirstOrDefault()?.horizontal_distance.Value ?? 0), Unit = Convert.ToString(Irrigations.FirstOrDefault()?.horizontal_distance.Unit ?? string.Empty) };
                Irrigation.power_source = Convert.ToInt32(Irrigations.FirstOrDefault()?.power_source ?? 0);
                Irrigation.water_source = Convert.ToInt32(Irrigations.FirstOrDefault()?.water_source ?? 0);
                // Infers the emission basis from the data. A non-zero depth or distance means "1"
                // was in use. For example, a first entry with a 12 m depth sets the code to "1"
                // and shows the pumping inputs. If both are 0, the basis select stays empty.
                if ((Irrigation.pumping_depth != null && Irrigation.pumping_depth.Value != 0) || (Irrigation.horizontal_distance != null && Irrigation.horizontal_distance.Value != 0))
                {
                    irrigationEmissionsBasedOnId = "1";
                }
            }
            
        }

        /// <summary>
        /// Returns midnight on the Monday that starts input's week, treating Monday as the first
        /// day. The difference is Monday minus input's day number, and any positive result is moved
        /// back seven days. For example, Wednesday gives 1 − 3 = −2, so two days earlier. Sunday
        /// gives 1 − 0 = 1, which becomes −6, the Monday before. Monday gives 0, which is the same
        /// date.
        /// </summary>
        public static DateTime GetStartOfWeek(DateTime input)
        {
            int delta = DayOfWeek.Monday - input.DayOfWeek;
            if (delta > 0)
            {
                delta -= 7;
            }

            // input.Date removes the time of day before the shift, so the result is always at
            // midnight.
            return input.Date.AddDays(delta);
        }

        /// <summary>
        /// Label lookup for the method select. A code of 0 or less returns an empty string so the
        /// placeholder shows. Any other code is turned back into a string and matched against the
        /// option codes. A code with no matching option also returns an empty string.
        /// </summary>
        private Func<int, string> method = new Func<int, string>((int p) => p <= 0 ? string.Empty : IrrigationSelect.IrrigationMethod.Where((SelectModel c) => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty);

        /// <summary>
        /// Same lookup as method, against the water source options.
        /// </summary>
        private Func<int, string> water_source = new Func<int, string>((int p) => p <= 0 ? string.Empty : IrrigationSelect.IrrigationWaterSource.Where((SelectModel c) => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty);

        /// <summary>
        /// Same lookup as method, against the power source options.
        /// </summary>
        private Func<int, string> power_source = new Func<int, string>((int p) => p <= 0 ? string.Empty : IrrigationSelect.IrrigationPowerSource.Where((SelectModel c) => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty);
    }
}
