/*
 * FluentValidation rules for variables, split into a Name set and a Value set, so removal checks
 * only the name while creation checks both. A name must be non-empty, no longer than 255
 * characters in User scope or 1024 otherwise, and free of '='. A value must be non-empty and at
 * most 2048 characters. Every public entry point rejects a null variable before validating.
 */
using Eveditor.Common;
using Eveditor.Model;
using FluentValidation;
using FluentValidation.Results;
using System;

namespace Eveditor.Services
{
    public class VariableValidator : AbstractValidator<Variable>
    {
        public VariableValidator()
        {
            RuleSet("Name", () =>
            {
                RuleFor(v => v.Name)
                    .NotEmpty().WithMessage("Variable name is not set.")
                    .Must(NotExceedMaxLength).WithMessage(v => string.Format("Variable name can't exceed length of {0} characters.", GetMaxLength(v)))
                    .Must(NotContainEqualitySign).WithMessage("Variable name can't contain equal character");
            });

            RuleSet("Value", () =>
            {
                RuleFor(v => v.Value).NotNull().NotEmpty().WithMessage("Variable value is not set.")
                                     .Length(1, 2048)
                                     .WithMessage("Variable value can't exceed length of 2048 characters.");
            });
        }

        static bool NotContainEqualitySign(string name)
        {
            if ( String.IsNullOrEmpty(name) )
            {
                // Null or empty names pass this check and are left to NotEmpty.
                return true;
            }

            return !name.Contains("=");
        }

        static bool NotExceedMaxLength(Variable target, string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                // Unlike the '=' check, null or empty names fail here too.
                return false;
            }

            var maxLength = GetMaxLength(target);

            return name.Length <= maxLength;
        }

        static int GetMaxLength(Variable target)
        {
            // Only User scope gets the 255 limit; any other scope, Process included, gets 1024.
            if (target.Scope == EnvironmentScope.User)
            {
                return 255;
            }

            return 1024;
        }

        public virtual ValidationResult ValidateForRemove(Variable instance)
        {
            Require.IsNotNull(instance, "instance");

            // Only the Name set runs, so the value of a variable being removed is never checked.
            return this.Validate(instance, ruleSet: "Name");
        }

        public virtual ValidationResult ValidateForCreate(Variable instance)
        {
            Require.IsNotNull(instance, "instance");

            // The comma-separated list runs both rule sets in one pass.
            return this.Validate(instance, ruleSet: "Name,Value");
        }

        /// <summary>
        /// Without a rule set, FluentValidation runs only rules outside any set, and there are none
        /// here. This method hides it and runs both sets instead.
        /// </summary>
        public new ValidationResult Validate(Variable instance)
        {
            Require.IsNotNull(instance, "instance");
            return this.Validate(instance, ruleSet: "Name,Value");
        }
    }
}
