/*
 * Builds the editable state of the settings screen as a change-notifying snapshot of the
 * application's global model. FromDomainModel reads settings, key bindings and the session pin
 * from ApplicationContext.Instance, converts each part through its own FromDomainModel, and loads
 * the installed font families. Every setter skips equal values and otherwise passes the property
 * name with old and new values to OnPropertyChanged. SettingsModelValidator is attached through
 * the Validator attribute for FluentValidation.
 */
using FluentValidation.Attributes;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Views.Settings.Validators;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace BeltaFen.Desktop.Views.Settings
{
	[Validator(typeof(SettingsModelValidator))]
    internal class SettingsModel : ModelBase
    {
		private ApplicationSettingsModel applicationSettings;
		private SessionSettingsModel sessionSettings;
		private KeyBindingModel keyBindings;
		private ObservableCollection<FontFamily> fontFamilyNames;
		/// <summary>
		/// Holds the same SettingsDomainModel instance read from the context, so it is a reference
		/// to the live settings object, not a copy.
		/// </summary>
		private SettingsDomainModel domainModel;
		private string fontName;
		private string activeKeyBinding;
		private string sessionPin;

		public ApplicationSettingsModel ApplicationSettings
		{
			get => applicationSettings;
			set
			{
				// Uses object.Equals, so assigning an equal value, or null when the field is
				// already null, returns before any notification.
				if (object.Equals(applicationSettings, value))
				{
					return;
				}
				// The old value is read before the field is overwritten, so the notification
				// carries both the previous and the new value.
				object oldValue = ApplicationSettings;
				applicationSettings = value;
				object newValue = ApplicationSettings;
				OnPropertyChanged("ApplicationSettings", oldValue, newValue);
			}
		}

		public SessionSettingsModel SessionSettings
		{
			get => sessionSettings;
			set
			{
				if (object.Equals(sessionSettings, value))
				{
					return;
				}
				object oldValue = SessionSettings;
				sessionSettings = value;
				object newValue = SessionSettings;
				OnPropertyChanged("SessionSettings", oldValue, newValue);
			}
		}

		public KeyBindingModel KeyBindings
		{
			get => keyBindings;
			set
			{
				if (object.Equals(keyBindings, value))
				{
					return;
				}
				object oldValue = KeyBindings;
				keyBindings = value;
				object newValue = KeyBindings;
				OnPropertyChanged("KeyBindings", oldValue, newValue);
			}
		}

		public ObservableCollection<FontFamily> FontFamilyNames
		{
			get => fontFamilyNames;
			set
			{
				if (object.Equals(fontFamilyNames, value))
				{
					return;
				}
				object oldValue = FontFamilyNames;
				fontFamilyNames = value;
				object newValue = FontFamilyNames;
				OnPropertyChanged("FontFamilyNames", oldValue, newValue);
			}
		}

		public SettingsDomainModel DomainModel
		{
			get => domainModel;
			set
			{
				if (object.Equals(domainModel, value))
				{
					return;
				}
				object oldValue = DomainModel;
				domainModel = value;
				object newValue = DomainModel;
				OnPropertyChanged("DomainModel", oldValue, newValue);
			}
		}

		public string FontName
		{
			get => fontName;
			set
			{
				// Ordinal comparison is case-sensitive, so changing "Arial" to "arial" counts as a
				// change and notifies.
				if (string.Equals(fontName, value, StringComparison.Ordinal))
				{
					return;
				}
				object oldValue = FontName;
				fontName = value;
				object newValue = FontName;
				OnPropertyChanged("FontName", oldValue, newValue);
			}
		}

		public string ActiveKeyBinding
		{
			get => activeKeyBinding;
			set
			{
				if (string.Equals(activeKeyBinding, value, StringComparison.Ordinal))
				{
					return;
				}
				object oldValue = ActiveKeyBinding;
				activeKeyBinding = value;
				object newValue = ActiveKeyBinding;
				OnPropertyChanged("ActiveKeyBinding", oldValue, newValue);
			}
		}

		public string SessionPin
		{
			get => sessionPin;
			set
			{
				// The pin is compared ordinally, so only an exact character match suppresses the
				// notification.
				if (string.Equals(sessionPin, value, StringComparison.Ordinal))
				{
					return;
				}
				object oldValue = SessionPin;
				sessionPin = value;
				object newValue = SessionPin;
				OnPropertyChanged("SessionPin", oldValue, newValue);
			}
		}

		/// <summary>
		/// Requires ApplicationContext.Instance.Model and its Settings to be populated; a null
		/// Settings throws at settings.ApplicationSettings. The initializer assigns properties in
		/// the listed order, and each setter notifies a change from its unset value. FontName
		/// starts equal to the stored application font name.
		/// </summary>
		internal static SettingsModel FromDomainModel()
		{
			SettingsDomainModel settings = ApplicationContext.Instance.Model.Settings;
			ConcurrentBag<KeyBindingDomainModel> keyBindings = ApplicationContext.Instance.Model.KeyBindings;
			var settingsModel = new SettingsModel
			{
				ApplicationSettings = ApplicationSettingsModel.FromDomainModel(settings.ApplicationSettings),
				SessionSettings = SessionSettingsModel.FromDomainModel(settings.SessionSettings),
				KeyBindings = KeyBindingModel.FromDomainModel(keyBindings),
				FontFamilyNames = LoadObservableFontFamilies(),
				FontName = settings.ApplicationSettings.FontName,
				DomainModel = settings,
				SessionPin = ApplicationContext.Instance.Model.SessionPin
			};
			return settingsModel;
		}

		internal static ObservableCollection<FontFamily> LoadObservableFontFamilies()
		{
			var fontFamilies = new ObservableCollection<FontFamily>();
			// FontFamily.ToString() yields text of the form "[FontFamily: Name=...]", so ordering
			// by it sorts by family name. Each call builds a new collection.
			foreach (var item in FontFamily.Families.OrderBy(f => f.ToString()))
			{
				fontFamilies.Add(item);
			}
			return fontFamilies;
		}
	}
}
