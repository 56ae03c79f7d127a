using System;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a sequence of number.
    /// </summary>
    public sealed class BCSequence
    {
        private readonly BCRepository _repository;

        /// <summary>
        /// The object ID must be non-empty; the name must be non-null, but an empty name is
        /// allowed.
        /// </summary>
        internal BCSequence(BCRepository repository, string objectId, string name)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(objectId))
            {
                throw new ArgumentNullException("objectId");
            }

            _repository = repository;
            ObjectID = objectId;
            Name = name;
        }

        /// <summary>
        /// Gets the object id identifying the sequence.
        /// </summary>
        public string ObjectID
        {
            get;
            private set;
        }

        /// <summary>
        /// The name of the sequence.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current value of the sequence number.
        /// </summary>
        public int Value
        {
            get
            {
                // A section is obtained and disposed on every access, so each read is a separate
                // COM round trip.
                IAMSection section = Utils.QueryInterface<IPersistAMSection>(_repository.TheRepository).AMSection;
                using ((IDisposable)section)
                {
                    // The stored long object ID is converted to the short ID form the sequence
                    // calls take.
                    GUIDVB objectIDAsGuid = section.GetShortIDFromLongID(ObjectID);
                    return section.get_SequenceNumber(ref objectIDAsGuid, Name);
                }
            }
            set
            {
                IAMSection section = Utils.QueryInterface<IPersistAMSection>(_repository.TheRepository).AMSection;
                using ((IDisposable)section)
                {
                    GUIDVB objectIDAsGuid = section.GetShortIDFromLongID(ObjectID);
                    section.ResetSequence(ref objectIDAsGuid, Name, value);
                }
            }
        }

        /// <summary>
        /// Gets the next sequence number (multiples calls to this method will always return increasing numbers).
        /// </summary>
        public int Next()
        {
            return Next(-1);
        }

        /// <summary>
        /// Gets the next sequence number (multiples calls to this method will always return increasing numbers).
        /// </summary>
        /// <param name="startAt">If the value of the fist call to this method is lower than this parameter, the value of this parameter is returned, otherwise the first call will return the value of this parameter + 1 and proceeds normally.</param>
        public int Next(int startAt)
        {
            // Reads Value and may then write it. When startAt is higher, the sequence is reset to
            // startAt and that value is returned. Example: current 5, startAt 10 gives 10. Calling
            // Next() passes -1, which never exceeds a nonnegative value.
            if (startAt > Value)
            {
                Value = startAt;
                return Value;
            }

            IAMSection section = Utils.QueryInterface<IPersistAMSection>(_repository.TheRepository).AMSection;
            using ((IDisposable)section)
            {
                GUIDVB objectIDAsGuid = section.GetShortIDFromLongID(ObjectID);
                return section.get_NextSequenceNumber(ref objectIDAsGuid, Name);
            }
        }

        /// <summary>
        /// Overrides the Object method to provide the string representation of this object as: "Name: Value"
        /// </summary>
        public override string ToString()
        {
            // Reading Value here makes a COM call.
            return string.Format("{0}: {1}", Name, Value);
        }
    }
}
