/*
 * Carries FluentValidation failures out of a failed operation. The failures are stored as given,
 * and the exception message is left at its default.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;

namespace Eveditor.Exceptions
{
    public class ValidationException : Exception
    {
        public ValidationException(IEnumerable<ValidationFailure> failures)
        {
            Failures = failures;
        }

        public IEnumerable<ValidationFailure> Failures { get; private set; }
    }
}
