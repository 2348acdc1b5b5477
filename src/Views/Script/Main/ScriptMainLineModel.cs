/*
 * Wraps one script line for the editing view; setting Id, Text or Name to a new value raises
 * OnPropertyChanged with the old and new value. FromDomainModel links each wrapper to its domain
 * line and returns them ordered by Id.
 */
namespace BeltaFen.Desktop.Views.Script.Main
{
	using Desktop.Models;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal class ScriptMainLineModel : ModelBase
	{
		internal ScriptMainLineModel(ScriptLineCollectionDomainModel collectionDomainModel)
		{
			this.CollectionDomainModel = collectionDomainModel;
			// A placeholder; the initializer in FromDomainModel replaces it with the real domain
			// line.
			this.DomainModel = new ScriptLineDomainModel();
		}
		private int id;
		private string text;
		private string name;
		internal ScriptLineCollectionDomainModel CollectionDomainModel;
		internal ScriptLineDomainModel DomainModel;

		public int Id
		{
			get { return this.id; }
			set
			{
				if (this.id != value)
				{
					object oldValue = this.Id;
					this.id = value;
					object newValue = this.Id;

					this.OnPropertyChanged("Id", oldValue, newValue);
				}
			}
		}

		public string Text
		{
			get { return this.text; }
			set
			{
				// The comparison is ordinal, so a change of case alone counts as a change and is
				// notified.
				if (!string.Equals(this.text, value, StringComparison.Ordinal))
				{
					object oldValue = this.Text;
					this.text = value;
					object newValue = this.Text;

					this.OnPropertyChanged("Text", oldValue, newValue);
				}
			}
		}
		public string Name
		{
			get { return this.name; }
			set
			{
				if (!string.Equals(this.name, value, StringComparison.Ordinal))
				{
					object oldValue = this.Name;
					this.name = value;
					object newValue = this.Name;

					this.OnPropertyChanged("Name", oldValue, newValue);
				}
			}
		}
		#region " Conversion "

		internal static List<ScriptMainLineModel> FromDomainModel(ScriptLineCollectionDomainModel domainModel)
		{
			if (!domainModel.Items.Any())
			{
				// Adds to the given collection itself, so the view always has one line to edit.
				domainModel.Items.Add(new ScriptLineDomainModel { Id = 1, Text = string.Empty });
			}

			// Name is not copied here and stays null.
			return domainModel.Items.Select(scriptLine => new ScriptMainLineModel(domainModel)
			{
				Id = scriptLine.Id,
				Text = scriptLine.Text,
				DomainModel = scriptLine
			}).OrderBy(x => x.Id).ToList();
		}
		#endregion
	}
}
