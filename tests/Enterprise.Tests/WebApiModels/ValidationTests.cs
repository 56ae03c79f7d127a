/*
 * Checks that data-annotation validation of two request models reports the expected errors: a
 * filter's UpdatedSince needs a time zone unless null, and an attachment type must be a declared
 * enum member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using Xunit;

namespace Enterprise.Tests.WebApiModels
{
    public class ValidationTests
    {
        static List<ValidationResult> Validate(object model)
        {
            var results = new List<ValidationResult>();
            // Passing true validates every property attribute; with false only Required attributes
            // run, so these checks would pass silently.
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results;
        }

        [Fact]
        public void UpdatedSinceNeedsATimeZone()
        {
            // This constructor leaves Kind as Unspecified, which must produce exactly one error.
            var filter = new GetViewItemsRequest.FilterRequest { UpdatedSince = new DateTime(2020, 1, 1) };
            Assert.Equal("Missing time zone", Assert.Single(Validate(filter)).ErrorMessage);
            filter.UpdatedSince = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            Assert.Empty(Validate(filter));
            filter.UpdatedSince = null;
            Assert.Empty(Validate(filter));
        }

        [Fact]
        public void AttachmentTypeOutsideTheEnumIsRejected()
        {
            // Casting lets an integer outside the declared members reach the validator.
            var attachment = new PostCommentRequest.Attachment { Type = (PostCommentRequest.AttachmentType)42 };
            Assert.Contains("not a valid value", Assert.Single(Validate(attachment)).ErrorMessage);
            attachment.Type = PostCommentRequest.AttachmentType.Redline;
            Assert.Empty(Validate(attachment));
        }
    }
}
