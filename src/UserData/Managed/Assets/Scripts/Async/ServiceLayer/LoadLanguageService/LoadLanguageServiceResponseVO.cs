/*
 * Response payload holding the loaded language file as a single string, which any holder can
 * replace through the LanguageFile setter.
 */
using System;

namespace BriroTia
{
    public class LoadLanguageServiceResponseVO : IServiceResponseVO
    {
        private String languagefile;

        public LoadLanguageServiceResponseVO(String languagefile)
        {
            this.languagefile = languagefile;
        }

        public String LanguageFile
        {
            get { return languagefile; }
            set { languagefile = value; }
        }
    }
}
