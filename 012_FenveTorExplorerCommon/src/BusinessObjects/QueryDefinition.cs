using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an abstract base class for a document query.
  /// </summary>
  [Serializable]
  [XmlInclude( typeof( DocumentQueryDefinition) )]
  [XmlInclude( typeof( ObjectTagQueryDefinition ) )]
  [XmlInclude( typeof( AreaQueryDefinition ) )]
  public abstract class QueryDefinition : ConfigurationItem
  {    
    /// <summary> Default constructr for serializtion </summary>
    protected QueryDefinition()
    {
      // Both raw lists start empty so deserialized and new definitions never hold null lists.
      this.RAW_ROWS   = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>();
      this.RAW_GROUPS = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>();
    }


    /// <summary>
    /// Expression is null until assigned; only the raw lists are created by the constructor.
    /// </summary>
    public FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression Expression
    {
      get;
      set;
    }

  
    /// <summary>
    /// Gets a value indicating whether this instance is a system defined query.
    /// </summary>
    public bool IsSystemDefinedQuery { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is a template query.
    /// </summary>
    public bool IsTemplateQuery { get; set; }

    /// <summary>
    /// Raw expression string kept alongside Expression; nothing here keeps the two in step.
    /// </summary>
    public string RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 { get; set; }

    public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY> RAW_ROWS { get; set; }
    public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP> RAW_GROUPS { get; set; }
  }
}
