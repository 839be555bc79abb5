/*
 * Whether a target attribute names one specific item or covers all.
 */
namespace BraviNo.Plugin.Testing
{
    public enum TargetType
    {
        Specific,
        All
    }
}
