/*
 * Collects broken validation rules by raising an event. Each read of Valid clears the shared rule
 * dictionary, lets every Validate handler add or remove rules through ValidateEventArgs, and
 * reports success when none remain. ValidationMessage then lists the messages from that last run,
 * one per line.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    public sealed class Validation
	{
        public event EventHandler<ValidateEventArgs> Validate;

        private readonly Dictionary<string, string> _brokenRules = new Dictionary<string, string>();

        public bool Valid
        {
            get
            {
                var handler = Validate;
                // The dictionary is cleared before each run so rules from an earlier check never
                // linger. With no handlers attached, the result is true.
                _brokenRules.Clear();
                if (handler != null)
                {
                    var args = new ValidateEventArgs(_brokenRules);
                    handler(this, args);
                }

                return _brokenRules.Count == 0;
            }
        }

        public string ValidationMessage
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var message in _brokenRules.Values)
                {
                    sb.AppendLine(message);
                }
                return sb.ToString();
            }
        }
	}

    public class ValidateEventArgs : EventArgs
    {
        readonly Dictionary<string, string> _brokenRules;

        public ValidateEventArgs(Dictionary<string, string> brokenRules)
        {
            if (brokenRules == null)
            {
                throw new ArgumentNullException("brokenRules");
            }
            _brokenRules = brokenRules;
        }

        /// <summary>
        /// A broken rule is stored under its name, so adding the same name twice keeps only the
        /// last message. A passing rule removes any entry of that name added earlier in the same
        /// run, for example by another handler.
        /// </summary>
        public void AddRule(string ruleName, string errorMessage, bool isBroken)
        {
            if (isBroken)
            {
                _brokenRules[ruleName] = errorMessage;
            }
            else
            {
                if (_brokenRules.ContainsKey(ruleName))
                {
                    _brokenRules.Remove(ruleName);
                }
            }
        }
    }
}
