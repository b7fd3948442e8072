/*
 * Carries one service message: its kind and an attached data object.
 */
using Zendenor;

namespace BriroTia
{
    public class ServiceMessage
    {
        public ServiceMessageType Type { get; set; }
        public IDataObject Data { get; set; }
    }
}
