namespace AlnoRio.Properties {
    internal sealed partial class Settings {
        /// <summary>
        /// Mono's ApplicationSettingsBase does not implement GetPreviousVersion; there no earlier
        /// version's settings are found, as on a first start.
        /// </summary>
        public new object GetPreviousVersion(string propertyName) {
            try {
                return base.GetPreviousVersion(propertyName);
            } catch (System.NotImplementedException) {
                return null;
            }
        }
    }
}
