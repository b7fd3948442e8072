/*
 * Read-only logging settings: a maximum log file count, a minimum log level and two on/off
 * switches, all fixed at construction.
 */
using System;

namespace BriroTia
{
    public class LogConfigVO
    {
        private readonly Int32 logfilemaxcount;
        /// <summary>
        /// The minimum level is an integer here, while LoggerServiceRequestVO carries its level as
        /// a string; this class does no conversion between the two.
        /// </summary>
        private readonly Int32 minloglevel;
        private readonly Boolean logenabled;
        private readonly Boolean logongamesparks;

        public LogConfigVO(Int32 logfilemaxcount, Int32 minloglevel, Boolean logenabled, Boolean logongamesparks)
        {
            this.logfilemaxcount = logfilemaxcount;
            this.minloglevel = minloglevel;
            this.logenabled = logenabled;
            this.logongamesparks = logongamesparks;
        }

        public Int32 LogFileMaxCount                    { get { return logfilemaxcount; } }
        public Int32 MinLogLevel                        { get { return minloglevel; } }
        public Boolean LogEnabled                       { get { return logenabled; } }
        public Boolean LogOnGamesparks                  { get { return logongamesparks; } }
    }
}
