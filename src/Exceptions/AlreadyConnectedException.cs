/*
 * Exception type whose optional message defaults to an empty string.
 */
using System;

namespace Cognex.AlignmentSDK.Exceptions
{
    public class AlreadyConnectedException : System.Exception
    {
        public AlreadyConnectedException(string message = "") : base(message)
        {
        }
    }
}
