/*
 * FluentValidation rules for a user profile view model. Seven fields must each be non-empty, and
 * each failure carries its own message. NotEmpty rejects null, empty and whitespace-only strings.
 * Every rule is evaluated, so one validation can return several messages together.
 */
using FluentValidation;

namespace GalviZa.ViewModels
{
    public class ProfileValidator : AbstractValidator<UserProfileViewModel>
    {
        public ProfileValidator()
        {
            RuleFor(user => user.Title).NotEmpty().WithMessage("Please specify a Title");
            RuleFor(user => user.FirstName).NotEmpty().WithMessage("Please specify a First Name");
            RuleFor(user => user.LastName).NotEmpty().WithMessage("Please specify a Last Name");
            RuleFor(user => user.Mobile).NotEmpty().WithMessage("Please specify a Mobile Number");
            RuleFor(user => user.Address1).NotEmpty().WithMessage("Please specify an Address");
            RuleFor(user => user.City).NotEmpty().WithMessage("Please specify a City");
            RuleFor(user => user.PostalCode).NotEmpty().WithMessage("Please specify a Postal Code");
        }
    }
}
