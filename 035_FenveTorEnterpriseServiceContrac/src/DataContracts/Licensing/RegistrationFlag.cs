namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    /// <summary>
    /// Flags to indicate SMI registration status. Each flag can be combined with others as these are multiple condition represented by on flag.
    /// Represents AMLIC_FLAG_... enum from the SMI SDK.
    /// </summary>
    public enum RegistrationFlag
    {
        /// <summary>
        /// Each value except NORMAL is a single bit, so several conditions can be ORed together;
        /// NORMAL being 0 means no bit is set. There is no Flags attribute, so ToString of a
        /// combination prints a number.
        /// </summary>
        AMLIC_FLAG_NORMAL = 0x0000,     //!< returned for a normal registration
        AMLIC_FLAG_NOSITEID = 0x0001,   //!< no site id entered, but enhanced
        AMLIC_FLAG_NOTREGISTERED = 0x0002,   //!< no key at all entered, this is a demo
        AMLIC_FLAG_NOLICENSES = 0x0004,   //!< no licenses on the key you have
        AMLIC_FLAG_NFS = 0x0008,   //!< the file is not sharable and you've opened it more than once
        AMLIC_FLAG_REGPERIOD = 0x0010,   //!< the registration has expired
        AMLIC_FLAG_BETAEXPIRED = 0x0020,   //!< the beta period has expired
        AMLIC_FLAG_NOT_FOR_PRODUCT = 0x0040    //!< the registration key exists but is not for this product
    } ;
}
