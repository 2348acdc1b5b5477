/*
 * Supplies component-model description, display name and category text, looked up by resource key
 * in the resources of SettingsView. Each attribute keeps its own ComponentResourceManager and its
 * key. When the lookup yields null, empty or whitespace, the attribute returns the key wrapped in
 * double brackets instead.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace BeltaFen.Desktop.Views.Settings
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceManager = new ComponentResourceManager(typeof(SettingsView));
            _resourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                // The lookup runs on every read, with the current UI culture. For example, a
                // missing key "FontName" gives "[[FontName]]".
                string resourceValue = _resourceManager.GetString(_resourceKey);
                return string.IsNullOrWhiteSpace(resourceValue) ?
                    string.Format("[[{0}]]", _resourceKey) :
                    resourceValue;
            }
        }
    }

    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _resourceKey;

        public LocalizedDisplayNameAttribute(string resourceKey, Type resourceType)
        {
            _resourceManager = new ComponentResourceManager(typeof(SettingsView));
            _resourceKey = resourceKey;
        }

        public override string DisplayName
        {
            get
            {
                string resourceValue = _resourceManager.GetString(_resourceKey);
                return string.IsNullOrWhiteSpace(resourceValue) ?
                    string.Format("[[{0}]]", _resourceKey) :
                    resourceValue;
            }
        }
    }

    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _resourceKey;

        public LocalizedCategoryAttribute(string resourceKey, Type resourceType) : base()
        {
            _resourceManager = new ComponentResourceManager(typeof(SettingsView));
            _resourceKey = resourceKey;
        }

        /// <summary>
        /// CategoryAttribute calls this on the first read of Category and keeps the result, so a
        /// later culture change does not alter it. The result depends only on the key given to the
        /// constructor.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            string resourceValue = _resourceManager.GetString(_resourceKey);
            return string.IsNullOrWhiteSpace(resourceValue) ?
                string.Format("[[{0}]]", _resourceKey) :
                resourceValue;
        }
    }
}
