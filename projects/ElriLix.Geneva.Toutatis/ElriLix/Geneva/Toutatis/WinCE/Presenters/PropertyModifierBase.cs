/*
 * Shared base of the typed property modifiers. It holds the name, description and unit shown for a
 * setting, along with the text getter, the typed setter and an optional verifier.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public abstract class PropertyModifierBase<T> : IPropertyModifier
    {
        private Func<T, bool> _verifier;

        protected PropertyModifierBase()
        {
            Name = string.Empty;
            Description = string.Empty;
            Unit = string.Empty;
            // New modifiers report by default that they change the application.
            IsApplicationModified = true;
        }

        public string Description { get; set; }

        public string Name { get; set; }

        public string Unit { get; set; }

        public bool IsReadOnly
        {
            // A missing setter is what makes a modifier read-only, and the subclass TextValue
            // setters return early in that case.
            get { return Setter == null; }
        }

        public bool IsApplicationModified { get; set; }

        protected Func<string> Getter { get; set; }

        protected Action<T> Setter { get; set; }

        public Func<T, bool> Verifier
        {
            // With no verifier given, HappyVerifier accepts every value, so subclasses can call
            // Verifier without a null check.
            get { return _verifier ?? HappyVerifier; }
            protected set { _verifier = value; }
        }

        #region IPropertyModifier Members

        public virtual String TextValue { get; set; }

        #endregion

        #region Private methods

        private static bool HappyVerifier(T obj)
        {
            return true;
        }

        #endregion
    }
}
