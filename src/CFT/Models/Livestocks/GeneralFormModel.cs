/*
 * Holds the general section of a livestock form and converts it to and from the General entity.
 * The dry product amount is carried as a nested CommonFormModel, which is converted by its own
 * constructor and ToDbEntity. GeneralValidator checks the livestock type, the reporting year and
 * the amount's value and unit. ValidateValue runs only the rules for one property, so the form can
 * show errors field by field.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;

public class GeneralFormModel
{
    public int livestock_type_id { get; set; }

    public int reporting_year { get; set; }

    public string? name { get; set; }

    public bool has_co_products { get; set; }

    /// <summary>
    /// Starts non-null so the validator's product_dry.Value and product_dry.Unit rules can read it
    /// on a freshly created form.
    /// </summary>
    public CommonFormModel product_dry { get; set; } = new CommonFormModel();

    public GeneralFormModel() { }

    public GeneralFormModel(General general)
    {
        livestock_type_id = general.livestock_type_id;
        reporting_year = general.reporting_year;
        name = general.name;
        has_co_products = general.has_co_products;
        product_dry = new CommonFormModel(general.product_dry);
    }

    public General ToDbEntity()
    {
        return new General
        {
          livestock_type_id  = livestock_type_id,
          reporting_year = reporting_year,
          name = name,
          has_co_products = has_co_products,
          product_dry = product_dry.ToDbEntity()
         };
    }

    public class GeneralValidator : AbstractValidator<GeneralFormModel>
    {
        public GeneralValidator()
        {
            // These are ints, so NotEmpty fails only on 0, their default value.
            RuleFor(x => x.livestock_type_id)
                .NotEmpty()
                .WithMessage("Livestock type is required.");

            RuleFor(x => x.reporting_year)
               .NotEmpty()
               .WithMessage("Reporting year is required.");

            RuleFor(x => x.product_dry.Value)
               .NotEmpty()
               .WithMessage("Finished product amount is required.")
               .GreaterThan(0)
               .WithMessage("Finished product amount must be greated than 0.");

            RuleFor(x => x.product_dry.Unit)
              .NotEmpty()
              .WithMessage("Finished product amount unit is required.");
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // The cast requires a GeneralFormModel, and a valid result yields an empty array
            // rather than null.
            var result = await ValidateAsync(ValidationContext<GeneralFormModel>.CreateWithOptions((GeneralFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };



    }
}
