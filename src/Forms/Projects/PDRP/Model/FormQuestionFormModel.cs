/*
 * Holds one question and its typed answer for a form, and checks that answer with
 * FluentValidation. The model is filled from a stored FormQuestion entity and turned back into one
 * by ToDbEntity, which copies only Question and Response. Three nested validators carry identical
 * rules: a required response of 2 to 2000 characters, limited to Latin letters, digits, whitespace
 * and punctuation. IsShowQuestionInError decides, per instance at validation time, whether the
 * messages name the question or say "Response". Each validator exposes ValidateValue, which checks
 * one named property of a model passed as object and returns its messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class FormQuestionFormModel
{
    /// <summary>
    /// The validators' When condition reads this field each time validation runs, so changing it
    /// later changes the messages. It is false by default, which selects the fixed "Response"
    /// messages.
    /// </summary>
    public bool IsShowQuestionInError;

    public string Question { get; set; }
    public string Response { get; set; }

    public FormQuestionFormModel()
    {
    }

    
    /// <summary>
    /// Copies only the question text and the response, so IsShowQuestionInError stays false.
    /// </summary>
    public FormQuestionFormModel(FormQuestion formQuestion)
    {
        Question = formQuestion.Question;
        Response = formQuestion.Response;
    }

    /// <summary>
    /// Converts this form model to a database entity.
    /// </summary>
    public FormQuestion ToDbEntity()
    {
        // IsShowQuestionInError has no counterpart on the entity, so a round trip through the
        // entity loses it.
        var formQuestion = new FormQuestion
        {
            Question = Question,
            Response = Response
        };
    
        return formQuestion;
    }

    public class ProjectRelationWithRegenerativeAgFormQuestionFluentValidator: AbstractValidator<FormQuestionFormModel>
    {
        public ProjectRelationWithRegenerativeAgFormQuestionFluentValidator()
        {
            // Both branches register a rule on Response once, at construction. The condition then
            // picks which rule applies to a given model. Without Otherwise, a model whose flag is
            // false would get no checks at all.
            When(x=> x.IsShowQuestionInError, ValidateResponseRequired).Otherwise(NotValidateResponseRequired);
           
        }
        
        /// <summary>
        /// Casts the object argument, so passing any other type throws InvalidCastException.
        /// IncludeProperties limits the run to rules on the named property, such as "Response". A
        /// name that has no rules gives a valid result and an empty list.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue=> async (model,propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<FormQuestionFormModel>.CreateWithOptions((FormQuestionFormModel)model,
                x => x.IncludeProperties(propertyName)));

            // Select is deferred, so the messages are read from the result's Errors list when the
            // caller enumerates them.
            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);

        };

        private void ValidateResponseRequired()
        {
            // Each failing check in the chain adds its own message. For example, "#" passes
            // NotEmpty and the pattern, because # is punctuation, but it fails Length, whose
            // bounds of 2 and 2000 are inclusive. The pattern must match the whole string and
            // needs at least one character.
            RuleFor(x => x.Response).NotEmpty().WithMessage(x=> $"{x.Question.UppercaseFirstChar()} is required.")
            .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage(x=> $"{x.Question.UppercaseFirstChar()} can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage(x=>   $"{x.Question.UppercaseFirstChar()} must contain at least 2 characters and a maximum of 2000 characters.");
        }
        
        private void NotValidateResponseRequired()
        {
            // Runs the same three checks as the question-named branch, but with fixed messages
            // that never depend on the model.
            RuleFor(x => x.Response).NotEmpty().WithMessage("Response is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Response can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage($"Response must contain at least 2 characters and a maximum of 2000 characters.");
        }
    }
    
    /// <summary>
    /// Has the same rules, branches and ValidateValue as the validator above.
    /// </summary>
    public class ProjectInvestmentAnalysisFormQuestionFluentValidator: AbstractValidator<FormQuestionFormModel>
    {
        public ProjectInvestmentAnalysisFormQuestionFluentValidator()
        {
            When(x=> x.IsShowQuestionInError, ValidateResponseRequired).Otherwise(NotValidateResponseRequired);
           
        }
        
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue=> async (model,propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<FormQuestionFormModel>.CreateWithOptions((FormQuestionFormModel)model,
                x => x.IncludeProperties(propertyName)));

            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);

        };

        private void ValidateResponseRequired()
        {
            RuleFor(x => x.Response).NotEmpty().WithMessage(x=> $"{x.Question.UppercaseFirstChar()} is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage(x=> $"{x.Question.UppercaseFirstChar()} can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage(x=>   $"{x.Question.UppercaseFirstChar()} must contain at least 2 characters and a maximum of 2000 characters.");
        }
        
        private void NotValidateResponseRequired()
        {
            RuleFor(x => x.Response).NotEmpty().WithMessage("Response is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Response can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage($"Response must contain at least 2 characters and a maximum of 2000 characters.");
        }
    }
    
    /// <summary>
    /// Has the same rules, branches and ValidateValue as the two validators above.
    /// </summary>
    public class ProjectRegionFarmAgProfileFormQuestionFluentValidator: AbstractValidator<FormQuestionFormModel>
    {
        public ProjectRegionFarmAgProfileFormQuestionFluentValidator()
        {
            When(x=> x.IsShowQuestionInError, ValidateResponseRequired).Otherwise(NotValidateResponseRequired);
           
        }
        
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue=> async (model,propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<FormQuestionFormModel>.CreateWithOptions((FormQuestionFormModel)model,
                x => x.IncludeProperties(propertyName)));

            return result.IsValid
                ? Array.Empty<string>()
                : result.Errors.Select(e => e.ErrorMessage);

        };

        private void ValidateResponseRequired()
        {
            RuleFor(x => x.Response).NotEmpty().WithMessage(x=> $"{x.Question.UppercaseFirstChar()} is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage(x=> $"{x.Question.UppercaseFirstChar()} can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage(x=>   $"{x.Question.UppercaseFirstChar()} must contain at least 2 characters and a maximum of 2000 characters.");
        }
        
        private void NotValidateResponseRequired()
        {
            RuleFor(x => x.Response).NotEmpty().WithMessage("Response is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Response can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000).WithMessage($"Response must contain at least 2 characters and a maximum of 2000 characters.");
        }
    }
}
