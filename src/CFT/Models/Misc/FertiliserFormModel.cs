/*
 * Holds one fertiliser entry as an editable form. One constructor copies a Fertiliser entity in,
 * and ToDbEntity builds a new Fertiliser back out, converting the nested ingredient and
 * application rate parts through their own form models in both directions. FertiliserValidator
 * checks a single entry with FluentValidation rules, and FertiliserListValidator runs that
 * validator on every element of a list. Each validator also exposes ValidateValue, a delegate that
 * takes a model as object plus a property name and returns only the error messages for that
 * property.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using System.Globalization;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    /// <summary>
    /// Model class for fertiliser form.
    /// </summary>
    public class FertiliserFormModel
    {
        /// <summary>
        /// Fertiliser type.
        /// </summary>
        public string type { get; set; } = null!;

        /// <summary>
        /// Fertiliser production region.
        /// </summary>
        public string production { get; set; } = null!;

        /// <summary>
        /// Fertiliser rate measure.
        /// </summary>
        public string rate_measure { get; set; } = "";

        /// <summary>
        /// Fertiliser application method.
        /// </summary>
        public int method { get; set; }

        /// <summary>
        /// Fertiliser inhibiton id.
        /// </summary>
        public int inhibition_id { get; set; } = 1;

        /// <summary>
        /// Fertiliser application date.
        /// </summary>
        public string application_date { get; set; } = null!;

        /// <summary>
        /// Custom ingredients form model.
        /// </summary>
        public CustomIngredientsFormModel custom_ingredients { get; set; } = new CustomIngredientsFormModel();

        /// <summary>
        /// Application rate of the fertiliser. 
        /// </summary>
        public CommonFormModel application_rate { get; set; } = new CommonFormModel();
        /// <summary>
        /// This switch exists only on the form and has no field on the entity. Neither the entity
        /// constructor nor ToDbEntity touches it, so it stays true after loading, and setting it to
        /// false drops the application method rule in the validator.
        /// </summary>
        public bool RequiresMethodValidation { get; set; } = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FertiliserFormModel() { }

        /// <summary>
        /// Constructor for FertiliserFormModel.
        /// </summary>
        /// <param name="fertiliser"></param>
        public FertiliserFormModel(Fertiliser fertiliser)
        {
            // Scalar fields are copied one for one, while the nested entities below are wrapped in
            // new form model instances.
            type = fertiliser.type;
            production = fertiliser.production;
            rate_measure = fertiliser.rate_measure;
            method = fertiliser.method;
            inhibition_id = fertiliser.inhibition_id;
            application_date = fertiliser.application_date;
            custom_ingredients = new CustomIngredientsFormModel(fertiliser.custom_ingredients);
            application_rate = new CommonFormModel(fertiliser.application_rate);
        }

        /// <summary>
        /// Converts fertiliser form model to db entity.
        /// </summary>
        /// <returns></returns>
        public Fertiliser ToDbEntity() => new Fertiliser()
        {
            type = this.type,
            production = this.production,
            rate_measure = this.rate_measure,
            method = this.method,
            inhibition_id = this.inhibition_id,
            application_date = this.application_date,
            custom_ingredients = this.custom_ingredients.ToDbEntity(),
            application_rate = this.application_rate.ToDbEntity()
        };

        /// <summary>
        /// Validator for fertiliser form.
        /// </summary>
        public class FertiliserValidator : AbstractValidator<FertiliserFormModel>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FertiliserValidator()
            {            
                    RuleFor(x => x.type).NotEmpty().WithMessage("Fertilizer type is required.");

                    When(x => !string.IsNullOrEmpty(x.rate_measure) ,
                        () => RuleFor(x => x.rate_measure).NotEmpty().WithMessage("Fertilizer rate measure is required (“Fertilizer weight, or units?”)")
                    );
                    // Three checks run on the value: NotEmpty rejects the default 0, GreaterThan
                    // rejects negatives, and DoublePrecision limits how many digits the value has
                    // when written out.
                    RuleFor(x => x.application_rate.Value).NotEmpty().WithMessage("Application rate is required.")
                        .GreaterThan(0).WithMessage("Application rate must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                    RuleFor(x => x.application_rate.Unit).NotEmpty().WithMessage("Application rate unit is required.");
                    RuleFor(x => x.production).NotEmpty().WithMessage("Fertilizer manufactur region is required.");
                    RuleFor(x => x.application_date).NotEmpty().WithMessage("A valid application date should be selected.");
                    // The method rule runs only while RequiresMethodValidation is true, and
                    // NotEmpty treats an int of 0 as empty, so a method of 0 fails only then.
                    When(x => x.RequiresMethodValidation,
                    () => RuleFor(x => x.method).NotEmpty().WithMessage("Fertilizer application method is required.")
                    );
                    // NotEmpty treats 0 as missing, so the default of 1 passes and only an
                    // explicit 0 fails.
                    RuleFor(x => x.inhibition_id).NotEmpty().WithMessage("Emission inhibitors are required (“None” is a valid answer).");
           
            }
            /// <summary>
            /// Works on the invariant-culture text of the value: at most 10 characters may come
            /// before the '.', and at most 18 characters in total not counting the '.'. For
            /// example, 12345.678 gives "12345.678", with 5 before the point and 8 in total, so it
            /// passes; 12345678901.5 has 11 before the point and fails.
            /// </summary>
            private bool DoublePrecision(double value)
            {
                string str = value.ToString(CultureInfo.InvariantCulture);
                int precisionCountBeforePoint = (str.IndexOf('.') == -1) ? (str.Length) : str.IndexOf('.');
                // Without a point every character counts; with one, the point itself is
                // subtracted.
                int precisionCount = (str.IndexOf('.') == -1) ? str.Length : str.Length - 1;

                return !((precisionCountBeforePoint > 10) || (precisionCount > 18));
            }
            /// <summary>
            /// The model is cast to FertiliserFormModel, so passing any other type throws
            /// InvalidCastException. IncludeProperties limits the run to rules whose property path
            /// matches propertyName, such as "type" or "application_rate.Value".
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<FertiliserFormModel>
                        .CreateWithOptions(
                            (FertiliserFormModel)model,
                            x => x.IncludeProperties(propertyName)
                        )
                );

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Validator for list of fertiliser forms.
        /// </summary>
        public class FertiliserListValidator : AbstractValidator<List<FertiliserFormModel>>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FertiliserListValidator()
            {
                // Each list element is checked with the same single-entry rules, and all element
                // failures end up in one result.
                RuleForEach(x => x).SetValidator(new FertiliserValidator());
            }

            /// <summary>
            /// Works like FertiliserValidator.ValidateValue but over the whole list, so the model
            /// passed in must be a List&lt;FertiliserFormModel&gt;.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<List<FertiliserFormModel>>
                        .CreateWithOptions(
                            (List<FertiliserFormModel>)model,
                            x => x.IncludeProperties(propertyName)
                        )
                );

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
