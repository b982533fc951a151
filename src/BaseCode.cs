/*
 * Gives named options a display name, set at construction, which ToString returns.
 */
namespace AlnoRio {
    class BaseCode {
        internal virtual string Name { get; private set; }

        public override string ToString() {
            return Name;
        }

        internal BaseCode(string name) {
            Name = name;
        }
    }
}
