using System.Collections.Generic;

namespace BriroTia
{
    /// <summary>
    /// Operation changed message.
    /// </summary>
    public class OperationChangedMessage
    {
        private readonly List<OperationVO> operations;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperationChangedMessage(List<OperationVO> operations)
        {
            // The list is kept by reference. Operations returns that same instance, so the sender
            // and every reader share one list.
            this.operations = operations;
        }

        /// <summary>
        /// Gets the operations.
        /// </summary>
        /// <value>The operations.</value>
        public List<OperationVO> Operations         { get { return operations; } }
    }
}
