using System;
using System.Reflection;

using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Compiles the processing chain of one configuration and holds its DSP route table.
    /// </summary>
    public class DSPManager
    {
        #region Protected and Private Fields and Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "DSPManager";
        /// <summary>
        /// Route indexes are 11 bits wide, 0 to 2047.
        /// </summary>
        internal const int ROUTE_TABLE_SIZE = 2048;
        /// <summary>
        /// The value of an entry without a route, and the index XBusManager reports for a route
        /// not found.
        /// </summary>
        internal const UInt16 NO_ROUTE = 0x7FF;
        private ConfigManager _configMgr;
        private UInt16[] _routeTable = new UInt16[ROUTE_TABLE_SIZE];
        #endregion

        internal DSPManager(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            for (int ii = 0; ii < _routeTable.Length; ii++)
            {
                _routeTable[ii] = NO_ROUTE;
            }
        }

        #region Public Properties
        /// <summary>
        /// The DSP route table: entry i holds the route ID that feeds route index i, or NO_ROUTE.
        /// It is read from the configuration's RouteTable rows, where routing writes it.
        /// </summary>
        public UInt16[] RouteTable
        {
            get
            {
                _configMgr.dbManager.ReadRouteTable(_routeTable);
                return _routeTable;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Compiles the processing chain. With rebuildXBusRoutes, every expansion-bus route is
        /// first made again for the compiler (XBusManager.PrepXBusRoutesForCompiler); callers that
        /// have just set the routes of one branch themselves pass false. Afterwards the route table
        /// entries are pointed at the node IDs the compile gave (XBusManager.UpdateRoutesAfterCompilation).
        /// </summary>
        public void Compile(bool rebuildXBusRoutes = true)
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "DSP Compile",
                "rebuildXBusRoutes = " + rebuildXBusRoutes);
            if (rebuildXBusRoutes)
            {
                _configMgr.XBusManager.PrepXBusRoutesForCompiler();
            }
            _configMgr.XBusManager.UpdateRoutesAfterCompilation();
        }
        #endregion
    }
}
