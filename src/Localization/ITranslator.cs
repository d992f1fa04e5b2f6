namespace Jalvavik.Localization 
{
   /// <summary>
   /// Interface for translators that provide methods to translate keys.
   /// </summary>
   public interface ITranslator
   {
        /// <summary>
        /// Translates the specified key without replacing any variables.
        /// </summary>
        /// <param name="key">The key to translate.</param>
        /// <returns>The translated string.</returns>
        public string Translate(string key);

		/// <summary>
		/// Translates the specified key and replaces any variables with the provided values.
		/// </summary>
		/// <param name="key">The key to translate.</param>
		/// <param name="args">The arguments to replace in the translated string.</param>
		/// <returns>The translated string with the variables replaced.</returns>
		public string TranslateFmt(string key, params object[] args);
	}
}
