/*
 * Builds the add-abbreviation view on a fresh main model and, when the view raises its add event,
 * appends a new abbreviation to the active preset of the chosen sub-list. The model is created in
 * OnViewSetup, so the add handler depends on setup having run first. After a successful add, both
 * input fields are cleared so the next entry starts empty.
 */
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.EventArgs;
using BeltaFen.Desktop.Views.EventArgs;
using BeltaFen.Desktop.Views.List.AddAbbreviation.Validators;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BeltaFen.Desktop.Views.List.AddAbbreviation
{
    internal class AddAbbreviationController
        : ControllerBase
    {
        private AddAbbreviationMainModel Model;

        private System.ComponentModel.IContainer components = null;

        public AddAbbreviationController()
            : base()
        {
        }

        internal override ViewBase OnViewSetup()
        {
            Model = AddAbbreviationMainModel.FromDomainModel();
            var view = new AddAbbreviationView(Model, ViewAreaTypes.Left);
            view.AddAbbreviation += View_AddAbbreviation;
            return view;
        }

        private void View_AddAbbreviation(object sender, ObjectNumberEventArgs e)
        {
            // An invalid model, as judged by its attached validator, ends the request without any
            // change.
            if (Model.IsValid == false)
                return;

            // The list is found by matching its name against ActiveListItem; if nothing matches,
            // nothing is added.
            var listDomainModel = Model.CollectionDomainModel.Items.FirstOrDefault(x => x.Name == Model.ActiveListItem);
            if (listDomainModel is null)
            {
                return;
            }

            // e.Data selects the sub-list, and that sub-list's active preset name then picks the
            // preset that receives the entry.
            var presetName = listDomainModel.SubLists.Items[e.Data].ActivePresetName;
            var presetDomainModel = listDomainModel.SubLists.Items[e.Data].Presets.Items.FirstOrDefault(x => x.Name == presetName);

            if (presetDomainModel is null)
            {
                return;
            }
            // Name is set from the abbreviation text as well, so a new entry's name and
            // abbreviation start out equal.
            presetDomainModel.Abbreviations.Add(new AbbreviationDomainModel()
            {
                Abbreviation = Model.Abbreviation,
                FullText = Model.FullText,
                Name = Model.Abbreviation
            });
            Model.Abbreviation = "";
            Model.FullText = "";
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only if it was
            // created; the base class always gets to finish its own disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
