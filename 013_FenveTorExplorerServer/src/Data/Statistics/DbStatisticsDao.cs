/*
 * Loads dashboard widgets and their data points from the Widgets and WidgetData tables, and starts
 * a server-side statistics collection. GetDashboardWidgets reads every widget, attaches each data
 * row to the widget with the matching ID, and returns the widgets sorted by Order, with each
 * widget's data also sorted by Order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FenveTor.Logging;
using FenveTor.Afx.Extensions.Caching.GarveTia;

using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.Common;

using FenveTor.Explorer.Common.BusinessObjects.Dashboard;

namespace FenveTor.ExplorerServer.Data.Statistics
{
    public abstract class DbStatisticsDao : RelationalBaseDao, IStatisticsDao
    {
        protected DbStatisticsDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {

        }

        public List<Widget> GetDashboardWidgets()
        {
            List<Widget> widgets = new List<Widget>();

            List<Widget> cachedWidgets = this.GetDashboardWidgetsCore();
            if (cachedWidgets == null)
            {
                return widgets;
            }
            // OrderBy is stable, so widgets with equal Order keep the order in which they were
            // read.
            foreach (Widget widget in cachedWidgets.OrderBy(p => p.Order))
            {
                if (widget.Data != null)
                {
                    // Data is replaced by a new sorted list rather than sorted in place.
                    widget.Data = widget.Data.OrderBy(p => p.Order).ToList();
                }

                widgets.Add(widget);
            }
            return widgets;
        }

        private List<Widget> GetDashboardWidgetsCore()
        {
            List<Widget> cachedWidgets = new List<Widget>();

            using (IDbCommand cmd = this.CreateCommand())
            {
                // The reader ordinals below depend on this exact column order.
                cmd.CommandText = @" select ID, WidgetOrder, Section, Title, Type, LastUpdated, Format from Widgets ";
                cmd.CommandType = CommandType.Text;

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Widget widget = new Widget();
                        // A null ID or order falls back to -1.
                        widget.ID = Util.GetInt32(reader, 0, -1);
                        widget.Order = Util.GetInt32(reader, 1, -1);
                        widget.Section = Util.GetString(reader, 2, "");
                        widget.Title = Util.GetString(reader, 3, "");
                        // The Type column must hold a WidgetType name; Enum.Parse throws on any
                        // other text, including the empty fallback.
                        widget.WidgetType = (WidgetType)System.Enum.Parse(typeof(WidgetType), Util.GetString(reader, 4, ""));
                        // A null LastUpdated falls back to the current local time.
                        widget.LastUpdated = Util.GetDateTime(reader, 5, System.DateTime.Now);
                        widget.CustomSettings = Util.GetString(reader, 6, "");
                        cachedWidgets.Add(widget);
                    }
                }
            }

            using (IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandText = @" SELECT ID, Caption, WidgetID, WidgetDataOrder, Value, MaxValue, MinValue, XValue, YValue, HtmlColorCode FROM WidgetData ";
                cmd.CommandType = CommandType.Text;

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        WidgetData data = new WidgetData();
                        // A null caption stays null, while a null colour code becomes an empty
                        // string.
                        data.Caption = Util.GetString(reader, 1, null);
                        data.WidgetID = Util.GetInt32(reader, 2, -1);
                        data.Order = Util.GetInt32(reader, 3, -1);
                        data.Value = Util.GetDouble(reader, 4, 0);
                        data.MaxValue = Util.GetDouble(reader, 5, 0);
                        data.MinValue = Util.GetDouble(reader, 6, 0);
                        data.XValue = Util.GetDouble(reader, 7, 0);
                        data.YValue = Util.GetDouble(reader, 8, 0);
                        data.HtmlColorCode = Util.GetString(reader, 9, "");

                        // Each data row does a linear search over the widgets; rows whose WidgetID
                        // matches no widget are dropped.
                        Widget tmpWidget = cachedWidgets.Where(w => w.ID == data.WidgetID).FirstOrDefault();
                        if (tmpWidget != null)
                        {
                            tmpWidget.Data.Add(data);
                        }
                    }
                }
            }

            return cachedWidgets;
        }

        public void TriggerStatisticsCollection()
        {
            using (var cmd = Util.CreateCommand(300))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                // The collection itself runs in the CollectStatistics stored procedure, and
                // nothing is returned.
                cmd.CommandText = "CollectStatistics";
                cmd.ExecuteNonQuery();
            }
        }
    }
}
