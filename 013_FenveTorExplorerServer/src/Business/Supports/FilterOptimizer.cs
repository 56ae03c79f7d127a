/*
 * Rewrites equality filters on name-like properties into filters on numeric IDs, changing the
 * expression tree in place. Optimize walks BinaryExpression nodes recursively and treats a
 * parameter-left, constant-right node as a leaf comparison for OptimizeThisExpression. For EqualTo
 * and NotEqualTo leaves, each optimizer from GetAvailableOptimizers is tried in turn. An optimizer
 * that recognises the property name looks the value up through a DAO resolved per repository from
 * the IDaoFacade. On a hit it renames the parameter and replaces the constant. A failure at one
 * leaf goes to the onError callback instead of ending the walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Import;
using FenveTor.ExplorerServer.Data.UserManagement;

namespace FenveTor.ExplorerServer.Business.Supports
{
    /// <summary>
    /// Holds no state: every call passes the repository, DAO facade and category explicitly.
    /// </summary>
    internal class FilterOptimizer
    {
        internal static void Optimize(string repositoryName,
            Expression expression,
            IDaoFacade daoFacade,
            BusinessObjectCategory mode,
            Action<Exception> onError
            )
        {
            // A null subtree, such as an absent filter, is a no-op.
            if (expression == null)
            {
                return;
            }

            //Optimize the Binary Expression
            if (expression is BinaryExpression)
            {
                BinaryExpression binExpr = expression as BinaryExpression;
                // Only a parameter on the left with a constant on the right counts as a leaf. A
                // constant-on-left comparison is recursed into instead, and since neither side is
                // binary, it stays as written.
                if (binExpr.Left is ParameterExpression &&
                    binExpr.Right is ConstantExpression)
                {
                    // The try covers one leaf only. A lookup failure, such as SingleOrDefault
                    // meeting duplicate names, is reported, and the walk goes on with the
                    // remaining leaves.
                    try
                    {
                        OptimizeThisExpression(repositoryName, binExpr, daoFacade, mode);
                    }
                    catch (Exception e)
                    {
                        onError(e);
                    }
                }
                else
                {
                    // Composite nodes such as And and Or are descended on both sides. A node that
                    // is not a BinaryExpression ends the descent, so conditions under other node
                    // kinds are not rewritten.
                    Optimize(repositoryName, binExpr.Left, daoFacade, mode, onError);
                    Optimize(repositoryName, binExpr.Right, daoFacade, mode, onError);
                }
            }
        }

        /// <summary>
        /// Only leaves whose operator is EqualTo or NotEqualTo reach the optimizers. Any other
        /// operator leaves the leaf unchanged.
        /// </summary>
        private static void OptimizeThisExpression(string repositoryName, BinaryExpression binExpr, IDaoFacade daoFacade, BusinessObjectCategory mode)
        {

            ParameterExpression pExpr0 = binExpr.Left as ParameterExpression;

            if (pExpr0 != null)
            {
                if (binExpr.NodeType == ExpressionType.EqualTo ||
                    binExpr.NodeType == ExpressionType.NotEqualTo)
                {
                    ConstantExpression cExpr = binExpr.Right as ConstantExpression;
                    // The loop does not stop after a success, so later optimizers see the renamed
                    // parameter. For example, once UserName has become UserID, the type and
                    // import-source checks no longer match it.
                    foreach (PropertyFilterOptimizer optimizer in PropertyFilterOptimizer.GetAvailableOptimizers(daoFacade))
                    {
                        if (optimizer.Optimize(repositoryName, pExpr0, cExpr, mode))
                        {
                            binExpr.NodeType = (binExpr.NodeType == ExpressionType.StartsWith) ? ExpressionType.EqualTo : binExpr.NodeType;
                            binExpr.NodeType = (binExpr.NodeType == ExpressionType.EndsWith) ? ExpressionType.NotEqualTo : binExpr.NodeType;
                        }
                    }
                }
            }
        }

        #region AbstractClass_PropertyFilterOptimizer
        /// <summary>
        /// Base for one lookup strategy. Optimize returns true only when it recognised the property
        /// and rewrote both the parameter name and the constant value.
        /// </summary>
        internal abstract class PropertyFilterOptimizer
        {
            protected PropertyFilterOptimizer(IDaoFacade daoDacade)
            {
                this.DaoFacade = daoDacade;
            }

            internal abstract bool Optimize(string repositoryName,
                ParameterExpression parameterExpression,
                ConstantExpression constantExpression,
                BusinessObjectCategory mode);

            /// <summary>
            /// Facade used to resolve the DAO for whichever repository is passed to each Optimize
            /// call.
            /// </summary>
            internal IDaoFacade DaoFacade { get; private set; }

            /// <summary>
            /// An iterator that creates fresh instances on every enumeration. The yield order
            /// (user, type, import source) is the order in which the optimizers are tried.
            /// </summary>
            internal static IEnumerable<PropertyFilterOptimizer> GetAvailableOptimizers(IDaoFacade facade)
            {
                yield return new UserNamePropertyFilterOptimizer(facade);
                yield return new TypeFilterOptimizer(facade);
                yield return new ImportSourceNameFilterOptimizer(facade);
            }
        }
        #endregion

        #region Class UserName
        internal class UserNamePropertyFilterOptimizer : PropertyFilterOptimizer
        {
            internal UserNamePropertyFilterOptimizer(IDaoFacade daoFacade)
                : base(daoFacade) { }

            internal override bool Optimize(string repositoryName, ParameterExpression parameterExpression, ConstantExpression constantExpression, BusinessObjectCategory mode)
            {
                //Processing username filter!
                if (parameterExpression.Name.Equals(SystemProperty.UserName.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    // A string whose user ID is 0 or more turns the leaf into a UserID comparison.
                    // For example, an ID of 7 gives UserID = 7. A negative ID or a non-string
                    // constant leaves the leaf untouched, and the code falls through to the next
                    // check.
                    IUserManagementDao uDao = DaoFacade.Resolve<IUserManagementDao>(repositoryName);
                    if (constantExpression.Value is string)
                    {
                        int id = uDao.GetUserIDByName(constantExpression.Value as string);
                        if (id >= 0)
                        {
                            parameterExpression.Name = SystemProperty.UserID.ToString();
                            constantExpression.Value = id;
                            return true;
                        }
                    }
                }

                //Processing last username filter!
                if (parameterExpression.Name.Equals(SystemProperty.LastModifyingUser.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    // Same lookup as above, but for the last modifying user, rewriting the leaf to
                    // LastModifyingUserID.
                    IUserManagementDao uDao = DaoFacade.Resolve<IUserManagementDao>(repositoryName);
                    if (constantExpression.Value is string)
                    {
                        int id = uDao.GetUserIDByName(constantExpression.Value as string);
                        if (id >= 0)
                        {
                            parameterExpression.Name = SystemProperty.LastModifyingUserID.ToString();
                            constantExpression.Value = id;
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        #endregion

        #region Class Type
        internal class TypeFilterOptimizer : PropertyFilterOptimizer
        {
            internal TypeFilterOptimizer(IDaoFacade daoFacade)
                : base(daoFacade) { }
            /// <summary>
            /// Dispatches on whether the filter names the type by internal name or by display name.
            /// Both paths end as a TypeID comparison.
            /// </summary>
            internal override bool Optimize(string repositoryName, ParameterExpression parameterExpression, ConstantExpression constantExpression, BusinessObjectCategory mode)
            {
                if (parameterExpression.Name.Equals(SystemProperty.TypeName.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    return OptimizeTypeName(repositoryName, parameterExpression, constantExpression, mode);
                }
                if (parameterExpression.Name.Equals(SystemProperty.TypeDisplayName.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    return OptimizeTypeDisplayName(repositoryName, parameterExpression, constantExpression, mode);
                }
                return false;
            }

            private bool OptimizeTypeDisplayName(string repositoryName, ParameterExpression parameterExpression, ConstantExpression constantExpression, BusinessObjectCategory mode)
            {
                IApplicationConfigurationDao iDao =
                    DaoFacade.Resolve<IApplicationConfigurationDao>(repositoryName);

                // The mode decides which catalogue is searched: document types for Document,
                // object tag types for Object. Any other category leaves the filter unchanged.
                if (mode.Equals(BusinessObjectCategory.Document))
                {
                    // FirstOrDefault takes the first display-name match, so when several types
                    // share a display name, the first one listed wins. A non-string constant
                    // becomes null through as and matches nothing.
                    var docType =
                        iDao.GetAllDocumentTypes().FirstOrDefault(
                            type => type.DisplayName.Equals(constantExpression.Value as string,
                                StringComparison.OrdinalIgnoreCase)
                            );
                    if (docType != null)
                    {
                        constantExpression.Value = docType.ID;
                        parameterExpression.Name = SystemProperty.TypeID.ToString();
                        return true;
                    }
                }
                else if (mode.Equals(BusinessObjectCategory.Object))
                {
                    var objType =
                        iDao.GetAllObjectTagTypes().FirstOrDefault(
                        type => type.DisplayName.Equals(constantExpression.Value as string,
                            StringComparison.OrdinalIgnoreCase)
                        );
                    if (objType != null)
                    {
                        constantExpression.Value = objType.ID;
                        parameterExpression.Name = SystemProperty.TypeID.ToString();
                        return true;
                    }
                }
                return false;
            }

            private bool OptimizeTypeName(string repositoryName, ParameterExpression parameterExpression, ConstantExpression constantExpression, BusinessObjectCategory mode)
            {
                IApplicationConfigurationDao iDao =
                    DaoFacade.Resolve<IApplicationConfigurationDao>(repositoryName);

                if (mode.Equals(BusinessObjectCategory.Document))
                {
                    // SingleOrDefault throws when more than one type has this name, ignoring case.
                    // The exception reaches onError through the caller's catch before any
                    // assignment, so the leaf stays unchanged.
                    var docType =
                        iDao.GetAllDocumentTypes().SingleOrDefault(
                            type => type.Name.Equals(constantExpression.Value as string,
                                StringComparison.OrdinalIgnoreCase)
                            );
                    if (docType != null)
                    {
                        constantExpression.Value = docType.ID;
                        parameterExpression.Name = SystemProperty.TypeID.ToString();
                        return true;
                    }
                }
                else if (mode.Equals(BusinessObjectCategory.Object))
                {
                    var objType =
                        iDao.GetAllObjectTagTypes().SingleOrDefault(
                            type => type.Name.Equals(constantExpression.Value as string,
                                StringComparison.OrdinalIgnoreCase)
                            );
                    if (objType != null)
                    {
                        constantExpression.Value = objType.ID;
                        parameterExpression.Name = SystemProperty.TypeID.ToString();
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Class ImportSourceName
        internal class ImportSourceNameFilterOptimizer : PropertyFilterOptimizer
        {
            internal ImportSourceNameFilterOptimizer(IDaoFacade daoFacade)
                : base(daoFacade) { }

            internal override bool Optimize(string repositoryName, ParameterExpression parameterExpression, ConstantExpression constantExpression, BusinessObjectCategory mode)
            {
                if (parameterExpression.Name.Equals(
                    SystemProperty.ImportSourceName.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    // Import sources are matched by name, ignoring case. Exactly one match
                    // rewrites the leaf to ImportSourceID = that source's ID, while several
                    // matches throw inside SingleOrDefault.
                    var importSource =
                        DaoFacade.Resolve<IImportDao>(repositoryName).GetAllImportSources().SingleOrDefault(
                            type => type.Name.Equals(constantExpression.Value as string,
                                StringComparison.OrdinalIgnoreCase)
                            );
                    if (importSource != null)
                    {
                        constantExpression.Value = importSource.ID;
                        parameterExpression.Name = SystemProperty.ImportSourceID.ToString();
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion
    }
}
