/*
 * Base for license failures, exposing Error so callers can branch on the category; the
 * parameterless constructor leaves Error at InvalidSignature.
 */
using System;

namespace GarneNo.Rett
{
    public abstract class LicenseException : Exception
    {
        protected LicenseException():base()
        {
        }

        protected LicenseException(ErrorType error, string message) : base(message)
        {
            Error = error;
        }

        public ErrorType Error { get; }
    }
}
