/*
 * Holds one navigation entry's name and raises change notification when it changes.
 */
namespace BeltaFen.Desktop.Views.List.Navigation
{
	internal class ListNavigationItemModel : ModelBase
	{
		private string? name;

		public string? Name
		{
			get => name;
			set => SetProperty(ref name, value);
		}
	}
}
