/*
 * Translate extension looks up string keys through languageManager, which must be assigned first.
 */
using SmartLocalization;

public static class I18NManager
{
    public static SmartLocalization.LanguageManager languageManager;

    public static string Translate(this string mot)
    {
        return languageManager.GetTextValue(mot);
    }
}
