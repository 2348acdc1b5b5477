/*
 * Event data carrying one ScriptDomainModel, for adding or removing a script.
 */
namespace BeltaFen.Desktop.Views.Script.Navigation.EventArgs
{
	using Desktop.EventArgs;
	using Desktop.Models;

	internal class ScriptDomainModelEventArgs : TypedEventArgs<ScriptDomainModel>
	{
		internal ScriptDomainModelEventArgs(ScriptDomainModel model) : base(model)
		{

		}
	}
}
