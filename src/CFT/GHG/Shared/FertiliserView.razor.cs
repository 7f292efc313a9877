/*
 * Backs a Blazor component that edits one fertiliser application entry, changing the
 * FertiliserFormModel passed in by the parent directly. OnInitialized makes sure the model has a
 * date string and, for dairy, a fixed production value. After that, the date and type change
 * handlers keep the model and the component's own fields in step. A type change maps the chosen
 * type text to a numeric code, then picks the production option list and the rate unit list for
 * that code. It also either presets or resets the custom ingredient block. Removal hands the same
 * model back through the parent's callback.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    public partial class FertiliserView : CommonDialogComponent
    {
        /// <summary>
        /// Turns a method code into its display text. Zero or negative codes give an empty string.
        /// Otherwise the first entry whose string Code equals the number is used, so 2 matches Code
        /// "2". If no entry matches, the result is also an empty string.
        /// </summary>
        private Func<int, string> method = (int p) => p <= 0 ? string.Empty : Misc.FertiliserSelect.FertiliserApplicationsMethod.Where(c => c.Code == p.ToString())?.FirstOrDefault()?.Content ?? string.Empty;
        /// <summary>
        /// Same lookup as the method one, but over the inhibition list: codes of 0 or less, or
        /// codes with no matching entry, give an empty string.
        /// </summary>
        private Func<int, string> inhibitor = (int p) => p <= 0 ? string.Empty : Misc.FertiliserSelect.FertiliserApplicationsInhibition.Where(c => c.Code == p.ToString())?.FirstOrDefault()?.Content ?? string.Empty;
        /// <summary>
        /// Starts as today so that a model arriving without a date can be filled in during
        /// initialisation.
        /// </summary>
        private DateTime? date = DateTime.Today;
        /// <summary>
        /// First entry of the production input list, or an empty string if that list has no
        /// entries.
        /// </summary>
        private string production_custom = Misc.FertiliserSelect.FertiliserApplicationsProductionInput.FirstOrDefault()?.Content ?? string.Empty;
        /// <summary>
        /// General production options, used until a type change swaps in a list chosen by the
        /// type's code.
        /// </summary>
        private List<SelectModel> production = FertiliserSelect.FertiliserProduction;
        /// <summary>
        /// Default rate units, replaced by a type-specific list when a type with a known code is
        /// chosen.
        /// </summary>
        private List<SelectModel> rateMeasure = FertiliserSelect.FertiliserApplicationsRateMeasure;

        /// <summary>
        /// Edited in place: every handler below writes into this object instead of copying it.
        /// </summary>
        [Parameter]
        public FertiliserFormModel Fertiliser { get; set; } = new FertiliserFormModel();
        [Parameter]
        public bool IsEditable { get; set; } = true;
        [Parameter]
        public bool IsShowNPKError { get; set; } = false;
        [Parameter]
        public string NPKError { get; set; } = string.Empty;
        /// <summary>
        /// Called with this component's model when the entry is removed, so the parent can tell
        /// which entry to drop.
        /// </summary>
        [Parameter, EditorRequired]
        public required Action<FertiliserFormModel> OnRemoveAction { get; set; }
        [Parameter]
        public int Index { get; set; }
        /// <summary>
        /// When the value is Dairy, initialisation overwrites the model's production.
        /// </summary>
        [Parameter]
        public GHGEnums GHGType { get; set; }

        /// <summary>
        /// Runs once before the first render and normalises the model so that the date field and
        /// the date string agree.
        /// </summary>
        protected override void OnInitialized()
        {
            if (!string.IsNullOrEmpty(Fertiliser.application_date))
            {
                // Convert.ToDateTime parses with the current culture and throws a FormatException
                // if the text is not a date.
                date = Convert.ToDateTime(Fertiliser.application_date);
            }
            else
            {
                // date cannot be null here because it was set to today. The value is written in
                // yyyy-MM-dd form, so the model always holds a date string after initialisation.
                Fertiliser.application_date = date.Value.ToString("yyyy-MM-dd");
            }

            if (GHGType == GHGEnums.Dairy)
            {
                // This replaces any production value already in the model, including one loaded
                // from saved data.
                Fertiliser.production = "World";
            }
        }

        /// <summary>
        /// Keeps the date field and the model's string in step.
        /// </summary>
        private void OnApplicationDateChanged(DateTime? value)
        {
            // A null value, as from a cleared picker, is ignored, so the model keeps its last date
            // rather than becoming empty.
            if (value.HasValue)
            {
                date = value;
                Fertiliser.application_date = date.Value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Does nothing itself beyond passing the model to the parent's required callback.
        /// </summary>
        public void OnRemovedFertiliser()
        {
            OnRemoveAction.Invoke(Fertiliser);
        }

        /// <summary>
        /// The value is the type's display text, not its code, so the code has to be looked up by
        /// text before any list can be chosen.
        /// </summary>
        private void OnFertiliserApplicationsTypeValueChanged(string value)
        {
            Fertiliser.type = value;

            // The match on Content must be exact. Text that matches nothing gives an empty code,
            // which skips both switches and leaves production and rateMeasure holding whatever
            // lists they had before.
            string? code = FertiliserSelect.FertiliserApplicationsType.Where(c => c.Content == Fertiliser.type).FirstOrDefault()?.Code ?? string.Empty;

            if (!string.IsNullOrEmpty(code))
            {
                // Convert.ToInt32 throws if the looked-up code is not numeric. A numeric code with
                // no case here, for example 1, leaves the production list unchanged.
                switch (Convert.ToInt32(code))
                {
                    // Code 44 has a production list of its own.
                    case 44:
                        production = FertiliserSelect.FertiliserProduction44;
                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 10:
                    case 15:
                    case 19:
                    case 20:
                    case 22:
                    case 45:
                    case 46:
                    case 47:
                    case 48:
                    case 49:
                    case 50:
                    case 51:
                        production = FertiliserSelect.FertiliserApplicationsProduction;
                        break;
                    // Codes 13 and 16 to 18 share one production list.
                    case 13:
                    case 16:
                    case 17:
                    case 18:
                        production = FertiliserSelect.FertiliserApplicationsProduction1;
                        break;
                    // Code 59 has its own production list, while 60 and 61 share another.
                    case 59:
                        production = FertiliserSelect.FertiliserApplicationsProduction2;
                        break;
                    case 60:
                    case 61:
                        production = FertiliserSelect.FertiliserApplicationsProduction3;
                        break;
                    // Codes 23 to 35 and 52 to 56 all share the fourth production list.
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 52:
                    case 53:
                    case 54:
                    case 55:
                    case 56:
                        production = FertiliserSelect.FertiliserApplicationsProduction4;
                        break;
                }

                // Picks the units the rate can be entered in. Every list starts with an entry
                // whose Code is empty and whose text is "product", and each case builds a new list
                // on every call. Code 47 picks a production list above but has no case here, so it
                // keeps the previous unit list.
                switch (Convert.ToInt32(code))
                {
                    case 44:
                        // Code 44 allows P2O5, K2O and nitrogen, besides product.
                        rateMeasure = new List<SelectModel>() { 
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" },
                        };
                        break;
                    // Codes 3 and 4 add SO3 and nitrogen to product.
                    case 3:
                    case 4:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "so3", Content = "units of SO3 (SO3)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" }
                        };
                        break;
                    case 5:
                    case 7:
                    case 46:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" }
                        };
                        break;
                    case 6:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "ca", Content = "units of Ca (CA)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" }
                        };
                        break;
                    // Codes 48 and 49 get the widest non-carbon choice: elemental P and K, their
                    // oxide forms, and nitrogen.
                    case 48:
                    case 49:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "k", Content = "units of K (K)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" }
                        };
                        break;
                    case 10:
                    case 15:
                    case 60:
                    case 61:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" }
                        };
                        break;
                    case 19:
                    case 20:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" }
                        };
                        break;
                    // Code 13 is the only one offering CaCO3 and CaO together.
                    case 13:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "caco3", Content = "units of CaCO3 (CACO3)" },
                            new SelectModel { Code = "cao", Content = "units of CaO (CAO)" },
                        };
                        break;
                    case 17:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" }
                        };
                        break;
                    case 16:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "k", Content = "units of K (K)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" }
                        };
                        break;
                    // Code 59 offers no nitrogen unit, only SO3, K2O, MgO and CaO besides product.
                    case 59:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "so3", Content = "units of SO3 (SO3)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                            new SelectModel { Code = "mgo", Content = "units of MgO (MGO)" },
                            new SelectModel { Code = "cao", Content = "units of CaO (CAO)" },
                        };
                        break;
                    case 18:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "k", Content = "units of K (K)" },
                            new SelectModel { Code = "so3", Content = "units of SO3 (SO3)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                        };
                        break;
                    case 45:
                    case 22:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" },
                        };
                        break;
                    // Codes 23 to 25 allow carbon and nitrogen only.
                    case 23:
                    case 24:
                    case 25:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "c", Content = "units of carbon (C)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" },
                        };
                        break;
                    // This group gets the full eight-entry list, including SO3. Codes 28, 29 and
                    // 52 below get the same list without SO3.
                    case 26:
                    case 27:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 50:
                    case 51:
                    case 53:
                    case 54:
                    case 55:
                    case 56:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "c", Content = "units of carbon (C)" },
                            new SelectModel { Code = "k", Content = "units of K (K)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "so3", Content = "units of SO3 (SO3)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" }
                        };
                        break;
                    case 28:
                    case 29:
                    case 52:
                        rateMeasure = new List<SelectModel>() {
                            new SelectModel { Code = "", Content = "product" },
                            new SelectModel { Code = "c", Content = "units of carbon (C)" },
                            new SelectModel { Code = "k", Content = "units of K (K)" },
                            new SelectModel { Code = "n", Content = "units of nitrogen (N)" },
                            new SelectModel { Code = "p", Content = "units of phosphorous (P)" },
                            new SelectModel { Code = "k2o", Content = "units of K2O (K2O)" },
                            new SelectModel { Code = "p2o5", Content = "units of P2O5 (P2O5)" }
                        };
                        break;
                }
            }

            // Checked by exact text, and checked even when no code was found above. For this type
            // the two percentage type ids are preset to 4 and 5, and the other custom values are
            // left as they were.
            if (Fertiliser.type == "Compose your own NPK")
            {
                Fertiliser.custom_ingredients.p2o5_percentage_type_id = 4;
                Fertiliser.custom_ingredients.k2o_percentage_type_id = 5;
            }
            else
            {
                // Any other type discards all previously entered custom ingredient values by
                // replacing the block with a new, empty model.
                Fertiliser.custom_ingredients = new CustomIngredientsFormModel();
            }
        }
    }
}
