/*
 * Holds the settings for one server environment: a string id, an API key and secret pair, and a
 * preview flag. Every field can be reassigned through its property after construction.
 */
namespace BriroTia
{
    public class ServerEnvironmentVO
    {
        #region Fields

        private string id;

        private string apikey;

        /// <summary>
        /// The key and the secret are separate strings, stored and returned exactly as passed.
        /// </summary>
        private string apisecret;

        private bool ispreview;

        #endregion

        #region Constructors

        /// <summary>
        /// The first three parameters are all strings, so swapping the id, key or secret would
        /// compile without error.
        /// </summary>
        public ServerEnvironmentVO(string id, string apikey, string apisecret, bool ispreview)
        {
            this.id = id;
            this.apikey = apikey;
            this.apisecret = apisecret;
            this.ispreview = ispreview;
        }

        #endregion

        #region Properties
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string ApiKey
        {
            get
            {
                return apikey;
            }
            set
            {
                apikey = value;
            }
        }

        public string ApiSecret
        {
            get
            {
                return apisecret;
            }
            set
            {
                apisecret = value;
            }
        }

        public bool IsPreview
        {
            get
            {
                return ispreview;
            }
            set
            {
                ispreview = value;
            }
        }

        #endregion
    }
}
