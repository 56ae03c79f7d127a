/*
 * Turns an array of expression strings into a dictionary of ExpressionValue entries keyed by
 * string.
 */
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    public interface IPropertyExpressionValidator
    {
        IDictionary<string, ExpressionValue> ValidateExpression(string[] expression);
    }
}
