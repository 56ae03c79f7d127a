// Stand-in for the COM class of the vault's stall service (coclass AMStallClass of the AMUI type library), which keeps objects for the client session and holds none here.
using System.Collections.Generic;

namespace FenveTor.IxvoRa.Interop.AMUI
{
    public class AMStallClass : AMStall
    {
        private readonly List<object> _kept = new List<object>();

        public void Clean()
        {
            _kept.Clear();
        }
    }
}
