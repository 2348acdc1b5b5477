// Stand-in for the FluentValidation.Attributes package (not served for FluentValidation 9): the
// [Validator] attribute and the factory that makes the validator it names.
using System;

namespace FluentValidation.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ValidatorAttribute : Attribute
    {
        public Type ValidatorType { get; }

        public ValidatorAttribute(Type validatorType) => ValidatorType = validatorType;
    }

    public class AttributedValidatorFactory
    {
        /// <summary>
        /// A new instance of the validator named by the type's attribute, or null without one.
        /// </summary>
        public IValidator GetValidator(Type type)
        {
            var attribute = (ValidatorAttribute)Attribute.GetCustomAttribute(type, typeof(ValidatorAttribute));
            return attribute?.ValidatorType == null ? null : (IValidator)Activator.CreateInstance(attribute.ValidatorType, true);
        }
    }
}
