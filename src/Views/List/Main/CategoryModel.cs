/*
 * Holds one category name, validated by ListAbbreviationCategoryModelValidator through the
 * attribute. Name raises change notification with old and new values only when the new string
 * differs ordinally from the current one.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Views.List.Main.Validators;

namespace BeltaFen.Desktop.Views.List.Main
{
    [Validator(typeof(ListAbbreviationCategoryModelValidator))]
    internal class CategoryModel : ModelBase
    {
        #region Fields

        private string name;

        #endregion


        #region Binded Properties

        public string Name
        {
            get => this.name;
            set
            {
                // Setting an identical string raises nothing, while a case-only change such as
                // "Food" to "food" does notify.
                if (!string.Equals(this.name, value, System.StringComparison.Ordinal))
                {
                    object oldValue = this.Name;
                    this.name = value;
                    object newValue = this.Name;

                    this.OnPropertyChanged(nameof(this.Name), oldValue, newValue);
                }
            }
        }

        #endregion
    }
}
