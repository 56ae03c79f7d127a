using System;
using System.ComponentModel.DataAnnotations;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Validation
{
	/// <summary>
	/// Accepts a DateTime only when its Kind is Utc or Local, so a value parsed without an offset
	/// or zone is rejected with "Missing time zone".
	/// </summary>
	public class DateTimeValidationAttribute : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value, ValidationContext context)
		{
			// Null values are allowed
			if (value == null) {
				return ValidationResult.Success;
			}

			// Type check
			if (value.GetType() != typeof(DateTime)) {
				// A boxed DateTime? arrives as DateTime, so nullable properties pass this check.
				return new ValidationResult("Invalid DateTime value",
					new[]{ context.DisplayName });
			}

			// DateTimeKind check (if not Unspecified then we have one)
			if (((DateTime)value).Kind != DateTimeKind.Unspecified) {
				return ValidationResult.Success;
			}

			// Done
			return new ValidationResult("Missing time zone",
				new[]{ context.DisplayName });
		}
	}
}
