/*
 * Creates one application-wide context on first access. It builds the MainController and exposes
 * its navigator, model and session, so the rest of the program reaches them through Instance.
 */
namespace BeltaFen.Desktop;

using Models;
using Views.Main;

internal class ApplicationContext : System.Windows.Forms.ApplicationContext
{
	internal static ApplicationContext Instance { get; } = new();

	internal readonly MainController MainController;
	internal readonly MainNavigator Navigator;
	internal readonly MainDomainModel Model;
	internal readonly SessionDomainModel Session;

	private ApplicationContext()
	{
		MainController = new MainController();

		Navigator = MainController.Navigator;
		Model = MainController.Model;
		Session = MainController.Session;

		// Setting MainForm ties the message loop that is run with this context to the controller's
		// view, so closing that view ends the loop.
		MainForm = MainController.View;
	}
}
