/*
 * Carries a ScriptMainLineModel through the typed event args base as a script-line event payload.
 */
using BeltaFen.Desktop.EventArgs;
using System;

namespace BeltaFen.Desktop.Views.Script.Main.EventArgs
{
	internal class ScriptMainLineModelEventArgs: TypedEventArgs<ScriptMainLineModel>
	{
		internal ScriptMainLineModelEventArgs(ScriptMainLineModel model): base(model)
		{
		}
	}
}
