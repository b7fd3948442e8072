/*
 * Request payload for the logger service carrying a log level and a message, both strings fixed at
 * construction.
 */
using System;

namespace BriroTia
{
    public class LoggerServiceRequestVO : IServiceRequestVO
    {
        private readonly String loglevel;
        private readonly String message;

        public LoggerServiceRequestVO(String loglevel, String message)
        {
            this.loglevel = loglevel;
            this.message = message;
        }

        /// <summary>
        /// The level is free text, unlike the integer LogConfigVO.MinLogLevel; nothing here
        /// converts or checks it.
        /// </summary>
        public String LogLevel                          { get { return loglevel; } }
        public String Message                           { get { return message; } }
    }
}
