/*
 * Request payload naming the language to load; unlike most requests here, the language string can
 * still be changed after construction through its setter.
 */
using System;

namespace BriroTia
{
    public class LoadLanguageServiceRequestVO : IServiceRequestVO
    {
        private String language;

        public LoadLanguageServiceRequestVO(String language)
        {
            this.language = language;
        }

        public String Language
        {
            get { return language; }
            set { language = value; }
        }
    }
}
