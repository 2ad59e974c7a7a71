/*
 * Picks the game's language and builds the word set the UI reads, and keeps the MoreGame language
 * flag in step with it.
 */
using UnityEngine;
namespace Fenvivan.Language
{
    public class ELVOVEXGameLanguageControl : MonoBehaviour
    {
        public ELVOVEXGameLanguageWord LanguageWord;

        public LanguageType current_language;

        void Awake()
        {
            InitLanguageWord();
        }

        /// <summary>
        /// Only a French system language overrides current_language; otherwise the value already
        /// set on the component stays. A new word object is created here, unlike ChangeLanguage, so
        /// old references keep the old text. The MoreGame flag becomes ENG only for ENGLISH, and
        /// every other language maps to FR.
        /// </summary>
        public void InitLanguageWord()
        {
            if (Application.systemLanguage == SystemLanguage.French)
            {
                current_language = LanguageType.FRENCH;
            }

            LanguageWord = new ELVOVEXGameLanguageWord(current_language);
            MoreGame.changeLanguage = current_language == LanguageType.ENGLISH ? MoreGame.ChageLanguage.ENG : MoreGame.ChageLanguage.FR;
        }

        public void ChangeLanguage(LanguageType language)
        {
            // The word set is refilled in place, so its holders see the new text, only when the
            // language actually changes.
            if (current_language != language)
            {
                current_language = language;
                LanguageWord.ChangeLanguague(language);
                MoreGame.changeLanguage = language == LanguageType.ENGLISH ? MoreGame.ChageLanguage.ENG : MoreGame.ChageLanguage.FR;
            }
        }
    }
}
