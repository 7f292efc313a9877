/*
 * Holds one feed component row as an editable form, converts it to and from the stored
 * FeedComponent entity, and validates it. Both constructors end by labelling the three custom
 * nutrient models, and the copy constructor must do this after replacing them with models built
 * from the entity. The item validator adds the custom-feed rules when the item is the
 * compose-your-own choice, and the general row rules unless the row is flagged as average feed.
 * The list validator applies the item validator to each row, and every validator's ValidateValue
 * checks a single property.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs
{
    public class FeedComponentFormModel
    {
        public CommonFormModel dry_matter { get; set; } = new CommonFormModel();

        public string? herd_section { get; set; }

        public string? item { get; set; }

        public string? percentage { get; set; }

        public bool certified { get; set; }

        public string? item_customised { get; set; }

        public string? region { get; set; }

        public CommonFormModel custom_dry_matter_content { get; set; } = new CommonFormModel();

        public CommonFormModel custom_de_cattle { get; set; } = new CommonFormModel();

        public CommonFormModel custom_protein_content { get; set; } = new CommonFormModel();

        public int number_of_days { get; set; }

        /// <summary>
        /// Neither conversion reads or writes this flag, so it exists only on the form, where it
        /// decides which validation rules run.
        /// </summary>
        public bool isAverageFeed { get; set; }

        public FeedComponentFormModel()
        {
            // Labels the nested models that the property initializers created.
            SetCustomComponentFieldNames();
        }

        public FeedComponentFormModel(FeedComponent feedComponent)
        {
            herd_section = feedComponent.herd_section;
            item = feedComponent.item;
            dry_matter = new CommonFormModel(feedComponent.dry_matter);
            certified = feedComponent.certified;
            item_customised = feedComponent.item_customised;
            percentage = feedComponent.percentage;
            region = feedComponent.region;
            custom_dry_matter_content = new CommonFormModel(feedComponent.custom_dry_matter_content);
            custom_de_cattle = new CommonFormModel(feedComponent.custom_de_cattle);
            custom_protein_content = new CommonFormModel(feedComponent.custom_protein_content);
            number_of_days = feedComponent.number_of_days;
            // Must run after the three custom models are replaced above; called earlier, the
            // labels would land on the discarded initializer instances.
            SetCustomComponentFieldNames();
        }

        public FeedComponent ToDbEntity()
        {
            return new FeedComponent
            {
                herd_section = herd_section,
                item = item,
                dry_matter = dry_matter.ToDbEntity(),
                certified = certified,
                item_customised = item_customised,
                percentage = percentage,
                region = region,
                custom_dry_matter_content = custom_dry_matter_content.ToDbEntity(),
                custom_de_cattle = custom_de_cattle.ToDbEntity(),
                custom_protein_content = custom_protein_content.ToDbEntity(),
                number_of_days = number_of_days
            };
        }

        /// <summary>
        /// Sets the Field text on the three custom nutrient models and expects them to be non-null,
        /// which the initializers and the copy constructor provide.
        /// </summary>
        private void SetCustomComponentFieldNames()
        {
            custom_dry_matter_content.Field = "Dry Matter";
            custom_de_cattle.Field = "Digestible Energy";
            custom_protein_content.Field = "Crude Protein Content";
        }

        public class FeedComponentValidator : AbstractValidator<FeedComponentFormModel>
        {
            public FeedComponentValidator()
            {
                // Exact, case-sensitive match on the item text. This block is independent of the
                // next one, so a non-average row whose item is "Compose your own feed" gets both
                // sets of rules.
                When(x => x.item == "Compose your own feed", () =>
                {
                    RuleFor(x => x.item_customised).NotNull().WithMessage("Base feed component is required");
                    // Each custom nutrient model is checked by CommonFormModel's own validator.
                    RuleFor(x => x.custom_dry_matter_content).SetValidator(new CommonFormModel.CommonFormValidator());
                    RuleFor(x => x.custom_de_cattle).SetValidator(new CommonFormModel.CommonFormValidator());
                    RuleFor(x => x.custom_protein_content).SetValidator(new CommonFormModel.CommonFormValidator());
                });

                When(x => !x.isAverageFeed, () =>
                {
                    RuleFor(x => x.herd_section).NotEmpty()
                    .WithMessage("Animal category is required.");

                    RuleFor(x => x.number_of_days)
                    .NotEmpty().WithMessage("Number of days is required.")
                    .Must(x => x > 0 && x <= 366).WithMessage("Number of days must be greater than 0 and less than or equal to 366.");

                    // These rules target the nested member, so the property name to pass to
                    // ValidateValue is "dry_matter.Value", and "dry_matter.Unit" for the unit rule
                    // below.
                    RuleFor(x => x.dry_matter.Value)
                    .NotEmpty().WithMessage("DM / animal / day is required.")
                    .GreaterThan(0).WithMessage("DM / animal / day must be greated than 0.");

                    RuleFor(x => x.dry_matter.Unit)
                    .NotEmpty().WithMessage("DM / animal / day unit is required.");

                    RuleFor(x => x.item).NotEmpty().WithMessage("Feed component is required.");

                    RuleFor(x => x.region)
                    .NotEmpty().WithMessage("Region is required.");
                });
            }

            /// <summary>
            /// Same single-property check as the other form validators: IncludeProperties keeps
            /// only the rules whose property name matches, the When conditions still apply, and an
            /// empty array means no errors.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<FeedComponentFormModel>.CreateWithOptions((FeedComponentFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Validates a whole list of rows by running FeedComponentValidator on each element; an
        /// empty list has no elements, so it yields no errors.
        /// </summary>
        public class FeedComponentListValidator : AbstractValidator<List<FeedComponentFormModel>>
        {
            public FeedComponentListValidator()
            {
                RuleForEach(x => x).SetValidator(new FeedComponentValidator());
            }

            /// <summary>
            /// The model must be a List&lt;FeedComponentFormModel&gt;, or the cast throws; only the
            /// messages are returned, not which row each came from.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<List<FeedComponentFormModel>>.CreateWithOptions((List<FeedComponentFormModel>)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
