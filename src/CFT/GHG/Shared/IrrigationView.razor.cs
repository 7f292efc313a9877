/*
 * Renders one irrigation event as a card plus a dialog for its water source and pumping settings.
 * Both are bound directly to the IrrigationFormModel passed in as Irrigation, so every edit
 * changes the parent's object in place. A yes/no select decides whether the event mirrors
 * IrrigationCommon or keeps its own source and pump values, which are edited in the dialog.
 * OnParametersSet fills a null event from IrrigationCommon and works out has_source_pump by
 * comparing fields with it. Each dialog edit reruns IsDisableChange, which validates the model and
 * enables the dialog's Change button only when no error outside water_added remains.
 */
#pragma warning disable 1591

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using MudBlazor;
#nullable restore
    #line 1 "ui\Commons.Client\_Imports.razor"
using System.Net.Http;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 2 "ui\Commons.Client\_Imports.razor"
using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 3 "ui\Commons.Client\_Imports.razor"
using Microsoft.AspNetCore.Components.Forms;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 4 "ui\Commons.Client\_Imports.razor"
using Microsoft.AspNetCore.Components.Routing;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 5 "ui\Commons.Client\_Imports.razor"
using Microsoft.AspNetCore.Components.Web;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 6 "ui\Commons.Client\_Imports.razor"
using Microsoft.AspNetCore.Components.Web.Virtualization;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 7 "ui\Commons.Client\_Imports.razor"
using Microsoft.AspNetCore.Components.WebAssembly.Http;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 8 "ui\Commons.Client\_Imports.razor"
using Microsoft.JSInterop;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 9 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Web.UI.Commons.Client;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 10 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Web.UI.Commons.Client.Shared;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 20 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Model.CFT.Misc;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 21 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Model.CFT;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 25 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 30 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Web.UI.Commons.Client.CFT.GHG;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 47 "ui\Commons.Client\_Imports.razor"
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 1 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
using Zaldetor.Model.CFT;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 2 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
using Zaldetor.Model.CFT.Misc;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 5 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 6 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

#line default
#line hidden
#nullable disable
#nullable restore
    #line 7 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// State the card owns lives in the private fields at the bottom. Parent state is reached only
    /// through Irrigation, IrrigationCommon and OnRemoveAction. Every binding writes into the
    /// Irrigation object the parent passed, so the parent sees edits as soon as they happen.
    /// </summary>
    public class IrrigationView : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds two sibling roots, the event card and then the dialog. The integer passed first
        /// to each builder call is the frame sequence Blazor uses to match frames between renders.
        /// Each must stay unique and fixed at its call site, so a new call needs a fresh unused
        /// number rather than a shift of the existing ones.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
#nullable restore
#line 1 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
       

#line default
#line hidden
#nullable disable
            // Card root: Square, zero elevation and the custom-cart classes give its look. Its
            // ChildContent holds the header, then the content grid.
            __builder.OpenComponent<MudBlazor.MudCard>(0);
            __builder.AddAttribute(1, "Square", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
            __builder.AddAttribute(2, "Class", "mt-3 custom-cart");
            __builder.AddAttribute(3, "Elevation", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0)));
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The header uses spread-content, so the title sits at one end and the optional
                // Remove button at the other.
                __builder2.OpenComponent<MudBlazor.MudCardHeader>(5);
                __builder2.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
                __builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudText>(8);
                    __builder3.AddAttribute(9, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.h6)));
                    __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(11, "Water Event ");
                        // The title joins the literal with EventCount, so a parent passing 3 shows
                        // "Water Event 3". EventCount is the one-based label, while every element
                        // id below uses EventCount - 1.
                        __builder4.AddContent(12, EventCount);
                    }
                    ));
                    __builder3.CloseComponent();
#nullable restore
#line 12 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                     // Remove is emitted only when editing is allowed, so a read-only card offers
                     // no way to drop the event. The button does no removal itself and hands off
                     // through OnRemoveIrrigation to OnRemoveAction.
                     if (IsEditable)
                    {

#line default
#line hidden
#nullable disable
                        __builder3.OpenComponent<MudBlazor.MudButton>(13);
                        __builder3.AddAttribute(14, "Class", "c-white");
                        __builder3.AddAttribute(15, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                        // The handler is wrapped in an EventCallback whose receiver is this
                        // component, so Blazor rerenders this card after the parent callback
                        // returns.
                        __builder3.AddAttribute(16, "OnClick", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 13 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                   OnRemoveIrrigation

#line default
#line hidden
#nullable disable
                        ))));
                        __builder3.AddAttribute(17, "StartIcon", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Icons.Material.Filled.Close)));
                        __builder3.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(19, "Remove");
                        }
                        ));
                        __builder3.CloseComponent();
#nullable restore
#line 16 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                    }

#line default
#line hidden
#nullable disable
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(20, "\r\n    ");
                // Content grid, in order: a full-width label, water added value and unit at half
                // width each, the allocation label, number and slider, then the default/override
                // block.
                __builder2.OpenComponent<MudBlazor.MudCardContent>(21);
                __builder2.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudGrid>(23);
                    __builder3.AddAttribute(24, "Class", "pa-3");
                    __builder3.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // A 12-column item makes the "Total water added" label take a whole row.
                        // pb-0 and the pt-0 on the next items pull the label close to its inputs.
                        __builder4.OpenComponent<MudBlazor.MudItem>(26);
                        __builder4.AddAttribute(27, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12)));
                        __builder4.AddAttribute(28, "Class", "pb-0");
                        __builder4.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<MudBlazor.MudText>(30);
                            __builder5.AddAttribute(31, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                            __builder5.AddAttribute(32, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(33, "Total water added");
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(34, "\r\n            ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(35);
                        __builder4.AddAttribute(36, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder4.AddAttribute(37, "Class", "pt-0");
                        __builder4.AddAttribute(38, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Water added value field. Its id is built from EventCount - 1, so
                            // EventCount 1 gives irrigation_water_added_value_0_input. It is
                            // read-only when IsEditable is false and two-way bound, so each typed
                            // number goes straight into Irrigation.water_added.Value. No
                            // validation runs on change here, and IsDisableChange drops
                            // water_added errors, so this field never affects the dialog's Change
                            // button.
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudNumericField_0(__builder5, 39, 40, 
#nullable restore
#line 40 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                     $"irrigation_water_added_value_{EventCount - 1}_input"

#line default
#line hidden
#nullable disable
                            , 41, 
#nullable restore
#line 41 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  () => Irrigation.water_added.Value

#line default
#line hidden
#nullable disable
                            , 42, 
#nullable restore
#line 42 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                              !IsEditable

#line default
#line hidden
#nullable disable
                            , 43, 
#nullable restore
#line 43 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                   true

#line default
#line hidden
#nullable disable
                            , 44, 
#nullable restore
#line 44 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                    Variant.Text

#line default
#line hidden
#nullable disable
                            , 45, 
#nullable restore
#line 45 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                           Irrigation.water_added.Value

#line default
#line hidden
#nullable disable
                            , 46, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.water_added.Value = __value, Irrigation.water_added.Value)));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(47, "\r\n            ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(48);
                        __builder4.AddAttribute(49, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder4.AddAttribute(50, "Class", "pt-0");
                        __builder4.AddAttribute(51, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Unit select over string codes. Its options come in two groups, Depth
                            // then Volume, each opened by a header item whose value is the group's
                            // name, followed by that group's codes.
                            __builder5.OpenComponent<MudBlazor.MudSelect<string>>(52);
                            // The custom id attribute uses the same zero-based index as the value
                            // field, so the value and unit of one event share an index, for
                            // example _0_ for the first event.
                            __builder5.AddAttribute(53, "zaldetor-id", 
#nullable restore
#line 53 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                  $"irrigation_water_added_unit_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddAttribute(54, "Placeholder", "Choose water added unit");
                            // ReadOnly follows IsEditable like every other input on the card, so a
                            // read-only card still shows the chosen unit but cannot change it.
                            __builder5.AddAttribute(55, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                            // For names the model member whose validation messages the select
                            // shows when the card sits inside an edit form. It does not change
                            // what is written.
                            __builder5.AddAttribute(56, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => Irrigation.water_added.Unit)));
                            __builder5.AddAttribute(57, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                            __builder5.AddAttribute(58, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                            __builder5.AddAttribute(59, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Irrigation.water_added.Unit)));
                            // Two-way binding writes the chosen code into
                            // Irrigation.water_added.Unit and then rerenders. IsDisableChange is
                            // not called, since its result filters water_added errors out anyway.
                            __builder5.AddAttribute(60, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.water_added.Unit = __value, Irrigation.water_added.Unit)))));
                            __builder5.AddAttribute(61, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // Depth group header. Its value is the literal "Depth", passed as
                                // an item value in the same way as the codes listed after it. The
                                // bold markup is only its visible text.
                                __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_1(__builder6, 62, 63, 
#nullable restore
#line 64 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                              "ml-3"

#line default
#line hidden
#nullable disable
                                , 64, 
#nullable restore
#line 65 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                       true

#line default
#line hidden
#nullable disable
                                , 65, 
#nullable restore
#line 66 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  "Depth"

#line default
#line hidden
#nullable disable
                                , 66, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.AddMarkupContent(67, "<strong>Depth</strong>");
                                }
                                ));
#nullable restore
#line 69 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                // One item per entry in IrrigationSelect.Depth, valued by Code and
                                // labelled by Content. An empty list leaves the Depth header with
                                // nothing under it.
                                foreach (var item in IrrigationSelect.Depth)
                                {

#line default
#line hidden
#nullable disable
                                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_2(__builder6, 68, 69, 
#nullable restore
#line 70 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                  "ml-3"

#line default
#line hidden
#nullable disable
                                    , 70, 
#nullable restore
#line 71 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                           item.Code

#line default
#line hidden
#nullable disable
                                    , 71, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                        __builder7.AddContent(72, 
#nullable restore
#line 72 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                               item.Content

#line default
#line hidden
#nullable disable
                                        );
                                    }
                                    ));
                                }

#line default
#line hidden
#nullable disable
                                // The Volume header is built exactly like the Depth one. The two
                                // groups differ only in which list is walked after the header.
                                __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_3(__builder6, 73, 74, 
#nullable restore
#line 75 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                              "ml-3"

#line default
#line hidden
#nullable disable
                                , 75, 
#nullable restore
#line 76 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                       true

#line default
#line hidden
#nullable disable
                                , 76, 
#nullable restore
#line 77 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  "Volume"

#line default
#line hidden
#nullable disable
                                , 77, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.AddMarkupContent(78, "<strong>Volume</strong>");
                                }
                                ));
#nullable restore
#line 80 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                // Volume items come after the Depth ones. A Code present in both
                                // lists would appear twice with one value, and the select could
                                // not tell which was meant.
                                foreach (var item in IrrigationSelect.Volume)
                                {

#line default
#line hidden
#nullable disable
                                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_4(__builder6, 79, 80, 
#nullable restore
#line 81 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                  "ml-3"

#line default
#line hidden
#nullable disable
                                    , 81, 
#nullable restore
#line 82 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                           item.Code

#line default
#line hidden
#nullable disable
                                    , 82, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                        __builder7.AddContent(83, 
#nullable restore
#line 83 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                               item.Content

#line default
#line hidden
#nullable disable
                                        );
                                    }
                                    ));
                                }

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(84, "\r\n\r\n            ");
                        // The allocation row spans 3 columns of label, 1 of numeric input and 8 of
                        // slider, filling one 12-column line of the grid. The inline style centres
                        // the label and input vertically.
                        __builder4.OpenComponent<MudBlazor.MudItem>(85);
                        __builder4.AddAttribute(86, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(3)));
                        __builder4.AddAttribute(87, "Class", "d-flex");
                        __builder4.AddAttribute(88, "Style", "align-items: center !important;");
                        __builder4.AddAttribute(89, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<MudBlazor.MudText>(90);
                            __builder5.AddAttribute(91, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                            __builder5.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(93, "% area irrigated");
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(94, "\r\n            ");
                        // The narrow item holds the percentage number. The d-flex class and the
                        // centring style keep it level with the label beside it.
                        __builder4.OpenComponent<MudBlazor.MudItem>(95);
                        __builder4.AddAttribute(96, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1)));
                        __builder4.AddAttribute(97, "Class", "d-flex");
                        __builder4.AddAttribute(98, "Style", "align-items: center !important;");
                        __builder4.AddAttribute(99, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Integer allocation input, given 0 and 100 as bounds and labelled
                            // Allocation. It is two-way bound to Irrigation.allocation, so typing
                            // 45 stores 45 for this event, shown as 45 percent.
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudNumericField_5(__builder5, 100, 101, 
#nullable restore
#line 101 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                     $"irrigation_allocation_{EventCount - 1}_input"

#line default
#line hidden
#nullable disable
                            , 102, 
#nullable restore
#line 101 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                     0

#line default
#line hidden
#nullable disable
                            , 103, 
#nullable restore
#line 101 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                          100

#line default
#line hidden
#nullable disable
                            , 104, 
#nullable restore
#line 102 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                              !IsEditable

#line default
#line hidden
#nullable disable
                            , 105, 
#nullable restore
#line 102 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                       true

#line default
#line hidden
#nullable disable
                            , 106, 
#nullable restore
#line 102 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                Variant.Text

#line default
#line hidden
#nullable disable
                            , 107, () => Irrigation.allocation, 108, "Allocation", 109, 
#nullable restore
#line 105 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                               Irrigation.allocation

#line default
#line hidden
#nullable disable
                            , 110, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.allocation = __value, Irrigation.allocation)));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(111, "\r\n            ");
                        __builder4.OpenComponent<MudBlazor.MudItem>(112);
                        __builder4.AddAttribute(113, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(8)));
                        __builder4.AddAttribute(114, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // The slider shares Irrigation.allocation with the number field above.
                            // Dragging to 40 writes 40, and the rerender after the callback shows
                            // 40 in the number field and "Value: 40%" beside the slider. Both
                            // inputs get 0 and 100 as bounds.
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSlider_6(__builder5, 115, 116, 
#nullable restore
#line 116 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                     $"irrigation_allocation_{EventCount - 1}_slider"

#line default
#line hidden
#nullable disable
                            , 117, 
#nullable restore
#line 117 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                !IsEditable

#line default
#line hidden
#nullable disable
                            , 118, 
#nullable restore
#line 117 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                        0

#line default
#line hidden
#nullable disable
                            , 119, 
#nullable restore
#line 117 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                             100

#line default
#line hidden
#nullable disable
                            , 120, 
#nullable restore
#line 118 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                               Color.Primary

#line default
#line hidden
#nullable disable
                            , 121, 
#nullable restore
#line 118 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                          Irrigation.allocation

#line default
#line hidden
#nullable disable
                            , 122, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Irrigation.allocation = __value, Irrigation.allocation)), 123, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                // The label text is rebuilt on every render from the stored
                                // integer, so it follows either input without extra state.
                                __builder6.AddContent(124, "Value: ");
                                __builder6.AddContent(125, 
#nullable restore
#line 124 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                      Irrigation.allocation.ToString()

#line default
#line hidden
#nullable disable
                                );
                                __builder6.AddContent(126, "%");
                            }
                            ));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(127, "\r\n\r\n            ");
                        // Default/override block: a caption, then the yes/no select and the
                        // dialog's Change button side by side in one flex row with a 20px gap.
                        __builder4.OpenComponent<MudBlazor.MudItem>(128);
                        __builder4.AddAttribute(129, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder4.AddAttribute(130, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<MudBlazor.MudText>(131);
                            __builder5.AddAttribute(132, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                            __builder5.AddAttribute(133, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.AddContent(134, "Use source and pump defaults?");
                            }
                            ));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(135, "\r\n                ");
                            __builder5.OpenElement(136, "div");
                            __builder5.AddAttribute(137, "class", "d-flex flex-row align-center");
                            __builder5.AddAttribute(138, "style", "gap: 20px;");
                            // Boolean select. True means the event takes IrrigationCommon's source
                            // and pump values; false means the event keeps its own, set in the
                            // dialog.
                            __builder5.OpenComponent<MudBlazor.MudSelect<System.Boolean>>(139);
                            __builder5.AddAttribute(140, "zaldetor-id", 
#nullable restore
#line 136 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                  $"irrigation_has_source_pump_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                            );
                            __builder5.AddAttribute(141, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                            __builder5.AddAttribute(142, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Boolean>>>(() => has_source_pump)));
                            // Value is one-way: has_source_pump is read here but only
                            // OnChangeSelectDefault writes it.
                            __builder5.AddAttribute(143, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(has_source_pump)));
                            // Changes go through OnChangeSelectDefault rather than a plain bind,
                            // because false must open the dialog and true must copy
                            // IrrigationCommon's settings over the event's own.
                            __builder5.AddAttribute(144, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, new System.Func<System.Boolean, System.Threading.Tasks.Task>(OnChangeSelectDefault)))));
                            __builder5.AddAttribute(145, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                            __builder5.AddAttribute(146, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                            __builder5.AddAttribute(147, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
#nullable restore
#line 139 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                     // Option codes are turned into booleans with
                                     // Convert.ToBoolean, which accepts "True" or "False" in any
                                     // case and maps null to false. Any other text, such as "1" or
                                     // "yes", throws FormatException while the card renders.
                                     foreach (var item in IrrigationSelect.IrrigationEventHasSourcePump)
                                    {

#line default
#line hidden
#nullable disable
                                        __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_7(__builder6, 148, 149, 
#nullable restore
#line 140 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                       Convert.ToBoolean(item.Code)

#line default
#line hidden
#nullable disable
                                        , 150, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                            __builder7.AddContent(151, 
#nullable restore
#line 140 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                        item.Content

#line default
#line hidden
#nullable disable
                                            );
                                        }
                                        ));
                                    }

#line default
#line hidden
#nullable disable
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(152, "\r\n                    ");
                                __builder5.OpenComponent<MudBlazor.MudButton>(153);
                                // This Change button opens the dialog for manual edits whatever
                                // the select currently shows. It flips eventDialogVisible rather
                                // than setting it.
                                __builder5.AddAttribute(154, "OnClick", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                                {
                                    eventDialogVisible = !eventDialogVisible;
                                    // Validating on open makes the dialog's Change button start
                                    // enabled or disabled to match the current values, instead of
                                    // keeping the state left by the last edit.
                                    await IsDisableChange();
                                }
                                ))));
                                __builder5.AddAttribute(155, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled)));
                                __builder5.AddAttribute(156, "Color", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary)));
                                __builder5.AddAttribute(157, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.AddContent(158, "Change");
                                }
                                ));
                                __builder5.CloseComponent();
                            __builder5.CloseElement();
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
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(159, "\r\n\r\n");
            // The dialog is a sibling of the card, not nested in it, and edits the same Irrigation
            // object the card shows.
            __builder.OpenComponent<MudBlazor.MudDialog>(160);
            // The options set only FullWidth, so the dialog stretches to its maximum width and
            // keeps the library's other defaults.
            __builder.AddAttribute(161, "Options", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.DialogOptions>(
#nullable restore
#line 168 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                         dialogOptions

#line default
#line hidden
#nullable disable
            )));
            // Visibility is driven only by eventDialogVisible, which the card button, the select's
            // false choice and the two dialog actions flip.
            __builder.AddAttribute(162, "Visible", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 168 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                                            eventDialogVisible

#line default
#line hidden
#nullable disable
            )));
            // Two-way visibility binding: when the dialog reports a change of its own visibility,
            // eventDialogVisible follows, so the next toggle from the card starts from the real
            // state.
            __builder.AddAttribute(163, "VisibleChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => eventDialogVisible = __value, eventDialogVisible)))));
            // The title repeats EventCount, matching the card header, so the dialog says which
            // event it changes.
            __builder.AddAttribute(164, "TitleContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudText>(165);
                __builder2.AddAttribute(166, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1)));
                __builder2.AddAttribute(167, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(168, "b");
                    __builder3.AddContent(169, "Irrigation event ");
                    __builder3.AddContent(170, EventCount);
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(171, "\r\n        ");
                __builder2.OpenComponent<MudBlazor.MudText>(172);
                __builder2.AddAttribute(173, "Class", "mt-2");
                __builder2.AddAttribute(174, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                __builder2.AddAttribute(175, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(176, "Change water source and water pumping parameters for this event.");
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // The dialog body repeats one pattern four times: a full-width label row, then value
            // and unit, or a single select, at half width.
            __builder.AddAttribute(177, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudGrid>(178);
                __builder2.AddAttribute(179, "Class", "pa-3");
                __builder2.AddAttribute(180, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudItem>(181);
                    __builder3.AddAttribute(182, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12)));
                    __builder3.AddAttribute(183, "Class", "pb-0");
                    __builder3.AddAttribute(184, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudText>(185);
                        __builder4.AddAttribute(186, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                        __builder4.AddAttribute(187, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(188, "Pumping depth/height");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(189, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudItem>(190);
                    __builder3.AddAttribute(191, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                    __builder3.AddAttribute(192, "Class", "pt-0");
                    __builder3.AddAttribute(193, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Pumping depth value as a double, with bounds 0 and 100000, spin buttons
                        // hidden and read-only when IsEditable is false.
                        __builder4.OpenComponent<MudBlazor.MudNumericField<System.Double>>(194);
                        __builder4.AddAttribute(195, "zaldetor-id", 
#nullable restore
#line 198 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                              $"irrigation_pumping_depth_value_{EventCount - 1}_input"

#line default
#line hidden
#nullable disable
                        );
                        // Unlike the card's fields, each dialog handler writes its value first and
                        // then awaits IsDisableChange, so validation sees the new value. Swapping
                        // the two steps would judge the previous value and leave the Change button
                        // one edit behind.
                        __builder4.AddAttribute(196, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Double>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Double>(this, new System.Func<System.Double, System.Threading.Tasks.Task>(async e => {
                            Irrigation.pumping_depth.Value = e;
                            await IsDisableChange();
                        }
                        )))));
                        // Min and Max are handed to the numeric field as 0 and 100000. The same
                        // pair is used for horizontal distance below.
                        __builder4.AddAttribute(197, "Min", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0)));
                        __builder4.AddAttribute(198, "Max", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(100000)));
                        __builder4.AddAttribute(199, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Double>>>(() => Irrigation.pumping_depth.Value)));
                        __builder4.AddAttribute(200, "Placeholder", "Enter pumping depth value");
                        __builder4.AddAttribute(201, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                        __builder4.AddAttribute(202, "HideSpinButtons", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                        __builder4.AddAttribute(203, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(Irrigation.pumping_depth.Value)));
                        __builder4.AddAttribute(204, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(205, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudItem>(206);
                    __builder3.AddAttribute(207, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                    __builder3.AddAttribute(208, "Class", "pt-0");
                    __builder3.AddAttribute(209, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Pumping depth unit select, filled from
                        // IrrigationSelect.IrrigationPumpingUnit. Unlike the water added unit, it
                        // has no group headers.
                        __builder4.OpenComponent<MudBlazor.MudSelect<System.String>>(210);
                        __builder4.AddAttribute(211, "zaldetor-id", 
#nullable restore
#line 212 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                              $"irrigation_pumping_depth_unit_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                        );
                        // Same write-then-validate order as the depth value, so choosing a unit
                        // can enable the dialog's Change button if it cleared the last error.
                        __builder4.AddAttribute(212, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, new System.Func<System.String, System.Threading.Tasks.Task>(async e => {
                            Irrigation.pumping_depth.Unit = e;
                            await IsDisableChange();
                        }
                        )))));
                        __builder4.AddAttribute(213, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                        __builder4.AddAttribute(214, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Irrigation.pumping_depth.Unit)));
                        __builder4.AddAttribute(215, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                        __builder4.AddAttribute(216, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Irrigation.pumping_depth.Unit)));
                        __builder4.AddAttribute(217, "Placeholder", "Choose pumping depth unit");
                        __builder4.AddAttribute(218, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                        __builder4.AddAttribute(219, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 216 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                 // One option per pumping unit entry, valued by Code and labelled
                                 // by Content. An empty list leaves the select with no choices.
                                 foreach (var item in IrrigationSelect.IrrigationPumpingUnit)
                                {

#line default
#line hidden
#nullable disable
                                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_8(__builder5, 220, 221, 
#nullable restore
#line 218 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                      item.Code

#line default
#line hidden
#nullable disable
                                    , 222, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(223, 
#nullable restore
#line 218 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                           item.Content

#line default
#line hidden
#nullable disable
                                        );
                                    }
                                    ));
                                }

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(224, "\r\n\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudItem>(225);
                        __builder3.AddAttribute(226, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12)));
                        __builder3.AddAttribute(227, "Class", "pb-0");
                        __builder3.AddAttribute(228, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<MudBlazor.MudText>(229);
                            __builder4.AddAttribute(230, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                            __builder4.AddAttribute(231, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(232, "Horizontal distance");
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(233, "\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudItem>(234);
                        __builder3.AddAttribute(235, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder3.AddAttribute(236, "Class", "pt-0");
                        __builder3.AddAttribute(237, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Horizontal distance value. It uses the same bounds, read-only rule
                            // and revalidation as pumping depth but writes
                            // Irrigation.horizontal_distance.
                            __builder4.OpenComponent<MudBlazor.MudNumericField<System.Double>>(238);
                            __builder4.AddAttribute(239, "zaldetor-id", 
#nullable restore
#line 246 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  $"irrigation_horizontal_distance_value_{EventCount - 1}_input"

#line default
#line hidden
#nullable disable
                            );
                            // The distance is stored before revalidation, so the check that
                            // follows sees the new distance.
                            __builder4.AddAttribute(240, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Double>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Double>(this, new System.Func<System.Double, System.Threading.Tasks.Task>(async e => {
                                Irrigation.horizontal_distance.Value = e;
                                await IsDisableChange();
                            }
                            )))));
                            __builder4.AddAttribute(241, "Min", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0)));
                            __builder4.AddAttribute(242, "Max", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(100000)));
                            __builder4.AddAttribute(243, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Double>>>(() => Irrigation.horizontal_distance.Value)));
                            __builder4.AddAttribute(244, "Placeholder", "Enter horizontal distance value");
                            __builder4.AddAttribute(245, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                            __builder4.AddAttribute(246, "HideSpinButtons", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                            __builder4.AddAttribute(247, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(Irrigation.horizontal_distance.Value)));
                            __builder4.AddAttribute(248, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(249, "\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudItem>(250);
                        __builder3.AddAttribute(251, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder3.AddAttribute(252, "Class", "pt-0");
                        __builder3.AddAttribute(253, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Horizontal distance unit select over
                            // IrrigationSelect.IrrigationDistanceUnit codes, bound one-way with a
                            // handler that writes then revalidates.
                            __builder4.OpenComponent<MudBlazor.MudSelect<System.String>>(254);
                            __builder4.AddAttribute(255, "zaldetor-id", 
#nullable restore
#line 256 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  $"irrigation_horizontal_distance_unit_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                            );
                            __builder4.AddAttribute(256, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, new System.Func<System.String, System.Threading.Tasks.Task>(async e => {
                                Irrigation.horizontal_distance.Unit = e;
                                await IsDisableChange();
                            }
                            )))));
                            __builder4.AddAttribute(257, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                            __builder4.AddAttribute(258, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Irrigation.horizontal_distance.Unit)));
                            __builder4.AddAttribute(259, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                            __builder4.AddAttribute(260, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Irrigation.horizontal_distance.Unit)));
                            __builder4.AddAttribute(261, "Placeholder", "Choose horizontal distance unit");
                            __builder4.AddAttribute(262, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                            __builder4.AddAttribute(263, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 260 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                     // Each entry becomes one option valued by its string Code, so
                                     // the stored unit is exactly the code text.
                                     foreach (var item in IrrigationSelect.IrrigationDistanceUnit)
                                    {

#line default
#line hidden
#nullable disable
                                        __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_9(__builder5, 264, 265, 
#nullable restore
#line 262 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                           item.Code

#line default
#line hidden
#nullable disable
                                        , 266, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                            __builder6.AddContent(267, 
#nullable restore
#line 262 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                      item.Content

#line default
#line hidden
#nullable disable
                                            );
                                        }
                                        ));
                                    }

#line default
#line hidden
#nullable disable
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(268, "\r\n\r\n            ");
                            __builder3.OpenComponent<MudBlazor.MudItem>(269);
                            __builder3.AddAttribute(270, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12)));
                            __builder3.AddAttribute(271, "Class", "pb-0");
                            __builder3.AddAttribute(272, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<MudBlazor.MudText>(273);
                                __builder4.AddAttribute(274, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                                __builder4.AddAttribute(275, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(276, "Power source");
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(277, "\r\n            ");
                            __builder3.OpenComponent<MudBlazor.MudItem>(278);
                            __builder3.AddAttribute(279, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                            __builder3.AddAttribute(280, "Class", "pt-0");
                            __builder3.AddAttribute(281, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                // Power source select over int values. The handler stores the
                                // chosen int in Irrigation.power_source and then revalidates.
                                __builder4.OpenComponent<MudBlazor.MudSelect<System.Int32>>(282);
                                __builder4.AddAttribute(283, "zaldetor-id", 
#nullable restore
#line 285 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  $"irrigation_power_source_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                                );
                                __builder4.AddAttribute(284, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, new System.Func<System.Int32, System.Threading.Tasks.Task>(async e => {
                                    Irrigation.power_source = e;
                                    await IsDisableChange();
                                }
                                )))));
                                __builder4.AddAttribute(285, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                                // The select shows Irrigation.power_source, which holds whatever
                                // int was copied from IrrigationCommon or picked here.
                                __builder4.AddAttribute(286, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(Irrigation.power_source)));
                                __builder4.AddAttribute(287, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                                __builder4.AddAttribute(288, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int32>>>(() => Irrigation.power_source)));
                                __builder4.AddAttribute(289, "Placeholder", "Choose power source");
                                __builder4.AddAttribute(290, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                                __builder4.AddAttribute(291, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 290 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                 foreach (var item in IrrigationSelect.IrrigationPowerSource)
                                {

#line default
#line hidden
#nullable disable
                                    // int.Parse reads the string code using the current culture.
                                    // "3" becomes 3, the int stored in power_source, while "" or
                                    // "2.5" throws FormatException during rendering, so
                                    // IrrigationPowerSource codes must be plain integers.
                                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_10(__builder5, 292, 293, 
#nullable restore
#line 292 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                      int.Parse(item.Code)

#line default
#line hidden
#nullable disable
                                    , 294, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(295, 
#nullable restore
#line 292 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                    item.Content

#line default
#line hidden
#nullable disable
                                        );
                                    }
                                    ));
                                }

#line default
#line hidden
#nullable disable
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(296, "\r\n\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudItem>(297);
                        __builder3.AddAttribute(298, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12)));
                        __builder3.AddAttribute(299, "Class", "pb-0");
                        __builder3.AddAttribute(300, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<MudBlazor.MudText>(301);
                            __builder4.AddAttribute(302, "Typo", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.subtitle1)));
                            __builder4.AddAttribute(303, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(304, "Water source");
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(305, "\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudItem>(306);
                        __builder3.AddAttribute(307, "lg", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6)));
                        __builder3.AddAttribute(308, "Class", "pt-0");
                        __builder3.AddAttribute(309, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Water source select, built like power source but writing
                            // Irrigation.water_source.
                            __builder4.OpenComponent<MudBlazor.MudSelect<System.Int32>>(310);
                            __builder4.AddAttribute(311, "zaldetor-id", 
#nullable restore
#line 316 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                  $"irrigation_water_source_{EventCount - 1}_select"

#line default
#line hidden
#nullable disable
                            );
                            __builder4.AddAttribute(312, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, new System.Func<System.Int32, System.Threading.Tasks.Task>(async e => {
                                Irrigation.water_source = e;
                                await IsDisableChange();
                            }
                            )))));
                            __builder4.AddAttribute(313, "ReadOnly", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                            __builder4.AddAttribute(314, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(Irrigation.water_source)));
                            __builder4.AddAttribute(315, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Text)));
                            __builder4.AddAttribute(316, "For", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int32>>>(() => Irrigation.water_source)));
                            __builder4.AddAttribute(317, "Placeholder", "Choose water source");
                            __builder4.AddAttribute(318, "AnchorOrigin", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter)));
                            __builder4.AddAttribute(319, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
#nullable restore
#line 320 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                 foreach (var item in IrrigationSelect.IrrigationWaterSource)
                                {

#line default
#line hidden
#nullable disable
                                    // Same parsing rule as power source: each
                                    // IrrigationWaterSource code must parse as an int, or the
                                    // dialog body fails to render.
                                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView.TypeInference.CreateMudSelectItem_11(__builder5, 320, 321, 
#nullable restore
#line 322 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                      int.Parse(item.Code)

#line default
#line hidden
#nullable disable
                                    , 322, (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.AddContent(323, 
#nullable restore
#line 322 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                    item.Content

#line default
#line hidden
#nullable disable
                                        );
                                    }
                                    ));
                                }

#line default
#line hidden
#nullable disable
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
                ));
                // Two actions: Change confirms the dialog and Cancel dismisses it. Neither writes
                // field values, because the field handlers already stored them.
                __builder.AddAttribute(324, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<MudBlazor.MudButton>(325);
                    // Disabled follows isChangeDisabled, which starts true and is updated only by
                    // IsDisableChange.
                    __builder2.AddAttribute(326, "Disabled", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#nullable restore
#line 327 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                       isChangeDisabled

#line default
#line hidden
#nullable disable
                    )));
                    __builder2.AddAttribute(327, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled)));
                    __builder2.AddAttribute(328, "Color", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Success)));
                    // Calls OnChangeIrrigation, which closes the dialog and rechecks whether the
                    // event still matches IrrigationCommon.
                    __builder2.AddAttribute(329, "OnClick", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 327 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                                                        _ => OnChangeIrrigation()

#line default
#line hidden
#nullable disable
                    ))));
                    __builder2.AddAttribute(330, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddContent(331, "Change");
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(332, "\r\n        ");
                    __builder2.OpenComponent<MudBlazor.MudButton>(333);
                    __builder2.AddAttribute(334, "Variant", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled)));
                    __builder2.AddAttribute(335, "Color", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error)));
                    // Cancel flips eventDialogVisible and rechecks whether the event still matches
                    // IrrigationCommon.
                    __builder2.AddAttribute(336, "OnClick", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 328 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
                                                                                                                         _ => { eventDialogVisible = !eventDialogVisible; CheckIfSourcePumpDefault(); }

#line default
#line hidden
#nullable disable
                    ))));
                    __builder2.AddAttribute(337, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddContent(338, "Cancel");
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 353 "ui\Commons.Client\CFT\GHG\Shared\IrrigationView.razor"
       
    /// <summary>
    /// One-based event number shown in the header and the dialog title. Every element id uses
    /// EventCount - 1, so the third event's ids carry index 2.
    /// </summary>
    [Parameter]
    public int EventCount { get; set; }

    /// <summary>
    /// The event's model, changed in place by every binding. Because of the initializer it is null
    /// only when the parent passes null explicitly, which is the case OnParametersSet fills from
    /// IrrigationCommon.
    /// </summary>
    [Parameter]
    public IrrigationFormModel Irrigation { get; set; } = new();

    /// <summary>
    /// When false, every input and select becomes read-only and the Remove button is not rendered.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Reference settings for source and pump. CheckIfSourcePumpDefault compares against them,
    /// OnChangeSelectDefault copies from them when true is chosen, and OnParametersSet seeds a null
    /// event from them.
    /// </summary>
    [Parameter]
    public required IrrigationFormModel IrrigationCommon { get; set; } = new();

    /// <summary>
    /// Receives this card's model when Remove is clicked; the card removes nothing itself. If it is
    /// left unset, the delegate is null and invoking it throws NullReferenceException.
    /// </summary>
    [Parameter]
    public required Action<IrrigationFormModel> OnRemoveAction { get; set; }

    /// <summary>
    /// True means the event follows IrrigationCommon. It starts true, CheckIfSourcePumpDefault can
    /// only clear it, and only OnChangeSelectDefault can set it back to true.
    /// </summary>
    private bool has_source_pump = true;
    /// <summary>
    /// Starts false, so the dialog is hidden on first render.
    /// </summary>
    private bool eventDialogVisible;
    /// <summary>
    /// Shared by reference with the dialog on every render; changing a property here would change
    /// the dialog's next options.
    /// </summary>
    private DialogOptions dialogOptions = new() { FullWidth = true };
    /// <summary>
    /// One validator per card instance, reused by every IsDisableChange call, so validation keeps
    /// no state between calls beyond what the validator itself holds.
    /// </summary>
    private IrrigationFormModel.IrrigationValidator validator = new();
    /// <summary>
    /// Starts true so the dialog's Change button stays disabled until a validation pass finds no
    /// counted errors.
    /// </summary>
    private bool isChangeDisabled = true;

    /// <summary>
    /// Runs before the first render and again whenever the parent rerenders with parameters, so
    /// has_source_pump is rechecked against current values each time.
    /// </summary>
    protected override void OnParametersSet()
    {
        // This branch fills a null event. The new model takes method, pump and source settings
        // from IrrigationCommon, so it starts equal to the defaults and the check that follows
        // does not clear has_source_pump.
        if (Irrigation == null)
        {
            // Handle new event, emitted events will populate new data from common data
            Irrigation = new IrrigationFormModel();
            // water_added and allocation are not copied and keep whatever a new
            // IrrigationFormModel gives them.
            Irrigation.method = IrrigationCommon.method;
            Irrigation.pumping_depth = new CommonFormModel
            {
                Value = IrrigationCommon.pumping_depth.Value,
                Unit = IrrigationCommon.pumping_depth.Unit
            };
            Irrigation.power_source = IrrigationCommon.power_source;
            Irrigation.water_source = IrrigationCommon.water_source;
            Irrigation.horizontal_distance = new CommonFormModel
            {
                Value = IrrigationCommon.horizontal_distance.Value,
                Unit = IrrigationCommon.horizontal_distance.Unit
            };
        }
        // Recomputing here means a parent that passes an event with its own settings shows "false"
        // in the select from the first render.
        CheckIfSourcePumpDefault();
        StateHasChanged();
    }

    /// <summary>
    /// Clears has_source_pump when any of six settings differs from IrrigationCommon: water source,
    /// power source, and the value and unit of both pumping depth and horizontal distance. For
    /// example, a pumping depth of 12 against a default of 10 clears the flag, while six equal
    /// fields leave it as it was. method is copied on reset but is not one of the compared fields.
    /// </summary>
    private void CheckIfSourcePumpDefault()
    {
        // Doubles are compared exactly, so 10 and 10.0000001 count as different. A null Irrigation
        // turns the left side into null, which differs from any set int on IrrigationCommon and so
        // also clears the flag.
        if (Irrigation?.water_source != IrrigationCommon?.water_source ||
            Irrigation?.power_source != IrrigationCommon?.power_source ||
            Irrigation?.pumping_depth.Value != IrrigationCommon?.pumping_depth.Value ||
            Irrigation?.pumping_depth.Unit != IrrigationCommon?.pumping_depth.Unit ||
            Irrigation?.horizontal_distance.Value != IrrigationCommon?.horizontal_distance.Value ||
            Irrigation?.horizontal_distance.Unit != IrrigationCommon?.horizontal_distance.Unit)
        {
            has_source_pump = false;
        }
    }

    /// <summary>
    /// Handles the yes/no select. False keeps the event's values and opens the dialog for editing
    /// them; true overwrites the event's settings with IrrigationCommon's.
    /// </summary>
    public async Task OnChangeSelectDefault(bool e)
    {
        // Stored before branching, so the select shows the new choice after the rerender at the
        // end whichever branch runs.
        has_source_pump = e;
        if (!has_source_pump)
        {
            // Flips eventDialogVisible, opening the dialog from its hidden state, then validates so
            // the dialog's Change button matches the current values.
            eventDialogVisible = !eventDialogVisible;
            await IsDisableChange();
        }
        else
        {
            // Every copy has a fallback for a null IrrigationCommon: 0 for method and both
            // sources, 0 for the two values and an empty string for the two units.
            Irrigation.method = Convert.ToInt32(IrrigationCommon?.method ?? 0);
            // A new CommonFormModel is built rather than assigning IrrigationCommon's object, so
            // later dialog edits to this event's depth go into its own instance and leave the
            // defaults as they are.
            Irrigation.pumping_depth = new CommonFormModel
            {
                Value = Convert.ToDouble(IrrigationCommon?.pumping_depth.Value ?? 0),
                Unit = Convert.ToString(IrrigationCommon?.pumping_depth.Unit ?? string.Empty)
            };
            // Horizontal distance is rebuilt the same way, so the event's distance and
            // IrrigationCommon's no longer share an instance through this path.
            Irrigation.horizontal_distance = new CommonFormModel
            {
                Value = Convert.ToDouble(IrrigationCommon?.horizontal_distance.Value ?? 0),
                Unit = Convert.ToString(IrrigationCommon?.horizontal_distance.Unit ?? string.Empty)
            };
            Irrigation.power_source = Convert.ToInt32(IrrigationCommon?.power_source ?? 0);
            // After these copies all six compared fields equal IrrigationCommon's, so a later
            // CheckIfSourcePumpDefault leaves the true just stored in place.
            Irrigation.water_source = Convert.ToInt32(IrrigationCommon?.water_source ?? 0);
        }

        // Rerenders so the select, the card fields and the dialog's visibility show the new state.
        StateHasChanged();
    }

    public void OnRemoveIrrigation()
    {
        // Passes the current model to the parent. The null-forgiving operator only silences the
        // nullable warning and checks nothing at run time.
        OnRemoveAction(Irrigation!);
    }

    /// <summary>
    /// Handles the dialog's Change button. It closes the dialog and recomputes has_source_pump,
    /// which clears the flag if the edits moved any compared field away from IrrigationCommon but
    /// never sets it back to true.
    /// </summary>
    public void OnChangeIrrigation()
    {
        // Flips visibility; the button lives inside the dialog, so the flip closes it.
        eventDialogVisible = !eventDialogVisible;
        CheckIfSourcePumpDefault();
    }

    /// <summary>
    /// Decides whether the dialog's Change button is enabled. A null model keeps it disabled;
    /// otherwise it is enabled only when validation leaves no errors after the water_added ones are
    /// dropped.
    /// </summary>
    public async Task IsDisableChange()
    {
        if (Irrigation == null)
        {
            isChangeDisabled = true;
            return;
        }
        // FluentValidation names nested members by path, so errors on water_added.Unit and
        // water_added.Value are filtered out; the dialog does not edit them. Errors on any other
        // property, allocation included, still count: one error on pumping_depth.Unit gives a
        // count of 1 and disables Change, while zero errors enable it.
        var result = (await validator.ValidateAsync(Irrigation)).Errors
            .Where(x => x.PropertyName != "water_added.Unit" && x.PropertyName != "water_added.Value")
            .ToList();
        // Any remaining error, whatever its severity, disables the button; only an empty list
        // enables it.
        isChangeDisabled = result.Count != 0;
        // Forces a rerender so the new Disabled value reaches the button, including when this runs
        // from the card's Change button before the dialog shows.
        StateHasChanged();
    }

#line default
#line hidden
#nullable disable
    }
}
#pragma warning restore 1591

namespace __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.IrrigationView
{
    internal static class TypeInference
    {
        public static void CreateMudNumericField_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg1, int __seq2, bool __arg2, int __seq3, bool __arg3, int __seq4, global::MudBlazor.Variant __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "For", __arg1);
            __builder.AddAttribute(__seq2, "ReadOnly", __arg2);
            __builder.AddAttribute(__seq3, "HideSpinButtons", __arg3);
            __builder.AddAttribute(__seq4, "Variant", __arg4);
            __builder.AddAttribute(__seq5, "Value", __arg5);
            __builder.AddAttribute(__seq6, "ValueChanged", __arg6);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.RenderFragment __arg3)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Class", __arg0);
            __builder.AddAttribute(__seq1, "Disabled", __arg1);
            __builder.AddAttribute(__seq2, "Value", __arg2);
            __builder.AddAttribute(__seq3, "ChildContent", __arg3);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, T __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Class", __arg0);
            __builder.AddAttribute(__seq1, "Value", __arg1);
            __builder.AddAttribute(__seq2, "ChildContent", __arg2);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.RenderFragment __arg3)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Class", __arg0);
            __builder.AddAttribute(__seq1, "Disabled", __arg1);
            __builder.AddAttribute(__seq2, "Value", __arg2);
            __builder.AddAttribute(__seq3, "ChildContent", __arg3);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, T __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Class", __arg0);
            __builder.AddAttribute(__seq1, "Value", __arg1);
            __builder.AddAttribute(__seq2, "ChildContent", __arg2);
            __builder.CloseComponent();
        }
        public static void CreateMudNumericField_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, global::MudBlazor.Variant __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6, int __seq7, string __arg7, int __seq8, T __arg8, int __seq9, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg9)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Variant", __arg5);
            __builder.AddAttribute(__seq6, "For", __arg6);
            __builder.AddAttribute(__seq7, "Placeholder", __arg7);
            __builder.AddAttribute(__seq8, "Value", __arg8);
            __builder.AddAttribute(__seq9, "ValueChanged", __arg9);
            __builder.CloseComponent();
        }
        public static void CreateMudSlider_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, T __arg3, int __seq4, global::MudBlazor.Color __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7) where T : struct, global::System.Numerics.INumber<T>
        {
            __builder.OpenComponent<global::MudBlazor.MudSlider<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Disabled", __arg1);
            __builder.AddAttribute(__seq2, "Min", __arg2);
            __builder.AddAttribute(__seq3, "Max", __arg3);
            __builder.AddAttribute(__seq4, "Color", __arg4);
            __builder.AddAttribute(__seq5, "Value", __arg5);
            __builder.AddAttribute(__seq6, "ValueChanged", __arg6);
            __builder.AddAttribute(__seq7, "ChildContent", __arg7);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        public static void CreateMudSelectItem_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
    }
}
