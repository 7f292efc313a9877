/*
 * Renders an edit form for one waste-water record as a MudBlazor grid: production volume and unit,
 * oxygen demand value and unit, oxygen demand type, treatment process, and free-text notes. Each
 * input reads its current value from the WasteWater model and writes changes straight back into
 * that same object through its ValueChanged callback, so the parent sees edits in the model it
 * passed in rather than through events. IsEditable is shared by every input as its ReadOnly flag.
 * The two integer selects get their items from WasteWaterSelect and use the demand and treatment
 * lookups to turn the stored integer back into display text. An info link beside the oxygen demand
 * heading opens a dialog through the inherited OpenDialog.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    /// <summary>
    /// Derives from CommonDialogComponent, which supplies the OpenDialog call used by the info
    /// link; all markup comes from the BuildRenderTree override below.
    /// </summary>
    public class WasteWaterEmissionsView :
        CommonDialogComponent
    {
        /// <summary>
        /// Edited in place: every ValueChanged callback assigns into this object's members, so the
        /// parent must pass the instance it wants filled. The default instance keeps the property
        /// from being null when the parent passes nothing.
        /// </summary>
        [Parameter]
        public WasteWaterFormModel WasteWater { get; set; } = new WasteWaterFormModel();
        /// <summary>
        /// Every input receives ReadOnly = !IsEditable, so setting this to false locks the whole
        /// form at once; it defaults to editable.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;
        /// <summary>
        /// Display text for an oxygen demand type code. Zero or negative gives an empty string;
        /// otherwise it finds the OxygenDemandType entry whose Code string equals the number's
        /// text. For example, 2 looks for Code "2", and a Code such as "02" would not match. When
        /// no entry matches, the result is also empty.
        /// </summary>
        private Func<int, string> demand = p => p <= 0 ? string.Empty : WasteWaterSelect.OxygenDemandType.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
        /// <summary>
        /// Same lookup as demand but over WaterTreatmentType: a value of 0 or below, or a code with
        /// no matching entry, shows as an empty string.
        /// </summary>
        private Func<int, string> treatment = p => p <= 0 ? string.Empty : WasteWaterSelect.WaterTreatmentType.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;


        /// <summary>
        /// Builds the whole form on every render. The integer passed first to each builder call is
        /// a fixed sequence number that Blazor's diffing uses to match frames between renders, so
        /// each number must stay constant and unique within this method.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The outer MudGrid holds every row; each MudItem below is one cell in its 12-column
            // layout.
            __builder.OpenComponent<global::MudBlazor.MudGrid>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(2);
                // lg 12 spans the full row on large screens, so the heading sits alone above its
                // inputs.
                __builder2.AddAttribute(3, "lg", (object)(12));
                // pb-0 here and pt-0 on the inputs below remove the padding between a heading and
                // the inputs that belong to it.
                __builder2.AddAttribute(4, "Class", "pb-0");
                __builder2.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(6);
                    __builder3.AddAttribute(7, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(8, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(9, "Waste water volume");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // Whitespace text between grid items; it only affects spacing in the output
                // markup.
                __builder2.AddMarkupContent(10, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(11);
                // lg 6 gives half the row, so the value field and the unit select that follows
                // share one line on large screens.
                __builder2.AddAttribute(12, "lg", (object)(6));
                __builder2.AddAttribute(13, "Class", "pt-0");
                __builder2.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudNumericField<double>>(15);
                    // Passed to the field as an extra attribute; each input in this form has its
                    // own distinct value.
                    __builder3.AddAttribute(16, "zaldetor-id", "waste_water_waste_water_production_value_input");
                    // The For expression tells MudBlazor which model member this field stands for,
                    // so validation messages attach to waste_water_production.Value.
                    __builder3.AddAttribute(17, "For", (System.Linq.Expressions.Expression<Func<double>>)(() => WasteWater.waste_water_production.Value));
                    __builder3.AddAttribute(18, "ReadOnly", !IsEditable);
                    // Min 0 makes the numeric field refuse values below zero.
                    __builder3.AddAttribute(19, "Min", 0d);
                    __builder3.AddAttribute(20, "Clearable", true);
                    __builder3.AddAttribute(21, "Placeholder", "Enter waste water production volume");
                    __builder3.AddAttribute(22, "Variant", Variant.Text);
                    // Value and the ValueChanged callback below form the two-way binding. The
                    // callback's receiver is this component, so it re-renders after each
                    // assignment. The trailing current-value argument is used only to infer the
                    // callback's type.
                    __builder3.AddAttribute(23, "Value", WasteWater.waste_water_production.Value);
                    __builder3.AddAttribute(24, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.waste_water_production.Value = __value, 
                        WasteWater.waste_water_production.Value)));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(25, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(26);
                __builder2.AddAttribute(27, "lg", (object)(6));
                __builder2.AddAttribute(28, "Class", "pt-0");
                __builder2.AddAttribute(29, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Unit select over strings; whatever Value an item carries is what gets stored
                    // in waste_water_production.Unit.
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(30);
                    __builder3.AddAttribute(31, "zaldetor-id", "waste_water_waste_water_production_unit_select");
                    __builder3.AddAttribute(32, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(33, "Variant", Variant.Text);
                    __builder3.AddAttribute(34, "For", (System.Linq.Expressions.Expression<Func<System.String>>)(() => WasteWater.waste_water_production.Unit));
                    __builder3.AddAttribute(35, "Placeholder", "Choose waste water production unit");
                    __builder3.AddAttribute(36, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(37, "Value", WasteWater.waste_water_production.Unit);
                    __builder3.AddAttribute(38, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.waste_water_production.Unit = __value, 
                        WasteWater.waste_water_production.Unit)));
                    __builder3.AddAttribute(39, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // One option per entry in WasteWaterProductionUnit, listed in the same
                        // order as that collection.
                        foreach (SelectModel item in WasteWaterSelect.WasteWaterProductionUnit)
                        {
                            __builder4.OpenComponent<MudBlazor.MudSelectItem<System.String>>(40);
                            // The production unit stores the entry's Code while showing its
                            // Content. This differs from the oxygen demand unit select, which
                            // stores Content.
                            __builder4.AddAttribute(41, "Value", item.Code);
                            __builder4.AddAttribute(42, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(43, item.Content);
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
                __builder2.AddMarkupContent(44, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(45);
                __builder2.AddAttribute(46, "lg", (object)(12));
                __builder2.AddAttribute(47, "Class", "pb-0");
                __builder2.AddAttribute(48, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Flex container that keeps the heading text and the info link on one aligned
                    // line.
                    __builder3.OpenElement(49, "div");
                    __builder3.AddAttribute(50, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<global::MudBlazor.MudText>(51);
                    __builder3.AddAttribute(52, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(53, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(54, "Oxygen demand");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(55, "\r\n            ");
                    __builder3.OpenComponent<global::MudBlazor.MudLink>(56);
                    __builder3.AddAttribute(57, "Class", "ml-2");
                    // Clicking the link calls the inherited OpenDialog with a fixed text of
                    // default chemical oxygen demand values per process. The text is tab- and
                    // line-break-separated, so how it looks depends on how the dialog renders
                    // whitespace.
                    __builder3.AddAttribute(58, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                     () => { OpenDialog("If unknown, the following IPCC defaults for chemical oxygen demand may be useful:\r\n\r\nProcess\tCOD\r\nAlcohol refining\t7000 mg/L\r\nBeer & Malt\t2900 mg/L\r\nCoffee\t9000 mg/L\r\nDairy products\t2700 mg/L\r\nFish processing\t2500 mg/L\r\nSugar refining\t3200 mg/L\r\nWine & vinegar\t1500 mg/L\r\n"); }
                    ));
                    __builder3.AddAttribute(59, "Underline", Underline.Always);
                    __builder3.AddAttribute(60, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(61);
                        // The icon is given as inline SVG path markup instead of a named MudBlazor
                        // icon constant.
                        __builder4.AddAttribute(62, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>");
                        __builder4.AddAttribute(63, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(64, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(65);
                __builder2.AddAttribute(66, "lg", (object)(6));
                __builder2.AddAttribute(67, "Class", "pt-0");
                __builder2.AddAttribute(68, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Same numeric binding as the production volume field, but reading from and
                    // writing to oxygen_demand.Value, again with a minimum of zero.
                    __builder3.OpenComponent<MudBlazor.MudNumericField<double>>(69);
                    __builder3.AddAttribute(70, "zaldetor-id", "waste_water_oxygen_demand_value_input");
                    __builder3.AddAttribute(71, "For", (System.Linq.Expressions.Expression<Func<double>>)(() => WasteWater.oxygen_demand.Value));
                    __builder3.AddAttribute(72, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(73, "Min", 0d);
                    __builder3.AddAttribute(74, "Clearable", true);
                    __builder3.AddAttribute(75, "Placeholder", "Enter oxygen demand value");
                    __builder3.AddAttribute(76, "Variant", Variant.Text);
                    __builder3.AddAttribute(77, "Value", WasteWater.oxygen_demand.Value);
                    __builder3.AddAttribute(78, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.oxygen_demand.Value = __value, 
                        WasteWater.oxygen_demand.Value)));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(79, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(80);
                __builder2.AddAttribute(81, "lg", (object)(6));
                __builder2.AddAttribute(82, "Class", "pt-0");
                __builder2.AddAttribute(83, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(84);
                    __builder3.AddAttribute(85, "zaldetor-id", "waste_water_oxygen_demand_unit_select");
                    __builder3.AddAttribute(86, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(87, "Variant", Variant.Text);
                    __builder3.AddAttribute(88, "For", (System.Linq.Expressions.Expression<Func<System.String>>)(() => WasteWater.oxygen_demand.Unit));
                    __builder3.AddAttribute(89, "Placeholder", "Choose oxygen demand unit");
                    __builder3.AddAttribute(90, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(91, "Value", WasteWater.oxygen_demand.Unit);
                    __builder3.AddAttribute(92, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.oxygen_demand.Unit = __value, 
                        WasteWater.oxygen_demand.Unit)));
                    __builder3.AddAttribute(93, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Options come from OxygenDemandValue, a separate list from the
                        // OxygenDemandType list used further down.
                        foreach (SelectModel item in WasteWaterSelect.OxygenDemandValue)
                        {
                            __builder4.OpenComponent<MudBlazor.MudSelectItem<System.String>>(94);
                            // Here the stored value is the entry's Content, the same text it
                            // displays. So oxygen_demand.Unit holds display text, and a saved
                            // value only shows as selected if it equals some entry's Content.
                            __builder4.AddAttribute(95, "Value", item.Content);
                            __builder4.AddAttribute(96, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(97, item.Content);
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
                __builder2.AddMarkupContent(98, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(99);
                __builder2.AddAttribute(100, "lg", (object)(12));
                __builder2.AddAttribute(101, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(102);
                    __builder3.AddAttribute(103, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(104, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(105, "Oxygen demand type");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(106, "\r\n        ");
                    // Integer-valued select: oxygen_demand_type holds a number, and each option's
                    // string Code is parsed into that number.
                    __builder3.OpenComponent<MudBlazor.MudSelect<int>>(107);
                    __builder3.AddAttribute(108, "zaldetor-id", "waste_water_oxygen_demand_type_select");
                    __builder3.AddAttribute(109, "ReadOnly", !IsEditable);
                    // Without this function the closed select would show the raw integer; demand
                    // maps it back to the entry text, and 0 shows as empty.
                    __builder3.AddAttribute(110, "ToStringFunc", demand);
                    __builder3.AddAttribute(111, "Variant", Variant.Text);
                    // Binds validation to the integer member oxygen_demand_type.
                    __builder3.AddAttribute(112, "For", (System.Linq.Expressions.Expression<Func<System.Int32>>)(() => WasteWater.oxygen_demand_type));
                    __builder3.AddAttribute(113, "Placeholder", "Choose oxygen demand type");
                    __builder3.AddAttribute(114, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(115, "Value", WasteWater.oxygen_demand_type);
                    __builder3.AddAttribute(116, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.oxygen_demand_type = __value, 
                        WasteWater.oxygen_demand_type)));
                    __builder3.AddAttribute(117, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        foreach (SelectModel item in WasteWaterSelect.OxygenDemandType)
                        {
                            __builder4.OpenComponent<MudBlazor.MudSelectItem<System.Int32>>(118);
                            // int.Parse throws a FormatException while rendering if any
                            // OxygenDemandType Code is not an integer string, so every Code in
                            // that list must parse. This value must also match what demand
                            // compares against: 5 is stored here, and demand then looks for Code
                            // "5".
                            __builder4.AddAttribute(119, "Value", int.Parse(item.Code));
                            __builder4.AddAttribute(120, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(121, item.Content);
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
                __builder2.AddMarkupContent(122, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(123);
                __builder2.AddAttribute(124, "lg", (object)(12));
                __builder2.AddAttribute(125, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(126);
                    __builder3.AddAttribute(127, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(128, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(129, "Treatment Process");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(130, "\r\n        ");
                    // Second integer select, built the same way as oxygen demand type but bound to
                    // water_treatment_type.
                    __builder3.OpenComponent<MudBlazor.MudSelect<int>>(131);
                    __builder3.AddAttribute(132, "zaldetor-id", "waste_water_water_treatment_type_select");
                    __builder3.AddAttribute(133, "ReadOnly", !IsEditable);
                    // treatment turns the stored integer back into its WaterTreatmentType text;
                    // values of 0 or below show as empty.
                    __builder3.AddAttribute(134, "ToStringFunc", treatment);
                    __builder3.AddAttribute(135, "Variant", Variant.Text);
                    __builder3.AddAttribute(136, "For", (System.Linq.Expressions.Expression<Func<System.Int32>>)(() => WasteWater.water_treatment_type));
                    __builder3.AddAttribute(137, "Placeholder", "Choose water treatment type");
                    __builder3.AddAttribute(138, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(139, "Value", WasteWater.water_treatment_type);
                    __builder3.AddAttribute(140, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.water_treatment_type = __value, 
                        WasteWater.water_treatment_type)));
                    __builder3.AddAttribute(141, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        foreach (SelectModel item in WasteWaterSelect.WaterTreatmentType)
                        {
                            __builder4.OpenComponent<MudBlazor.MudSelectItem<System.Int32>>(142);
                            // Each WaterTreatmentType Code must parse as an integer, or rendering
                            // this list throws.
                            __builder4.AddAttribute(143, "Value", int.Parse(item.Code));
                            __builder4.AddAttribute(144, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(145, item.Content);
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
                __builder2.AddMarkupContent(146, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(147);
                __builder2.AddAttribute(148, "lg", (object)(12));
                __builder2.AddAttribute(149, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(150);
                    __builder3.AddAttribute(151, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(152, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(153, "Notes");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(154, "\r\n        ");
                    // Free-text notes bound as a plain string; unlike the other inputs it has no
                    // option list or lookup.
                    __builder3.OpenComponent<MudBlazor.MudTextField<string>>(155);
                    __builder3.AddAttribute(156, "zaldetor-id", "waste_water_notes_input");
                    __builder3.AddAttribute(157, "Lines", 2);
                    __builder3.AddAttribute(158, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(159, "Placeholder", "Enter notes");
                    __builder3.AddAttribute(160, "For", (System.Linq.Expressions.Expression<Func<System.String>>)(() => WasteWater.notes));
                    __builder3.AddAttribute(161, "Variant", Variant.Text);
                    __builder3.AddAttribute(162, "Value", WasteWater.notes);
                    // Each change replaces WasteWater.notes with the field's new text.
                    __builder3.AddAttribute(163, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, 
                        __value => WasteWater.notes = __value, 
                        WasteWater.notes)));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Closes the MudGrid opened at the start; every Open call in this method must be
            // matched by a Close in the same nesting order, or the render tree is rejected.
            __builder.CloseComponent();
        }
    }
}
