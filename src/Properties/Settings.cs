using System.Configuration;

namespace AlnoRio.Properties {
    /// <summary>
    /// Fills gaps of Mono's settings classes; under the .NET Framework each member only adds to
    /// what the base class already does.
    /// </summary>
    internal sealed partial class Settings {
        /// <summary>
        /// Mono does not implement GetPreviousVersion; there no earlier version's settings are
        /// found, as on a first start.
        /// </summary>
        public new object GetPreviousVersion(string propertyName) {
            try {
                return base.GetPreviousVersion(propertyName);
            } catch (System.NotImplementedException) {
                return null;
            }
        }

        /// <summary>
        /// Mono writes an empty value for every setting that still holds its default, which reads
        /// back as an empty colour or font; each value is set again so that it is written.
        /// </summary>
        public override void Save() {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        /// <summary>
        /// Mono's Reset keeps the user's values; each setting is set back to its default here.
        /// </summary>
        public new void Reset() {
            base.Reset();
            foreach (SettingsProperty property in Properties)
                this[property.Name] = new SettingsPropertyValue(property).PropertyValue;
        }
    }
}
