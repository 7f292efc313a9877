/*
 * Carries the general beef settings, the feeding approach text and the grazing area, between the
 * General entity and an editable form. The copy constructor and ToDbEntity convert in each
 * direction. The nested validator checks only the grazing area, and ValidateValue checks one
 * property at a time.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs
{
    public class GeneralFormModel
    {
        public CommonFormModel grazing_area { get; set; } = new CommonFormModel();

        /// <summary>
        /// Defaults to an empty string rather than null; no rule checks it.
        /// </summary>
        public string feed_approach { get; set; } = "";

        public GeneralFormModel()
        {
        }

        public GeneralFormModel(General general)
        {
            feed_approach = general.feed_approach;
            grazing_area = new CommonFormModel(general.grazing_area);
        }

        /// <summary>
        /// Each call returns a new General, with the grazing area converted through
        /// CommonFormModel.ToDbEntity.
        /// </summary>
        public General ToDbEntity()
        {
            return new General
            {
                feed_approach = feed_approach,
                grazing_area = grazing_area.ToDbEntity(),
            };
        }

        public class GeneralValidator : AbstractValidator<GeneralFormModel>
        {
            public GeneralValidator()
            {
                // A zero value fails both NotEmpty and GreaterThan, so two messages can appear; a
                // negative value passes NotEmpty and fails only GreaterThan.
                RuleFor(x => x.grazing_area.Value)
                    .NotEmpty().WithMessage("Grassland area is required.")
                    .GreaterThan(0).WithMessage("Grassland area must be greater than 0.");

                RuleFor(x => x.grazing_area.Unit)
                    .NotEmpty().WithMessage("Grassland area unit is required.");
            }

            /// <summary>
            /// Pass "grazing_area.Value" or "grazing_area.Unit" to check one rule; the model must
            /// be a GeneralFormModel, or the cast throws.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<GeneralFormModel>.CreateWithOptions((GeneralFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
