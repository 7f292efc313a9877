using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    /// <summary>
    /// Model class for field size form.
    /// </summary>
    public class FieldSizeFormModel
    {
        /// <summary>
        /// Name of the field, used in validation messages.
        /// </summary>
        public string Field { get; set; }
        /// <summary>
        /// Value of the field size.
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// Unit of the field size.
        /// </summary>
        public int Unit { get; set; }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FieldSizeFormModel() { }
        /// <summary>
        /// Constructor for FieldSizeFormModel.
        /// </summary>
        /// <param name="fieldSize"></param>
        public FieldSizeFormModel(FieldSize fieldSize)
        {
            Value = fieldSize.Value;
            Unit = fieldSize.Unit;
        }

        /// <summary>
        /// Converts FieldSizeFormModel to db entity.
        /// </summary>
        /// <returns></returns>
        public FieldSize ToDbEntity() => new FieldSize()
        {
            Value = this.Value,
            Unit = this.Unit
        };

        /// <summary>
        /// Validator for field size form.
        /// </summary>
        public class FieldSizeValidator : AbstractValidator<FieldSizeFormModel>
        {
            /// <summary>
            /// Default constructor.
            /// </summary>
            public FieldSizeValidator()
            {
                RuleFor(x => x.Value).NotEmpty().WithMessage(x => x.Field + " value should be greated than 0").GreaterThan(0).WithMessage(x => x.Field + " value should be greated than 0");
                RuleFor(x => x.Unit).NotEmpty().WithMessage(x => x.Field + " unit should be greated than 0").GreaterThan(0).WithMessage(x => x.Field + " unit should be greated than 0");
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<FieldSizeFormModel>
                        .CreateWithOptions(
                            (FieldSizeFormModel)model,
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
