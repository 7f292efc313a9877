using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    /// <summary>
    /// Model class for feed additive form.
    /// </summary>
    public class FeedAdditiveFormModel
    {
        /// <summary>
        /// Herd section (animal category) receiving the feed additive.
        /// </summary>
        public string herd_section { get; set; } = null!;

        /// <summary>
        /// Feed additive type.
        /// </summary>
        public string type { get; set; } = null!;

        /// <summary>
        /// Feed additive dose.
        /// </summary>
        public double dose { get; set; }

        /// <summary>
        /// Feed additive dose unit.
        /// </summary>
        public string dose_unit { get; set; } = null!;

        /// <summary>
        /// Number of days that the feed additive has been applied.
        /// </summary>
        public int days { get; set; }

        /// <summary>
        /// Percentage of herd section that feed additive is applied.
        /// </summary>
        public double herd_section_percentage { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FeedAdditiveFormModel() { }

        /// <summary>
        /// Constructor for FeedAdditiveFormModel.
        /// </summary>
        /// <param name="feedAdditive"></param>
        public FeedAdditiveFormModel(FeedAdditive feedAdditive)
        {
            herd_section = feedAdditive.herd_section;
            type = feedAdditive.type;
            dose = feedAdditive.dose;
            dose_unit = feedAdditive.dose_unit;
            days = feedAdditive.days;
            herd_section_percentage = feedAdditive.herd_section_percentage;
        }

        /// <summary>
        /// Converts FeedAdditiveFormModel to db entity. 
        /// </summary>
        /// <returns></returns>
        public FeedAdditive ToDbEntity() => new FeedAdditive()
        {
            herd_section = this.herd_section,
            type = this.type,
            dose = this.dose,
            dose_unit = this.dose_unit,
            days = this.days,
            herd_section_percentage = this.herd_section_percentage,

        };

        /// <summary>
        /// Validator for feed additive form.
        /// </summary>
        public class FeedAdditiveValidator : AbstractValidator<FeedAdditiveFormModel>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FeedAdditiveValidator()
            {

                RuleFor(x => x.herd_section).NotEmpty().WithMessage("Animal category is required.");
                RuleFor(x => x.type).NotEmpty().WithMessage("Feed additive type is required.");

                RuleFor(x => x.dose).NotEmpty().WithMessage("Dose of additive is required.")
                    .GreaterThan(0).WithMessage("Dose of additive must be greater than 0.");

                RuleFor(x => x.dose_unit).NotEmpty().WithMessage("Dose unit is required.");

                RuleFor(x => x.days).NotEmpty().WithMessage("Number of days is required.")
                    .Must(x => x > 0 && x <= 366).WithMessage("Number of days must be greater than 0 and less than or equal to 366.");

                RuleFor(x => x.herd_section_percentage).NotEmpty().WithMessage("Percentage of animal category receiving the additive is required.")
                    .Must(x => x > 0 && x <= 100).WithMessage("Percentage of animal category receiving the additive must be greater than 0 and less than or equal to 100.");
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<FeedAdditiveFormModel>
                        .CreateWithOptions(
                            (FeedAdditiveFormModel)model,
                            x => x.IncludeProperties(propertyName)
                        )
                );

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Validator for list of feed additive forms.
        /// </summary>
        public class FeedAdditiveListValidator : AbstractValidator<List<FeedAdditiveFormModel>>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FeedAdditiveListValidator()
            {
                RuleForEach(x => x).SetValidator(new FeedAdditiveValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<List<FeedAdditiveFormModel>>
                        .CreateWithOptions(
                            (List<FeedAdditiveFormModel>)model,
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
