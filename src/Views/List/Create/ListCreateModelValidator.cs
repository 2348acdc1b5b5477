/*
 * Validates ListCreateModel.Name. An empty name fails with a localized message. A non-empty name
 * must pass the collection's IsUnique check, or fail with a message naming the list. All strings
 * are read from ListCreateView's resources.
 */
using System.ComponentModel;
using FluentValidation;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.List.Create
{
    internal class ListCreateModelValidator : AbstractValidator<ListCreateModel>
    {
        ComponentResourceManager rm;
        public ListCreateModelValidator()
        {
            // Keyed to ListCreateView, so the validator strings live in that view's resource file.
            this.rm = new ComponentResourceManager(typeof(ListCreateView));
            // The empty-name message is read once here, while the duplicate message is a lambda
            // built per failure. For the name "Groceries" it reads: List resource, space,
            // Groceries, space, AlreadyExistsValidator resource.
            this.RuleFor(x => x.Name).NotEmpty().WithMessage(rm.GetString("NameMustNotBeEmptyValidator")).Must(this.UniquePredicate).WithMessage(item => rm.GetString("List") + " " + item.Name + " " + rm.GetString("AlreadyExistsValidator"));
        }


        bool UniquePredicate(ListCreateModel model, string name)
        {
            // CollectionDomainModel is set by the model's constructor, so it is present whenever
            // the application's Lists was.
            return model.CollectionDomainModel.IsUnique(model.DomainModel, name);
        }
    }
}
