/*
 * Keeps the preferences in a nested ApplicationSettingsBase subclass and exposes each one as a
 * property. Getters read the typed setting directly, while every setter goes through store, which
 * writes the value under its setting name, saves the whole settings file and then raises a change
 * notification with that same name. The string each setter passes must therefore match both the
 * settings key and the public property name.
 */
using System.Configuration;
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The user's preferences: the preferred web controls address, the last image folder, the
    /// control pages' target orientation, panel sizes and window bounds. Each is kept in the
    /// user's settings and saved when it changes.
    /// </summary>
    public class UserPreferences_VM : ViewModelBase
    {
        #region Settings
        /// <summary>
        /// The user-scoped settings file behind the preferences.
        /// </summary>
        private sealed class UserSettings : ApplicationSettingsBase
        {
            [UserScopedSetting, DefaultSettingValue("")]
            public string WebControlsPreferredLocalAddress
            {
                get { return (string)this["WebControlsPreferredLocalAddress"]; }
                set { this["WebControlsPreferredLocalAddress"] = value; }
            }

            [UserScopedSetting, DefaultSettingValue("")]
            public string WebControlsLastImageFileDirectory
            {
                get { return (string)this["WebControlsLastImageFileDirectory"]; }
                set { this["WebControlsLastImageFileDirectory"] = value; }
            }

            /// <summary>
            /// The settings provider converts this default string to the enum, so it must exactly
            /// name a member of TARGET_ORIENTATION.
            /// </summary>
            [UserScopedSetting, DefaultSettingValue("LAYOUT_PORTRAIT")]
            public TARGET_ORIENTATION TargetOrientation
            {
                get { return (TARGET_ORIENTATION)this["TargetOrientation"]; }
                set { this["TargetOrientation"] = value; }
            }

            /// <summary>
            /// Defaults are stored as strings and converted to double when first read; the getter's
            /// cast relies on the stored value being a double.
            /// </summary>
            [UserScopedSetting, DefaultSettingValue("150")]
            public double PresetLinksPanelHeight
            {
                get { return (double)this["PresetLinksPanelHeight"]; }
                set { this["PresetLinksPanelHeight"] = value; }
            }

            [UserScopedSetting, DefaultSettingValue("200")]
            public double WebControlsPalettePanelWidth
            {
                get { return (double)this["WebControlsPalettePanelWidth"]; }
                set { this["WebControlsPalettePanelWidth"] = value; }
            }

            /// <summary>
            /// This default is parsed as X, Y, Width, Height: a 300 by 400 window at the origin.
            /// </summary>
            [UserScopedSetting, DefaultSettingValue("0,0,300,400")]
            public Rect WebControlsPageItemPropWindowBounds
            {
                get { return (Rect)this["WebControlsPageItemPropWindowBounds"]; }
                set { this["WebControlsPageItemPropWindowBounds"] = value; }
            }
        }

        /// <summary>
        /// One settings instance per view model; values are loaded on first access, not here.
        /// </summary>
        private readonly UserSettings _settings = new UserSettings();
        #endregion

        #region Properties
        public string WebControlsPreferredLocalAddress
        {
            get { return _settings.WebControlsPreferredLocalAddress; }
            set { store("WebControlsPreferredLocalAddress", value); }
        }

        public string WebControlsLastImageFileDirectory
        {
            get { return _settings.WebControlsLastImageFileDirectory; }
            set { store("WebControlsLastImageFileDirectory", value); }
        }

        public TARGET_ORIENTATION TargetOrientation
        {
            get { return _settings.TargetOrientation; }
            set { store("TargetOrientation", value); }
        }

        public double PresetLinksPanelHeight
        {
            get { return _settings.PresetLinksPanelHeight; }
            set { store("PresetLinksPanelHeight", value); }
        }

        public double WebControlsPalettePanelWidth
        {
            get { return _settings.WebControlsPalettePanelWidth; }
            set { store("WebControlsPalettePanelWidth", value); }
        }

        public Rect WebControlsPageItemPropWindowBounds
        {
            get { return _settings.WebControlsPageItemPropWindowBounds; }
            set { store("WebControlsPageItemPropWindowBounds", value); }
        }
        #endregion

        /// <summary>
        /// Writes one setting, saves the user's settings and tells the watchers.
        /// </summary>
        private void store(string name, object value)
        {
            // The indexer looks the setting up by name, so a name with no matching property throws
            // SettingsPropertyNotFoundException before anything is saved.
            _settings[name] = value;
            // Save writes every user-scoped setting, so each setter call rewrites the whole user
            // settings file, including on repeated changes such as panel resizes.
            _settings.Save();
            // Raised after the value is written, so a watcher that reads the property back in its
            // handler sees the new value.
            RaisePropertyChanged(name);
        }
    }
}
