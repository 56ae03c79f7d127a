/*
 * Packs one diagnostics sample for a task execution: CPU, process state, per-module timings and
 * memory sizes. Memory is given to the constructor in bytes and stored only as the display text
 * that ToSizeString makes, not as a number.
 */
#region USES
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Task diagnostics
	/// </summary>
	[Serializable]
	public class DiagnosticsInfo
	{
	    /// <summary>
	    /// Both sizes are 0, so Mem and VMem start as "_".
	    /// </summary>
	    public DiagnosticsInfo()
	    : this(0,0)
		{
		}

        /// <summary>
        /// M always starts as an empty list, so callers can add timings without a null check.
        /// </summary>
        public DiagnosticsInfo(long physicalMemoryAllocated, long virtualMemoryAllocated)
        {
            this.M = new List<PerfMeasure>();
            this.Mem = ToSizeString(physicalMemoryAllocated);
            this.VMem = ToSizeString(virtualMemoryAllocated);
        }

        public string ExecID { get; set; }

        public List<PerfMeasure> M { get; set; }

        public int Cpu { get; set; }

        public string ProcID { get; set; }

        public bool Responding { get; set; }

        public DateTime When { get; set; }

        public string Mem { get; set; }

        public string VMem { get; set; }

        /// <summary>
        /// Zero or negative sizes give "_". Otherwise the unit is chosen by the number of decimal
        /// digits in the size, and the value is divided by a power of 1024.
        /// </summary>
        public static string ToSizeString(long size)
        {
            if (size <= 0)
                return "_";

            string raw = size.ToString();
            return __CoreSizeToString(size, raw);
        }

        /// <summary>
        /// Worked examples: 1000 has 4 digits, so it becomes 1000/1024, shown as "0.98 KB". 5000000
        /// has 7 digits, so it becomes 5000000/1048576, shown as "4.77 MB". 999 has 3 digits and is
        /// shown as "999 Bytes".
        /// </summary>
        private static string __CoreSizeToString(long size, string raw)
        {
            double dsize = size;
            // TB
            if (raw.Length >= 13)
            {
                // 1099511627776 is 1024 to the fourth power; the next branches use 1024 cubed,
                // squared and 1024.
                double dh = dsize / 1099511627776;
                return String.Format("{0:0.##} TB", dh);
            }
            // GB
            if (raw.Length >= 10)
            {
                double dh = dsize / 1073741824;
                return String.Format("{0:0.##} GB", dh);
            }

            // MB
            if (raw.Length >= 7)
            {
                double dh = dsize / 1048576;
                return String.Format("{0:0.##} MB", dh);
            }

            // KB
            if (raw.Length >= 4)
            {
                double dh = dsize / 1024;
                return String.Format("{0:0.##} KB", dh);
            }

            return String.Format("{0} Bytes", size);
        }
    }
}
