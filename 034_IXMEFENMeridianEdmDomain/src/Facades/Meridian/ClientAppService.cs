/*
 * Acts as the client-application object that the Meridian COM layer queries. It answers with fixed
 * feature, client-id and restriction values and keeps a list of enabled confirmation ids. The
 * constructor enables every AS_CONFIRM_ACTION value, then switches off the error and
 * rendition-delete confirmations. GetFeatures is the only member that reads the repository.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using FenveTor.IxvoRa.Interop.AMAutoSO;
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMEdmUI;
    using FenveTor.IxvoRa.Meridian.Server;
    using System.Linq;
    using System;

    /// <summary>
    /// The purpose of this wrapper is to isolate classes that use COM objects from entering into coverage reports.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class ClientAppService : IAMClientApp
    {
        private readonly BCRepository _repository;
        /// <summary>
        /// Holds the confirmation ids that are switched on; get_Confirmation reports membership in
        /// this list.
        /// </summary>
        private readonly List<int> _confirmations = new List<int>();

        public ClientAppService(BCRepository repository)
        {
            _repository = repository;

            // Must run before the two set_Confirmation calls below: it adds every value, and those
            // calls then remove the two exceptions.
            InitConfirmations(true);

            set_Confirmation((int)AS_CONFIRM_ACTION.AS_CONFIRM_ERROR, false);
            set_Confirmation((int)AS_CONFIRM_ACTION.AS_CONFIRM_RENDITION_DELETE, false);
        }

        public object ExecuteCommand(object commandId, object param)
        {
            throw new NotImplementedException();
        }

        public object HandleEvent(int eventId, object pram)
        {
            throw new NotImplementedException();
        }

        public int ShowAssistant(int assId)
        {
            throw new NotImplementedException();
        }

        public int GetSelection(ref object selection)
        {
            throw new NotImplementedException();
        }

        public int ShowAssistantFile(string fileName)
        {
            throw new NotImplementedException();
        }

        public bool CanExecuteCommand(object commandId)
        {
            return true;
        }

        public bool ShowReferences(int hParent, object document)
        {
            throw new NotImplementedException();
        }

        public int GetFeatures()
        {
            int bcRenditionsEnable = 0x10000000;

            int features = unchecked((int)0x8310FFFF);

            // With no repository, the base mask is returned unchanged. Otherwise the renditions
            // bit is ORed in when EnableRenditions is set, turning 0x8310FFFF into 0x9310FFFF, and
            // the Environment is disposed right after the check.
            if (_repository != null)
            {
                using (var env = _repository.Environment)
                {
                    if (env.EnableRenditions)
                    {
                        features |= bcRenditionsEnable;
                    }
                }
            }

            return features;
        }

        public int GetClientID()
        {
            int bcApplicationID = 32768;
            int bcDLLBuild = 3;
            // Sums to 32771.
            int hostId = bcApplicationID + bcDLLBuild;
            return hostId;
        }

        /// <summary>
        /// Returns the same mask whatever lFeature is; the argument is not read.
        /// </summary>
        public int GetRestrictions(int lFeature)
        {
            int BCR_NONE = unchecked((int)0x80000000);
            int mask = BCR_NONE;

            return mask;
        }

        public object get_Argument(string name)
        {
            throw new NotImplementedException();
        }

        public void set_Argument(string name, object result)
        {
            throw new NotImplementedException();
        }

        public bool get_Confirmation(int confId)
        {
            if (_confirmations.Contains(confId)) return true;
            return false;
        }

        public void set_Confirmation(int confId, bool result)
        {
            if (result)
            {
                if (!_confirmations.Contains(confId)) _confirmations.Add(confId);
            }
            else
            {
                // RemoveAll clears every copy of the id, so one call turns it off even if
                // InitConfirmations added it more than once.
                _confirmations.RemoveAll(el => el == confId);
            }            
        }

        public void InitConfirmations(bool initValue)
        {
            // Adds without checking for duplicates, so two calls with true list each id twice;
            // with false, Remove drops only one occurrence per id.
            foreach (int confId in Enum.GetValues(typeof(AS_CONFIRM_ACTION)))
            {
                if (initValue)
                    _confirmations.Add(confId);
                else
                    _confirmations.Remove(confId);
            }
        }
    }
}
