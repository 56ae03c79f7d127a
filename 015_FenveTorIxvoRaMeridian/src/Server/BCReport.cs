using System;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCReport class

	/// <summary>
	/// Represents an Edm Report.
	/// </summary>
	/// <seealso cref="BCEnvironment" />
	/// <seealso cref="BCGlobalSearchQuery" />
	/// <seealso cref="BCDocumentTemplate" />
	/// <seealso cref="BCStoredPropertyDefCollection" />
	public class BCReport : BCRepositoryObject
	{
		#region Construction

		private readonly IAMReport _theReport;

		internal IAMReport TheReport
		{
			// Every access checks disposal before returning the wrapped report.
			get { ThrowIfDisposed(); return _theReport; }
		}

		/// <summary>
		/// The template container interface is queried from the same COM object on each use.
		/// </summary>
		private IAMDocumentTemplateContainer theDTContainer
		{
			get { return Utils.QueryInterface<IAMDocumentTemplateContainer>(UnderlyingObject); }
		}

		/// <summary>
		/// The constructor is private, so instances are created only through the repository's
		/// wrapper factory.
		/// </summary>
		private BCReport(IAMReport objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theReport = objectToWrap;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that indicates which document property values can be displayed on the report.
		/// </summary>
		public CalculatedPropertyFlags CalculatedColumns {
			get { return (CalculatedPropertyFlags)TheReport.CalculatedColumns; }
			set { TheReport.CalculatedColumns = (int)value; }
		}
		
		/// <summary>
		/// Gets a value that represents the column store for this report.
		/// </summary>
		public BCStoredPropertyDefCollection ColumnPropertyDefCollection
		{
			get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(TheReport.ColumnPropertyDefCollection); }
		}
		
		/// <summary>
		/// Gets or sets the search to use or returns the search that is being used when you run the report.
		/// </summary>
		public BCGlobalSearchQuery DefaultSearchQuery
		{
			get
			{
				AMGlobalSearchQuery iAMGSQuery = TheReport.DefaultSearchQuery;
				// A report may have no default search, so null is returned instead of a wrapper.
				return iAMGSQuery == null ? null : Repository.GetWrapper<BCGlobalSearchQuery>(iAMGSQuery);
			}
			set
			{
				// Assigning null clears the default search. Any other value has its COM query cast
				// to the concrete AMGlobalSearchQuery that the COM setter requires.
				TheReport.DefaultSearchQuery = value == null ? null : 
					(AMGlobalSearchQuery) value.TheGlobalSearchQuery;
			}
		}
		
		
		/// <summary>
		/// Gets or sets the display name of this report.
		/// </summary>
		public string DisplayName
		{
			get { return TheReport.DisplayName; }
			set { TheReport.DisplayName = value; }
		}
		
		/// <summary>
		/// Gets the environment this object is attached to.
		/// </summary>
		public BCEnvironment Environment
		{
			get { return Repository.Environment; }
		}
		
		/// <summary>
		/// Gets or sets a string expression that provides data to be written at the end of the report.
		/// </summary>
		/// <remarks>
		/// <para>An empty string corresponds to no footer string.</para>
		/// </remarks>
		public string FooterExpression
		{
			get { return TheReport.FooterExpression; }
			set { TheReport.FooterExpression = value; }
		}
		
		/// <summary>
		/// Gets or sets a string expression that provides data to be written at the beginning of the report.
		/// </summary>
		/// <remarks>
		/// <para>An empty string corresponds to no header string.</para>
		/// </remarks>
		public string HeaderExpression
		{
			get { return TheReport.HeaderExpression; }
			set { TheReport.HeaderExpression = value; }
		}

		/// <summary>
		/// Gets a value that uniquely identifies this report.
		/// </summary>
		public string ID
		{
			get { return TheReport.ID; }
		}

		/// <summary>
		/// Gets or sets the name of this report.
		/// </summary>
		public string Name
		{
			get { return TheReport.Name; }
			// Renaming writes ChangeName, while the getter reads Name.
			set { TheReport.ChangeName = value; }
		}
		
		/// <summary>
		/// Gets or sets a string expression that provides data to be written when the report name is written.
		/// </summary>
		public string NameExpression
		{
			get { return TheReport.NameExpression; }
			set { TheReport.NameExpression = value; }
		}
		
		/// <summary>
		/// Gets or sets the character used to quote a report's output.
		/// </summary>
		public string QuoteChar
		{
			get { return TheReport.QuoteChar; }
			set { TheReport.QuoteChar = value; }
		}
		
		/// <summary>
		/// Gets or sets a string expression that formats each report row.
		/// </summary>
		public string RowExpression
		{
			get { return TheReport.RowExpression; }
			set { TheReport.RowExpression = value; }
		}
		
		/// <summary>
		/// Gets or sets the character that separates report output on each report row.
		/// </summary>
		public string SeparatorChar
		{
			get { return TheReport.SeparatorChar; }
			set { TheReport.SeparatorChar = value; }
		}
		
		/// <summary>
		/// Gets or sets how the report output is to be sorted.
		/// </summary>
		public SortKind SortOn
		{
			// The COM property is an Int32, so both directions cast to and from SortKind. An
			// out-of-range integer from COM still comes back as an unnamed SortKind value.
			get { return (SortKind)TheReport.SortOn; }
			set { TheReport.SortOn = (Int32)value; }
		}

		/// <summary>
		/// Gets this report's collection of document templates.
		/// </summary>
		public BCCollection<BCDocumentTemplate> DocumentTemplates
		{
			get
			{
				// Each access builds a new collection wrapper over the COM template list.
				return new BCCollection<BCDocumentTemplate>(theDTContainer.DocumentTemplates,
					Repository.GetWrapperFactory<BCDocumentTemplate>());
			}
		}
		#endregion
		
		#region DocumentTemplateS
		
		/// <summary>
		/// Fetches the document template with the given object ID from this this object's collection 
		///  of document templates.
		/// </summary>
		/// <param name="objectID">The ID to look for.</param>
		/// <returns>The document template with the given ID.</returns>
		public BCDocumentTemplate GetDocumentTemplate(string objectID)
		{
			return Repository.GetWrapper<BCDocumentTemplate>(
				theDTContainer.GetDocumentTemplate(objectID));
		}

		/// <summary>
		/// Instantiates a new document template and adds it to this instance's collection 
		///  of document templates.
		/// </summary>
		/// <returns>A new document template.</returns>
		public BCDocumentTemplate NewDocumentTemplate()
		{
			// A null name leaves the naming of the new template to the COM object.
			return NewDocumentTemplate(null);
		}

		/// <summary>
		/// Instantiates a new document template with the given name and adds it to this 
		///  instance's collection of document templates.
		/// </summary>
		/// <param name="name">The name to give the new object.</param>
		/// <returns>A new document template.</returns>
		public BCDocumentTemplate NewDocumentTemplate(string name)
		{
			return Repository.GetWrapper<BCDocumentTemplate>(theDTContainer.NewDocumentTemplate(name));
		}
		#endregion
	}
	#endregion
}
