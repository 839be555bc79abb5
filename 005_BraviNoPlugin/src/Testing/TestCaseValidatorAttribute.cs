namespace BraviNo.Plugin.Testing
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class TestCaseValidatorAttribute : TargetMethodAttribute
    {
        public string Description { get; set; }
        public string TestCaseName { get; set; }


        /// <summary>
        /// The base default runs first, so TargetType becomes All, as it does for
        /// TargetMethodAttribute().
        /// </summary>
        public TestCaseValidatorAttribute()
        {
            TestCaseName = "";
            MethodName = "";
        }

        /// <summary>
        /// Chains to the base constructor, so TargetType becomes Specific for the named method.
        /// </summary>
        public TestCaseValidatorAttribute(string methodName, string testcaseName, string description)
            : base(methodName)
        {
            TestCaseName = testcaseName;
            Description = description;
        }
    }
}
