/*
 * Checks a ScriptMainModel's Shortcode, which must be non-empty and must not match, ignoring case,
 * the shortcode of another script. Its messages come from ScriptMainView's resources.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using FluentValidation;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Script.Main;

internal class ScriptMainModelValidator : AbstractValidator<ScriptMainModel>
{
    private ComponentResourceManager rm;
    public ScriptMainModelValidator()
    {
        // The message strings are fetched once here, in the UI culture current when the validator
        // is built.
        rm = new ComponentResourceManager(typeof(ScriptMainView));

        RuleFor(x => x.Shortcode)
                .NotEmpty()
                .WithMessage(rm.GetString("ShortCodeNotBeEmptyValidator"))
                .Must((model, shortcode) => UniqueShortcodePredicate(model, shortcode)).WithMessage(rm.GetString("ShortcodeAlreadySetValidator"));
    }

    /// <summary>
    /// An empty shortcode passes, leaving that case to NotEmpty. Scripts sharing the model's Id are
    /// skipped. For example, "AB" on Id 5 fails when script Id 3 holds "ab".
    /// </summary>
    private bool UniqueShortcodePredicate(ScriptMainModel model, string shortcode)
    {
        ObservableCollection<ScriptDomainModel> allScripts = ApplicationContext.Instance.Model.Scripts.Items;
        foreach (ScriptDomainModel existingScript in model.CollectionDomainModel.Items)
        {
            if (string.IsNullOrEmpty(existingScript.Shortcode) || string.IsNullOrEmpty(shortcode)) continue;
            if (allScripts.Where(x => x.Id != model.Id).Any(x => x.Shortcode != null && x.Shortcode.ToLower().Equals(shortcode.ToLower())))
                return false;
        }

        return true;
    }

}
