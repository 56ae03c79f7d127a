/*
 * Validation attribute that passes null and any value equal to a named member of its runtime enum
 * type; other numbers cast to that enum fail with a message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Validation
{
	public class EnumValidationAttribute : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			if (value == null) {
				return ValidationResult.Success;
			}

			var type = value.GetType();

			if (Enum.IsDefined(type, value) == false) {
				return new ValidationResult($"{value} is not a valid value for type {type.Name}");
			}
			return ValidationResult.Success;
		}
	}
}
