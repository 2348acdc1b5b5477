/*
 * Rejects a missing Name and takes the message from FileView's resources rather than this
 * dialog's.
 */
using System.ComponentModel;

using FluentValidation;

namespace BeltaFen.Desktop.Views.File.Add
{
    internal class FileAddModelValidator : AbstractValidator<FileAddModel>
    {
        private ComponentResourceManager rm;

        public FileAddModelValidator()
        {
            this.rm = new ComponentResourceManager(typeof(FileView));
            
            // NotEmpty also fails on a whitespace-only name.
            RuleFor(x => x.Name).NotEmpty().WithMessage(this.rm.GetString("NameMustNotBeEmptyValidator"));
        }
    }
}
