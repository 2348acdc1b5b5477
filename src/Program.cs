/*
 * Starts the desktop app. It turns on visual styles, takes the thread culture from the "language"
 * app setting, and sends unhandled UI-thread and domain exceptions to timestamped text log files.
 * Then it loads the model and session, resets every captioner's online status and keyboard list,
 * and runs the message loop on the shared context.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BeltaFen.Desktop;

using System.Configuration;
using System.Globalization;

using Enums;
using Models;
using Views.Main;

internal static class Program
{
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

		// Read culture    
		var culture = ConfigurationManager.AppSettings["language"]; 
		// Both formatting and resource lookup on the UI thread follow the configured culture name.
		Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
		
		// Set exception handler for UI
		Application.ThreadException += OnThreadException;
		// CatchException routes UI-thread exceptions to OnThreadException instead of the default
		// error dialog, and this mode has to be set before any form is created.
		Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

		// Get unhandled exception of Main domain
		AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

		// Accessing Instance here is the first use of the context, which builds the controller and
		// its view after the exception handlers are in place.
		using (ApplicationContext context = ApplicationContext.Instance)
		{
			context.Model.Load();
			context.Session.Load();

			// Add required data flags
			foreach (CaptionerDomainModel captioner in context.Model.Captioners.Items)
			{
				// Only the default captioner starts Online, and every other one starts Offline,
				// each with a fresh empty keyboard list.
				captioner.OnlineStatus = (captioner.IsDefault) ? OnlineStatusType.Online : OnlineStatusType.Offline;
				captioner.KeyboardCollection = new List<KeyboardDevice>();
			}
            
			// Add required data flags
			foreach (CaptionerDomainModel captioner in context.Session.Captioners.Items)
			{
				// The session's captioners get the same reset independently of those in the model.
				captioner.OnlineStatus = (captioner.IsDefault) ? OnlineStatusType.Online : OnlineStatusType.Offline;
				captioner.KeyboardCollection = new List<KeyboardDevice>();
			}
            
			Application.Run(context);
		}
	}
    
	private static void LogError(string fileName, Exception ex)
	{
		// Relative names resolve against the current working directory, and a missing file is
		// created before appending.
		if (!File.Exists(fileName))
		{ File.Create(fileName).Close(); }

		using StreamWriter w = File.AppendText(fileName);
		w.WriteLine($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {ex.Message} {ex.StackTrace}");
		w.WriteLine();
	}
     
	internal static void OnThreadException(object sender, ThreadExceptionEventArgs e) 
	{
		LogError("ThreadException.txt", e.Exception);
	}
    
	/// <summary>
	/// Domain-level exceptions are written to UIException.txt, separate from the UI-thread log.
	/// </summary>
	internal static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		Exception ex = e.ExceptionObject as Exception;
		LogError("UIException.txt", ex);
	}
}
