/*
 * Exception subclass carrying only a message, passed unchanged to the base.
 */
using System;

namespace Cognex.AlignmentSDK.Exceptions
{
    public class InvalidFirmwareException : System.Exception
    {
        public InvalidFirmwareException(string message = "") : base(message)
        {
        }
    }
}
