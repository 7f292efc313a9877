/*
 * Holds a dairy milk production entry as an editable form model and converts it to and from the
 * MilkProduction entity, passing product_dry through CommonFormModel in both directions. The
 * nested validator checks the fields the form requires, and its ValidateValue delegate runs those
 * rules for a single property so a form can check one field at a time. Edits are made on the form
 * model, and ToDbEntity is then called to get an entity to save.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;

public class MilkProductionFormModel
{
    public string name { get; set; } = "";
    public string variety { get; set; }
    public int reporting_year { get; set; }
    public string date_time { get; set; }
    public int date_month { get; set; }
    public int end_month { get; set; }
    public int end_year { get; set; }
    public CommonFormModel product_dry { get; set; } = new();
    public double fat_content { get; set; }
    public double protein_content { get; set; }
    public int protein_measure { get; set; }

    public MilkProductionFormModel()
    {
    }

    /// <summary>
    /// Copies each entity field into the form; product_dry is wrapped in a new CommonFormModel
    /// built from the entity's value.
    /// </summary>
    public MilkProductionFormModel(MilkProduction milkProduction)
    {
        variety = milkProduction.variety;
        reporting_year = milkProduction.reporting_year;
        date_time = milkProduction.date_time;
        date_month = milkProduction.date_month;
        end_month = milkProduction.end_month;
        end_year = milkProduction.end_year;

        name = milkProduction.name;
        product_dry = new(milkProduction.product_dry);

        fat_content = milkProduction.fat_content;
        protein_content = milkProduction.protein_content;
        protein_measure = milkProduction.protein_measure;
    }

    /// <summary>
    /// Creates a new MilkProduction from the current form values on each call.
    /// </summary>
    public MilkProduction ToDbEntity() => new()
    {
        variety = this.variety,
        reporting_year = this.reporting_year,
        date_time = this.date_time,
        date_month = this.date_month,
        end_month = this.end_month,
        end_year = this.end_year,

        name = this.name,
        product_dry = this.product_dry.ToDbEntity(),

        fat_content = this.fat_content,
        protein_content = this.protein_content,
        protein_measure = this.protein_measure,
    };

    public class MilkProductionValidator : AbstractValidator<MilkProductionFormModel>
    {
        public MilkProductionValidator()
        {
            RuleFor(x => x.variety)
                .NotEmpty()
                .WithMessage("Main breed is required.");

            // On int fields NotEmpty rejects the default 0, so an unset year, month or measure
            // counts as missing.
            RuleFor(x => x.reporting_year)
                .NotEmpty()
                .WithMessage("Start year is required.");

            RuleFor(x => x.date_time)
                .NotEmpty()
                .WithMessage("Start of reference period start time is required.");

            RuleFor(x => x.date_month)
                .NotEmpty()
                .WithMessage("Start month is required.");

            // The range is open at 0 and closed at 100: 0.5 and 100 pass, while 0 and 100.1 fail.
            RuleFor(x => x.fat_content)
                .NotEmpty()
                .WithMessage("Fat content is required.")
                .Must(x => x > 0 && x <= 100)
                .WithMessage("Fat content value must be greater than 0 and less than or equal to 100.");

            RuleFor(x => x.protein_content)
                .NotEmpty()
                .WithMessage("Protein content value is required.")
                .Must(x => x > 0 && x <= 100)
                .WithMessage("Protein content value must be greater than 0 and less than or equal to 100.");

            RuleFor(x => x.protein_measure)
                .NotEmpty()
                .WithMessage("Protein content measure is required.");

            // GreaterThan and LessThan are exclusive, so a volume of exactly 1 or 999999 fails,
            // while 2 and 999998 pass.
            RuleFor(x => x.product_dry.Value)
                .NotEmpty()
                .WithMessage("Total milk production volume is required.")
                .GreaterThan(1)
                .WithMessage("Total milk production volume must be greater than 1.")
                .LessThan(999999)
                .WithMessage("Total milk production volume must be less than 999999.");

            RuleFor(c => c.product_dry.Unit)
                .NotEmpty()
                .WithMessage("Total milk production unit is required.");
        }

        /// <summary>
        /// Lets a form validate one field: the model is cast to MilkProductionFormModel, so any
        /// other type throws, and only the rules for propertyName run.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<MilkProductionFormModel>.CreateWithOptions((MilkProductionFormModel)model, x => x.IncludeProperties(propertyName)));
            // Returns an empty list when that field passes, otherwise the message of each failing
            // rule.
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
