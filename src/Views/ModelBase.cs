/*
 * Implements IDataErrorInfo on top of FluentValidation. The validator is looked up once per
 * instance from the Validator attribute on the concrete type. Each query runs validation afresh
 * and reports only the first error message, or null when there are none.
 */
#nullable disable
using FluentValidation;
using FluentValidation.Attributes;
using System.ComponentModel;
using System.Linq;

namespace BeltaFen.Desktop.Views
{
    internal class ModelBase : ObservableModel, IDataErrorInfo
    {
        private readonly static AttributedValidatorFactory Factory = new AttributedValidatorFactory();

        private readonly IValidator Validator;

        public ModelBase() => Validator = Factory.GetValidator(GetType());

        public string this[string columnName] => Validate(columnName);

        public string Error => Validate();

        /// <summary>
        /// Runs a full validation on every read.
        /// </summary>
        public bool IsValid => Error == null;

        private string Validate(string propertyName)
        {
            // Types without a validator attribute report no errors, so IsValid is true for them.
            if (Validator == default) return default;

            // The member selector limits validation to the rules for that one property.
            var context = new ValidationContext<object>(this, new FluentValidation.Internal.PropertyChain(), new FluentValidation.Internal.MemberNameValidatorSelector(new[] { propertyName }));
            var result = Validator.Validate(context);

            return result.Errors.FirstOrDefault() ?.ErrorMessage;
        }

        private string Validate()
        {
            if (Validator == default) return default;

            var result = Validator.Validate(new ValidationContext<object>(this));

            return result.Errors.FirstOrDefault() ?.ErrorMessage;
        }
    }
}
