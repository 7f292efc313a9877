/*
 * Holds the editable state of one crop record for a form, converts it to and from the Crop entity,
 * and validates it with FluentValidation. The parameterless constructor gives blank nested models
 * that Initialize labels. The Crop constructor copies each entity part into a new form model, and
 * ToDbEntity rebuilds a Crop from the nested ToDbEntity results. CropValidator checks the whole
 * model, or, through ValidateValue, only the rules for one property path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Results;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;

public class CropFormModel
{
    public string type { get; set; }
    public int harvesting_year { get; set; }
    public string feed_type { get; set; }
    public FieldSizeFormModel field_size { get; set; } = new FieldSizeFormModel();
    public SoilFormModel soil { get; set; } = new SoilFormModel();
    public CommonFormModel product_fresh { get; set; } = new CommonFormModel();
    public CommonFormModel product_finished { get; set; } = new CommonFormModel();
    public ResidueFormModel residue { get; set; } = new ResidueFormModel();
    public CommonFormModel seed_amount { get; set; } = new CommonFormModel();
    public int irrigation_calculation_type { get; set; }
    public string notes { get; set; }

    public class CropValidator : AbstractValidator<CropFormModel>
    {
        public CropValidator()
        {
            RuleFor(x => x.type).NotEmpty().WithMessage("Crop name is required.");
            // For an int, NotEmpty rejects only 0. The year limit is read from the clock once,
            // when the validator is constructed, so a validator kept past New Year keeps the old
            // limit.
            RuleFor(x => x.harvesting_year).NotEmpty().WithMessage("Harvest year is required.")
                .LessThanOrEqualTo(DateTime.UtcNow.Year).WithMessage($"Harvest year must be less than or equal to {DateTime.UtcNow.Year}.");

            // NotEmpty already fails for 0, and FluentValidation continues a rule chain by
            // default. A zero area therefore reports both the "required" and the "greater than 0"
            // messages. Both bounds are exclusive, so 999999999 itself fails.
            RuleFor(x => x.field_size.Value).NotEmpty().WithMessage("Crop area is required.")
                .GreaterThan(0).WithMessage("Crop area must be greater than 0.")
                .LessThan(999999999).WithMessage("Crop area must be less than 999999999.");
            RuleFor(x => x.field_size.Unit).NotEmpty().WithMessage("Crop area unit is required.");

            RuleFor(x => x.product_fresh.Value).NotEmpty().WithMessage("Harvest amount value is required.")
                .GreaterThan(0).WithMessage("Harvest amount value must be greater than 0.")
                .LessThan(999999999).WithMessage("Harvest amount value must be less than 999999999.");
            RuleFor(x => x.product_fresh.Unit).NotEmpty().WithMessage("Harvest amount unit is required.");

            // There is no NotEmpty here, so a zero farm-gate value reports only the greater-than
            // message. The unit is still required.
            RuleFor(x => x.product_finished.Value).GreaterThan(0).WithMessage("Farm-gate ready value must be greater than 0.")
                .LessThan(999999999).WithMessage("Farm-gate ready value must be less than 999999999.");
            RuleFor(x => x.product_finished.Unit).NotEmpty().WithMessage("Farm-gate ready amount unit is required.");

            // These rules run only when a seed amount above 0 is entered, so 0 or a negative value
            // skips them and seed amount stays optional. Inside the block, only the 5_000_000
            // upper bound can fail.
            When(x => x.seed_amount.Value > 0, () => {
                RuleFor(x => x.seed_amount.Value).NotEmpty().WithMessage("Seed amount is required.")
                .GreaterThan(0).WithMessage("Seed amount must be greater than 0.")
                .LessThan(5_000_000).WithMessage("Seed amount must be less than 5000.");
            });

            // The unit rule runs only when some unit text is present. NotEmpty also fails on
            // whitespace, so a whitespace-only unit is the input that reports this message.
            When(x => !string.IsNullOrEmpty(x.seed_amount.Unit), () => {
                RuleFor(x => x.seed_amount.Unit).NotEmpty().WithMessage("Seed amount unit is required.");
            });

            // Unlike the other amounts, zero residue is accepted here. The residue unit and
            // management are always required.
            RuleFor(x => x.residue.Value).Must(x => x >= 0).WithMessage("Residue amount must be great than or equal to 0.");
            RuleFor(x => x.residue.Unit).NotEmpty().WithMessage("Residue amount unit is required.");
            RuleFor(x => x.residue.management).NotEmpty().WithMessage("Residue management is required.");

            // Soil is checked by its own validator. Its errors are reported under soil-prefixed
            // property paths such as soil.drainage_id.
            RuleFor(x => x.soil).SetValidator(new SoilFormModel.SoilValidator());
        }

        /// <summary>
        /// Adapts the validator to a callback that takes an untyped model and a property path. The
        /// model is cast to CropFormModel, so any other type throws. Only rules whose path matches
        /// propertyName run, and their messages are returned, or an empty array when none fail. For
        /// example, "field_size.Value" with value 0 yields the "required" and "greater than 0"
        /// messages.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<CropFormModel>
                .CreateWithOptions((CropFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public CropFormModel()
    {
        // This runs after the property initializers, so the nested models it labels already exist.
        Initialize();
    }

    /// <summary>
    /// Copies each scalar from crop and wraps each nested entity part in a new form model. crop
    /// must not be null.
    /// </summary>
    public CropFormModel(Crop crop)
    {
        Initialize();

        type = crop.type;
        harvesting_year = crop.harvesting_year;
        feed_type = crop.feed_type;
        field_size = new FieldSizeFormModel(crop.field_size);
        soil = new SoilFormModel(crop.soil);
        product_fresh = new CommonFormModel(crop.product_fresh);
        product_finished = new CommonFormModel(crop.product_finished);
        residue = new ResidueFormModel(crop.residue);
        seed_amount = new CommonFormModel(crop.seed_amount);
        irrigation_calculation_type = crop.irrigation_calculation_type;
        notes = crop.notes;
    }

    /// <summary>
    /// Builds a new Crop in which each nested form model converts itself, so every nested property
    /// must be non-null when this runs.
    /// </summary>
    public Crop ToDbEntity()
    {
        return new Crop
        {
            type = type,
            harvesting_year = harvesting_year,
            feed_type = feed_type,
            field_size = field_size.ToDbEntity(),
            soil = soil.ToDbEntity(),
            product_fresh = product_fresh.ToDbEntity(),
            product_finished = product_finished.ToDbEntity(),
            residue = residue.ToDbEntity(),
            seed_amount = seed_amount.ToDbEntity(),
            irrigation_calculation_type = irrigation_calculation_type,
            notes = notes,
        };
    }

    /// <summary>
    /// Gives each nested amount model a readable Field name.
    /// </summary>
    private void Initialize()
    {
        product_fresh.Field = "product fresh";
        product_finished.Field = "product finished";
        seed_amount.Field = "seed amount";
        field_size.Field = "field size";
        residue.Field = "residue";
    }
}
