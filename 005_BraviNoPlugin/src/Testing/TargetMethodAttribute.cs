namespace BraviNo.Plugin.Testing
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class TargetMethodAttribute : System.Attribute
    {
        public string MethodName { get; set; }
        public TargetType TargetType { get; set; }

        /// <summary>
        /// Default constructor when used as all methods are servicing this class.
        /// </summary>
        public TargetMethodAttribute()
        {
            // An empty method name pairs with All, meaning every operation of the target service.
            MethodName = "";
            this.TargetType = TargetType.All;
        }

        /// <summary>
        /// Naming a method always marks the target as Specific.
        /// </summary>
        public TargetMethodAttribute(string methodName)
        {
            this.TargetType = TargetType.Specific;
            MethodName = methodName;
        }

    }
}
