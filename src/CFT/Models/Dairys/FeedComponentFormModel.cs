/*
 * Holds one feed component of a dairy herd's ration for editing and maps it to and from the
 * FeedComponent entity field by field. The dry matter value goes through CommonFormModel in both
 * directions. FeedComponentValidator checks one component, and FeedComponentListValidator applies
 * it to each element of a list. Both expose a ValidateValue callback that validates a single
 * property.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Model.CFT.Dairys;
using FluentValidation;
using FluentValidation.Validators;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys
{
    public class FeedComponentFormModel
    {
        /// <summary>
        /// herd_section defaults to an empty string, and no rule below checks it.
        /// </summary>
        public string herd_section { get; set; } = "";
        public string? item { get; set; }
        public string? region { get; set; }
        public bool certified { get; set; }

        public int percentage { get; set; }

        public CommonFormModel dry_matter { get; set; } = new CommonFormModel();

        public FeedComponentFormModel() { }

        /// <summary>
        /// The parameter name does not match its type; it is a FeedComponent entity, and its
        /// dry_matter is wrapped in a new CommonFormModel.
        /// </summary>
        public FeedComponentFormModel(Model.CFT.Dairys.FeedComponent fieldSize)
        {
            herd_section = fieldSize.herd_section;
            item = fieldSize.item;
            region = fieldSize.region;
            certified = fieldSize.certified;
            percentage = fieldSize.percentage;
            dry_matter = new CommonFormModel(fieldSize.dry_matter);
        }

        /// <summary>
        /// Builds a new entity each call, converting dry_matter back through
        /// CommonFormModel.ToDbEntity.
        /// </summary>
        public Model.CFT.Dairys.FeedComponent ToDbEntity()
        {
            return new Model.CFT.Dairys.FeedComponent
            {
                herd_section= herd_section,
                item= item,
                region= region,
                certified= certified,
                percentage= percentage,
                dry_matter = dry_matter.ToDbEntity() 
            };
        }

        public class FeedComponentValidator : AbstractValidator<FeedComponentFormModel>
        {
            public FeedComponentValidator()
            {
                RuleFor(x => x.item).NotEmpty().WithMessage("Feed component is required.");
                RuleFor(x => x.region).NotEmpty().WithMessage("Region is required.");
                // For an int, NotEmpty fails only on 0, so an unset percentage gets the "required"
                // message. Must then limits values to 1 through 100. For example, 100 passes,
                // while 101 and -5 fail with the range message even though they pass NotEmpty.
                RuleFor(x => x.percentage).NotEmpty().WithMessage("Percentage of animals receiving feed component is required.")
                    .Must(x => x > 0 && (x <= 100)).WithMessage("Percentage of animals receiving the feed component must be greater than 0 and less than or equal to 100.");
            }

            /// <summary>
            /// Casts the model to FeedComponentFormModel, so another type throws
            /// InvalidCastException. It returns an empty array when the included property is valid,
            /// otherwise each error message.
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
        /// Validates a whole list by running FeedComponentValidator on every element. An empty list
        /// produces no errors.
        /// </summary>
        public class FeedComponentListValidator : AbstractValidator<List<FeedComponentFormModel>>
        {
            public FeedComponentListValidator()
            {
                RuleForEach(x => x).SetValidator(new FeedComponentValidator());
            }

            /// <summary>
            /// Works like the single-component callback, but the model must be a List of
            /// FeedComponentFormModel for the cast to succeed.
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
