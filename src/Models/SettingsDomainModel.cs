/*
 * Groups application and session settings under one object. MainDomainModel.Load replaces these
 * two parts rather than the object itself.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;

namespace BeltaFen.Desktop.Models
{
    internal class SettingsDomainModel : NamedDomainModel
    {
        private ApplicationSettingsDomainModel applicationSettings;
        /// <summary>
        /// JsonProperty lets Newtonsoft serialize these internal properties, which it skips by
        /// default for non-public members.
        /// </summary>
        [JsonProperty]
        internal ApplicationSettingsDomainModel ApplicationSettings
        {
            get { return this.applicationSettings; }
            set
            {
                // An equal value is ignored. A different one, including null, is stored and
                // reported along with the value it replaced.
                if (object.Equals(this.applicationSettings, value))
                    return;

                var previous = this.ApplicationSettings;
                this.applicationSettings = value;
                var current = this.ApplicationSettings;

                this.OnPropertyChanged(nameof(this.ApplicationSettings), previous, current);
            }
        }
        private SessionSettingsDomainModel sessionSettings;
        [JsonProperty]
        internal SessionSettingsDomainModel SessionSettings
        {
            get { return this.sessionSettings; }
            set
            {
                if (object.Equals(this.sessionSettings, value))
                    return;

                var previous = this.SessionSettings;
                this.sessionSettings = value;
                var current = this.SessionSettings;

                this.OnPropertyChanged(nameof(this.SessionSettings), previous, current);
            }
        }

        /// <summary>
        /// Both parts start non-null, so code reading ApplicationSettings or SessionSettings on a
        /// new instance gets defaults rather than null.
        /// </summary>
        public SettingsDomainModel()
        {
            this.ApplicationSettings = new ApplicationSettingsDomainModel();
            this.SessionSettings = new SessionSettingsDomainModel();
        }

    }
}
