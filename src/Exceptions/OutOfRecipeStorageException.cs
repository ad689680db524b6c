/*
 * Plain exception subclass; callers omitting the message get an empty one.
 */
using System;

namespace Cognex.AlignmentSDK.Exceptions
{
    public class OutOfRecipeStorageException : System.Exception
    {
        public OutOfRecipeStorageException(string message = "") : base(message)
        {
        }
    }
}
