/*
 * Holds the figures for a buyer-cart volume entry and checks the requested Volume against the
 * amount still on sale. The validator is nested in the model. It exposes ValidateValue so that a
 * form can validate one property at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model;
using Zaldetor.Model.BuyerCarts;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.BuyerCarts.Model
{
    public class BuyerCartFormModel
    {
        public double Issued { get; set; }
        public int Volume { get; set; }
        public double UsedVolume { get; set; }
        public double Assigned { get; set; }
        public double BuyerOrdersSum { get; set; }

        public BuyerCartFormModel() { }


        public BuyerCartFormModel(BuyerCart buyerCart, double issued, double assigned, double buyerOrdersSum)
        {
            this.Issued = issued;
            // Volume starts at zero for the user to fill in, while the cart's existing volume is
            // kept as UsedVolume.
            this.Volume = 0;
            this.UsedVolume = buyerCart.Volume;
            this.Assigned = assigned;
            this.BuyerOrdersSum = buyerOrdersSum;

        }

        public class BuyerCartFluentValidator : AbstractValidator<BuyerCartFormModel>
        {

            public BuyerCartFluentValidator()
            {
                // NotEmpty on an int rejects 0, which is also the value the constructor sets.
                RuleFor(x => x.Volume)
                    .NotEmpty().WithMessage("Volume is required.")
                    .GreaterThan(0).WithMessage("Volume should be greater than 0.")
                    .Must((model, volume) =>
                    {
                        // The on-sale amount is 20% of Issued minus Assigned, UsedVolume and
                        // BuyerOrdersSum. Example: Issued 1000, Assigned 50, UsedVolume 30 and
                        // BuyerOrdersSum 20 give 100. Volume 100 then passes, and 101 fails with
                        // "(100)" in the message.
                        var toSell = 0.2 * model.Issued - model.Assigned - model.UsedVolume - model.BuyerOrdersSum;
                        return toSell >= model.Volume;
                    }).WithMessage(x =>
                    {
                        var toSell = 0.2 * x.Issued - x.Assigned - x.UsedVolume - x.BuyerOrdersSum;
                        return $"Volume should not be greater than the On Sale amount ({toSell}).";
                    });
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue
            {
                get => async (model, propertyName) =>
                {
                    // The model is cast to BuyerCartFormModel, so any other type throws. Only the
                    // named property's rules run, and a valid result gives an empty list of
                    // messages.
                    var result = await ValidateAsync(
                        ValidationContext<BuyerCartFormModel>.CreateWithOptions(
                            (BuyerCartFormModel)model,
                            x => x.IncludeProperties(propertyName)));
                    if (result.IsValid)
                        return Array.Empty<string>();
                    return result.Errors.Select(e => e.ErrorMessage);
                };
            }
        }
    }
}
