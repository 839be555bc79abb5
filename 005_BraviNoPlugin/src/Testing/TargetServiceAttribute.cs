namespace BraviNo.Plugin.Testing
{
    /// <summary>
    /// Allowed only on classes, and not repeatable, so one class declares a single target contract.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TargetServiceAttribute : System.Attribute
    {
        public TargetType TargetType { get; set; }
        public string ContractName { get; set; }

        /// <summary>
        /// Default constructor when used as all assemlbly functions are servicing this class.
        /// </summary>
        public TargetServiceAttribute()
        {
            // The empty contract name pairs with All, so the name is not used to select a service.
            this.TargetType = TargetType.All;
            ContractName = "";
        }

        /// <summary>
        /// Constructor that takes the contract that should be targeted for testing
        /// </summary>
        /// <param name="contractName">Contract name that should tested.</param>
        public TargetServiceAttribute(string contractName, TargetType targetType)
        {
            // Caller supplies both values; nothing checks that a Specific target has a non-empty
            // contract name.
            this.TargetType = targetType;
            ContractName = contractName;
        }

    }
}
