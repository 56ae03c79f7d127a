/*
 * Reads an IAMTableView by index: row and column counts, per-row AMID and class ID, single cells,
 * and blocks of rows as an array. BCCollectionBase creates one on demand over its own collection
 * with releaseOnDispose false, so disposing that view only drops the reference and skips
 * base.OnDispose.
 */
using System;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents an open view of a table.
    /// </summary>
    public class BCTableView : DisposableObject
    {
        private IAMTableView _theTableView;
        /// <summary>
        /// When false, OnDispose skips base.OnDispose and only clears the reference.
        /// </summary>
        private readonly bool _releaseOnDispose;

        internal new IAMTableView TheTableView
        {
            get
            {
                ThrowIfDisposed();
                return _theTableView;
            }
        }

        internal BCTableView(IAMTableView tableView, bool releaseOnDispose) : base(tableView)
        {
            _theTableView = tableView;
            _releaseOnDispose = releaseOnDispose;
        }

        /// <summary>
        /// Also reports disposed once OnDispose has nulled the interface, even when the base
        /// disposal was skipped.
        /// </summary>
        public override bool IsDisposed
        {
            get
            {
                return base.IsDisposed || _theTableView == null;
            }
        }

        protected override void OnDispose()
        {
            if (_releaseOnDispose)
            {
                base.OnDispose();
            }
            // Nulled in both cases, so the IsDisposed override turns true after any dispose.
            _theTableView = null;
        }

        public bool CacheResults
        {
            get { return TheTableView.CacheResults; }
            set { TheTableView.CacheResults = value; }
        }

        public int ColumnCount
        {
            get { return TheTableView.ColumnCount; }
        }

        // All rows (018 reads whole table views).
        public Array GetMultipleRowColumns() => GetMultipleRowColumns(0, RowCount);

        public Array GetMultipleRowColumns(int startIndex, int numberOfObjects)
        {
            // A null result becomes an empty jagged array, so callers can read Length without a
            // null check.
            return (Array)TheTableView.GetMultipleRowColumns(startIndex, numberOfObjects) ?? new Object[0][];
        }

        public string GetRowAMID(int objectIndex)
        {
            return TheTableView.GetRowAMID(objectIndex);
        }

        public string GetRowClassID(int objectIndex)
        {
            return TheTableView.GetRowClassID(objectIndex);
        }

        public object GetRowColumn(int objectIndex, int propertyIndex)
        {
            return TheTableView.GetRowColumn(objectIndex, propertyIndex);
        }

        public int RowCount
        {
            get { return TheTableView.RowCount; }
        }
    }
}
