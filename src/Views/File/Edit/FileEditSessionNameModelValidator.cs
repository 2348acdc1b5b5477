/*
 * Rejects a missing Name and uses the message stored in FileView's resources.
 */
using System.ComponentModel;

using FluentValidation;

namespace BeltaFen.Desktop.Views.File.Edit
{
    internal class FileEditSessionNameModelValidator : AbstractValidator<FileEditSessionNameModel>
    {
        private ComponentResourceManager rm;

        public FileEditSessionNameModelValidator()
        {
            this.rm = new ComponentResourceManager(typeof(FileView));
            
            // NotEmpty fails on a null, empty or whitespace-only name.
            RuleFor(x => x.Name).NotEmpty().WithMessage(this.rm.GetString("NameMustNotBeEmptyValidator"));
        }
    }
}
