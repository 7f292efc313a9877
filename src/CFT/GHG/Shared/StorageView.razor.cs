/*
 * Shows and edits one StorageFormModel as a MudBlazor grid of labelled inputs. The inputs are a
 * stored percentage entered by number field or slider, three power-source selects, value-and-unit
 * pairs for time and temperature, two CIPC amounts and free-text notes. Every control reads its
 * value from Storage on render. On change, a callback owned by this component assigns the new
 * value straight back into that object, then re-renders so controls sharing a member stay in step.
 * No change event is raised, so a parent sees edits only through the object it passed. The
 * TypeInference helpers build each generic control with T taken from its bound value.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    /// <summary>
    /// Keeps no fields of its own. All displayed state lives in the two parameters below and is
    /// read afresh on every render, so replacing Storage or toggling IsEditable in the parent shows
    /// up on the next render.
    /// </summary>
    public class StorageView : ComponentBase
    {
        /// <summary>
        /// Defaults to a new StorageFormModel so the view always has an object to read. The model
        /// is a reference type, so a parent that passes its own instance gets every edit written
        /// into that instance. A null Storage would throw a NullReferenceException as soon as the
        /// grid's child content reads Storage.stored_allocation.
        /// </summary>
        [Parameter] public StorageFormModel Storage { get; set; } = new StorageFormModel();
        /// <summary>
        /// Defaults to true. When false, each number field, each select and the notes box get
        /// ReadOnly, and the slider gets Disabled; values still display but none of the controls
        /// accept edits.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;
        /// <summary>
        /// Builds one MudGrid whose items wrap at twelve columns on large screens. The first row is
        /// 3 + 2 + 7 = 12 (label, number field, slider). Time and temperature each take a
        /// full-width label, then two 6-column items, and every other item spans 12. The integer
        /// passed with each builder call is Blazor's sequence number, which the renderer uses to
        /// match frames between renders. Each call site keeps a fixed number, increasing through
        /// the method, and changes here must keep that ordering.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The mt-3 class adds top margin above the whole grid.
            __builder.OpenComponent<global::MudBlazor.MudGrid>(0);
            __builder.AddAttribute(1, "Class", (object)"mt-3");
            // Child content is a RenderFragment delegate run when MudGrid renders its children.
            // The Storage and IsEditable reads inside it therefore happen at that point, not
            // during this method's own body.
            __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(3);
                // TypeCheck<int> returns its argument unchanged and only fixes the literal 3 to
                // the int type the lg parameter expects. The same pattern recurs for every typed
                // attribute below.
                __builder2.AddAttribute(4, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3)));
                // These flex classes centre the label vertically so it lines up with the number
                // field and slider in the same row.
                __builder2.AddAttribute(5, "Class", (object)"d-flex flex-row align-center");
                __builder2.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Each section label is a subtitle1 MudText holding a fixed caption.
                    __builder3.OpenComponent<global::MudBlazor.MudText>(7);
                    __builder3.AddAttribute(8, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(10, "Percentage stored");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // Literal whitespace between grid items; it only adds a text node and carries no
                // data. The same holds for each AddMarkupContent call that follows.
                __builder2.AddMarkupContent(11, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(12);
                __builder2.AddAttribute(13, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2)));
                __builder2.AddAttribute(14, "Class", (object)"d-flex");
                // Style is added as a plain string; the !important rule forces vertical centring
                // of the number field whatever alignment the classes set.
                __builder2.AddAttribute(15, "Style", "align-items: center !important;");
                __builder2.AddAttribute(16, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Binds Storage.stored_allocation as an int, T inferred from the int
                    // arguments, with Min 0, Max 100 and spin buttons hidden. On change the
                    // callback assigns the value, and because the receiver is this component, a
                    // re-render follows that also moves the slider. Example: typing 40 sets
                    // stored_allocation to 40, the view re-renders, the slider sits at 40 and its
                    // label reads Value: 40%. The trailing Storage.stored_allocation argument to
                    // CreateInferredEventCallback only lets T be inferred.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudNumericField_0<global::System.Int32>(__builder3, 17, 18, 
            "storage_stored_allocation__input"
                    , 19, 0, 20, 100, 21, 
        !IsEditable
                    , 22, ((bool)(true)), 23, global::MudBlazor.Variant.Text, 24, () => 
                                                                                                                     Storage.stored_allocation
                    , 25, "Percentage stored", 26, 
                                                                                                                                                     Storage.stored_allocation
                    , 27, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.stored_allocation = __value, 
                                                                                                                                                                                                                                                            Storage.stored_allocation
                    )));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(29);
                // Seven columns for the slider complete the 3 + 2 + 7 first row.
                __builder2.AddAttribute(30, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(7)));
                __builder2.AddAttribute(31, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // A second control on the same stored_allocation member, with the same 0 to
                    // 100 range as the number field, so neither can hold a value the other cannot
                    // show. When IsEditable is false it is disabled rather than read-only.
                    // Dragging it to 75 writes 75 into Storage, the component re-renders, and the
                    // number field then shows 75.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSlider_1<global::System.Int32>(__builder3, 32, 33, 
                                                "storage_stored_allocation_slider"
                    , 34, 
         !IsEditable
                    , 35, 0, 36, 100, 37, global::MudBlazor.Color.Primary, 38, 
        Storage.stored_allocation
                    , 39, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.stored_allocation = __value, 
                                                        Storage.stored_allocation
                    )), 40, (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 =>
            {
                // The slider's label is rebuilt from the current value on each render, in three
                // content pieces; with stored_allocation at 25 it reads Value: 25%.
                __builder4.AddContent(41, "Value: ");
                __builder4.AddContent(42, 
             Storage.stored_allocation.ToString()
                );
                __builder4.AddContent(43, "%");
            }
            ));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(44, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(45);
                // A 12-column span puts this item on its own row after the full first row.
                __builder2.AddAttribute(46, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(47, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(48);
                    __builder3.AddAttribute(49, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(50, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(51, "Store loading");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(52, "\r\n        ");
                    // Binds Storage.store_loading_power_source as a plain string. Each option's
                    // value and shown text are both item.Content, so the model stores the same
                    // text the user sees. A preset value matches an option only if it equals some
                    // item's Content exactly.
                    __builder3.OpenComponent<global::MudBlazor.MudSelect<string>>(53);
                    // The custom id attribute is not a MudSelect setting; MudBlazor passes
                    // unmatched attributes through to the rendered element, giving the control a
                    // fixed identifier. Every input in this view carries one with a distinct
                    // value.
                    __builder3.AddAttribute(54, "zaldetor-id", (object)"storage_store_loading_power_source_select");
                    __builder3.AddAttribute(55, "ReadOnly", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                    // This text shows while no value is selected.
                    __builder3.AddAttribute(56, "Placeholder", (object)("Choose loading"));
                    // For points at the bound member so that, inside an EditForm, MudBlazor's
                    // validation can attach messages for that member to this select.
                    __builder3.AddAttribute(57, "For", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => Storage.store_loading_power_source)));
                    __builder3.AddAttribute(58, "Variant", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text)));
                    // The option list drops down anchored at the bottom centre of the select.
                    __builder3.AddAttribute(59, "AnchorOrigin", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Origin>(global::MudBlazor.Origin.BottomCenter)));
                    __builder3.AddAttribute(60, "Value", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Storage.store_loading_power_source)));
                    // The callback stores whatever string the select reports, with no check
                    // against the option list, then re-renders this component.
                    __builder3.AddAttribute(61, "ValueChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.store_loading_power_source = __value, Storage.store_loading_power_source)))));
                    __builder3.AddAttribute(62, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // Options are enumerated from PotatoSelect.Storage on every render, so a
                        // change to that list shows on the next render; an empty list leaves
                        // nothing to pick.
                        foreach (var item in Zaldetor.Web.UI.Commons.Client.CFT.Potatos.PotatoSelect.Storage)
                        {
                            // Each option is a MudSelectItem<string> whose Value is item.Content;
                            // the nested fragment renders the same Content as its text.
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSelectItem_2<global::System.String>(__builder4, 63, 64, 
                                                        item.Content
                            , 65, (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(66, 
                                                                                  item.Content
                                );
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(67, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(68);
                __builder2.AddAttribute(69, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(70, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(71);
                    __builder3.AddAttribute(72, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(73, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(74, "Unloading");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(75, "\r\n        ");
                    __builder3.OpenComponent<global::MudBlazor.MudSelect<string>>(76);
                    __builder3.AddAttribute(77, "zaldetor-id", (object)"storage_unloading_power_source_select");
                    __builder3.AddAttribute(78, "ReadOnly", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                    __builder3.AddAttribute(79, "Placeholder", (object)("Choose unloading"));
                    __builder3.AddAttribute(80, "For", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => Storage.unloading_power_source)));
                    __builder3.AddAttribute(81, "Variant", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text)));
                    __builder3.AddAttribute(82, "AnchorOrigin", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Origin>(global::MudBlazor.Origin.BottomCenter)));
                    __builder3.AddAttribute(83, "Value", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Storage.unloading_power_source)));
                    // Same binding pattern as the store loading select, writing into
                    // Storage.unloading_power_source.
                    __builder3.AddAttribute(84, "ValueChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.unloading_power_source = __value, Storage.unloading_power_source)))));
                    __builder3.AddAttribute(85, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // Options come from PotatoSelect.Unloading, again with Content as both the
                        // stored value and the shown text.
                        foreach (var item in Zaldetor.Web.UI.Commons.Client.CFT.Potatos.PotatoSelect.Unloading)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSelectItem_3<global::System.String>(__builder4, 86, 87, 
                                                        item.Content
                            , 88, (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(89, 
                                                                                  item.Content
                                );
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(90, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(91);
                __builder2.AddAttribute(92, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(93, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(94);
                    __builder3.AddAttribute(95, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(96, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(97, "Storage");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(98, "\r\n        ");
                    __builder3.OpenComponent<global::MudBlazor.MudSelect<string>>(99);
                    __builder3.AddAttribute(100, "zaldetor-id", (object)"storage_storage_power_source_select");
                    __builder3.AddAttribute(101, "ReadOnly", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                    __builder3.AddAttribute(102, "Placeholder", (object)("Choose storage"));
                    __builder3.AddAttribute(103, "For", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => Storage.storage_power_source)));
                    __builder3.AddAttribute(104, "Variant", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text)));
                    __builder3.AddAttribute(105, "AnchorOrigin", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Origin>(global::MudBlazor.Origin.BottomCenter)));
                    __builder3.AddAttribute(106, "Value", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Storage.storage_power_source)));
                    // Same pattern again; the chosen string lands in Storage.storage_power_source.
                    __builder3.AddAttribute(107, "ValueChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.storage_power_source = __value, Storage.storage_power_source)))));
                    __builder3.AddAttribute(108, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // Rebuilt from PotatoSelect.Storage on each render, with Content serving
                        // as value and label.
                        foreach (var item in Zaldetor.Web.UI.Commons.Client.CFT.Potatos.PotatoSelect.Storage)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSelectItem_4<global::System.String>(__builder4, 109, 110, 
                                                        item.Content
                            , 111, (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(112, 
                                                                                  item.Content
                                );
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(113, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(114);
                __builder2.AddAttribute(115, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                // Together with pt-0 on the two items below, pb-0 removes the padding between the
                // Time in storage label and its value-and-unit row.
                __builder2.AddAttribute(116, "Class", (object)"pb-0");
                __builder2.AddAttribute(117, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(118);
                    __builder3.AddAttribute(119, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(120, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(121, "Time in storage");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(122, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(123);
                // Half width: the unit select beside it also takes 6 columns, so value and unit
                // share one 12-column row.
                __builder2.AddAttribute(124, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6)));
                __builder2.AddAttribute(125, "Class", (object)"pt-0");
                __builder2.AddAttribute(126, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Binds Storage.time.Value as a double between 1 and 99999 with spin buttons
                    // hidden. Min and Max are double values matching the bound value, so T is
                    // inferred as double. Storage.time must be non-null, since this field and the
                    // unit select beside it both read through it without a check.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudNumericField_5<global::System.Double>(__builder3, 127, 128, 
                                "storage_time_value_input"
                    , 129, ((double)(1)), 130, 99999d, 131, 
        !IsEditable
                    , 132, ((bool)(true)), 133, "Enter time Value", 134, () => 
                                                                                     Storage.time.Value
                    , 135, global::MudBlazor.Variant.Text, 136, 
                                                                                                                            Storage.time.Value
                    , 137, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.time.Value = __value, 
                                                                                                                                                                                                               Storage.time.Value
                    )));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(138, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(139);
                __builder2.AddAttribute(140, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6)));
                __builder2.AddAttribute(141, "Class", (object)"pt-0");
                __builder2.AddAttribute(142, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudSelect<string>>(143);
                    __builder3.AddAttribute(144, "zaldetor-id", (object)"storage_time_unit_select");
                    __builder3.AddAttribute(145, "ReadOnly", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                    __builder3.AddAttribute(146, "Placeholder", (object)("Choose time Unit"));
                    // For targets Storage.time.Unit so validation for the unit attaches to this
                    // select.
                    __builder3.AddAttribute(147, "For", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => Storage.time.Unit)));
                    __builder3.AddAttribute(148, "Variant", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text)));
                    __builder3.AddAttribute(149, "AnchorOrigin", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Origin>(global::MudBlazor.Origin.BottomCenter)));
                    __builder3.AddAttribute(150, "Value", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Storage.time.Unit)));
                    // The chosen option value is written into Storage.time.Unit.
                    __builder3.AddAttribute(151, "ValueChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.time.Unit = __value, Storage.time.Unit)))));
                    __builder3.AddAttribute(152, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // Unlike the other selects, each option's value is item.Code while its
                        // text is item.Content, so Storage.time.Unit holds the code. A preset Unit
                        // corresponds to an option only when it equals some item's Code.
                        foreach (var item in Zaldetor.Web.UI.Commons.Client.CFT.Potatos.PotatoSelect.TimeUnit)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSelectItem_6<global::System.String>(__builder4, 153, 154, 
                                                     item.Code
                            , 155, (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(156, 
                                                                               item.Content
                                );
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(157, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(158);
                __builder2.AddAttribute(159, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                // Same tight spacing between label and row as in the time section.
                __builder2.AddAttribute(160, "Class", (object)"pb-0");
                __builder2.AddAttribute(161, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(162);
                    __builder3.AddAttribute(163, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(164, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(165, "Temperature Delta");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(166, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(167);
                __builder2.AddAttribute(168, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6)));
                __builder2.AddAttribute(169, "Class", (object)"pt-0");
                __builder2.AddAttribute(170, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    // Binds Storage.temperature.Value as a double from 1 to 99999, with the same
                    // settings as the time value. Storage.temperature must be non-null, because
                    // this field and the unit select both read through it.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudNumericField_7<global::System.Double>(__builder3, 171, 172, 
                                "storage_temperature_value_input"
                    , 173, ((double)(1)), 174, 99999d, 175, 
        !IsEditable
                    , 176, ((bool)(true)), 177, "Enter temperature Value", 178, () => 
                                                                                                 Storage.temperature.Value
                    , 179, global::MudBlazor.Variant.Text, 180, 
                                                                                                                                        Storage.temperature.Value
                    , 181, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.temperature.Value = __value, 
                                                                                                                                                                                                                       Storage.temperature.Value
                    )));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(182, "\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(183);
                __builder2.AddAttribute(184, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6)));
                __builder2.AddAttribute(185, "Class", (object)"pt-0");
                __builder2.AddAttribute(186, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudSelect<string>>(187);
                    __builder3.AddAttribute(188, "zaldetor-id", (object)"storage_temperature_unit_select");
                    __builder3.AddAttribute(189, "ReadOnly", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsEditable)));
                    __builder3.AddAttribute(190, "Placeholder", (object)("Choose temperature Unit"));
                    __builder3.AddAttribute(191, "For", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>>(() => Storage.temperature.Unit)));
                    __builder3.AddAttribute(192, "Variant", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text)));
                    __builder3.AddAttribute(193, "AnchorOrigin", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Origin>(global::MudBlazor.Origin.BottomCenter)));
                    __builder3.AddAttribute(194, "Value", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Storage.temperature.Unit)));
                    __builder3.AddAttribute(195, "ValueChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.temperature.Unit = __value, Storage.temperature.Unit)))));
                    __builder3.AddAttribute(196, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // Options come from PotatoSelect.TemperaturUnit. Unlike the time unit,
                        // Content is both the stored value and the text, so
                        // Storage.temperature.Unit holds display text.
                        foreach (var item in Zaldetor.Web.UI.Commons.Client.CFT.Potatos.PotatoSelect.TemperaturUnit)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudSelectItem_8<global::System.String>(__builder4, 197, 198, 
                                                         item.Content
                            , 199, (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(200, 
                                                                                   item.Content
                                );
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(201, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(202);
                __builder2.AddAttribute(203, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(204, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(205);
                    __builder3.AddAttribute(206, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(207, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(208, "CIPC applications");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(209, "\r\n        ");
                    // Binds Storage.cipc_application as a double from 1 to 99999 with spin buttons
                    // hidden. This field and the dose field below set no placeholder, so their
                    // helpers take no Placeholder parameter.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudNumericField_9<global::System.Double>(__builder3, 210, 211, 
                                "storage_cipc_application_input"
                    , 212, ((double)(1)), 213, 99999d, 214, 
        !IsEditable
                    , 215, ((bool)(true)), 216, () => 
                                                         Storage.cipc_application
                    , 217, global::MudBlazor.Variant.Text, 218, 
                                                                                Storage.cipc_application
                    , 219, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.cipc_application = __value, 
                                                                                                                                                                 Storage.cipc_application
                    )));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(220, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(221);
                __builder2.AddAttribute(222, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(223, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(224);
                    __builder3.AddAttribute(225, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(226, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(227, "CIPC dose");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(228, "\r\n        ");
                    // Binds Storage.cipc_dose with the same double range and settings as the
                    // applications field above.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudNumericField_10<global::System.Double>(__builder3, 229, 230, 
                                "storage_cipc_dose_input"
                    , 231, ((double)(1)), 232, 99999d, 233, 
        !IsEditable
                    , 234, ((bool)(true)), 235, () => 
                                  Storage.cipc_dose
                    , 236, global::MudBlazor.Variant.Text, 237, 
                                                         Storage.cipc_dose
                    , 238, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.cipc_dose = __value, 
                                                                                                                                 Storage.cipc_dose
                    )));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(239, "\r\n\r\n    ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(240);
                __builder2.AddAttribute(241, "lg", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddAttribute(242, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudText>(243);
                    __builder3.AddAttribute(244, "Typo", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1)));
                    __builder3.AddAttribute(245, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(246, "Notes");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(247, "\r\n        ");
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView.TypeInference.CreateMudTextField_11<global::System.String>(__builder3, 248, 249, 
                                        "storage_notes_input"
                    , 250, 2, 251, 
        !IsEditable
                    , 252, "Enter notes", 253, () => 
                                                      Storage.notes
                    , 254, global::MudBlazor.Variant.Text, 255, 
                                                                              Storage.notes
                    , 256, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Storage.notes = __value, 
                                                                                                                               Storage.notes
                    )));
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Closes the MudGrid opened at the top. Every OpenComponent here and in the helpers is
            // paired with a CloseComponent at the same depth; an unpaired call would leave the
            // render tree frames unbalanced and break rendering.
            __builder.CloseComponent();
        }
    }
}

namespace __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.StorageView
{
    /// <summary>
    /// Each helper opens one generic MudBlazor control, adds its attributes and closes it, letting
    /// C# infer T from the arguments the call site passes. The numeric suffix follows the order of
    /// the call sites in BuildRenderTree. Each helper's parameter order is specific to its call:
    /// the caller passes a sequence number followed by its value for every attribute. The two lists
    /// must stay aligned, or an attribute gets the wrong value or number.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Serves the stored allocation field: T becomes int from Min 0, Max 100 and the int value.
        /// Its parameters put Variant before For and Placeholder after it, unlike helpers 5 and 7,
        /// so arguments cannot be moved between these helpers unchanged.
        /// </summary>
        public static void CreateMudNumericField_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, global::MudBlazor.Variant __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6, int __seq7, string __arg7, int __seq8, T __arg8, int __seq9, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg9)
        {
            // The seq argument is the component frame's own sequence number; each __seq that
            // follows is the number for the attribute added with the matching __arg.
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Variant", __arg5);
            __builder.AddAttribute(__seq6, "For", __arg6);
            __builder.AddAttribute(__seq7, "Placeholder", __arg7);
            // Value and ValueChanged together form the binding: the control shows Value and
            // reports edits through ValueChanged, which the caller points back at the model.
            __builder.AddAttribute(__seq8, "Value", __arg8);
            __builder.AddAttribute(__seq9, "ValueChanged", __arg9);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the stored allocation slider. The constraint limits T to numeric value types, and
        /// the caller's int satisfies it. Disabled takes the place of ReadOnly here, and
        /// ChildContent, added last, carries the Value: n% label.
        /// </summary>
        public static void CreateMudSlider_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, T __arg3, int __seq4, global::MudBlazor.Color __arg4, int __seq5, T __arg5, int __seq6, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg6, int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7) where T : struct, global::System.Numerics.INumber<T>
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
            // Ends the slider's frame; the caller's enclosing MudItem then closes in turn.
            __builder.CloseComponent();
        }
        /// <summary>
        /// Select item helper used by the store loading options; T is string, inferred from
        /// item.Content. Helpers 3, 4, 6 and 8 have the same body, each serving one select.
        /// </summary>
        public static void CreateMudSelectItem_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used by the unloading options.
        /// </summary>
        public static void CreateMudSelectItem_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used by the storage select options.
        /// </summary>
        public static void CreateMudSelectItem_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the time value field with T as double. Placeholder comes before For, and Variant
        /// after it, a different order from helper 0.
        /// </summary>
        public static void CreateMudNumericField_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, string __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6, int __seq7, global::MudBlazor.Variant __arg7, int __seq8, T __arg8, int __seq9, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg9)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Placeholder", __arg5);
            __builder.AddAttribute(__seq6, "For", __arg6);
            __builder.AddAttribute(__seq7, "Variant", __arg7);
            __builder.AddAttribute(__seq8, "Value", __arg8);
            __builder.AddAttribute(__seq9, "ValueChanged", __arg9);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used by the time unit options, where the caller passes item.Code as Value and
        /// item.Content as the text fragment.
        /// </summary>
        public static void CreateMudSelectItem_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the temperature value field, with the same parameter order and attributes as
        /// helper 5.
        /// </summary>
        public static void CreateMudNumericField_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, string __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg6, int __seq7, global::MudBlazor.Variant __arg7, int __seq8, T __arg8, int __seq9, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg9)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Placeholder", __arg5);
            __builder.AddAttribute(__seq6, "For", __arg6);
            __builder.AddAttribute(__seq7, "Variant", __arg7);
            __builder.AddAttribute(__seq8, "Value", __arg8);
            __builder.AddAttribute(__seq9, "ValueChanged", __arg9);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used by the temperature unit options, with item.Content as Value.
        /// </summary>
        public static void CreateMudSelectItem_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the CIPC applications field. It has no Placeholder, so it takes one fewer
        /// attribute pair than helpers 5 and 7.
        /// </summary>
        public static void CreateMudNumericField_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5, int __seq6, global::MudBlazor.Variant __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "For", __arg5);
            __builder.AddAttribute(__seq6, "Variant", __arg6);
            __builder.AddAttribute(__seq7, "Value", __arg7);
            __builder.AddAttribute(__seq8, "ValueChanged", __arg8);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the CIPC dose field, with the same shape as helper 9.
        /// </summary>
        public static void CreateMudNumericField_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, T __arg1, int __seq2, T __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg5, int __seq6, global::MudBlazor.Variant __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Min", __arg1);
            __builder.AddAttribute(__seq2, "Max", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "For", __arg5);
            __builder.AddAttribute(__seq6, "Variant", __arg6);
            __builder.AddAttribute(__seq7, "Value", __arg7);
            __builder.AddAttribute(__seq8, "ValueChanged", __arg8);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Serves the notes field: T is string from the bound value, while Lines is a plain int not
        /// tied to T.
        /// </summary>
        public static void CreateMudTextField_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, int __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, global::MudBlazor.Variant __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7)
        {
            __builder.OpenComponent<global::MudBlazor.MudTextField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            // The caller passes 2 here, giving the two-line box.
            __builder.AddAttribute(__seq1, "Lines", __arg1);
            __builder.AddAttribute(__seq2, "ReadOnly", __arg2);
            __builder.AddAttribute(__seq3, "Placeholder", __arg3);
            __builder.AddAttribute(__seq4, "For", __arg4);
            __builder.AddAttribute(__seq5, "Variant", __arg5);
            __builder.AddAttribute(__seq6, "Value", __arg6);
            __builder.AddAttribute(__seq7, "ValueChanged", __arg7);
            __builder.CloseComponent();
        }
    }
}
