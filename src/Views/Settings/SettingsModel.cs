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
	/// <summary>
	/// Validation rules for this model live in SettingsModelValidator, attached through the
	/// FluentValidation attribute rather than called directly.
	/// </summary>
	[Validator(typeof(SettingsModelValidator))]
    internal class SettingsModel : ModelBase
    {
		private ApplicationSettingsModel applicationSettings;
		private SessionSettingsModel sessionSettings;
		private KeyBindingModel keyBindings;
		private ObservableCollection<FontFamily> fontFamilyNames;
		private SettingsDomainModel domainModel;
		private string fontName;
		private string activeKeyBinding;
		private string sessionPin;

		public ApplicationSettingsModel ApplicationSettings
		{
			get => applicationSettings;
			set
			{
				SettingsModel settingsModel = this;
				// Equality is checked before assigning so setting the same instance again raises
				// no change notice; a replaced object that compares equal is also ignored.
				if (object.Equals(applicationSettings, value))
				{
					return;
				}
				// The old and new values are read back through the property so the notice carries
				// both, in the order old then new.
				object obj = settingsModel.ApplicationSettings;
				applicationSettings = value;
				object obj2 = settingsModel.ApplicationSettings;
				settingsModel.OnPropertyChanged("ApplicationSettings", obj, obj2);
			}
		}

		public SessionSettingsModel SessionSettings
		{
			get => sessionSettings;
			set
			{
				SettingsModel settingsModel = this;
				if (object.Equals(sessionSettings, value))
				{
					return;
				}
				object obj = settingsModel.SessionSettings;
				sessionSettings = value;
				object obj2 = settingsModel.SessionSettings;
				settingsModel.OnPropertyChanged("SessionSettings", obj, obj2);
			}
		}

		public KeyBindingModel KeyBindings
		{
			get => keyBindings;
			set
			{
				SettingsModel settingsModel = this;
				if (object.Equals(keyBindings, value))
				{
					return;
				}
				object obj = settingsModel.KeyBindings;
				keyBindings = value;
				object obj2 = settingsModel.KeyBindings;
				settingsModel.OnPropertyChanged("KeyBindings", obj, obj2);
			}
		}

		public ObservableCollection<FontFamily> FontFamilyNames
		{
			get => fontFamilyNames;
			set
			{
				SettingsModel settingsModel = this;
				if (object.Equals(fontFamilyNames, value))
				{
					return;
				}
				object obj = settingsModel.FontFamilyNames;
				fontFamilyNames = value;
				object obj2 = settingsModel.FontFamilyNames;
				settingsModel.OnPropertyChanged("FontFamilyNames", obj, obj2);
			}
		}

		public SettingsDomainModel DomainModel
		{
			get => domainModel;
			set
			{
				SettingsModel settingsModel = this;
				if (object.Equals(domainModel, value))
				{
					return;
				}
				object obj = settingsModel.DomainModel;
				domainModel = value;
				object obj2 = settingsModel.DomainModel;
				settingsModel.OnPropertyChanged("DomainModel", obj, obj2);
			}
		}

		public string FontName
		{
			get => fontName;
			set
			{
				SettingsModel settingsModel = this;
				// Strings compare ordinally, so a value differing only in case still counts as a
				// change and raises a notice.
				if (string.Equals(fontName, value, StringComparison.Ordinal))
				{
					return;
				}
				object obj = settingsModel.FontName;
				fontName = value;
				object obj2 = settingsModel.FontName;
				settingsModel.OnPropertyChanged("FontName", obj, obj2);
			}
		}

		public string ActiveKeyBinding
		{
			get => activeKeyBinding;
			set
			{
				SettingsModel settingsModel = this;
				if (string.Equals(activeKeyBinding, value, StringComparison.Ordinal))
				{
					return;
				}
				object obj = settingsModel.ActiveKeyBinding;
				activeKeyBinding = value;
				object obj2 = settingsModel.ActiveKeyBinding;
				settingsModel.OnPropertyChanged("ActiveKeyBinding", obj, obj2);
			}
		}

		public string SessionPin
		{
			get => sessionPin;
			set
			{
				SettingsModel settingsModel = this;
				if (string.Equals(sessionPin, value, StringComparison.Ordinal))
				{
					return;
				}
				object obj = settingsModel.SessionPin;
				sessionPin = value;
				object obj2 = settingsModel.SessionPin;
				settingsModel.OnPropertyChanged("SessionPin", obj, obj2);
			}
		}

		/// <summary>
		/// Builds a fresh model from the application's current settings, key bindings and session
		/// PIN; it holds the settings domain object itself rather than a copy.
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

		/// <summary>
		/// Returns a new collection on each call, holding the installed families sorted by their
		/// ToString text, with the default string ordering.
		/// </summary>
		internal static ObservableCollection<FontFamily> LoadObservableFontFamilies()
		{
			var fontFamilies = new ObservableCollection<FontFamily>();
			foreach (var item in FontFamily.Families.OrderBy(f => f.ToString()))
			{
				fontFamilies.Add(item);
			}
			return fontFamilies;
		}
	}
}
