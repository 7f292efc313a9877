/*
 * Renders the crop-details form section as a MudBlazor grid whose inputs are bound two-way to the
 * members of Crop, so every edit is written straight into the model object the parent passed in.
 * GHGType decides which blocks appear and, once in OnInitialized, which defaults are written: the
 * crop-name picker shows only for CropYield, the seed block only for Potato, and two
 * residue-management options only for Rice. Co-product rows come from the CoProducts list; the
 * checkbox, the add button and each row's remove action go through ShowCoProducts, OnAddCoProducts
 * and OnRemoveCoProducts, which reshape that list and raise OnDeleteCoProducts. Info links either
 * hand text to the inherited OpenDialog or, for the section heading, fill an inline dialog that
 * splits the text into paragraphs. The TypeInference helpers open generic MudBlazor components
 * whose type argument is inferred from the values passed in.
 */
#pragma warning disable 1591

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    using Microsoft.AspNetCore.Components;
    using MudBlazor;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Task = System.Threading.Tasks.Task;
    using MudBlazor.Utilities;
    using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
    using Zaldetor.Web.UI.Commons.Client.CFT.Crops;
    using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
    using System.ComponentModel.DataAnnotations.Schema;
    using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
    using Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;

    /// <summary>
    /// Form section built on CommonDialogComponent, which supplies the OpenDialog method used by
    /// most info links here. IsEditable is applied to most inputs twice, inverted as ReadOnly and
    /// directly as Clearable, and to the co-product checkbox as Disabled. A read-only view
    /// therefore still shows every stored value but offers no clear buttons.
    /// </summary>
    public class CropDetailsView : CommonDialogComponent
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole section on every render. The integer first argument of each Open or Add
        /// call is a sequence number marking that call's position in this method; the diff between
        /// renders matches frames by these numbers, so they must stay literal and fixed per
        /// position. Inside loops the same number repeats for each item. Blocks guarded by GHGType
        /// or isCoProductsEditable simply drop out of the tree when their condition is false, and
        /// their inputs then write nothing into the model.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Every section below is a MudItem inside this one grid. On large screens lg 12 takes
            // a full row and lg 6 half a row, which is how each amount field and its unit selector
            // end up side by side on one line.
            __builder.OpenComponent<MudBlazor.MudGrid>(0);
            __builder.AddAttribute(1, "Class", "mt-8");
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudItem>(3);
                __builder2.AddAttribute(4, "lg", 12);
                __builder2.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(6, "div");
                    __builder3.AddAttribute(7, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(8);
                    __builder3.AddAttribute(9, "Typo", Typo.h5);
                    __builder3.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(11, "<b>Crop Details</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(12, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(13);
                    __builder3.AddAttribute(14, "Class", "ml-2");
                    // The heading link uses OpenCropDetailsDialog rather than the inherited
                    // OpenDialog because this text spans several paragraphs. Each line break in
                    // the string starts a new paragraph in the inline dialog and blank lines are
                    // dropped, so edits to this text should put a line break only where a new
                    // paragraph is meant to begin.
                    __builder3.AddAttribute(15, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenCropDetailsDialog("\r\n        Enter information for the crop and field you are assessing. Choose the boundaries of your assessment carefully:\r\n\r\n        Firstly, the start and end date of your assessment should be chosen to include all inputs and activities in the preparation as well as the sowing / planting / growing / harvesting of your crop, and also in the post harvest phase.\r\n\r\n        Secondly, your assessment should be of a single crop type and single crop cycle, and of a discrete field or managed unit.\r\n\r\n        Finally, it is your choice where you start and end your assessment in the chain. For example, most assessments include transport of incoming goods and stop at 'farm gate', but you may wish to also include transport of final product to your customer, and any off farm storage or processing.\r\n\r\n        You should make User notes in the assessment as you go; ensure you keep consistency between multiple assessments; and consider disclosing this information if you are sharing your assessment. For more information, see the online User Guide and Data Input Guide.\r\n        ")));
                    __builder3.AddAttribute(16, "Underline", Underline.Always);
                    __builder3.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(18);
                        __builder4.AddAttribute(19, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(20, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                // The crop-name picker is rendered only for CropYield assessments. For Potato and
                // Rice, OnInitialized writes Crop.type itself, so there is nothing left for the
                // user to choose; for any other type Crop.type is never set by this section.
                if (GHGType == GHGEnums.CropYield)
                {
                    __builder2.OpenComponent<MudBlazor.MudItem>(21);
                    __builder2.AddAttribute(22, "lg", 12);
                    __builder2.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenElement(24, "div");
                        __builder3.AddAttribute(25, "class", "d-flex align-items-center");
                        __builder3.OpenComponent<MudBlazor.MudText>(26);
                        __builder3.AddAttribute(27, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(29, "Crop name");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(30, "\r\n                ");
                        __builder3.OpenComponent<MudBlazor.MudLink>(31);
                        __builder3.AddAttribute(32, "Class", "ml-2");
                        __builder3.AddAttribute(33, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("If your specific crop is not listed, choose the most similar crop. This will not reduce the accuracy of the assessment, but means that no default value for crop residue will be pre-populated.")));
                        __builder3.AddAttribute(34, "Underline", Underline.Always);
                        __builder3.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<MudBlazor.MudIcon>(36);
                            __builder4.AddAttribute(37, "Icon", (string)(Icons.Material.Outlined.Info));
                            __builder4.AddAttribute(38, "Color", Color.Primary);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(39, "\r\n            ");
                        __builder3.OpenComponent<MudBlazor.MudText>(40);
                        __builder3.AddAttribute(41, "Typo", Typo.subtitle2);
                        __builder3.AddAttribute(42, "Class", "mt-1 color-custom");
                        __builder3.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Shown inline under the label as well as behind the info link, so the
                            // hint is visible without opening a dialog.
                            __builder4.AddContent(44, "If your specific crop is not listed, choose the most similar crop.");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(45, "\r\n            ");
                        // String-valued select over crop names; the value stored in Crop.type is
                        // the option's display text (item.Content), not a code, so anything
                        // matching on Crop.type compares against that text.
                        __builder3.OpenComponent<MudBlazor.MudSelect<string>>(46);
                        __builder3.AddAttribute(47, "zaldetor-id", "type_select");
                        __builder3.AddAttribute(48, "ReadOnly", !IsEditable);
                        __builder3.AddAttribute(49, "Variant", Variant.Text);
                        __builder3.AddAttribute(50, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.type));
                        // Both SelectedValuesChanged and ValueChanged write Crop.type.
                        // TypeValuesChanged takes the first entry of the selection, so with a
                        // single selection both handlers set the same value; an empty selection
                        // makes FirstOrDefault return null, which clears the type.
                        __builder3.AddAttribute(51, "SelectedValuesChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.IEnumerable<string>>(this, TypeValuesChanged));
                        __builder3.AddAttribute(52, "Placeholder", "Choose crop name");
                        __builder3.AddAttribute(53, "AnchorOrigin", Origin.BottomCenter);
                        __builder3.AddAttribute(54, "Value", Crop.type);
                        // Binding pattern used for every input in this method: the lambda writes
                        // the new value into the model member, and the trailing argument only
                        // fixes the value's type. Because the callback targets this component, the
                        // section re-renders after each write and the other inputs see the new
                        // value.
                        __builder3.AddAttribute(55, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.type = __value, Crop.type)));
                        __builder3.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            foreach (SelectModel item in CropSelect.CropType)
                            {
                                // Rice and Potato are skipped because OnInitialized assigns those
                                // names for their own assessment types, and this picker is only
                                // rendered for CropYield. A CropYield user therefore can never
                                // store either name through this list.
                                if (item.Content == "Rice" || item.Content == "Potato")
                                {
                                    continue;
                                }
                                // Going through the helper lets MudSelectItem take its type
                                // argument from item.Content, so the items are string-valued and
                                // match MudSelect<string>.
                                __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_0(__builder4, 57, 58, item.Content, 59, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(60, item.Content);
                                }
                                ));
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                __builder2.OpenComponent<MudBlazor.MudItem>(61);
                __builder2.AddAttribute(62, "lg", 12);
                __builder2.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudText>(64);
                    __builder3.AddAttribute(65, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(66, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(67, "Harvest year");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(68, "\r\n        ");
                    // Harvest year is a plain int bound to Crop.harvesting_year. Min 0 and Max
                    // 9999 bound what the spin logic accepts, and since the type is not nullable
                    // the model always holds a number, 0 when nothing was entered.
                    __builder3.OpenComponent<MudBlazor.MudNumericField<int>>(69);
                    __builder3.AddAttribute(70, "zaldetor-id", "harvesting_year_input");
                    __builder3.AddAttribute(71, "Min", 0);
                    __builder3.AddAttribute(72, "Max", 9999);
                    __builder3.AddAttribute(73, "Clearable", IsEditable);
                    __builder3.AddAttribute(74, "HideSpinButtons", true);
                    __builder3.AddAttribute(75, "Variant", Variant.Text);
                    __builder3.AddAttribute(76, "Placeholder", "Enter harvest year");
                    __builder3.AddAttribute(77, "Value", Crop.harvesting_year);
                    __builder3.AddAttribute(78, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.harvesting_year = __value, Crop.harvesting_year)));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(79, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(80);
                __builder2.AddAttribute(81, "lg", 12);
                __builder2.AddAttribute(82, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(83, "div");
                    __builder3.AddAttribute(84, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(85);
                    __builder3.AddAttribute(86, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(87, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(88, "Crop area");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(89, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(90);
                    __builder3.AddAttribute(91, "Class", "ml-2");
                    __builder3.AddAttribute(92, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("You should include buffer strips, field margins and hedgerows within the 'Crop area'.")));
                    __builder3.AddAttribute(93, "Underline", Underline.Always);
                    __builder3.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(95);
                        __builder4.AddAttribute(96, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(97, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(98, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(99);
                __builder2.AddAttribute(100, "lg", 6);
                __builder2.AddAttribute(101, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // T resolves to double from Crop.field_size.Value and its
                    // EventCallback<double>. This field sets no For expression and no Min or Max,
                    // unlike the residue and seed fields.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudNumericField_1(__builder3, 102, 103, "field_size_value_input", 104, IsEditable, 105, !IsEditable, 106, true, 107, "Enter field size value", 108, Variant.Text, 109, Crop.field_size.Value, 110, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.field_size.Value = __value, Crop.field_size.Value)));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(111, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(112);
                __builder2.AddAttribute(113, "lg", 6);
                __builder2.AddAttribute(114, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Field size unit is the only int-valued unit select; every other unit select
                    // stores a string. The value written to Crop.field_size.Unit is therefore a
                    // number, not text.
                    __builder3.OpenComponent<MudBlazor.MudSelect<int>>(115);
                    __builder3.AddAttribute(116, "zaldetor-id", "field_size_unit_select");
                    __builder3.AddAttribute(117, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(118, "Placeholder", "Choose field size unit");
                    __builder3.AddAttribute(119, "ToStringFunc", field_size);
                    // field_size turns the stored int back into the option's text for the closed
                    // select. Example: Unit 2 looks for the entry whose Code is "2" and shows its
                    // Content; a unit of 0 or below, or a number with no matching entry, shows an
                    // empty string.
                    __builder3.AddAttribute(120, "For", (System.Linq.Expressions.Expression<System.Func<int>>)(() => Crop.field_size.Unit));
                    __builder3.AddAttribute(121, "Variant", Variant.Text);
                    __builder3.AddAttribute(122, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(123, "Value", Crop.field_size.Unit);
                    __builder3.AddAttribute(124, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.field_size.Unit = __value, Crop.field_size.Unit)));
                    __builder3.AddAttribute(125, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Each option's value is its Code parsed with Convert.ToInt32, so every
                        // Code in CropSelect.FieldSizeUnit must be a numeric string, otherwise
                        // rendering this list throws a FormatException.
                        foreach (SelectModel item in CropSelect.FieldSizeUnit)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_2(__builder4, 126, 127, Convert.ToInt32(item.Code), 128, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(129, item.Content);
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(130, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(131);
                __builder2.AddAttribute(132, "lg", 12);
                __builder2.AddAttribute(133, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(134, "div");
                    __builder3.AddAttribute(135, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(136);
                    __builder3.AddAttribute(137, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(138, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(139, "Harvested amount (total)");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(140, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(141);
                    __builder3.AddAttribute(142, "Class", "ml-2");
                    // Help text for the gross amount; the farm-gate amount further down is the net
                    // figure after drying, sorting and other losses.
                    __builder3.AddAttribute(143, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("Total harvested crop from the ‘Crop area’ above. This is before on-farm drying, grading, sorting or any other losses.")));
                    __builder3.AddAttribute(144, "Underline", Underline.Always);
                    __builder3.AddAttribute(145, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(146);
                        __builder4.AddAttribute(147, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(148, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(149, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(150);
                __builder2.AddAttribute(151, "lg", 6);
                __builder2.AddAttribute(152, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Harvested total as a double. The For expression ties
                    // Crop.product_fresh.Value to this field so validation messages for that
                    // member show here; no Min or Max is set.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudNumericField_3(__builder3, 153, 154, "product_fresh_value_input", 155, IsEditable, 156, () => Crop.product_fresh.Value, 157, !IsEditable, 158, true, 159, "Enter product fresh value", 160, Variant.Text, 161, Crop.product_fresh.Value, 162, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.product_fresh.Value = __value, Crop.product_fresh.Value)));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(163, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(164);
                __builder2.AddAttribute(165, "lg", 6);
                __builder2.AddAttribute(166, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(167);
                    __builder3.AddAttribute(168, "zaldetor-id", "product_fresh_unit_select");
                    __builder3.AddAttribute(169, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(170, "Placeholder", "Choose product fresh unit");
                    __builder3.AddAttribute(171, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.product_fresh.Unit));
                    __builder3.AddAttribute(172, "Variant", Variant.Text);
                    __builder3.AddAttribute(173, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(174, "Value", Crop.product_fresh.Unit);
                    __builder3.AddAttribute(175, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.product_fresh.Unit = __value, Crop.product_fresh.Unit)));
                    __builder3.AddAttribute(176, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Harvested-amount unit options store item.Code, so
                        // Crop.product_fresh.Unit holds the code string while the list shows
                        // item.Content.
                        foreach (SelectModel item in CropSelect.ProductFreshUnit)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_4(__builder4, 177, 178, item.Code, 179, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(180, item.Content);
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // Seed amount is asked for only in Potato assessments. For every other type the
                // block is absent and OnInitialized sets Crop.seed_amount.Unit to "kg", so the
                // unit still carries a value even though the user never sees it.
                if (GHGType == GHGEnums.Potato) {
                    __builder2.OpenComponent<MudBlazor.MudItem>(181);
                    __builder2.AddAttribute(182, "lg", 12);
                    __builder2.AddAttribute(183, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudBlazor.MudText>(184);
                        __builder3.AddAttribute(185, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(186, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.AddContent(187, "Seed amount");
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(188, "\r\n        ");
                    __builder2.OpenComponent<MudBlazor.MudItem>(189);
                    __builder2.AddAttribute(190, "lg", 6);
                    __builder2.AddAttribute(191, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // T resolves to double: the bounds 0 and 5000 are int literals, but the
                        // value and the callback are double and int converts implicitly to double,
                        // so the field receives Min 0.0 and Max 5000.0.
                        __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudNumericField_5(__builder3, 192, 193, "seed_amount_value_input", 194, IsEditable, 195, 0, 196, 5000, 197, () => Crop.seed_amount.Value, 198, !IsEditable, 199, true, 200, "Enter seed amount value", 201, Variant.Text, 202, Crop.seed_amount.Value, 203, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.seed_amount.Value = __value, Crop.seed_amount.Value)));
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(204, "\r\n        ");
                    __builder2.OpenComponent<MudBlazor.MudItem>(205);
                    __builder2.AddAttribute(206, "lg", 6);
                    __builder2.AddAttribute(207, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudBlazor.MudSelect<string>>(208);
                        __builder3.AddAttribute(209, "zaldetor-id", "seed_amount_unit_select");
                        __builder3.AddAttribute(210, "ReadOnly", !IsEditable);
                        __builder3.AddAttribute(211, "Placeholder", "Choose seed amount unit");
                        __builder3.AddAttribute(212, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.seed_amount.Unit));
                        __builder3.AddAttribute(213, "Variant", Variant.Text);
                        __builder3.AddAttribute(214, "AnchorOrigin", Origin.BottomCenter);
                        __builder3.AddAttribute(215, "Value", Crop.seed_amount.Unit);
                        __builder3.AddAttribute(216, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.seed_amount.Unit = __value, Crop.seed_amount.Unit)));
                        __builder3.AddAttribute(217, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            // Seed units store item.Code, the same way as the harvested-amount
                            // unit.
                            foreach (SelectModel item in CropSelect.SeedAmountUnit)
                            {
                                __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_6(__builder4, 218, 219, item.Code, 220, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(221, item.Content);
                                }
                                ));
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                __builder2.OpenComponent<MudBlazor.MudItem>(222);
                __builder2.AddAttribute(223, "lg", 12);
                __builder2.AddAttribute(224, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(225, "div");
                    __builder3.AddAttribute(226, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(227);
                    __builder3.AddAttribute(228, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(229, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(230, "Farm-gate ready amount");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(231, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(232);
                    __builder3.AddAttribute(233, "Class", "ml-2");
                    // The help text states that the assessment's impact is split between this net
                    // amount and any co-products entered below, so this value feeds that
                    // allocation together with the co-product rows.
                    __builder3.AddAttribute(234, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("Marketable crop after on-farm drying, sorting and cleaning or grading. \r\nThe impact from your assessment will be allocated between this net yield value and any co-products.")));
                    __builder3.AddAttribute(235, "Underline", Underline.Always);
                    __builder3.AddAttribute(236, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(237);
                        __builder4.AddAttribute(238, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(239, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(240, "\r\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(241);
                    __builder3.AddAttribute(242, "Typo", Typo.subtitle2);
                    __builder3.AddAttribute(243, "Class", "mt-1 color-custom");
                    __builder3.AddAttribute(244, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(245, "Marketable crop after on-farm drying, sorting and cleaning or grading. ");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(246, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(247);
                __builder2.AddAttribute(248, "lg", 6);
                __builder2.AddAttribute(249, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Farm-gate amount as a double, bound with For to Crop.product_finished.Value
                    // and, like the harvested amount, given no Min or Max.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudNumericField_7(__builder3, 250, 251, "product_finished_value_input", 252, IsEditable, 253, () => Crop.product_finished.Value, 254, !IsEditable, 255, true, 256, "Enter product finished value", 257, Variant.Text, 258, Crop.product_finished.Value, 259, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.product_finished.Value = __value, Crop.product_finished.Value)));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(260, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(261);
                __builder2.AddAttribute(262, "lg", 6);
                __builder2.AddAttribute(263, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(264);
                    __builder3.AddAttribute(265, "zaldetor-id", "product_finished_unit_select");
                    __builder3.AddAttribute(266, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(267, "Placeholder", "Choose product finished unit");
                    __builder3.AddAttribute(268, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.product_finished.Unit));
                    __builder3.AddAttribute(269, "Variant", Variant.Text);
                    __builder3.AddAttribute(270, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(271, "Value", Crop.product_finished.Unit);
                    __builder3.AddAttribute(272, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.product_finished.Unit = __value, Crop.product_finished.Unit)));
                    __builder3.AddAttribute(273, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // Reuses CropSelect.ProductFreshUnit, so the farm-gate amount offers
                        // exactly the same unit codes as the harvested amount and both units are
                        // stored as codes.
                        foreach (SelectModel item in CropSelect.ProductFreshUnit)
                        {
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_8(__builder4, 274, 275, item.Code, 276, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(277, item.Content);
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(278, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(279);
                __builder2.AddAttribute(280, "lg", 12);
                __builder2.AddAttribute(281, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(282, "div");
                    __builder3.AddAttribute(283, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(284);
                    __builder3.AddAttribute(285, "Typo", Typo.h6);
                    __builder3.AddAttribute(286, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(287, "<strong>Crop residue management</strong>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(288, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(289);
                    __builder3.AddAttribute(290, "Class", "ml-2");
                    // Same text as the inline hint under Residue management, so the explanation
                    // appears both behind this link and on the page.
                    __builder3.AddAttribute(291, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("Crop residues in this section are the plant dry matter which is not used as a product - e.g. straw, stalks, leaf litter etc. If unknown, a default is estimated based on crop type and yield. Dry matter content of crop residues varies by species; for example - it can be around 90% for cereals and beans, but between 10 and 20 % for many fruits/vegetables. For tree crops, we currently have no estimate - please provide your own data in this case.")));
                    __builder3.AddAttribute(292, "Underline", Underline.Always);
                    __builder3.AddAttribute(293, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(294);
                        __builder4.AddAttribute(295, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(296, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(297, "\r\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(298);
                    __builder3.AddAttribute(299, "Class", "mt-2 mb-2");
                    __builder3.AddAttribute(300, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(301, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // The markup string is rendered as raw markup rather than escaped text,
                        // which is why the escaped quotes around Dry Weight appear as plain
                        // quotation marks.
                        __builder4.AddMarkupContent(302, "\r\n            Default values for dry matter weights are provided for most crops. If you have better data, you can overwrite the default value.\r\n            Residue amount must be entered as \"Dry Weight\"\r\n        ");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(303, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(304);
                __builder2.AddAttribute(305, "lg", 12);
                __builder2.AddAttribute(306, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudText>(307);
                    __builder3.AddAttribute(308, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(309, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(310, "Residue amount");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(311, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(312);
                __builder2.AddAttribute(313, "lg", 6);
                __builder2.AddAttribute(314, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // Residue amount as a double limited to 0 through 5000 by the int bounds,
                    // which convert to double as in the seed field.
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudNumericField_9(__builder3, 315, 316, "residue_value_input", 317, IsEditable, 318, 0, 319, 5000, 320, () => Crop.residue.Value, 321, !IsEditable, 322, true, 323, "Enter residue value", 324, Variant.Text, 325, Crop.residue.Value, 326, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<double>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.residue.Value = __value, Crop.residue.Value)));
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(327, "\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(328);
                __builder2.AddAttribute(329, "lg", 6);
                __builder2.AddAttribute(330, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(331);
                    __builder3.AddAttribute(332, "zaldetor-id", "residue_unit_select");
                    __builder3.AddAttribute(333, "ReadOnly", !IsEditable);
                    __builder3.AddAttribute(334, "Placeholder", "Choose residue unit");
                    __builder3.AddAttribute(335, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.residue.Unit));
                    __builder3.AddAttribute(336, "Variant", Variant.Text);
                    __builder3.AddAttribute(337, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(338, "Value", Crop.residue.Unit);
                    __builder3.AddAttribute(339, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.residue.Unit = __value, Crop.residue.Unit)));
                    __builder3.AddAttribute(340, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        foreach (SelectModel item in CropSelect.ResidueAmountUnit)
                        {
                            // Residue units store item.Content, not item.Code as the harvested and
                            // seed units do, so Crop.residue.Unit holds the unit's display text;
                            // code reading that member must expect text.
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_10(__builder4, 341, 342, item.Content, 343, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(344, item.Content);
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(345, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(346);
                __builder2.AddAttribute(347, "lg", 12);
                __builder2.AddAttribute(348, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudText>(349);
                    __builder3.AddAttribute(350, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(351, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(352, "Residue management");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(353, "\r\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(354);
                    __builder3.AddAttribute(355, "Typo", Typo.subtitle2);
                    __builder3.AddAttribute(356, "Class", "mt-1 color-custom");
                    __builder3.AddAttribute(357, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(358, "Crop residues in this section are the plant dry matter which is not used as a product - e.g. straw, stalks, leaf litter etc. If unknown, a default is estimated based on crop type and yield. Dry matter content of crop residues varies by species; for example - it can be around 90% for cereals and beans, but between 10 and 20 % for many fruits/vegetables. For tree crops, we currently have no estimate - please provide your own data in this case. ");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(359, "\r\n        ");
                    __builder3.OpenComponent<MudBlazor.MudSelect<string>>(360);
                    __builder3.AddAttribute(361, "zaldetor-id", "residue_management_select");
                    __builder3.AddAttribute(362, "ReadOnly", !IsEditable);
                    // The residue management value is also stored as display text, since each
                    // option's value below is item.Content.
                    __builder3.AddAttribute(363, "For", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Crop.residue.management));
                    __builder3.AddAttribute(364, "Placeholder", "Choose residue management");
                    __builder3.AddAttribute(365, "Variant", Variant.Text);
                    __builder3.AddAttribute(366, "AnchorOrigin", Origin.BottomCenter);
                    __builder3.AddAttribute(367, "Value", Crop.residue.management);
                    __builder3.AddAttribute(368, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.residue.management = __value, Crop.residue.management)));
                    __builder3.AddAttribute(369, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        foreach (SelectModel item in CropSelect.ResidueManagement)
                        {
                            // Options whose Code is "7" or "8" are listed only when GHGType is
                            // Rice and skipped for every other type. The filter tests Code while
                            // the stored value is Content, so changing it means matching codes
                            // even though the model keeps text.
                            if((GHGType != GHGEnums.Rice) && (item.Code=="8" || item.Code=="7")) {
                                continue;
                            }
                            __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudSelectItem_11(__builder4, 370, 371, item.Content, 372, (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(373, item.Content);
                            }
                            ));
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(374, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(375);
                __builder2.AddAttribute(376, "lg", 12);
                __builder2.AddAttribute(377, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(378, "div");
                    __builder3.AddAttribute(379, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(380);
                    __builder3.AddAttribute(381, "Typo", Typo.h6);
                    __builder3.AddAttribute(382, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(383, "<strong>Co-products</strong>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(384, "\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(385);
                    __builder3.AddAttribute(386, "Class", "ml-2");
                    __builder3.AddAttribute(387, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("Co-products are secondary products produced alongside a primary crop, either by choice (co-cropping) or as a direct result (like straw).")));
                    __builder3.AddAttribute(388, "Underline", Underline.Always);
                    __builder3.AddAttribute(389, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(390);
                        __builder4.AddAttribute(391, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(392, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(393, "\r\n\r\n    ");
                __builder2.OpenComponent<MudBlazor.MudItem>(394);
                __builder2.AddAttribute(395, "lg", 12);
                __builder2.AddAttribute(396, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(397, "div");
                    __builder3.AddAttribute(398, "class", "d-flex align-items-center");
                    __builder3.OpenComponent<MudBlazor.MudItem>(399);
                    __builder3.AddAttribute(400, "lg", 12);
                    __builder3.AddAttribute(401, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenElement(402, "div");
                        __builder4.AddAttribute(403, "class", "d-flex align-items-center");
                        // Co-product switch. T resolves to bool from isCoProductsEditable; it is
                        // disabled when the section is read-only, and each toggle goes to
                        // ShowCoProducts, which both changes the flag and reshapes the list.
                        __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudCheckBox_12(__builder4, 404, 405, "is_co_products_editable_check", 406, !IsEditable, 407, isCoProductsEditable, 408, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, value => ShowCoProducts(value)), 409, Color.Primary);
                        __builder4.AddMarkupContent(410, "\r\n                    ");
                        __builder4.OpenComponent<MudBlazor.MudText>(411);
                        __builder4.AddAttribute(412, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(413, "Are there any co-products of this crop which you use or sell?");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(414, "\r\n\r\n            ");
                    __builder3.OpenComponent<MudBlazor.MudLink>(415);
                    __builder3.AddAttribute(416, "Class", "ml-2");
                    __builder3.AddAttribute(417, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDialog("By adding any co-products, and their value relative to the net primary crop, you will share the impacts from your assessment between the primary crop and its co-products.")));
                    __builder3.AddAttribute(418, "Underline", Underline.Always);
                    __builder3.AddAttribute(419, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIcon>(420);
                        __builder4.AddAttribute(421, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.AddAttribute(422, "Color", Color.Primary);
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                // Co-product rows and the add button are rendered only while the switch is on;
                // switching it off discards the rows, as ShowCoProducts shows.
                if (isCoProductsEditable)
                {
                    // When the switch is on but the list is empty, one blank CoProductsFormModel
                    // is added during rendering, so ticking the box always shows a first row to
                    // fill in. The add goes into whichever list object this component holds at
                    // that moment.
                    if (CoProducts.Count == 0) {
                        CoProducts.Add(new CoProductsFormModel());
                    }
                    for (int i = 0; i < CoProducts.Count; i++)
                    {
                        // index copies i so each row's fragment captures its own value. The
                        // fragment runs after the loop has moved on; capturing i itself would see
                        // its final value, CoProducts.Count, and read past the end. count is the
                        // 1-based label, so the row at position 0 gets Index 1.
                        int index = i;
                        int count = index + 1;
                        __builder2.OpenComponent<MudBlazor.MudItem>(423);
                        __builder2.AddAttribute(424, "lg", 12);
                        __builder2.AddAttribute(425, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<CoProductsView>(426);
                            __builder3.AddAttribute(427, "IsEditable", IsEditable);
                            __builder3.AddAttribute(428, "CoProduct", CoProducts[index]);
                            // OnRemoveAction is a plain Action, not an EventCallback, so a row
                            // calling it does not re-render this component by itself;
                            // OnRemoveCoProducts calls StateHasChanged for that reason.
                            __builder3.AddAttribute(429, "OnRemoveAction", (System.Action<CoProductsFormModel>)(OnRemoveCoProducts));
                            __builder3.AddAttribute(430, "Index", count);
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    // Rows can be added only in editable mode; in read-only mode the existing rows
                    // are still listed.
                    if (IsEditable)
                    {
                        __builder2.OpenComponent<MudBlazor.MudItem>(431);
                        __builder2.AddAttribute(432, "lg", 12);
                        __builder2.AddAttribute(433, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<MudBlazor.MudButton>(434);
                            __builder3.AddAttribute(435, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnAddCoProducts()));
                            __builder3.AddAttribute(436, "Variant", Variant.Filled);
                            __builder3.AddAttribute(437, "Color", Color.Primary);
                            __builder3.AddAttribute(438, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.AddContent(439, "Add Co-Product");
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                __builder2.OpenComponent<MudBlazor.MudItem>(440);
                __builder2.AddAttribute(441, "lg", 12);
                __builder2.AddAttribute(442, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(443, "div");
                    __builder3.AddAttribute(444, "class", "d-flex flex-row align-center");
                    __builder3.OpenComponent<MudBlazor.MudText>(445);
                    __builder3.AddAttribute(446, "Typo", Typo.subtitle1);
                    __builder3.AddAttribute(447, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(448, "Notes");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(449, "\r\n            ");
                    // Notes help uses a hover tooltip instead of a dialog; the content is held at
                    // 200 pixels wide.
                    __builder3.OpenComponent<MudBlazor.MudTooltip>(450);
                    __builder3.AddAttribute(451, "Color", Color.Primary);
                    __builder3.AddAttribute(452, "Placement", Placement.Start);
                    __builder3.AddAttribute(453, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudIconButton>(454);
                        __builder4.AddAttribute(455, "Color", Color.Primary);
                        __builder4.AddAttribute(456, "Icon", (string)(Icons.Material.Outlined.Info));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddAttribute(457, "TooltipContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenElement(458, "div");
                        __builder4.AddAttribute(459, "style", "width: 200px;");
                        __builder4.OpenComponent<MudBlazor.MudText>(460);
                        __builder4.AddAttribute(461, "Typo", Typo.subtitle2);
                        __builder4.AddAttribute(462, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(463, "As you set up and develop this assessment, record here your notes, data sources, gaps and assumptions made for future reference.");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(464, "\r\n        ");
                    __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView.TypeInference.CreateMudTextField_13(__builder3, 465, 466, IsEditable, 467, 2, 468, !IsEditable, 469, "Add comments about this section", 470, () => Crop.notes, 471, Variant.Text, 472, Crop.notes, 473, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Crop.notes = __value, Crop.notes)));
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(474, "\r\n\r\n");
            // Inline dialog separate from the inherited OpenDialog, driven by
            // cropDetailsDialogOpen and cropDetailsDialogContent. VisibleChanged writes back
            // into cropDetailsDialogOpen whenever MudDialog hides itself, so the flag follows the
            // dialog's real state.
            __builder.OpenComponent<MudBlazor.MudDialog>(475);
            __builder.AddAttribute(476, "Visible", cropDetailsDialogOpen);
            __builder.AddAttribute(477, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => cropDetailsDialogOpen = __value, cropDetailsDialogOpen)));
            __builder.AddAttribute(478, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Splits on CRLF, CR or LF with "\r\n" listed first, so a Windows line break
                // counts as one separator. StringSplitOptions.None keeps empty and whitespace-only
                // pieces, which the check below drops. Example: the heading text yields five
                // non-blank paragraphs, each still carrying its leading indentation spaces.
                foreach (string paragraph in cropDetailsDialogContent.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
                {
                    // Skips the empty pieces between consecutive line breaks and the
                    // indentation-only piece at the end of the text, so only real paragraphs get a
                    // MudText with its bottom margin.
                    if (!string.IsNullOrWhiteSpace(paragraph))
                    {
                        __builder2.OpenComponent<MudBlazor.MudText>(479);
                        __builder2.AddAttribute(480, "Typo", Typo.body1);
                        __builder2.AddAttribute(481, "Class", "mb-7");
                        __builder2.AddAttribute(482, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddContent(483, paragraph);
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
            }
            ));
            __builder.AddAttribute(484, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudButton>(485);
                __builder2.AddAttribute(486, "Variant", Variant.Text);
                // OK closes the dialog through CloseCropDetailsDialog, which also empties the
                // stored text; closing by other means only clears the visibility flag.
                __builder2.AddAttribute(487, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseCropDetailsDialog));
                __builder2.AddAttribute(488, "Color", Color.Primary);
                __builder2.AddAttribute(489, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(490, "OK");
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998

    /// <summary>
    /// Assessment type. It is read on every render to show or hide the crop-name picker, the seed
    /// block and the two rice-only residue options, and once in OnInitialized to write defaults
    /// into Crop.
    /// </summary>
    [Parameter]
    public GHGEnums GHGType { get; set; } 

    /// <summary>
    /// Model every input writes into; edits change this object directly, so the parent sees them
    /// through its own reference. Rendering reads field_size, product_fresh, seed_amount,
    /// product_finished and residue without null checks, so those members must be non-null.
    /// </summary>
    [Parameter]
    public CropFormModel Crop { get; set; } = new CropFormModel();

    [Parameter]
    public long CommencementDate { get; set; }

    /// <summary>
    /// Defaults to true, so the section is editable unless the parent passes false.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Co-product rows. The render step, OnAddCoProducts and OnRemoveCoProducts change this list in
    /// place, so a list passed by the parent sees those changes; ShowCoProducts(false) instead
    /// swaps in a fresh list and leaves the parent's object unchanged.
    /// </summary>
    [Parameter]
    public List<CoProductsFormModel> CoProducts { get; set; } = new();

    [Parameter]
    public string AssessmentName { get; set; } = "";

    [Parameter]
    public string YearOption { get; set; } = string.Empty;

    /// <summary>
    /// Runs once, when the component is first initialized, so these defaults are not applied again
    /// if GHGType or Crop change later. The checkbox starts on only when co-products were passed
    /// in. For Potato and Rice the crop type is overwritten whatever Crop held, since the picker is
    /// hidden for those types.
    /// </summary>
    protected override void OnInitialized()
    {
        isCoProductsEditable = CoProducts.Count <= 0 ? false : true;
        if (GHGType != GHGEnums.Potato)
        {
            // Every non-Potato type gets "kg" as seed unit, replacing any unit already stored,
            // because the seed block is not rendered for them.
            Crop.seed_amount.Unit = "kg";
        }
        if (GHGType == GHGEnums.Potato)
        {
            Crop.type = "Potato";
        }
        else if (GHGType == GHGEnums.Rice)
        {
            Crop.type = "Rice";
        }
    }

    /// <summary>
    /// Handles the checkbox and the removal of the last row. Unchecking discards all rows by
    /// replacing the list; checking leaves the list as it is, and the next render adds a blank
    /// first row if it is empty. Either way the parent receives the new state through
    /// OnDeleteCoProducts.
    /// </summary>
    public void ShowCoProducts(bool value)
    {
        isCoProductsEditable = value;
        if (!value)
        {
            CoProducts = new List<CoProductsFormModel>();
        }
        OnDeleteCoProducts.InvokeAsync(value);
    }

    public void OnAddCoProducts()
    {
        // Adds only while the count is at most 15. Example: with 15 rows a 16th is added; with 16
        // the click does nothing, so the list tops out at 16 rows here.
        if (CoProducts.Count <= 15) {
            CoProducts.Add(new CoProductsFormModel());
        }
    }

    /// <summary>
    /// Called by a row's remove action. Remove drops the first entry equal to the argument and does
    /// nothing if none matches. If that leaves the list empty, ShowCoProducts(false) turns the
    /// switch off, resets the list and tells the parent false.
    /// </summary>
    public void OnRemoveCoProducts(CoProductsFormModel coProduct)
    {
        CoProducts.Remove(coProduct);
        if (CoProducts.Count <= 0)
        {
            ShowCoProducts(false);
        }
        StateHasChanged();
    }

    private void TypeValuesChanged(IEnumerable<string> value)
    {
        // Takes the first selected name, or null when the selection is empty, and stores it as the
        // crop type.
        Crop.type = value.FirstOrDefault();
    }

    private void YearValuesChanged(IEnumerable<int> value)
    {
        Crop.harvesting_year = value.FirstOrDefault();
    }

    [Inject]
    private IDialogService DialogService { get; set; }
    /// <summary>
    /// Text of the inline dialog; set by OpenCropDetailsDialog and emptied again by
    /// CloseCropDetailsDialog.
    /// </summary>
    private string cropDetailsDialogContent = string.Empty;

    /// <summary>
    /// Raised by ShowCoProducts with the new switch state: true when co-products are switched on,
    /// false when switched off or when the last row is removed.
    /// </summary>
    [Parameter] public EventCallback<bool> OnDeleteCoProducts { get; set; }
    /// <summary>
    /// Visibility of the inline dialog, bound two-way to its Visible.
    /// </summary>
    private bool cropDetailsDialogOpen;

    /// <summary>
    /// Stores the text before raising the flag so the dialog's first render already has its
    /// paragraphs, then requests a render so it appears.
    /// </summary>
    private void OpenCropDetailsDialog(string content)
    {
        cropDetailsDialogContent = content;
        cropDetailsDialogOpen = true;
        StateHasChanged();
    }
    /// <summary>
    /// Hides the dialog and clears its text; the next OpenCropDetailsDialog call supplies fresh
    /// content.
    /// </summary>
    private void CloseCropDetailsDialog()
    {
        cropDetailsDialogOpen = false;
        cropDetailsDialogContent = string.Empty;
    }

    private Func<int, string> year = p => p <= 0 ? string.Empty : (CropSelect.ReportingYear.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty);
    /// <summary>
    /// Used as the field size select's ToStringFunc. Values of 0 or below short-circuit to an empty
    /// string without a lookup; otherwise the first entry whose Code equals the number's text
    /// supplies the label, and a missing entry also gives an empty string.
    /// </summary>
    private Func<int, string> field_size = p => p <= 0 ? string.Empty : (CropSelect.FieldSizeUnit.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty);

    /// <summary>
    /// Switch state for co-products; it gates rendering of the rows and the add button and is kept
    /// in step with the list by ShowCoProducts.
    /// </summary>
    private bool isCoProductsEditable;
    }
}
namespace __Blazor.Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared.CropDetailsView
{
    using global::System;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
    /// <summary>
    /// Static helpers that each open one generic MudBlazor component. Taking the values as T-typed
    /// arguments lets C# infer T from the call, so callers need not name
    /// MudSelectItem&lt;string&gt; or MudNumericField&lt;double&gt;. Each helper adds its
    /// attributes in the order of the sequence numbers it is given and then closes the component.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Used for crop names; T is string because item.Content is passed as the value.
        /// </summary>
        public static void CreateMudSelectItem_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for field size; T is double from the bound value and its callback, and no For, Min
        /// or Max is added.
        /// </summary>
        public static void CreateMudNumericField_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, bool __arg2, int __seq3, bool __arg3, int __seq4, string __arg4, int __seq5, global::MudBlazor.Variant __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Clearable", __arg1);
            __builder.AddAttribute(__seq2, "ReadOnly", __arg2);
            __builder.AddAttribute(__seq3, "HideSpinButtons", __arg3);
            __builder.AddAttribute(__seq4, "Placeholder", __arg4);
            __builder.AddAttribute(__seq5, "Variant", __arg5);
            __builder.AddAttribute(__seq6, "Value", __arg6);
            __builder.AddAttribute(__seq7, "ValueChanged", __arg7);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for field size units; T is int because the value passed is Convert.ToInt32 of the
        /// option's code.
        /// </summary>
        public static void CreateMudSelectItem_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the harvested amount; adds a For expression so validation messages attach to
        /// the bound member.
        /// </summary>
        public static void CreateMudNumericField_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, string __arg5, int __seq6, global::MudBlazor.Variant __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Clearable", __arg1);
            __builder.AddAttribute(__seq2, "For", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Placeholder", __arg5);
            __builder.AddAttribute(__seq6, "Variant", __arg6);
            __builder.AddAttribute(__seq7, "Value", __arg7);
            __builder.AddAttribute(__seq8, "ValueChanged", __arg8);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for harvested-amount units; T is string from item.Code.
        /// </summary>
        public static void CreateMudSelectItem_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for seed amount; adds Min, Max and For, all typed by the same T, so the bounds
        /// share the value's numeric type.
        /// </summary>
        public static void CreateMudNumericField_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, T __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, bool __arg5, int __seq6, bool __arg6, int __seq7, string __arg7, int __seq8, global::MudBlazor.Variant __arg8, int __seq9, T __arg9, int __seq10, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg10)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Clearable", __arg1);
            __builder.AddAttribute(__seq2, "Min", __arg2);
            __builder.AddAttribute(__seq3, "Max", __arg3);
            __builder.AddAttribute(__seq4, "For", __arg4);
            __builder.AddAttribute(__seq5, "ReadOnly", __arg5);
            __builder.AddAttribute(__seq6, "HideSpinButtons", __arg6);
            __builder.AddAttribute(__seq7, "Placeholder", __arg7);
            __builder.AddAttribute(__seq8, "Variant", __arg8);
            __builder.AddAttribute(__seq9, "Value", __arg9);
            __builder.AddAttribute(__seq10, "ValueChanged", __arg10);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for seed units; T is string from item.Code.
        /// </summary>
        public static void CreateMudSelectItem_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the farm-gate amount; same attribute set as the harvested-amount helper.
        /// </summary>
        public static void CreateMudNumericField_7<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg2, int __seq3, bool __arg3, int __seq4, bool __arg4, int __seq5, string __arg5, int __seq6, global::MudBlazor.Variant __arg6, int __seq7, T __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg8)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Clearable", __arg1);
            __builder.AddAttribute(__seq2, "For", __arg2);
            __builder.AddAttribute(__seq3, "ReadOnly", __arg3);
            __builder.AddAttribute(__seq4, "HideSpinButtons", __arg4);
            __builder.AddAttribute(__seq5, "Placeholder", __arg5);
            __builder.AddAttribute(__seq6, "Variant", __arg6);
            __builder.AddAttribute(__seq7, "Value", __arg7);
            __builder.AddAttribute(__seq8, "ValueChanged", __arg8);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for farm-gate units; T is string from item.Code.
        /// </summary>
        public static void CreateMudSelectItem_8<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for residue amount; adds Min, Max and For like the seed helper.
        /// </summary>
        public static void CreateMudNumericField_9<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, T __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, bool __arg5, int __seq6, bool __arg6, int __seq7, string __arg7, int __seq8, global::MudBlazor.Variant __arg8, int __seq9, T __arg9, int __seq10, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg10)
        {
            __builder.OpenComponent<global::MudBlazor.MudNumericField<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Clearable", __arg1);
            __builder.AddAttribute(__seq2, "Min", __arg2);
            __builder.AddAttribute(__seq3, "Max", __arg3);
            __builder.AddAttribute(__seq4, "For", __arg4);
            __builder.AddAttribute(__seq5, "ReadOnly", __arg5);
            __builder.AddAttribute(__seq6, "HideSpinButtons", __arg6);
            __builder.AddAttribute(__seq7, "Placeholder", __arg7);
            __builder.AddAttribute(__seq8, "Variant", __arg8);
            __builder.AddAttribute(__seq9, "Value", __arg9);
            __builder.AddAttribute(__seq10, "ValueChanged", __arg10);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for residue units; T is string from item.Content.
        /// </summary>
        public static void CreateMudSelectItem_10<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for residue management options; T is string from item.Content.
        /// </summary>
        public static void CreateMudSelectItem_11<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::MudBlazor.MudSelectItem<T>>(seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the co-product switch; T is bool from isCoProductsEditable, and Value with
        /// ValueChanged give the two-way state.
        /// </summary>
        public static void CreateMudCheckBox_12<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, bool __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::MudBlazor.Color __arg4)
        {
            __builder.OpenComponent<global::MudBlazor.MudCheckBox<T>>(seq);
            __builder.AddAttribute(__seq0, "zaldetor-id", __arg0);
            __builder.AddAttribute(__seq1, "Disabled", __arg1);
            __builder.AddAttribute(__seq2, "Value", __arg2);
            __builder.AddAttribute(__seq3, "ValueChanged", __arg3);
            __builder.AddAttribute(__seq4, "Color", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the notes; T is string from Crop.notes, and the int argument sets the number of
        /// text lines.
        /// </summary>
        public static void CreateMudTextField_13<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, bool __arg0, int __seq1, int __arg1, int __seq2, bool __arg2, int __seq3, string __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4, int __seq5, global::MudBlazor.Variant __arg5, int __seq6, T __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg7)
        {
            __builder.OpenComponent<global::MudBlazor.MudTextField<T>>(seq);
            __builder.AddAttribute(__seq0, "Clearable", __arg0);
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
#pragma warning restore 1591
