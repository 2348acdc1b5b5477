/*
 * Holds the name typed into the add-script dialog, together with the application's script
 * collection the new script will join. The Validator attribute links the model to
 * ScriptAddModelValidator. FromDomainModel leaves Name unset, so it starts as null.
 */
using FluentValidation;
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;

namespace BeltaFen.Desktop.Views.Script.Add
{
	[Validator(typeof(ScriptAddModelValidator))]
	internal class ScriptAddModel : ModelBase
	{
		private string? name;
		private ScriptCollectionDomainModel? collectionDomainModel;

		public string? Name
		{
			get => name;
			set => SetProperty(ref name, value);
		}

		public ScriptCollectionDomainModel? CollectionDomainModel
		{
			get => collectionDomainModel;
			set => SetProperty(ref collectionDomainModel, value);
		}

		public static ScriptAddModel FromDomainModel()
		{
			ScriptCollectionDomainModel collection = ApplicationContext.Instance.Model.Scripts;

			ScriptAddModel result = new ScriptAddModel
			{
				CollectionDomainModel = collection
			};

			return result;
		}
	}
}
