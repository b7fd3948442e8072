/*
 * Chooses the UI language and requests its file. A language already saved under the "language" key
 * in PlayerPrefs is used as it is. Otherwise the device language is upper-cased and matched
 * against FR, PT, ES and DE, with EN as the default, and the choice is saved. The chosen code is
 * then sent through loadLanguageCommand.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class InitLanguageCommand : Signal<InitLanguageCommand>
    {
    }

    public class InitLanguageCommandHandler
    {
        [Inject]
        private LoadLanguageCommand loadLanguageCommand;

        public void Execute()
        {
            string lang;
            if(PlayerPrefs.HasKey("language"))
            {
                lang = PlayerPrefs.GetString("language");
            }
            else
            {
                lang = LanguageCode.EN.ToString();
                // Upper-casing lets a device value such as "fr" match FR, while any other value,
                // such as "it", keeps EN.
                var l = PreciseLocale.GetLanguage().ToUpper();
                Debug.Log("################################ : " + l);
                if (l == LanguageCode.FR.ToString())
                {
                    lang = LanguageCode.FR.ToString();
                }
                else if(l==LanguageCode.PT.ToString())
                {
                    lang = LanguageCode.PT.ToString();
                }
                else if (l == LanguageCode.ES.ToString())
                {
                    lang = LanguageCode.ES.ToString();
                }
                else if (l == LanguageCode.DE.ToString())
                {
                    lang = LanguageCode.DE.ToString();
                }
                PlayerPrefs.SetString("language", lang);
            }
            
            LoadLanguageServiceRequestVO vo = new LoadLanguageServiceRequestVO(lang);
            loadLanguageCommand.Fire(vo);
           
        }
    }
}
