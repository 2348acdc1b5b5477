/*
 * Validates CategoryAddModel.Name. The name must be non-empty and unique in the captured
 * collection, and the messages come from CategoryAddView's resources.
 */
using System;
using System.ComponentModel;

using FluentValidation;

namespace BeltaFen.Desktop.Views.Category.Add
{
    internal class CategoryAddModelValidator : AbstractValidator <CategoryAddModel>
    {
        private ComponentResourceManager rm;

        #region Constructor
        public CategoryAddModelValidator ()
        {
            rm = new ComponentResourceManager(typeof(CategoryAddView));
            RuleFor (x => x.Name)
                .NotEmpty ()
                    .WithMessage (rm.GetString("NameMustNotBeEmptyValidator"))
                .Must (UniquePredicate)
                    .WithMessage (item => rm.GetString("Category") + " " + item.Name + " " + rm.GetString("AlreadyExistsValidator"));
        }
        #endregion

        #region Helpers
        private bool UniquePredicate (CategoryAddModel model, String name)
        {
            // The model's DomainModel is passed along with the name, so the collection decides
            // uniqueness relative to that item.
            return model.CollectionDomainModel.IsUnique (model.DomainModel, name);
        }
        #endregion
    }
}
