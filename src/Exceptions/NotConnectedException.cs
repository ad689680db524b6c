/*
 * Exception type adding no state; message defaults to empty string.
 */
using System;

namespace Cognex.AlignmentSDK.Exceptions
{
    public class NotConnectedException : System.Exception
    {
        public NotConnectedException(string message = "") : base(message)
        {
        }
    }
}
